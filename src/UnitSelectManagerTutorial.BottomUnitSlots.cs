/*
 * Builds and drives the four bottom unit slots of the tutorial's unit selection screen: basic,
 * tank, support and scout. Each _InitializeBottom* method finds its slot's child transforms under
 * m_unitSelectObj, caches their renderers and text meshes, puts the text on the Popup sorting
 * layer and attaches a TapButton to the slot's remove button. A remove tap is split into a start
 * handler that checks state and shows the pressed sprite, and an end handler that refunds the
 * slot's price into m_currentAtpLeft, lowers the counts, refreshes the bottom display and removes
 * a race-specific unit from the player. Confirm buttons choose which slot is selected, and
 * SetUnitToPlace with AddInstruction let the tutorial restrict that choice and advance its text.
 */
using UnityEngine;

public partial class UnitSelectManagerTutorial : MonoBehaviour
{
    /// <summary>
    /// Copies each top attack value into the matching bottom slot text. Round-tripping through
    /// int.Parse and ToString normalises the number, so a top text of "007" shows as "7"; int.Parse
    /// throws FormatException if the top text is not a plain integer. Only the bottom texts are
    /// null-checked, so a slot whose bottom text mesh was not found is skipped. Every remove end
    /// handler calls this after its counts change.
    /// </summary>
    private void _UpdateBottomUnitAttack()
    {
        if(m_bottomBasicAttackText != null)
        {
            m_bottomBasicAttackText.text    = int.Parse(m_topAttackBasicText.text).ToString();
        }
        
        if(m_bottomTankAttackText != null)
        {
            m_bottomTankAttackText.text     = int.Parse(m_topAttackTankText.text).ToString();
        }

        if(m_bottomSupportAttackText != null)
        {
            m_bottomSupportAttackText.text  = int.Parse(m_topAttackSupportText.text).ToString();
        }

        if(m_bottomScoutAttackText != null)
        {
            m_bottomScoutAttackText.text    = int.Parse(m_topAttackScoutText.text).ToString();
        }
    }

