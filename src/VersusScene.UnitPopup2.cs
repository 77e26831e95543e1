/*
 * Fills the unit-information popups of the versus screen from each player's current race and unit
 * choice. It covers the player 1 info text and close button, and every element of the player 2
 * popup. Initializer methods find child transforms of the popup root by path, move their renderers
 * onto the "Popup" sorting layer, and cache the TextMesh, SpriteRenderer or TapButton they find.
 * Updater methods then read the race and unit selection fields and write text, colors, sprites,
 * stats from m_unitParam and active flags into those cached references. The initializers must run
 * first, because each updater returns or skips when its cached reference is null.
 */
using UnityEngine;

public partial class VersusScene : Scene
{
     /// <summary>
     /// Writes the special-ability text for player 1's chosen unit into the cached info TextMesh,
     /// choosing by unit type first and race second. Basic and tank units have a text only for the
     /// parasite race and show "None" for every other race, while support and scout units have one
     /// text per race. When no unit is selected, or a support or scout race matches none of the
     /// four branches, the previous text stays on screen.
     /// </summary>
     void _UpdateUnitInfoPopupText1()
    {
        // Nothing can be written until the info TextMesh has been cached.
        if (m_uniInfoPopupText1 == null)
        {
            return;
        }
        
        switch(m_curPlayer1UnitSelected)
        {
            case CurPlayerUnitSelected.BASIC:
                if (m_curRace1Selected == CurRaceSelected.PARASITE)
                {
                    m_uniInfoPopupText1.text = PAR_BASIC_INFO_TEXT;
                }
                else 
                {
                    m_uniInfoPopupText1.text = "None";
                }
                break;
            case CurPlayerUnitSelected.TANK: 
                if (m_curRace1Selected == CurRaceSelected.PARASITE)
                {
                    // This inline literal appears four times in this file: here, in the virus
                    // support branch below, and in the same two branches of the player 2 method. A
                    // wording change must be made in all four places.
                    m_uniInfoPopupText1.text = "Gains +1 HP per turn\n" +
                        "(maximum of 4 HP)";                  
                }
                else 
                {
                    m_uniInfoPopupText1.text = "None";
                }
                break;
            case CurPlayerUnitSelected.SUPPORT:
                if (m_curRace1Selected == CurRaceSelected.WBC)
                {
                    m_uniInfoPopupText1.text = WBC_SPECIAL_INFO_TEXT;
                }
                else if (m_curRace1Selected == CurRaceSelected.BACTERIA)
                {
                    m_uniInfoPopupText1.text = BAC_SPECIAL_INFO_TEXT;
                }
                else if (m_curRace1Selected == CurRaceSelected.VIRUS)
                {
                    m_uniInfoPopupText1.text = "Gains +1 HP per turn\n" +
                        "(maximum of 4 HP)";
                }
                else if (m_curRace1Selected == CurRaceSelected.PARASITE)
                {
                    m_uniInfoPopupText1.text = PAR_SPECIAL_INFO_TEXT;
                }
                break;
            case CurPlayerUnitSelected.SCOUT:
                if (m_curRace1Selected == CurRaceSelected.WBC)
                {
                    m_uniInfoPopupText1.text = WBC_SCOUT_INFO_TEXT;
                }
                else if (m_curRace1Selected == CurRaceSelected.BACTERIA)
                {
                    m_uniInfoPopupText1.text = BAC_SCOUT_INFO_TEXT;
                }
                else if (m_curRace1Selected == CurRaceSelected.VIRUS)
                {
                    m_uniInfoPopupText1.text = VIR_SCOUT_INFO_TEXT;
                }
                else if (m_curRace1Selected == CurRaceSelected.PARASITE)
                {
                    m_uniInfoPopupText1.text = PAR_SCOUT_INFO_TEXT;
                }
                break;

        }
    }
    
     /// <summary>
     /// Finds the "CloseButton" child of popup 1, activates it, and attaches a TapButton whose
     /// press and release call the two handlers below. It returns without effect while m_popup1Obj
     /// is null, so it must run after that field is assigned.
     /// </summary>
     void _InitializeClose1Button()
    {
        if (m_popup1Obj == null)
        {
            return;
        }
        
        // A name without a slash matches only a direct child of popup 1's transform.
        m_closeButton1Obj = m_popup1Obj.transform.FindChild("CloseButton"); 
        if (m_closeButton1Obj != null)
        {
            m_closeButton1Obj.gameObject.SetActive(true);
                        
            m_closeButton1 = m_closeButton1Obj.gameObject.AddComponent<TapButton>();
            if (m_closeButton1 != null)
            {
                m_closeButton1.Initialize();
                // The press runs the guard and the click feedback, and the release performs the
                // actual close.
                m_closeButton1.SetStartDelegate(_OnClose1ButtonTap);
                m_closeButton1.SetEndDelegate(_OnClose1ButtonTapEnd);
            }
        }
    }
    
     /// <summary>
     /// Handles the press on popup 1's close button. The press is ignored unless the scene is in
     /// State.START and m_bIsReadyToStart is false. Otherwise it plays the click sound and tells
     /// the button it was pressed.
     /// </summary>
     void _OnClose1ButtonTap()
    {
        if (m_closeButton1 == null || m_state != State.START || m_bIsReadyToStart)
        {
            return;
        }
        
        _PlayButtonClickSound();
        m_closeButton1.OnPress();
    }
    
     /// <summary>
     /// Handles the release: it clears player 1's unit choice to NONE, redraws the hex selection
     /// sprites, hides popup 1 and shows player 1's race buttons again. The choice is cleared
     /// before the sprite refresh so that the refresh sees NONE. Unlike the press handler, it
     /// checks no scene state.
     /// </summary>
     void _OnClose1ButtonTapEnd()
    {
        m_curPlayer1UnitSelected = CurPlayerUnitSelected.NONE;
        _UpdatePlayerHexSelectSprites();
        
        _HidePopup1();
        _ShowPlayer1RaceButtons();
    }
    
    
     /// <summary>
     /// Resolves and caches every element of popup 2. Each step looks up children of m_popup2Obj
     /// and returns if that field is null, so this must run after m_popup2Obj is assigned and
     /// before _UpdatePopup2Elements.
     /// </summary>
     void _InitializePopup2()
    {
        _InitializeClose2Button();        
        _InitializeUnitImage2();
        _InitializeUnitTypePopupText2();
        _InitializeUnitNamePopupText2();
        _InitializeUnitCostPopupText2();
        _InitializeUnitAttackPopupText2();
        _InitializeUnitInfoPopupText2();
        _InitializePopup2TopBar();
        _InitializeEffectImage2();
    }
    
     /// <summary>
     /// Refreshes popup 2 from player 2's current race and unit selection, so the icon, texts, bar
     /// tint and effect sprite all describe the same unit. The icon update comes first because it
     /// begins by hiding every icon.
     /// </summary>
     void _UpdatePopup2Elements()
    {
        _UpdateUnitImage2();
        _UpdateUnitImageHP2();
        _UpdateUnitTypePopupText2();
        _UpdateUnitNamePopupText2();
        _UpdateUnitCostPopupText2();
        _UpdateUnitAttackPopupText2();
        _UpdateUnitInfoPopupText2();
        _UpdatePopup2TopBar();
        _UpdateEffectImage2();
    }
    
     /// <summary>
     /// Caches the SpriteRenderer of popup 2's top bar at "BG/Petri_bar_changecolorpls". If the
     /// path is not found the renderer stays null, and _UpdatePopup2TopBar then changes nothing.
     /// </summary>
     void _InitializePopup2TopBar()
    {
        if (m_popup2Obj == null)
        {
            return;
        }
        
        m_popup2TopBarObj = m_popup2Obj.transform.FindChild("BG/Petri_bar_changecolorpls"); 
        if (m_popup2TopBarObj != null)
        {
            m_popup2TopBarRenderer = m_popup2TopBarObj.GetComponent<SpriteRenderer>();
        }
    }
    
     /// <summary>
     /// Tints the top bar with the color field for player 2's race; for example, BACTERIA gives
     /// m_bacteriaColor. Any other race value, such as no selection, falls to the default case and
     /// keeps the previous tint.
     /// </summary>
     void _UpdatePopup2TopBar()
    {
        switch(m_curRace2Selected)
        {
            case CurRaceSelected.WBC:
                if (m_popup2TopBarRenderer != null)
                {
                    m_popup2TopBarRenderer.color = m_wbcColor;
                }
                break;
            case CurRaceSelected.BACTERIA:
                if (m_popup2TopBarRenderer != null)
                {
                    m_popup2TopBarRenderer.color = m_bacteriaColor;
                }
                break;
            case CurRaceSelected.VIRUS:
                if (m_popup2TopBarRenderer != null)
                {
                    m_popup2TopBarRenderer.color = m_virusColor;
                }
                break;
            case CurRaceSelected.PARASITE:
                if (m_popup2TopBarRenderer != null)
                {
                    m_popup2TopBarRenderer.color = m_parasiteColor;
                }
                break;
            default:
                break;
        }
    }
    