    ////////////////////////////////////////////////////////////
    ////////////////////        BASIC       ////////////////////
    ////////////////////////////////////////////////////////////
    private void _InitializeBottomBasic()
    {
        // Without the root object nothing can be found, so the whole setup is skipped, including
        // the sprite loads below; the slot fields then stay unset and later code relies on its own
        // null checks.
        if(m_unitSelectObj == null)
        {
            return;
        }

        // These shared remove sprites are loaded only here, yet the tank, support and scout remove
        // handlers swap to them too, so this basic initializer has to run before any remove button
        // is tapped; Resources.Load returns null for a path it cannot find, which would leave the
        // button with no sprite.
        m_removeButtonNormalSprite  = Resources.Load<Sprite>(REMOVE_BUTTON_NORMAL);
        m_removeButtonSelectSprite  = Resources.Load<Sprite>(REMOVE_BUTTON_SELECT);

        // The four race highlight sprites are loaded here as well, but only cached in fields; this
        // method assigns none of them to a renderer.
        m_bacHighlightSprite        = Resources.Load<Sprite>(BAC_HIGHLIGHT);
        m_wbcHighlightSprite        = Resources.Load<Sprite>(WBC_HIGHLIGHT);
        m_virHighlightSprite        = Resources.Load<Sprite>(VIR_HIGHLIGHT);
        m_parHighlightSprite        = Resources.Load<Sprite>(PAR_HIGHLIGHT);

        // Slot 1 under Bottom/UnitHolder is the basic slot; tank, support and scout use Unit2 to
        // Unit4 and Box2 to Box4 with the same child layout.
        m_bottomBasicObj            = m_unitSelectObj.transform.FindChild("Bottom/UnitHolder/Unit1");
        if(m_bottomBasicObj != null)
        {
            m_bottomBasicImageObj   = m_bottomBasicObj.FindChild("Image");
            if(m_bottomBasicImageObj != null)
            {
                // The highlight is a child of the image, so it can only be found when the image
                // exists; a missing highlight still lets the image renderer below be cached.
                m_bottomBasicHighlight = m_bottomBasicImageObj.FindChild("Highlight");
                if(m_bottomBasicHighlight != null)
                {
                    m_bottomBasicHighlightRenderer = m_bottomBasicHighlight.GetComponent<SpriteRenderer>();
                }

                m_bottomBasicImageRenderer = m_bottomBasicImageObj.GetComponent<SpriteRenderer>();
            }

            // Text meshes go on the Popup sorting layer at order 10; the box label below uses the
            // same layer at order 11, so it draws above these texts.
            m_bottomBasicAttackText     = m_bottomBasicObj.FindChild("Frame/AttackText").GetComponent<TextMesh>();
            if(m_bottomBasicAttackText != null)
            {
                m_bottomBasicAttackText.renderer.sortingLayerName = "Popup";
                m_bottomBasicAttackText.renderer.sortingOrder = 10;
            }

            m_bottomBasicQtyText        = m_bottomBasicObj.FindChild("Frame/QtyText").GetComponent<TextMesh>();
            if(m_bottomBasicQtyText != null)
            {
                m_bottomBasicQtyText.renderer.sortingLayerName = "Popup";
                m_bottomBasicQtyText.renderer.sortingOrder = 10;
            }

            m_bottomBasicRemoveButtonObj = m_bottomBasicObj.FindChild("RemoveButton");
            if(m_bottomBasicRemoveButtonObj != null)
            {
                m_bottomBasicRemoveRenderer = m_bottomBasicRemoveButtonObj.GetComponent<SpriteRenderer>();

                // The TapButton is added at runtime with AddComponent, so calling this initializer
                // a second time would put a second TapButton on the same object; its start and end
                // delegates go to this slot's remove handlers.
                m_bottomBasicRemoveButton   = m_bottomBasicRemoveButtonObj.gameObject.AddComponent<TapButton>();
                if(m_bottomBasicRemoveButton != null)
                {
                    m_bottomBasicRemoveButton.Initialize();
                    m_bottomBasicRemoveButton.SetStartDelegate(_OnBasicRemoveButtonTap);
                    m_bottomBasicRemoveButton.SetEndDelegate(_OnBasicRemoveButtonTapEnd);
                }
            }
        }

        // The box is looked up separately from Unit1, so its label is configured even when the
        // unit slot itself is missing.
        m_bottomBasicBox            = m_unitSelectObj.transform.FindChild("Bottom/UnitHolder/Box1");
        if(m_bottomBasicBox != null)
        {
            Transform textTransform = m_bottomBasicBox.FindChild("Text");
            if(textTransform != null)
            {
                textTransform.renderer.sortingLayerName     = "Popup";
                textTransform.renderer.sortingOrder         = 11;
            }
        }
    }

    /// <summary>
    /// Start handler for the basic remove button: ignores taps unless the screen is in
    /// State.ACTIVE, then plays the click sound, shows the pressed sprite and calls OnPress on the
    /// button. The refund and unit removal happen only in the end handler.
    /// </summary>
    private void _OnBasicRemoveButtonTap()
    {
        if(m_bottomBasicRemoveButton == null
            || m_state != State.ACTIVE)
        {
            return;
        }

        _PlayButtonClickSound();

        if(m_bottomBasicRemoveRenderer != null)
        {
            m_bottomBasicRemoveRenderer.sprite = m_removeButtonSelectSprite;
        }

        m_bottomBasicRemoveButton.OnPress();
    }