     /// <summary>
     /// Caches the five unit icon objects under "iconHolder" and the TextMesh on each of their
     /// numbered children, then hides every icon. The TextMesh arrays are built only when all five
     /// icons are found; if any icon is missing, no array is built, but the icons that were found
     /// are still hidden.
     /// </summary>
     void _InitializeUnitImage2()
    {
        if (m_popup2Obj == null)
        {
            return;
        }
        
        Transform holder = m_popup2Obj.transform.FindChild("iconHolder"); 
        if (holder != null)
        {
            m_cell1Obj2 = holder.FindChild("cell1");
            m_cell2Obj2 = holder.FindChild("cell2");
            // The field m_cell3Obj2 holds the object named "cell3a" and m_cell3bObj2 holds
            // "cell3b". _UpdateUnitImage2 maps index 3 to cell3b and index 5 to cell3a.
            m_cell3Obj2 = holder.FindChild("cell3a");
            m_cell3bObj2 = holder.FindChild("cell3b");
            m_cell4Obj2 = holder.FindChild("cell4");
            if (m_cell1Obj2 != null && m_cell2Obj2 != null && m_cell3Obj2 != null && m_cell3bObj2 != null && m_cell4Obj2 != null)
            {
                // The array length is the child count, and slot i is filled from the child whose
                // name is the digits of i, so children must be named "0", "1", and so on. For
                // example, with three children named "0", "1" and "x", FindChild("2") finds
                // nothing and slot 2 stays null.
                m_cell1ObjText2 = new TextMesh[m_cell1Obj2.childCount];
                for (int i = 0; i < m_cell1Obj2.childCount; ++i)
                {
                    Transform t = m_cell1Obj2.FindChild(i.ToString());
                    if (t != null)
                    {
                        m_cell1ObjText2[i] = t.GetComponent<TextMesh>();
                        // Each numbered text goes on the "Popup" sorting layer at order 7, the
                        // same layer and order this file sets on every other popup 2 text.
                        t.renderer.sortingLayerName = "Popup";
                        t.renderer.sortingOrder = 7;
                    }
                }
                
                // The same naming rule and sorting setup repeat for cell2, cell3a, cell3b and
                // cell4.
                m_cell2ObjText2 = new TextMesh[m_cell2Obj2.childCount];
                for (int i = 0; i < m_cell2Obj2.childCount; ++i)
                {
                    Transform t = m_cell2Obj2.FindChild(i.ToString());
                    if (t != null)
                    {
                        m_cell2ObjText2[i] = t.GetComponent<TextMesh>();
                        t.renderer.sortingLayerName = "Popup";
                        t.renderer.sortingOrder = 7;
                    }
                }
                
                m_cell3ObjText2 = new TextMesh[m_cell3Obj2.childCount];
                for (int i = 0; i < m_cell3Obj2.childCount; ++i)
                {
                    Transform t = m_cell3Obj2.FindChild(i.ToString());
                    if (t != null)
                    {
                        m_cell3ObjText2[i] = t.GetComponent<TextMesh>();
                        t.renderer.sortingLayerName = "Popup";
                        t.renderer.sortingOrder = 7;
                    }
                }
                
                m_cell3bObjText2 = new TextMesh[m_cell3bObj2.childCount];
                for (int i = 0; i < m_cell3bObj2.childCount; ++i)
                {
                    Transform t = m_cell3bObj2.FindChild(i.ToString());
                    if (t != null)
                    {
                        m_cell3bObjText2[i] = t.GetComponent<TextMesh>();
                        t.renderer.sortingLayerName = "Popup";
                        t.renderer.sortingOrder = 7;
                    }
                }
                
                m_cell4ObjText2 = new TextMesh[m_cell4Obj2.childCount];
                for (int i = 0; i < m_cell4Obj2.childCount; ++i)
                {
                    Transform t = m_cell4Obj2.FindChild(i.ToString());
                    if (t != null)
                    {
                        m_cell4ObjText2[i] = t.GetComponent<TextMesh>();
                        t.renderer.sortingLayerName = "Popup";
                        t.renderer.sortingOrder = 7;
                    }
                }
            }
            // This runs whenever the holder exists, even if some icons were missing, so no icon is
            // visible until _UpdateUnitImage2 picks one.
            _HideAllUnitImage2();
        }
    }
    
     /// <summary>
     /// Deactivates each icon that was found. Null icons are skipped, so this can run before
     /// initialization without error.
     /// </summary>
     void _HideAllUnitImage2()
    {
        if (m_cell1Obj2 != null)
        {
            m_cell1Obj2.gameObject.SetActive(false);
        }
        
        if (m_cell2Obj2 != null)
        {
            m_cell2Obj2.gameObject.SetActive(false);
        }
        
        if (m_cell3Obj2 != null)
        {
            m_cell3Obj2.gameObject.SetActive(false);
        }
        
        if (m_cell3bObj2 != null)
        {
            m_cell3bObj2.gameObject.SetActive(false);
        }
        
        if (m_cell4Obj2 != null)
        {
            m_cell4Obj2.gameObject.SetActive(false);
        }
    }
    
     /// <summary>
     /// Shows at most one icon for player 2's chosen unit. It hides all icons, reads the slot's
     /// index from m_player2BasicIndex, m_player2TankIndex, m_player2SupportIndex or
     /// m_player2ScoutIndex, then activates the icon for that index.
     /// </summary>
     void _UpdateUnitImage2()
    {
        _HideAllUnitImage2();
        
        // The index stays 0 when no unit is selected. Both 0 and any value outside 1 to 5 reach
        // the default case, so every icon stays hidden.
        int index = 0;
        switch(m_curPlayer2UnitSelected)
        {
            case CurPlayerUnitSelected.BASIC:
                index = m_player2BasicIndex;
                break;
            case CurPlayerUnitSelected.TANK:
                index = m_player2TankIndex;
                break;
            case CurPlayerUnitSelected.SUPPORT:
                index = m_player2SupportIndex;
                break;
            case CurPlayerUnitSelected.SCOUT:
                index = m_player2ScoutIndex;
                break;
        }
        
        // The index maps to icons as follows: 1 to cell1, 2 to cell2, 3 to cell3b, 4 to cell4, and
        // 5 to cell3a (held in m_cell3Obj2). For example, a scout index of 5 activates the object
        // named "cell3a".
        switch(index)
        {
            case 1:
                if (m_cell1Obj2 != null)
                {
                    m_cell1Obj2.gameObject.SetActive(true);
                }
                break;
            case 2:
                if (m_cell2Obj2 != null)
                {
                    m_cell2Obj2.gameObject.SetActive(true);
                }
                break;
            case 3:
                if (m_cell3bObj2 != null)
                {
                    m_cell3bObj2.gameObject.SetActive(true);
                }
                break;
            case 4:
                if (m_cell4Obj2 != null)
                {
                    m_cell4Obj2.gameObject.SetActive(true);
                }
                break;
            case 5:
                if (m_cell3Obj2 != null)
                {
                    m_cell3Obj2.gameObject.SetActive(true);
                }
                break;
            default:
                break;
        }
    }
    
     /// <summary>
     /// Caches the SpriteRenderer at "right/EffectImage" in popup 2. A missing path leaves it null,
     /// and _UpdateEffectImage2 then returns at once.
     /// </summary>
     void _InitializeEffectImage2()
    {
        if (m_popup2Obj == null)
        {
            return;
        }
        
        m_effectImage2Obj = m_popup2Obj.transform.FindChild("right/EffectImage"); 
        if (m_effectImage2Obj != null)
        {
            m_effectImage2Renderer = m_effectImage2Obj.GetComponent<SpriteRenderer>();
        }
    }
    
     /// <summary>
     /// Chooses the effect sprite for player 2's unit. Scouts get a race-specific scout sprite.
     /// Support units get m_areaEffectImage for WBC and BACTERIA and m_unitEffectImage for VIRUS
     /// and PARASITE. Every other unit value, including no selection, gets m_unitEffectImage. A
     /// scout or support unit whose race matches no case keeps the previous sprite.
     /// </summary>
     void _UpdateEffectImage2()
    {
        if (m_effectImage2Renderer == null)
        {
            return;
        }
        
        if (m_curPlayer2UnitSelected == CurPlayerUnitSelected.SCOUT)
        {
            switch(m_curRace2Selected)
            {
                case CurRaceSelected.WBC:
                    m_effectImage2Renderer.sprite = m_wbcScoutImage;
                    break;
                case CurRaceSelected.BACTERIA:
                    m_effectImage2Renderer.sprite = m_bacScoutImage;
                    break;
                case CurRaceSelected.VIRUS:
                    m_effectImage2Renderer.sprite = m_virScoutImage;
                    break;
                case CurRaceSelected.PARASITE:
                    m_effectImage2Renderer.sprite = m_parScoutImage;
                    break;
                default:
                    break;
            }
        }
        else if (m_curPlayer2UnitSelected == CurPlayerUnitSelected.SUPPORT)
        {
            switch(m_curRace2Selected)
            {
                case CurRaceSelected.WBC:
                    m_effectImage2Renderer.sprite = m_areaEffectImage;
                    break;
                case CurRaceSelected.BACTERIA:
                    m_effectImage2Renderer.sprite = m_areaEffectImage;
                    break;
                case CurRaceSelected.VIRUS:
                    m_effectImage2Renderer.sprite = m_unitEffectImage;
                    break;
                case CurRaceSelected.PARASITE:
                    m_effectImage2Renderer.sprite = m_unitEffectImage;
                    break;
                default:
                    break;
            }
        }
        else
        {
            m_effectImage2Renderer.sprite = m_unitEffectImage;
        }
    }
    