    /// <summary>
    /// End handler for the basic remove button. It restores the normal sprite, undoes one basic
    /// pick and refunds its price, then refreshes the display and removes one unit of the race's
    /// basic type from the player. The m_state check lives only in the start handler, and no count
    /// is checked here.
    /// </summary>
    private void _OnBasicRemoveButtonTapEnd()
    {
        if(m_bottomBasicRemoveRenderer != null)
        {
            m_bottomBasicRemoveRenderer.sprite = m_removeButtonNormalSprite;
        }

        // Both basic and m_basicUnitCount drop by one per removal; they are decremented
        // separately, with the ATP refund in between.
        basic--;

        // The refund is read back from the top get-button label, so it matches whatever price that
        // label shows now. Example: label "3" with m_currentAtpLeft at 5 gives 8, and
        // _UpdateATPLeft then redraws the value.
        int getButtonPrice                = int.Parse(m_topBasicGetButtonText.text);
        m_currentAtpLeft                += getButtonPrice;
        _UpdateATPLeft();

        m_basicUnitCount--;

        // These refreshes run after both counters change, so slot, quantity and attack texts
        // reflect the new counts before the total attack points are recomputed.
        _UpdateBottomUnits();
        _UpdateBottomUnitCount();
        _UpdateBottomUnitAttack();

        _UpdateTotalAttackPoints();

        // Each race maps to its own basic unit type; a race outside these four cases leaves
        // DEFAULT, which is what _RemoveUnitFromPlayer then receives.
        UnitManager.UNIT_TYPE unitType = UnitManager.UNIT_TYPE.DEFAULT;

        switch(_GetCurRace())
        {
            case QuestManager.RACE.WBC:     unitType = UnitManager.UNIT_TYPE.WBC_TCELL;     break;
            case QuestManager.RACE.BAC:     unitType = UnitManager.UNIT_TYPE.BAC_LISTE;    break;
            case QuestManager.RACE.VIR:     unitType = UnitManager.UNIT_TYPE.VIR_PARVO;     break;
            case QuestManager.RACE.PAR:     unitType = UnitManager.UNIT_TYPE.PAR_PLASM;     break;
        }

        _RemoveUnitFromPlayer(unitType);
    }
    //////////////////////////////////////////////////////////
    ////////////////////        TANK       ////////////////////
    //////////////////////////////////////////////////////////
    private void _InitializeBottomTank()
    {
        // Same lookup and setup as the basic slot, using Unit2 and Box2; the remove sprites it
        // later shows come from _InitializeBottomBasic.
        if(m_unitSelectObj == null)
        {
            return;
        }

        m_bottomTankObj                 = m_unitSelectObj.transform.FindChild("Bottom/UnitHolder/Unit2");
        if(m_bottomTankObj != null)
        {
            m_bottomTankImageObj        = m_bottomTankObj.FindChild("Image");
            if(m_bottomTankImageObj != null)
            {
                m_bottomTankHighlight   = m_bottomTankImageObj.FindChild("Highlight");
                if(m_bottomTankHighlight != null)
                {
                    m_bottomTankHighlightRenderer = m_bottomTankHighlight.GetComponent<SpriteRenderer>();
                }
                m_bottomTankImageRenderer = m_bottomTankImageObj.GetComponent<SpriteRenderer>();
            }

            m_bottomTankAttackText      = m_bottomTankObj.FindChild("Frame/AttackText").GetComponent<TextMesh>();
            if(m_bottomTankAttackText != null)
            {
                m_bottomTankAttackText.renderer.sortingLayerName = "Popup";
                m_bottomTankAttackText.renderer.sortingOrder = 10;
            }
            
            m_bottomTankQtyText         = m_bottomTankObj.FindChild("Frame/QtyText").GetComponent<TextMesh>();
            if(m_bottomTankQtyText != null)
            {
                m_bottomTankQtyText.renderer.sortingLayerName = "Popup";
                m_bottomTankQtyText.renderer.sortingOrder = 10;
            }

            m_bottomTankRemoveButtonObj = m_bottomTankObj.FindChild("RemoveButton");
            if(m_bottomTankRemoveButtonObj != null)
            {
                m_bottomTankRemoveRenderer = m_bottomTankRemoveButtonObj.GetComponent<SpriteRenderer>();

                m_bottomTankRemoveButton = m_bottomTankRemoveButtonObj.gameObject.AddComponent<TapButton>();
                if(m_bottomTankRemoveButton != null)
                {
                    m_bottomTankRemoveButton.Initialize();
                    m_bottomTankRemoveButton.SetStartDelegate(_OnTankRemoveButtonTap);
                    m_bottomTankRemoveButton.SetEndDelegate(_OnTankRemoveButtonTapEnd);
                }
            }
        }

        m_bottomTankBox                 = m_unitSelectObj.transform.FindChild("Bottom/UnitHolder/Box2");
        if(m_bottomTankBox != null)
        {
            Transform textTransform = m_bottomTankBox.FindChild("Text");
            if(textTransform != null)
            {
                textTransform.renderer.sortingLayerName     = "Popup";
                textTransform.renderer.sortingOrder         = 11;
            }
        }
    }

    /// <summary>
    /// Same guard and pressed-sprite swap as the basic remove start handler, for the tank slot.
    /// </summary>
    private void _OnTankRemoveButtonTap()
    {
        if(m_bottomTankRemoveButton == null || 
            m_state != State.ACTIVE)
        {
            return;
        }

        _PlayButtonClickSound();

        if(m_bottomTankRemoveRenderer != null)
        {
            m_bottomTankRemoveRenderer.sprite = m_removeButtonSelectSprite;
        }

        m_bottomTankRemoveButton.OnPress();
    }

    /// <summary>
    /// Tank counterpart of the basic remove end handler: decrements tank and m_tankUnitCount,
    /// refunds the price parsed from the top tank get-button label, refreshes the bottom display
    /// and removes the race's tank unit type.
    /// </summary>
    private void    _OnTankRemoveButtonTapEnd()
    {
        if(m_bottomTankRemoveRenderer != null)
        {
            m_bottomTankRemoveRenderer.sprite = m_removeButtonNormalSprite;
        }

        tank--;

        int getButtonPrice                = int.Parse(m_topTankGetButtonText.text);
        m_currentAtpLeft                += getButtonPrice;
        _UpdateATPLeft();

        m_tankUnitCount--;

        _UpdateBottomUnits();
        _UpdateBottomUnitCount();
        _UpdateBottomUnitAttack();

        _UpdateTotalAttackPoints();

        // Race to tank unit mapping; any other race passes DEFAULT.
        UnitManager.UNIT_TYPE unitType = UnitManager.UNIT_TYPE.DEFAULT;

        switch(_GetCurRace())
        {
            case QuestManager.RACE.WBC:     unitType = UnitManager.UNIT_TYPE.WBC_MACRO;     break;
            case QuestManager.RACE.BAC:     unitType = UnitManager.UNIT_TYPE.BAC_LEGIO;     break;
            case QuestManager.RACE.VIR:     unitType = UnitManager.UNIT_TYPE.VIR_ROTAV;     break;
            case QuestManager.RACE.PAR:     unitType = UnitManager.UNIT_TYPE.PAR_AFTRY;     break;
        }

        _RemoveUnitFromPlayer(unitType);
    }
    ///////////////////////////////////////////////////////////
    ////////////////////        SUPPORT       ////////////////////
    ///////////////////////////////////////////////////////////
    private void _InitializeBottomSupport()
    {
        // Support slot setup against Unit3 and Box3, matching the basic slot's layout and sorting
        // orders.
        if(m_unitSelectObj == null)
        {
            return;
        }

        m_bottomSupportObj              = m_unitSelectObj.transform.FindChild("Bottom/UnitHolder/Unit3");
        if(m_bottomSupportObj != null)
        {
            m_bottomSupportImageObj     = m_bottomSupportObj.FindChild("Image");
            if(m_bottomSupportImageObj != null)
            {
                m_bottomSupportHighlight = m_bottomSupportImageObj.FindChild("Highlight");
                if(m_bottomSupportHighlight != null)
                {
                    m_bottomSupportHighlightRenderer = m_bottomSupportHighlight.GetComponent<SpriteRenderer>();
                }
                m_bottomSupportImageRenderer = m_bottomSupportImageObj.GetComponent<SpriteRenderer>();
            }

            m_bottomSupportAttackText   = m_bottomSupportObj.FindChild("Frame/AttackText").GetComponent<TextMesh>();
            if(m_bottomSupportAttackText != null)
            {
                m_bottomSupportAttackText.renderer.sortingLayerName = "Popup";
                m_bottomSupportAttackText.renderer.sortingOrder = 10;
            }
            
            m_bottomSupportQtyText      = m_bottomSupportObj.FindChild("Frame/QtyText").GetComponent<TextMesh>();
            if(m_bottomSupportQtyText != null)
            {
                m_bottomSupportQtyText.renderer.sortingLayerName = "Popup";
                m_bottomSupportQtyText.renderer.sortingOrder = 10;
            }

            m_bottomSupportRemoveButtonObj = m_bottomSupportObj.FindChild("RemoveButton");
            if(m_bottomSupportRemoveButtonObj != null)
            {
                m_bottomSupportRemoveRenderer = m_bottomSupportRemoveButtonObj.GetComponent<SpriteRenderer>();

                m_bottomSupportRemoveButton = m_bottomSupportRemoveButtonObj.gameObject.AddComponent<TapButton>();
                if(m_bottomSupportRemoveButton != null)
                {
                    m_bottomSupportRemoveButton.Initialize();
                    m_bottomSupportRemoveButton.SetStartDelegate(_OnSupportRemoveButtonTap);
                    m_bottomSupportRemoveButton.SetEndDelegate(_OnSupportRemoveButtonTapEnd);
                }
            }
        }

        m_bottomSupportBox              = m_unitSelectObj.transform.FindChild("Bottom/UnitHolder/Box3");
        if(m_bottomSupportBox != null)
        {
            Transform textTransform = m_bottomSupportBox.FindChild("Text");
            if(textTransform != null)
            {
                textTransform.renderer.sortingLayerName     = "Popup";
                textTransform.renderer.sortingOrder         = 11;
            }
        }
    }