     /// <summary>
     /// Caches the info TextMesh at "right/info" and puts its renderer on the "Popup" layer at
     /// order 7. The sorting settings are applied before the TextMesh lookup, so they hold even if
     /// that object has no TextMesh.
     /// </summary>
     void _InitializeUnitInfoPopupText2()
    {
        if (m_popup2Obj == null)
        {
            return;
        }
        
        m_unitInfoPopupTextObj2 = m_popup2Obj.transform.FindChild("right/info");
        if (m_unitInfoPopupTextObj2 != null)
        {
            m_unitInfoPopupTextObj2.renderer.sortingLayerName = "Popup";
            m_unitInfoPopupTextObj2.renderer.sortingOrder = 7;
            m_uniInfoPopupText2 = m_unitInfoPopupTextObj2.GetComponent<TextMesh>();
        }
    }
    
     /// <summary>
     /// This is the player 2 counterpart of _UpdateUnitInfoPopupText1, reading
     /// m_curPlayer2UnitSelected and m_curRace2Selected. The branch table is identical, so any text
     /// or branch change must be made in both methods to keep the two popups consistent.
     /// </summary>
     void _UpdateUnitInfoPopupText2()
    {
        if (m_uniInfoPopupText2 == null)
        {
            return;
        }
        
        switch(m_curPlayer2UnitSelected)
        {
            case CurPlayerUnitSelected.BASIC:
                if (m_curRace2Selected == CurRaceSelected.PARASITE)
                {
                    m_uniInfoPopupText2.text = PAR_BASIC_INFO_TEXT;
                }
                else 
                {
                    m_uniInfoPopupText2.text = "None";
                }
                break;
            case CurPlayerUnitSelected.TANK: 
                if (m_curRace2Selected == CurRaceSelected.PARASITE)
                {
                    // This is the same inline literal as the player 1 tank text and both virus
                    // support texts; edit all four together.
                    m_uniInfoPopupText2.text = "Gains +1 HP per turn\n" + 
                        "(maximum of 4 HP)";                  
                }
                else 
                {
                    m_uniInfoPopupText2.text = "None";
                }
                break;
            case CurPlayerUnitSelected.SUPPORT:
                if (m_curRace2Selected == CurRaceSelected.WBC)
                {
                    m_uniInfoPopupText2.text = WBC_SPECIAL_INFO_TEXT;
                }
                else if (m_curRace2Selected == CurRaceSelected.BACTERIA)
                {
                    m_uniInfoPopupText2.text = BAC_SPECIAL_INFO_TEXT;
                }
                else if (m_curRace2Selected == CurRaceSelected.VIRUS)
                {
                    m_uniInfoPopupText2.text = "Gains +1 HP per turn\n" +
                        "(maximum of 4 HP)";
                }
                else if (m_curRace2Selected == CurRaceSelected.PARASITE)
                {
                    m_uniInfoPopupText2.text = PAR_SPECIAL_INFO_TEXT; 
                }
                break;
            case CurPlayerUnitSelected.SCOUT:
                if (m_curRace2Selected == CurRaceSelected.WBC)
                {
                    m_uniInfoPopupText2.text = WBC_SCOUT_INFO_TEXT;
                }
                else if (m_curRace2Selected == CurRaceSelected.BACTERIA)
                {
                    m_uniInfoPopupText2.text = BAC_SCOUT_INFO_TEXT;
                }
                else if (m_curRace2Selected == CurRaceSelected.VIRUS)
                {
                    m_uniInfoPopupText2.text = VIR_SCOUT_INFO_TEXT;
                }
                else if (m_curRace2Selected == CurRaceSelected.PARASITE)
                {
                    m_uniInfoPopupText2.text = PAR_SCOUT_INFO_TEXT;
                }
                break;

        }
    }
    
     /// <summary>
     /// Caches the name TextMesh at "topText/name" with the same "Popup" layer and order 7 as the
     /// other popup texts.
     /// </summary>
     void _InitializeUnitNamePopupText2()
    {
        if (m_popup2Obj == null)
        {
            return;
        }
        
        m_unitNamePopupTextObj2 = m_popup2Obj.transform.FindChild("topText/name");
        if (m_unitNamePopupTextObj2 != null)
        {
            m_unitNamePopupTextObj2.renderer.sortingLayerName = "Popup";
            m_unitNamePopupTextObj2.renderer.sortingOrder = 7;
            m_unitNamePopupText2 = m_unitNamePopupTextObj2.GetComponent<TextMesh>();
        }
    }
    