    /// <summary>
    /// Support start handler, guarded by the button and State.ACTIVE like the other three.
    /// </summary>
    private void _OnSupportRemoveButtonTap()
    {
        if(m_bottomSupportRemoveButton == null || 
            m_state != State.ACTIVE)
        {
            return;
        }

        _PlayButtonClickSound();

        if(m_bottomSupportRemoveRenderer != null)
        {
            m_bottomSupportRemoveRenderer.sprite = m_removeButtonSelectSprite;
        }

        m_bottomSupportRemoveButton.OnPress();
    }

    private void    _OnSupportRemoveButtonTapEnd()
    {
        if(m_bottomSupportRemoveRenderer != null)
        {
            m_bottomSupportRemoveRenderer.sprite = m_removeButtonNormalSprite;
        }

        // The support slot's pick counter is the field named special, decremented alongside
        // m_supportUnitCount below.
        special--;

        int getButtonPrice                = int.Parse(m_topSupportGetButtonText.text);
        m_currentAtpLeft                += getButtonPrice;
        _UpdateATPLeft();

        m_supportUnitCount--;

        _UpdateBottomUnits();
        _UpdateBottomUnitCount();
        _UpdateBottomUnitAttack();

        _UpdateTotalAttackPoints();

        UnitManager.UNIT_TYPE unitType = UnitManager.UNIT_TYPE.DEFAULT;

        // Race to support unit mapping; other races pass DEFAULT.
        switch(_GetCurRace())
        {
            case QuestManager.RACE.WBC:     unitType = UnitManager.UNIT_TYPE.WBC_NETRO;     break;
            case QuestManager.RACE.BAC:     unitType = UnitManager.UNIT_TYPE.BAC_STAUR;      break;
            case QuestManager.RACE.VIR:     unitType = UnitManager.UNIT_TYPE.VIR_PICOR;     break;
            case QuestManager.RACE.PAR:     unitType = UnitManager.UNIT_TYPE.PAR_AMOEB;     break;
        }

        _RemoveUnitFromPlayer(unitType);
    }

    ////////////////////////////////////////////////////////
    ////////////////////        SCOUT       ////////////////////
    ////////////////////////////////////////////////////////
    private void _InitializeBottomScout()
    {
        // Scout slot setup against Unit4 and Box4, same as the other three slots.
        if(m_unitSelectObj == null)
        {
            return;
        }

        m_bottomScoutObj                = m_unitSelectObj.transform.FindChild("Bottom/UnitHolder/Unit4");
        if(m_bottomScoutObj != null)
        {
            m_bottomScoutImageObj       = m_bottomScoutObj.FindChild("Image");
            if(m_bottomScoutImageObj != null)
            {
                m_bottomScoutHighlight  = m_bottomScoutImageObj.FindChild("Highlight");
                if(m_bottomScoutHighlight != null)
                {
                    m_bottomScoutHighlightRenderer = m_bottomScoutHighlight.GetComponent<SpriteRenderer>();
                }
                m_bottomScoutImageRenderer = m_bottomScoutImageObj.GetComponent<SpriteRenderer>();
            }

            m_bottomScoutAttackText     = m_bottomScoutObj.FindChild("Frame/AttackText").GetComponent<TextMesh>();
            if(m_bottomScoutAttackText != null)
            {
                m_bottomScoutAttackText.renderer.sortingLayerName = "Popup";
                m_bottomScoutAttackText.renderer.sortingOrder = 10;
            }
            
            m_bottomScoutQtyText        = m_bottomScoutObj.FindChild("Frame/QtyText").GetComponent<TextMesh>();
            if(m_bottomScoutQtyText != null)
            {
                m_bottomScoutQtyText.renderer.sortingLayerName = "Popup";
                m_bottomScoutQtyText.renderer.sortingOrder = 10;
            }

            m_bottomScoutRemoveButtonObj = m_bottomScoutObj.FindChild("RemoveButton");
            if(m_bottomScoutRemoveButtonObj != null)
            {
                m_bottomScoutRemoveRenderer = m_bottomScoutRemoveButtonObj.GetComponent<SpriteRenderer>();
                
                m_bottomScoutRemoveButton   = m_bottomScoutRemoveButtonObj.gameObject.AddComponent<TapButton>();
                if(m_bottomScoutRemoveButton != null)
                {
                    m_bottomScoutRemoveButton.Initialize();
                    m_bottomScoutRemoveButton.SetStartDelegate(_OnScoutRemoveButtonTap);
                    m_bottomScoutRemoveButton.SetEndDelegate(_OnScoutRemoveButtonTapEnd);
                }
            }
        }

        m_bottomScoutBox                = m_unitSelectObj.transform.FindChild("Bottom/UnitHolder/Box4");
        if(m_bottomScoutBox != null)
        {
            Transform textTransform = m_bottomScoutBox.FindChild("Text");
            if(textTransform != null)
            {
                textTransform.renderer.sortingLayerName     = "Popup";
                textTransform.renderer.sortingOrder         = 11;
            }
        }
    }

    /// <summary>
    /// Scout start handler with the same guard and pressed sprite.
    /// </summary>
    private void _OnScoutRemoveButtonTap()
    {
        if(m_bottomScoutRemoveButton == null || 
            m_state != State.ACTIVE)
        {
            return;
        }

        _PlayButtonClickSound();

        if(m_bottomScoutRemoveRenderer != null)
        {
            m_bottomScoutRemoveRenderer.sprite = m_removeButtonSelectSprite;
        }

        m_bottomScoutRemoveButton.OnPress();
    }

    /// <summary>
    /// Scout end handler: decrements scout and m_scoutUnitCount, refunds the scout get-button price
    /// and removes the race's scout unit type.
    /// </summary>
    private void    _OnScoutRemoveButtonTapEnd()
    {
        if(m_bottomScoutRemoveRenderer != null)
        {
            m_bottomScoutRemoveRenderer.sprite = m_removeButtonNormalSprite;
        }

        scout--;

        int getButtonPrice                = int.Parse(m_topScoutGetButtonText.text);
        m_currentAtpLeft                += getButtonPrice;
        _UpdateATPLeft();

        m_scoutUnitCount--;

        _UpdateBottomUnits();
        _UpdateBottomUnitCount();
        _UpdateBottomUnitAttack();

        _UpdateTotalAttackPoints();

        UnitManager.UNIT_TYPE unitType = UnitManager.UNIT_TYPE.DEFAULT;

        // Race to scout unit mapping; other races pass DEFAULT.
        switch(_GetCurRace())
        {
            case QuestManager.RACE.WBC:     unitType = UnitManager.UNIT_TYPE.WBC_BCELL;     break;
            case QuestManager.RACE.BAC:     unitType = UnitManager.UNIT_TYPE.BAC_STPYO;     break;
            case QuestManager.RACE.VIR:     unitType = UnitManager.UNIT_TYPE.VIR_RUBIV;     break;
            case QuestManager.RACE.PAR:     unitType = UnitManager.UNIT_TYPE.PAR_TRICH;     break;
        }

        _RemoveUnitFromPlayer(unitType);
    }
    /// <summary>
    /// Lets the tutorial opt into advancing its text when the tank confirm button completes;
    /// nothing in this class part clears the flag again.
    /// </summary>
    public void AddInstruction()
    {
        b_addInstruction = true;
    }
    /// <summary>
    /// Locks the confirm selection to one slot: 0 means basic, 1 tank, 2 scout, and there is no
    /// case for support. The flag is set before the switch, so any other value still turns the lock
    /// on but leaves m_forcedUnit as it was. With the lock on, a confirm tap on any slot other than
    /// m_forcedUnit is ignored.
    /// </summary>
    public void SetUnitToPlace(int type)
    {
        b_forcedUnitActive = true;
        switch(type)
        {
            case 0:
                {
                    m_forcedUnit = CurUnitSelected.BASIC;
                }break;
            case 1:
                {
                    m_forcedUnit = CurUnitSelected.TANK;
                }break;
            case 2:
                {
                    m_forcedUnit = CurUnitSelected.SCOUT;
                }break;
        }
    }
    //////////////////////////////////////////////////////
    ////////////////////        CONFIRM       ////////////////////
    //////////////////////////////////////////////////////
    private void _InitializeBottomConfirmButton()
    {
        // Sprites are loaded before the buttons are built, and all four confirm buttons are hidden
        // once created, so they stay invisible until _ShowBottomConfirmButton is called.
        _InitializeAllConfirmHexSprites();

        _InitializeBasicConfirmButton();
        _InitializeTankConfirmButton();
        _InitializeSupportConfirmButton();
        _InitializeScoutConfirmButton();

        _HideBottomConfirmButton();
    }