     /// <summary>
     /// Writes the display name from a four-by-four table of inline names, chosen by race first and
     /// unit type second. For example, BACTERIA with SUPPORT gives "S. Aureus". When the race or
     /// unit matches no branch, the old name stays.
     /// </summary>
     void _UpdateUnitNamePopupText2()
    {
        if (m_unitNamePopupText2 == null)
        {
            return;
        }
        
        switch(m_curRace2Selected)
        {
            case CurRaceSelected.WBC:
                if (m_curPlayer2UnitSelected == CurPlayerUnitSelected.BASIC)
                {
                    m_unitNamePopupText2.text = "T-Cell";
                }
                else if (m_curPlayer2UnitSelected == CurPlayerUnitSelected.TANK)
                {
                    m_unitNamePopupText2.text = "Macrophage";
                }
                else if (m_curPlayer2UnitSelected == CurPlayerUnitSelected.SUPPORT)
                {
                    m_unitNamePopupText2.text = "Neutrophil";
                }
                else if (m_curPlayer2UnitSelected == CurPlayerUnitSelected.SCOUT)
                {
                    m_unitNamePopupText2.text = "B-Cell";
                }
                break;
            case CurRaceSelected.BACTERIA:
                if (m_curPlayer2UnitSelected == CurPlayerUnitSelected.BASIC)
                {
                    m_unitNamePopupText2.text = "Listeria";
                }
                else if (m_curPlayer2UnitSelected == CurPlayerUnitSelected.TANK)
                {
                    m_unitNamePopupText2.text = "Legionella";
                }
                else if (m_curPlayer2UnitSelected == CurPlayerUnitSelected.SUPPORT)
                {
                    m_unitNamePopupText2.text = "S. Aureus";
                }
                else if (m_curPlayer2UnitSelected == CurPlayerUnitSelected.SCOUT)
                {
                    m_unitNamePopupText2.text = "S. Pyogenes";
                }
                break;
            case CurRaceSelected.VIRUS:
                if (m_curPlayer2UnitSelected == CurPlayerUnitSelected.BASIC)
                {
                    m_unitNamePopupText2.text = "Parvovirus";
                }
                else if (m_curPlayer2UnitSelected == CurPlayerUnitSelected.TANK)
                {
                    m_unitNamePopupText2.text = "Rotavirus";
                }
                else if (m_curPlayer2UnitSelected == CurPlayerUnitSelected.SUPPORT)
                {
                    m_unitNamePopupText2.text = "Polio";
                }
                else if (m_curPlayer2UnitSelected == CurPlayerUnitSelected.SCOUT)
                {
                    m_unitNamePopupText2.text = "Rubivirus";
                }
                break;
            case CurRaceSelected.PARASITE:
                if (m_curPlayer2UnitSelected == CurPlayerUnitSelected.BASIC)
                {
                    m_unitNamePopupText2.text = "Plasmodium";
                }
                else if (m_curPlayer2UnitSelected == CurPlayerUnitSelected.TANK)
                {
                    m_unitNamePopupText2.text = "T. Brucei";
                }
                else if (m_curPlayer2UnitSelected == CurPlayerUnitSelected.SUPPORT)
                {
                    m_unitNamePopupText2.text = "E. Histolytica";
                }
                else if (m_curPlayer2UnitSelected == CurPlayerUnitSelected.SCOUT)
                {
                    m_unitNamePopupText2.text = "Trichomonas";
                }
                break;
            default:
                break;
        }
    }
    
     /// <summary>
     /// Caches the type TextMesh at "topText/type" with the shared "Popup" layer and order 7.
     /// </summary>
     void _InitializeUnitTypePopupText2()
    {
        if (m_popup2Obj == null)
        {
            return;
        }
        
        m_unitTypePopupTextObj2 = m_popup2Obj.transform.FindChild("topText/type");
        if (m_unitTypePopupTextObj2 != null)
        {
            m_unitTypePopupTextObj2.renderer.sortingLayerName = "Popup";
            m_unitTypePopupTextObj2.renderer.sortingOrder = 7;
            m_unitTypePopupText2 = m_unitTypePopupTextObj2.GetComponent<TextMesh>();
        }
    }
    