    /// <summary>
    /// Makes the four confirm buttons visible; each is null-checked, so a slot whose ConfirmButton
    /// child was not found is skipped. _HideBottomConfirmButton below is the exact reverse.
    /// </summary>
    private void _ShowBottomConfirmButton()
    {
        if(m_bottomBasicConfirmButtonObj != null)
        {
            m_bottomBasicConfirmButtonObj.gameObject.SetActive(true);
        }

        if(m_bottomTankConfirmButtonObj != null)
        {
            m_bottomTankConfirmButtonObj.gameObject.SetActive(true);
        }
        
          
        if(m_bottomSupportConfirmButtonObj != null)
        {
            m_bottomSupportConfirmButtonObj.gameObject.SetActive(true);
        }

        if(m_bottomScoutConfirmButtonObj != null)
        {
            m_bottomScoutConfirmButtonObj.gameObject.SetActive(true);
        }
    }

    private void _HideBottomConfirmButton()
    {
        if(m_bottomBasicConfirmButtonObj != null)
        {
            m_bottomBasicConfirmButtonObj.gameObject.SetActive(false);
        }

        if(m_bottomTankConfirmButtonObj != null)
        {
            m_bottomTankConfirmButtonObj.gameObject.SetActive(false);
        }
        
          
        if(m_bottomSupportConfirmButtonObj != null)
        {
            m_bottomSupportConfirmButtonObj.gameObject.SetActive(false);
        }

        if(m_bottomScoutConfirmButtonObj != null)
        {
            m_bottomScoutConfirmButtonObj.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Allocates one sprite array per slot from its path table and fills them in one loop. The loop
    /// bound comes from the basic array only, so the tank, support and scout path tables must be at
    /// least as long as the basic one or indexing throws IndexOutOfRangeException; if one is
    /// longer, its extra entries stay null.
    /// </summary>
    private void _InitializeAllConfirmHexSprites()
    {
        m_confirmBasicHexSprites    = new Sprite[CONFIRM_BASIC_SPRITE_PATH.Length];
        m_confirmTankHexSprites     = new Sprite[CONFIRM_TANK_SPRITE_PATH.Length];
        m_confirmSupportHexSprites  = new Sprite[CONFIRM_SUPPORT_SPRITE_PATH.Length];
        m_confirmScoutHexSprites    = new Sprite[CONFIRM_SCOUT_SPRITE_PATH.Length];


        for(int i = 0; i < m_confirmBasicHexSprites.Length; i++)
        {
            m_confirmBasicHexSprites[i]     = Resources.Load<Sprite>(CONFIRM_BASIC_SPRITE_PATH[i]);
            m_confirmTankHexSprites[i]      = Resources.Load<Sprite>(CONFIRM_TANK_SPRITE_PATH[i]);
            m_confirmSupportHexSprites[i]   = Resources.Load<Sprite>(CONFIRM_SUPPORT_SPRITE_PATH[i]);
            m_confirmScoutHexSprites[i]     = Resources.Load<Sprite>(CONFIRM_SCOUT_SPRITE_PATH[i]);
        }
    }

    /// <summary>
    /// Attaches a NormalButton to Unit1's ConfirmButton child and routes its start and end
    /// delegates to the basic confirm handlers; the tank version below does the same for Unit2.
    /// </summary>
    private void _InitializeBasicConfirmButton()
    {
        if(m_unitSelectObj == null)
        {
            return;
        }

        m_bottomBasicConfirmButtonObj = m_unitSelectObj.transform.FindChild("Bottom/UnitHolder/Unit1/ConfirmButton");

        if(m_bottomBasicConfirmButtonObj != null)
        {
            m_bottomBasicConfirmButton = m_bottomBasicConfirmButtonObj.gameObject.AddComponent<NormalButton>();
            if(m_bottomBasicConfirmButton != null)
            {
                m_bottomBasicConfirmButton.Initialize();
                m_bottomBasicConfirmButton.SetStartDelegate(_OnBasicConfirmButtonTap);
                m_bottomBasicConfirmButton.SetEndDelegate(_OnBasicConfirmButtonTapEnd);
            }
        }
    }

    /// <summary>
    /// Ignores the tap when the button is missing, the screen is not ACTIVE, no basic units are
    /// picked, basic is already the confirmed slot, or a lock is on for another slot. Example:
    /// after SetUnitToPlace(1), m_forcedUnit is TANK and b_forcedUnitActive is true, so this
    /// returns early.
    /// </summary>
    private void _OnBasicConfirmButtonTap()
    {
        if(m_bottomBasicConfirmButton == null
            || m_state != State.ACTIVE
            || m_basicUnitCount <= 0
            || m_curUnitConfirmSelected == CurUnitSelected.BASIC
            || ((m_forcedUnit != CurUnitSelected.BASIC) && b_forcedUnitActive))
        {
            return;
        }

        _PlayButtonClickSound();

        m_bottomBasicConfirmButton.OnPress();
    }

    /// <summary>
    /// Moves the confirm selection to the basic slot: highlights are reset first and this slot's
    /// highlight object is enabled afterwards, so the reset cannot undo it. The selection is
    /// recorded before _UpdateBottomConfirmUnit runs, so that call already sees basic as selected.
    /// </summary>
    private void _OnBasicConfirmButtonTapEnd()
    {
        // update visual
        _ResetBottomUnitHighlight();
        if(m_bottomBasicHighlight != null)
        {
            m_bottomBasicHighlight.gameObject.SetActive(true);
        }

        m_curUnitConfirmSelected = CurUnitSelected.BASIC;

        _UpdateBottomConfirmUnit();
    }

    private void _InitializeTankConfirmButton()
    {
        if(m_unitSelectObj == null)
        {
            return;
        }

        m_bottomTankConfirmButtonObj = m_unitSelectObj.transform.FindChild("Bottom/UnitHolder/Unit2/ConfirmButton");

        if(m_bottomTankConfirmButtonObj != null)
        {
            m_bottomTankConfirmButton = m_bottomTankConfirmButtonObj.gameObject.AddComponent<NormalButton>();
            if(m_bottomTankConfirmButton != null)
            {
                m_bottomTankConfirmButton.Initialize();
                m_bottomTankConfirmButton.SetStartDelegate(_OnTankConfirmButtonTap);
                m_bottomTankConfirmButton.SetEndDelegate(_OnTankConfirmButtonTapEnd);
            }
        }
    }

    /// <summary>
    /// Same checks as the basic confirm tap, against m_tankUnitCount and TANK; this is the slot a
    /// SetUnitToPlace(1) lock admits.
    /// </summary>
    private void _OnTankConfirmButtonTap()
    {
        if(m_bottomTankConfirmButton == null
            || m_state != State.ACTIVE
            || m_tankUnitCount <= 0
            || m_curUnitConfirmSelected == CurUnitSelected.TANK
            || ((m_forcedUnit != CurUnitSelected.TANK) && b_forcedUnitActive))
        {
            return;
        }
        _PlayButtonClickSound();

        m_bottomTankConfirmButton.OnPress();
    }

    /// <summary>
    /// Same selection steps as the basic confirm end, for the tank slot, plus the tutorial step
    /// below.
    /// </summary>
    private void _OnTankConfirmButtonTapEnd()
    {
        // update visual
        _ResetBottomUnitHighlight();
        if(m_bottomTankHighlight != null)
        {
            m_bottomTankHighlight.gameObject.SetActive(true);
        }

        m_curUnitConfirmSelected = CurUnitSelected.TANK;
        // Only this tank handler advances the tutorial text when AddInstruction has set the flag;
        // the basic confirm end does not. The text advances before _UpdateBottomConfirmUnit runs.
        if(b_addInstruction)
        {
            Tutorial.Instance._NextText();
        }
        _UpdateBottomConfirmUnit();
    }
}