     /// <summary>
     /// Labels the unit slot without regard to race, and SUPPORT is shown as "Special Unit". When
     /// no unit is selected the label is left unchanged.
     /// </summary>
     void _UpdateUnitTypePopupText2()
    {
        if (m_unitTypePopupText2 == null)
        {
            return;
        }
        
        switch(m_curPlayer2UnitSelected)
        {
            case CurPlayerUnitSelected.BASIC:
                m_unitTypePopupText2.text = "Basic Unit";
                break;
            case CurPlayerUnitSelected.TANK:
                m_unitTypePopupText2.text = "Tank Unit";
                break;
            case CurPlayerUnitSelected.SUPPORT:
                m_unitTypePopupText2.text = "Special Unit";
                break;
            case CurPlayerUnitSelected.SCOUT:
                m_unitTypePopupText2.text = "Scout Unit";
                break;
        }
    }
    
     /// <summary>
     /// Caches the cost TextMesh at "topText/cost" and also puts the "topText/costLabel" text on
     /// the Popup layer. The label is not cached, because nothing in this file writes to it.
     /// </summary>
     void _InitializeUnitCostPopupText2()
    {
        if (m_popup2Obj == null)
        {
            return;
        }
        
        m_unitCostPopupTextObj2 = m_popup2Obj.transform.FindChild("topText/cost");
        if (m_unitCostPopupTextObj2 != null)
        {
            m_unitCostPopupTextObj2.renderer.sortingLayerName = "Popup";
            m_unitCostPopupTextObj2.renderer.sortingOrder = 7;
            m_unitCostPopupText2 = m_unitCostPopupTextObj2.GetComponent<TextMesh>();
        }
        
        Transform t = m_popup2Obj.transform.FindChild("topText/costLabel");
        if (t != null)
        {
            t.renderer.sortingLayerName = "Popup";
            t.renderer.sortingOrder = 7;
        }
    }
    
     /// <summary>
     /// Shows the cost of player 2's unit as "&lt;n&gt; ATP", read from m_unitParam.Weight. The
     /// table index is the race block times 4 plus the unit slot: WBC uses 0 to 3, BACTERIA 4 to 7,
     /// VIRUS 8 to 11 and PARASITE 12 to 15, with BASIC, TANK, SUPPORT and SCOUT at offsets 0 to 3.
     /// For example, BACTERIA TANK reads Weight[4 + 1] = Weight[5].
     /// </summary>
     void _UpdateUnitCostPopupText2()
    {
        if (m_unitCostPopupText2 == null)
        {
            return;
        }
        
        // The value stays 0 when no unit is selected or the race is unmatched, so the popup then
        // reads "0 ATP" instead of keeping the old cost. Once a race and unit are chosen,
        // m_unitParam must be set and Weight must hold at least 16 entries, or the lookup throws.
        int value = 0;
        switch(m_curPlayer2UnitSelected)
        {
            case CurPlayerUnitSelected.BASIC:
                if (m_curRace2Selected == CurRaceSelected.WBC)
                {
                    value = m_unitParam.Weight[0];
                }
                else if (m_curRace2Selected == CurRaceSelected.BACTERIA)
                {
                    value = m_unitParam.Weight[4];
                }
                else if (m_curRace2Selected == CurRaceSelected.VIRUS)
                {
                    value = m_unitParam.Weight[8];
                }
                else if (m_curRace2Selected == CurRaceSelected.PARASITE)
                {
                    value = m_unitParam.Weight[12];
                }
                break;
            case CurPlayerUnitSelected.TANK:
                if (m_curRace2Selected == CurRaceSelected.WBC)
                {
                    value = m_unitParam.Weight[1];
                }
                else if (m_curRace2Selected == CurRaceSelected.BACTERIA)
                {
                    value = m_unitParam.Weight[5];
                }
                else if (m_curRace2Selected == CurRaceSelected.VIRUS)
                {
                    value = m_unitParam.Weight[9];
                }
                else if (m_curRace2Selected == CurRaceSelected.PARASITE)
                {
                    value = m_unitParam.Weight[13];
                }
                break;
            case CurPlayerUnitSelected.SUPPORT:
                if (m_curRace2Selected == CurRaceSelected.WBC)
                {
                    value = m_unitParam.Weight[2];
                }
                else if (m_curRace2Selected == CurRaceSelected.BACTERIA)
                {
                    value = m_unitParam.Weight[6];
                }
                else if (m_curRace2Selected == CurRaceSelected.VIRUS)
                {
                    value = m_unitParam.Weight[10];
                }
                else if (m_curRace2Selected == CurRaceSelected.PARASITE)
                {
                    value = m_unitParam.Weight[14];
                }
                break;
            case CurPlayerUnitSelected.SCOUT:
                if (m_curRace2Selected == CurRaceSelected.WBC)
                {
                    value = m_unitParam.Weight[3];
                }
                else if (m_curRace2Selected == CurRaceSelected.BACTERIA)
                {
                    value = m_unitParam.Weight[7];
                }
                else if (m_curRace2Selected == CurRaceSelected.VIRUS)
                {
                    value = m_unitParam.Weight[11];
                }
                else if (m_curRace2Selected == CurRaceSelected.PARASITE)
                {
                    value = m_unitParam.Weight[15];
                }
                break;
        }
        
        m_unitCostPopupText2.text = value.ToString() + " ATP";
    }
    
     /// <summary>
     /// Caches the attack TextMesh at "left/attack" and puts the uncached "left/attackLabel" text
     /// on the Popup layer, the same pattern as the cost initializer.
     /// </summary>
     void _InitializeUnitAttackPopupText2()
    {
        if (m_popup2Obj == null)
        {
            return;
        }
        
        m_unitAttackPopupTextObj2 = m_popup2Obj.transform.FindChild("left/attack");
        if (m_unitAttackPopupTextObj2 != null)
        {
            m_unitAttackPopupTextObj2.renderer.sortingLayerName = "Popup";
            m_unitAttackPopupTextObj2.renderer.sortingOrder = 7;
            m_unitAttackPopupText2 = m_unitAttackPopupTextObj2.GetComponent<TextMesh>();
        }
        
        Transform t = m_popup2Obj.transform.FindChild("left/attackLabel");
        if (t != null)
        {
            t.renderer.sortingLayerName = "Popup";
            t.renderer.sortingOrder = 7;
        }
    }
    
     /// <summary>
     /// Shows the attack of player 2's unit from m_unitParam.Attacks, using the same layout of race
     /// block times 4 plus slot as the cost table. For example, PARASITE SCOUT reads Attacks[12 +
     /// 3] = Attacks[15]. It falls back to 0 in the same cases as the cost, and Attacks needs at
     /// least 16 entries.
     /// </summary>
     void _UpdateUnitAttackPopupText2()
    {
        if (m_unitAttackPopupText2 == null)
        {
            return;
        }
        
        int value = 0;
        switch(m_curPlayer2UnitSelected)
        {
            case CurPlayerUnitSelected.BASIC:
                if (m_curRace2Selected == CurRaceSelected.WBC)
                {
                    value = m_unitParam.Attacks[0];
                }
                else if (m_curRace2Selected == CurRaceSelected.BACTERIA)
                {
                    value = m_unitParam.Attacks[4];
                }
                else if (m_curRace2Selected == CurRaceSelected.VIRUS)
                {
                    value = m_unitParam.Attacks[8];
                }
                else if (m_curRace2Selected == CurRaceSelected.PARASITE)
                {
                    value = m_unitParam.Attacks[12];
                }
                break;
            case CurPlayerUnitSelected.TANK:
                if (m_curRace2Selected == CurRaceSelected.WBC)
                {
                    value = m_unitParam.Attacks[1];
                }
                else if (m_curRace2Selected == CurRaceSelected.BACTERIA)
                {
                    value = m_unitParam.Attacks[5];
                }
                else if (m_curRace2Selected == CurRaceSelected.VIRUS)
                {
                    value = m_unitParam.Attacks[9];
                }
                else if (m_curRace2Selected == CurRaceSelected.PARASITE)
                {
                    value = m_unitParam.Attacks[13];
                }
                break;
            case CurPlayerUnitSelected.SUPPORT:
                if (m_curRace2Selected == CurRaceSelected.WBC)
                {
                    value = m_unitParam.Attacks[2];
                }
                else if (m_curRace2Selected == CurRaceSelected.BACTERIA)
                {
                    value = m_unitParam.Attacks[6];
                }
                else if (m_curRace2Selected == CurRaceSelected.VIRUS)
                {
                    value = m_unitParam.Attacks[10];
                }
                else if (m_curRace2Selected == CurRaceSelected.PARASITE)
                {
                    value = m_unitParam.Attacks[14];
                }
                break;
            case CurPlayerUnitSelected.SCOUT:
                if (m_curRace2Selected == CurRaceSelected.WBC)
                {
                    value = m_unitParam.Attacks[3];
                }
                else if (m_curRace2Selected == CurRaceSelected.BACTERIA)
                {
                    value = m_unitParam.Attacks[7];
                }
                else if (m_curRace2Selected == CurRaceSelected.VIRUS)
                {
                    value = m_unitParam.Attacks[11];
                }
                else if (m_curRace2Selected == CurRaceSelected.PARASITE)
                {
                    value = m_unitParam.Attacks[15];
                }
                break;
        }
        
        // Unlike the cost text, the attack number is shown bare, with no unit suffix.
        m_unitAttackPopupText2.text = value.ToString();
    }
}
