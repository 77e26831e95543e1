/*
 * Sets up and drives part of the unit selection screen: the confirm buttons for the support and
 * scout slots in the bottom unit bar, and a popup that describes a unit with hex HP cells and
 * name, type and attack labels, plus a one-time drawing tutorial and a warning popup. Each
 * initializer finds its objects by path under m_unitSelectObj and skips setup when that root or
 * the child it looks up is missing. A confirm tap has two steps. The start delegate checks
 * m_state, unit counts and any forced unit before playing a click and pressing the button; the end
 * delegate records m_curUnitConfirmSelected, may advance the tutorial text and swaps in the
 * confirm sprite. Popup content comes from _GetCurRace() together with m_curUnitPopupSelected, and
 * m_state is shared with the warning popup, which sets it to POPUP while shown and back to ACTIVE
 * when hidden, gating the confirm taps in between.
 */
using UnityEngine;


// Summary: Contains the settings for unit button states and configurations for the units canvas obj.
public partial class UnitSelectManagerTutorial : MonoBehaviour
{
    /// <summary>
    /// Finds the confirm button at Bottom/UnitHolder/Unit3 and attaches a NormalButton to it,
    /// wiring tap start to the guarded press handler and tap end to the selection handler. If the
    /// root or the child is absent, no button is built and the tap handler later ignores input
    /// because m_bottomSupportConfirmButton is null.
    /// </summary>
    private void _InitializeSupportConfirmButton()
    {
        if (m_unitSelectObj == null)
        {
            return;
        }

        m_bottomSupportConfirmButtonObj = m_unitSelectObj.transform.FindChild("Bottom/UnitHolder/Unit3/ConfirmButton");
        if (m_bottomSupportConfirmButtonObj != null)
        {
            // AddComponent adds a new component on every call, so running this initializer twice
            // would stack a second NormalButton on the same object.
            m_bottomSupportConfirmButton = m_bottomSupportConfirmButtonObj.gameObject.AddComponent<NormalButton>();
            if (m_bottomSupportConfirmButton != null)
            {
                m_bottomSupportConfirmButton.Initialize();
                m_bottomSupportConfirmButton.SetStartDelegate(_OnSupportConfirmButtonTap);
                m_bottomSupportConfirmButton.SetEndDelegate(_OnSupportConfirmButtonTapEnd);
            }
        }
    }

    private void _OnSupportConfirmButtonTap()
    {
        // Ignores the tap when the button was never built, when the screen is not ACTIVE (for
        // instance while the warning popup holds m_state at POPUP), when no support units are left
        // (count 0 or below), when support is already the confirmed unit, or when a forced unit
        // other than support is in effect. Only an accepted tap plays the click sound and presses
        // the button.
        if (m_bottomSupportConfirmButton == null ||
           m_state != State.ACTIVE ||
           m_supportUnitCount <= 0 ||
           m_curUnitConfirmSelected == CurUnitSelected.SUPPORT ||
           (m_forcedUnit != CurUnitSelected.SUPPORT && b_forcedUnitActive))
        {
            return;
        }

        _PlayButtonClickSound();
        m_bottomSupportConfirmButton.OnPress();
    }

    /// <summary>
    /// Runs on tap end to make support the confirmed unit and refresh the bottom bar to match.
    /// </summary>
    private void _OnSupportConfirmButtonTapEnd()
    {
        // Highlights are reset before the support one is switched on, so the support highlight is
        // the last write and stays visible.
        _ResetBottomUnitHighlight();
        if (m_bottomSupportHighlight != null)
        {
            m_bottomSupportHighlight.gameObject.SetActive(true);
        }
        // Must be set before _UpdateBottomConfirmUnit, which switches on this value to pick the
        // slot whose sprite it swaps.
        m_curUnitConfirmSelected = CurUnitSelected.SUPPORT;

        // When tutorial instructions are enabled, confirming a unit moves the tutorial on to its
        // next text.
        if(b_addInstruction)
            Tutorial.Instance._NextText();

        _UpdateBottomConfirmUnit();
    }

    /// <summary>
    /// Scout counterpart of _InitializeSupportConfirmButton, using the Unit4 slot and the scout
    /// handlers.
    /// </summary>
    private void _InitializeScoutConfirmButton()
    {
        if (m_unitSelectObj == null)
        {
            return;
        }

        m_bottomScoutConfirmButtonObj = m_unitSelectObj.transform.FindChild("Bottom/UnitHolder/Unit4/ConfirmButton");
        if (m_bottomScoutConfirmButtonObj != null)
        {
            m_bottomScoutConfirmButton = m_bottomScoutConfirmButtonObj.gameObject.AddComponent<NormalButton>();
            if (m_bottomScoutConfirmButton != null)
            {
                m_bottomScoutConfirmButton.Initialize();
                m_bottomScoutConfirmButton.SetStartDelegate(_OnScoutConfirmButtonTap);
                m_bottomScoutConfirmButton.SetEndDelegate(_OnScoutConfirmButtonTapEnd);
            }
        }
    }

    private void _OnScoutConfirmButtonTap()
    {
        // Beyond the support rules, while b_forcedUnitActive is set only the unit in m_forcedUnit can be
        // confirmed here. Any other forced unit blocks the scout button.
        if (m_bottomScoutConfirmButton == null ||
           m_state != State.ACTIVE ||
           m_scoutUnitCount <= 0 ||
           m_curUnitConfirmSelected == CurUnitSelected.SCOUT ||
           (m_forcedUnit != CurUnitSelected.SCOUT && b_forcedUnitActive))
        {
            return;
        }

        _PlayButtonClickSound();
        m_bottomScoutConfirmButton.OnPress();
    }

    /// <summary>
    /// Same sequence as the support tap end: reset highlights, show the scout highlight, record
    /// SCOUT, optionally advance the tutorial text, then refresh the bottom sprites.
    /// </summary>
    private void _OnScoutConfirmButtonTapEnd()
    {
        _ResetBottomUnitHighlight();
        if (m_bottomScoutHighlight != null)
        {
            m_bottomScoutHighlight.gameObject.SetActive(true);
        }
        m_curUnitConfirmSelected = CurUnitSelected.SCOUT;

        if (b_addInstruction)
            Tutorial.Instance._NextText();

        _UpdateBottomConfirmUnit();
    }

    /// <summary>
    /// Refreshes the bottom unit images, then replaces the confirmed unit's slot image with its
    /// confirm hex sprite for the current race.
    /// </summary>
    private void _UpdateBottomConfirmUnit()
    {
        // Runs first so the confirm sprite written below is the last assignment to the selected
        // slot's renderer.
        _UpdateBottomUnitImage();

        switch (m_curUnitConfirmSelected)
        {
            case CurUnitSelected.BASIC:
                // The race enum cast to int indexes the sprite array, so each confirm sprite array
                // needs an entry for every race value _GetCurRace can return; a race whose int
                // value is 2 reads element 2.
                m_bottomBasicImageRenderer.sprite = m_confirmBasicHexSprites[(int)_GetCurRace()];
                break;
            case CurUnitSelected.TANK:
                m_bottomTankImageRenderer.sprite = m_confirmTankHexSprites[(int)_GetCurRace()];
                break;
            case CurUnitSelected.SUPPORT:
                m_bottomSupportImageRenderer.sprite = m_confirmSupportHexSprites[(int)_GetCurRace()];
                break;
            case CurUnitSelected.SCOUT:
                m_bottomScoutImageRenderer.sprite = m_confirmScoutHexSprites[(int)_GetCurRace()];
                break;
            // With no confirmed unit nothing is swapped, and the slots keep what
            // _UpdateBottomUnitImage set.
            default:
                break;
        }
    }

    // Popups
    private void _InitializePopups()
    {
        // Every popup initializer reads children of m_unitSelectObj, so that object must be
        // assigned before this runs; the hex cells are built and hidden first, and the drawing
        // tutorial is set up last.
        _InitializeHexes();
        _InitializeUnitType();
        _InitializeUnitName();
        _InitializeUnitAttackType();

        _InitializeNormalPopup();
        _InitializeScoutPopup();
        _InitializeSpecialPopup();
        _InitializeSpecialUnitPopup();
        _InitializeWarningPopup();
        _InitializeDrawingTutObj();
    }

    /// <summary>
    /// Looks up the five hex HP popups (cell1, cell2, cell3a, cell3b, cell4), caches every hp
    /// TextMesh inside each, then hides them all so none shows until _UpdateHexImage picks one.
    /// </summary>
    private void _InitializeHexes()
    {
        if (m_unitSelectObj == null)
        {
            return;
        }

        m_cell1 = m_unitSelectObj.transform.FindChild("Popups/cell1Popup");
        if (m_cell1 != null)
        {
            // Each direct child of a cell popup is expected to be named by its index ("0", "1",
            // ...) and to contain an "hp" child with a TextMesh; the array is sized to the child
            // count, so a popup with three children yields three labels.
            m_cell1Texts = new TextMesh[m_cell1.childCount];
            for(int i=0; i < m_cell1.childCount; ++i)
            {
                m_cell1Texts[i] = m_cell1.FindChild(i + "/hp").GetComponent<TextMesh>();
                // Sorting order 16 draws the HP numbers above the popup labels, which use order 15
                // on the same Popup layer.
                m_cell1Texts[i].renderer.sortingLayerName = "Popup";
                m_cell1Texts[i].renderer.sortingOrder = 16;
            }
        }

        m_cell2 = m_unitSelectObj.transform.FindChild("Popups/cell2Popup");
        if (m_cell2 != null)
        {
            m_cell2Texts = new TextMesh[m_cell2.childCount];
            for(int i=0; i < m_cell2.childCount; ++i)
            {
                m_cell2Texts[i] = m_cell2.FindChild(i + "/hp").GetComponent<TextMesh>();
                m_cell2Texts[i].renderer.sortingLayerName = "Popup";
                m_cell2Texts[i].renderer.sortingOrder = 16;
            }
        }

        m_cell3a = m_unitSelectObj.transform.FindChild("Popups/cell3aPopup");
        if (m_cell3a != null)
        {
            m_cell3aTexts = new TextMesh[m_cell3a.childCount];
            for(int i=0; i < m_cell3a.childCount; ++i)
            {
                m_cell3aTexts[i] = m_cell3a.FindChild(i + "/hp").GetComponent<TextMesh>();
                m_cell3aTexts[i].renderer.sortingLayerName = "Popup";
                m_cell3aTexts[i].renderer.sortingOrder = 16;
            }
        }

        m_cell3b = m_unitSelectObj.transform.FindChild("Popups/cell3bPopup");
        if (m_cell3b != null)
        {
            m_cell3bTexts = new TextMesh[m_cell3b.childCount];
            for(int i=0; i < m_cell3b.childCount; ++i)
            {
                m_cell3bTexts[i] = m_cell3b.FindChild(i + "/hp").GetComponent<TextMesh>();
                m_cell3bTexts[i].renderer.sortingLayerName = "Popup";
                m_cell3bTexts[i].renderer.sortingOrder = 16;
            }
        }

        m_cell4 = m_unitSelectObj.transform.FindChild("Popups/cell4Popup");
        if (m_cell4 != null)
        {
            m_cell4Texts = new TextMesh[m_cell4.childCount];
            for(int i=0; i < m_cell4.childCount; ++i)
            {
                m_cell4Texts[i] = m_cell4.FindChild(i + "/hp").GetComponent<TextMesh>();
                m_cell4Texts[i].renderer.sortingLayerName = "Popup";
                m_cell4Texts[i].renderer.sortingOrder = 16;
            }
        }

        _HideAllHex();
    }

    /// <summary>
    /// Deactivates each hex popup that was found; cells that were never found are skipped.
    /// </summary>
    private void _HideAllHex()
    {
        if (m_cell1 != null)
        {
            m_cell1.gameObject.SetActive(false);
        }

        if (m_cell2 != null)
        {
            m_cell2.gameObject.SetActive(false);
        }

        if (m_cell3a != null)
        {
            m_cell3a.gameObject.SetActive(false);
        }

        if (m_cell3b != null)
        {
            m_cell3b.gameObject.SetActive(false);
        }

        if (m_cell4 != null)
        {
            m_cell4.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Only activates the popup; the numbers are written separately by _UpdateHex1Texts.
    /// </summary>
    private void _ShowHex1()
    {
        if (m_cell1 != null)
        {
            m_cell1.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Writes the same hp value into every label of the one-tile popup, since all cells of a unit
    /// show its single HP figure; a null array makes this a no-op.
    /// </summary>
    private void _UpdateHex1Texts(int hp)
    {
        if (m_cell1Texts != null)
        {
            for (int i = 0; i < m_cell1Texts.Length; ++i)
            {
                m_cell1Texts[i].text = hp.ToString();
            }
        }
    }

    private void _ShowHex2()
    {
        if (m_cell2 != null)
        {
            m_cell2.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Same as _UpdateHex1Texts, for the two-tile popup.
    /// </summary>
    private void _UpdateHex2Texts(int hp)
    {
        if (m_cell2Texts != null)
        {
            for (int i = 0; i < m_cell2Texts.Length; ++i)
            {
                m_cell2Texts[i].text = hp.ToString();
            }
        }
    }

    private void _ShowHex3a()
    {
        if (m_cell3a != null)
        {
            m_cell3a.gameObject.SetActive(true);
        }
    }

    private void _UpdateHex3aTexts(int hp)
    {
        if (m_cell3aTexts != null)
        {
            for (int i = 0; i < m_cell3aTexts.Length; ++i)
            {
                m_cell3aTexts[i].text = hp.ToString();
            }
        }
    }

    private void _ShowHex3b()
    {
        if (m_cell3b != null)
        {
            m_cell3b.gameObject.SetActive(true);
        }
    }

    private void _UpdateHex3bTexts(int hp)
    {
        if (m_cell3bTexts != null)
        {
            for (int i = 0; i < m_cell3bTexts.Length; ++i)
            {
                m_cell3bTexts[i].text = hp.ToString();
            }
        }
    }

    private void _ShowHex4()
    {
        if (m_cell4 != null)
        {
            m_cell4.gameObject.SetActive(true);
        }
    }

    private void _UpdateHex4Texts(int hp)
    {
        if (m_cell4Texts != null)
        {
            for (int i = 0; i < m_cell4Texts.Length; ++i)
            {
                m_cell4Texts[i].text = hp.ToString();
            }
        }
    }

    /// <summary>
    /// Rebuilds the popup's hex display for the unit in m_curUnitPopupSelected: looks up its tile
    /// count and stats by race and slot, shows the one hex popup matching the tile count with the
    /// unit's HP in every cell, and writes its attack value.
    /// </summary>
    private void _UpdateHexImage()
    {
        // Hiding everything first leaves at most one hex popup active after this call, even when
        // the tile count matches no case.
        _HideAllHex();

        // These stay 0 if the race or popup selection matches no branch, which leaves every hex
        // hidden and sets the attack text to 0.
        int totalTileCount = 0;
        int hp = 0;
        int attack = 0;

        // Stats are indexed as race block times four plus slot: WBC uses 0-3, BAC 4-7, VIR 8-11
        // and PAR 12-15, with BASIC, TANK, SUPPORT and SCOUT in that order inside each block; a
        // BAC SUPPORT unit reads HP[6] and Attacks[6].
        switch (_GetCurRace())
        {
            case QuestManager.RACE.WBC:
                if (m_curUnitPopupSelected == CurUnitSelected.BASIC)
                {
                    totalTileCount = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.WBC_TCELL);
                    hp = m_unitParam.HP[0];
                    attack = m_unitParam.Attacks[0];
                }
                else if (m_curUnitPopupSelected == CurUnitSelected.TANK)
                {
                    totalTileCount = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.WBC_MACRO);
                    hp = m_unitParam.HP[1];
                    attack = m_unitParam.Attacks[1];
                }
                else if (m_curUnitPopupSelected == CurUnitSelected.SUPPORT)
                {
                    totalTileCount = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.WBC_NETRO);
                    hp = m_unitParam.HP[2];
                    attack = m_unitParam.Attacks[2];
                }
                else if (m_curUnitPopupSelected == CurUnitSelected.SCOUT)
                {
                    totalTileCount = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.WBC_BCELL);
                    hp = m_unitParam.HP[3];
                    attack = m_unitParam.Attacks[3];
                }
                break;
            case QuestManager.RACE.BAC:
                if (m_curUnitPopupSelected == CurUnitSelected.BASIC)
                {
                    totalTileCount = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.BAC_LISTE);
                    hp = m_unitParam.HP[4];
                    attack = m_unitParam.Attacks[4];
                }
                else if (m_curUnitPopupSelected == CurUnitSelected.TANK)
                {
                    totalTileCount = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.BAC_LEGIO);
                    hp = m_unitParam.HP[5];
                    attack = m_unitParam.Attacks[5];
                }
                else if (m_curUnitPopupSelected == CurUnitSelected.SUPPORT)
                {
                    totalTileCount = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.BAC_STAUR);
                    hp = m_unitParam.HP[6];
                    attack = m_unitParam.Attacks[6];
                }
                else if (m_curUnitPopupSelected == CurUnitSelected.SCOUT)
                {
                    totalTileCount = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.BAC_STPYO);
                    hp = m_unitParam.HP[7];
                    attack = m_unitParam.Attacks[7];
                }
                break;
            case QuestManager.RACE.VIR:
                if (m_curUnitPopupSelected == CurUnitSelected.BASIC)
                {
                    totalTileCount = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.VIR_PARVO);
                    hp = m_unitParam.HP[8];
                    attack = m_unitParam.Attacks[8];
                }
                else if (m_curUnitPopupSelected == CurUnitSelected.TANK)
                {
                    totalTileCount = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.VIR_ROTAV);
                    hp = m_unitParam.HP[9];
                    attack = m_unitParam.Attacks[9];
                }
                else if (m_curUnitPopupSelected == CurUnitSelected.SUPPORT)
                {
                    totalTileCount = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.VIR_PICOR);
                    hp = m_unitParam.HP[10];
                    attack = m_unitParam.Attacks[10];
                }
                else if (m_curUnitPopupSelected == CurUnitSelected.SCOUT)
                {
                    totalTileCount = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.VIR_RUBIV);
                    hp = m_unitParam.HP[11];
                    attack = m_unitParam.Attacks[11];
                }
                break;
            case QuestManager.RACE.PAR:
                if (m_curUnitPopupSelected == CurUnitSelected.BASIC)
                {
                    totalTileCount = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.PAR_PLASM);
                    hp = m_unitParam.HP[12];
                    attack = m_unitParam.Attacks[12];
                }
                else if (m_curUnitPopupSelected == CurUnitSelected.TANK)
                {
                    totalTileCount = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.PAR_AFTRY);
                    hp = m_unitParam.HP[13];
                    attack = m_unitParam.Attacks[13];
                }
                else if (m_curUnitPopupSelected == CurUnitSelected.SUPPORT)
                {
                    totalTileCount = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.PAR_AMOEB);
                    hp = m_unitParam.HP[14];
                    attack = m_unitParam.Attacks[14];
                }
                else if (m_curUnitPopupSelected == CurUnitSelected.SCOUT)
                {
                    totalTileCount = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.PAR_TRICH);
                    hp = m_unitParam.HP[15];
                    attack = m_unitParam.Attacks[15];
                }
                break;
            default:
                break;
        }

        // The tile count picks the hex layout: 1, 2 and 4 show the popup with the matching number,
        // 3 shows cell3a and 5 shows cell3b.
        switch (totalTileCount)
        {
            case 1:
                _ShowHex1();
                _UpdateHex1Texts(hp);
                break;
            case 2:
                _ShowHex2();
                _UpdateHex2Texts(hp);
                break;
            case 3:
                _ShowHex3a();
                _UpdateHex3aTexts(hp);
                break;
            case 4:
                _ShowHex4();
                _UpdateHex4Texts(hp);
                break;
            case 5:
                _ShowHex3b();
                _UpdateHex3bTexts(hp);
                break;
            // A count of 0 or above 5 leaves every hex popup hidden.
            default:
                break;
        }

        // Runs whatever the tile count, so the attack text is refreshed even when no hex is shown.
        _UpdateUnitAttackText(attack);
    }

    /// <summary>
    /// Caches the UnitType TextMesh and puts it on the Popup layer at order 15, one below the hex
    /// HP numbers.
    /// </summary>
    private void _InitializeUnitType()
    {
        if (m_unitSelectObj == null)
        {
            return;
        }

        m_unitTypeTextObj = m_unitSelectObj.transform.FindChild("Popups/UnitType");
        if (m_unitTypeTextObj != null)
        {
            m_unitTypeText = m_unitTypeTextObj.GetComponent<TextMesh>();
            m_unitTypeTextObj.renderer.sortingLayerName = "Popup";
            m_unitTypeTextObj.renderer.sortingOrder = 15;
        }
    }

    private void _ShowUnitTypeText()
    {
        if (m_unitTypeTextObj != null)
        {
            m_unitTypeTextObj.gameObject.SetActive(true);
        }
    }

    private void _HideUnitTypeText()
    {
        if (m_unitTypeTextObj != null)
        {
            m_unitTypeTextObj.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Only the text changes; visibility is left to _ShowUnitTypeText and _HideUnitTypeText.
    /// </summary>
    private void _UpdateUnitTypeText(string unitType)
    {
        if (m_unitTypeText != null)
        {
            m_unitTypeText.text = unitType;
        }
    }

    /// <summary>
    /// Same lookup and sorting setup as _InitializeUnitType, for the UnitName label.
    /// </summary>
    private void _InitializeUnitName()
    {
        if (m_unitSelectObj == null)
        {
            return;
        }

        m_unitNameTextObj = m_unitSelectObj.transform.FindChild("Popups/UnitName");
        if (m_unitNameTextObj != null)
        {
            m_unitNameText = m_unitNameTextObj.GetComponent<TextMesh>();
            m_unitNameTextObj.renderer.sortingLayerName = "Popup";
            m_unitNameTextObj.renderer.sortingOrder = 15;
        }
    }

    private void _ShowUnitNameText()
    {
        if (m_unitNameTextObj != null)
        {
            // The name is rebuilt just before showing, so it matches the current race and popup
            // selection each time the label appears.
            _UpdateUnitNameText();
            m_unitNameTextObj.gameObject.SetActive(true);
        }
    }

    private void _HideUnitNameText()
    {
        if (m_unitNameTextObj != null)
        {
            m_unitNameTextObj.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Sets the label to the display name for the current race and selected popup unit, then tints
    /// it with that race's color. The color is applied even when the popup selection matches no
    /// slot, in which case the previous text is kept.
    /// </summary>
    private void _UpdateUnitNameText()
    {
        switch (_GetCurRace())
        {
            case QuestManager.RACE.WBC:
                if (m_curUnitPopupSelected == CurUnitSelected.BASIC)
                {
                    m_unitNameText.text = "T-Cell";
                }
                else if (m_curUnitPopupSelected == CurUnitSelected.TANK)
                {
                    m_unitNameText.text = "Macrophage";
                }
                else if (m_curUnitPopupSelected == CurUnitSelected.SUPPORT)
                {
                    m_unitNameText.text = "Neutrophil";
                }
                else if (m_curUnitPopupSelected == CurUnitSelected.SCOUT)
                {
                    m_unitNameText.text = "B-Cell";
                }
                m_unitNameText.color = m_wbcColor;
                break;
            case QuestManager.RACE.BAC:
                if (m_curUnitPopupSelected == CurUnitSelected.BASIC)
                {
                    m_unitNameText.text = "Listeria";
                }
                else if (m_curUnitPopupSelected == CurUnitSelected.TANK)
                {
                    m_unitNameText.text = "Legionella";
                }
                else if (m_curUnitPopupSelected == CurUnitSelected.SUPPORT)
                {
                    m_unitNameText.text = "S. Aureus";
                }
                else if (m_curUnitPopupSelected == CurUnitSelected.SCOUT)
                {
                    m_unitNameText.text = "S. Pyogenes";
                }
                m_unitNameText.color = m_bacteriaColor;
                break;
            case QuestManager.RACE.VIR:
                if (m_curUnitPopupSelected == CurUnitSelected.BASIC)
                {
                    m_unitNameText.text = "Parvovirus";
                }
                else if (m_curUnitPopupSelected == CurUnitSelected.TANK)
                {
                    m_unitNameText.text = "Rotavirus";
                }
                else if (m_curUnitPopupSelected == CurUnitSelected.SUPPORT)
                {
                    m_unitNameText.text = "Polio";
                }
                else if (m_curUnitPopupSelected == CurUnitSelected.SCOUT)
                {
                    m_unitNameText.text = "Rubivirus";
                }
                m_unitNameText.color = m_virusColor;
                break;
            case QuestManager.RACE.PAR:
                if (m_curUnitPopupSelected == CurUnitSelected.BASIC)
                {
                    m_unitNameText.text = "Plasmodium";
                }
                else if (m_curUnitPopupSelected == CurUnitSelected.TANK)
                {
                    m_unitNameText.text = "T. Brucei";
                }
                else if (m_curUnitPopupSelected == CurUnitSelected.SUPPORT)
                {
                    m_unitNameText.text = "E. Histolytica";
                }
                else if (m_curUnitPopupSelected == CurUnitSelected.SCOUT)
                {
                    m_unitNameText.text = "Trichomonas";
                }
                m_unitNameText.color = m_parasiteColor;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Same lookup and sorting setup as the other labels, for the attack value at
    /// Popups/AttackText.
    /// </summary>
    private void _InitializeUnitAttackType()
    {
        if (m_unitSelectObj == null)
        {
            return;
        }

        m_unitAttackTextObj = m_unitSelectObj.transform.FindChild("Popups/AttackText");
        if (m_unitAttackTextObj != null)
        {
            m_unitAttackText = m_unitAttackTextObj.GetComponent<TextMesh>();
            m_unitAttackTextObj.renderer.sortingLayerName = "Popup";
            m_unitAttackTextObj.renderer.sortingOrder = 15;
        }
    }

    private void _ShowUnitAttackText()
    {
        if (m_unitAttackTextObj != null)
        {
            m_unitAttackTextObj.gameObject.SetActive(true);
        }
    }

    private void _HideUnitAttackText()
    {
        if (m_unitAttackTextObj != null)
        {
            m_unitAttackTextObj.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Filled by _UpdateHexImage with the selected unit's attack stat.
    /// </summary>
    private void _UpdateUnitAttackText(int attack)
    {
        if (m_unitAttackText != null)
        {
            m_unitAttackText.text = attack.ToString();
        }
    }

    /// <summary>
    /// Finds the drawing tutorial at DRAWING_TUT_PATH, moves its parent to the viewport position
    /// m_drawingTutPos, wires its close button and starts it hidden.
    /// </summary>
    private void _InitializeDrawingTutObj()
    {
        if (m_unitSelectObj == null)
        {
            return;
        }

        m_drawingTutObj = m_unitSelectObj.transform.FindChild(DRAWING_TUT_PATH);
        if (m_drawingTutObj != null)
        {
            // ViewportToWorldPoint maps 0-1 viewport coordinates to world space, so (0.5, 0.5)
            // lands at the screen centre; m_uiCamera must be assigned before this runs. The parent
            // is moved rather than the object, so everything under that parent moves with it.
            Vector2 newTutorialPosition = m_uiCamera.ViewportToWorldPoint(m_drawingTutPos);
            m_drawingTutObj.transform.parent.position = newTutorialPosition;
            _InitializeDrawingTutCloseButton();
            // Starts hidden; _ShowDrawingTutObj reveals it later.
            _HideDrawingTutObj();
        }
    }

    /// <summary>
    /// Shows the drawing tutorial at most once. m_bHasShownTutorial is set on the first show and
    /// hiding does not clear it, so later calls do nothing even after the close button has hidden
    /// the tutorial.
    /// </summary>
    private void _ShowDrawingTutObj()
    {
        if (!m_bHasShownTutorial && m_drawingTutObj != null)
        {
            m_drawingTutObj.gameObject.SetActive(true);
            m_bHasShownTutorial = true;
        }
    }

    /// <summary>
    /// Only hides the object; the shown flag stays set.
    /// </summary>
    private void _HideDrawingTutObj()
    {
        if (m_drawingTutObj != null)
        {
            m_drawingTutObj.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Attaches a TapButton to the tutorial's CloseButton child; tap start presses it and tap end
    /// hides the tutorial.
    /// </summary>
    private void _InitializeDrawingTutCloseButton()
    {
        if (m_drawingTutObj == null)
        {
            return;
        }

        m_drawingTutCloseButtonObj = m_drawingTutObj.FindChild("CloseButton");
        if (m_drawingTutCloseButtonObj != null)
        {
            m_drawingTutCloseButton = m_drawingTutCloseButtonObj.gameObject.AddComponent<TapButton>();
            if (m_drawingTutCloseButton != null)
            {
                m_drawingTutCloseButton.Initialize();
                m_drawingTutCloseButton.SetStartDelegate(_OnDrawingTutCloseButtonTap);
                m_drawingTutCloseButton.SetEndDelegate(_OnDrawingTutCloseButtonTapEnd);
            }
        }
    }

    /// <summary>
    /// Unlike the confirm buttons, this press is not gated on m_state and plays no click sound.
    /// </summary>
    private void _OnDrawingTutCloseButtonTap()
    {
        if (m_drawingTutCloseButton == null)
        {
            return;
        }

        m_drawingTutCloseButton.OnPress();
    }

    private void _OnDrawingTutCloseButtonTapEnd()
    {
        _HideDrawingTutObj();
    }

    // WarningPopup
    private void _InitializeWarningPopup()
    {
        // Builds the warning popup at WARNING_POPUP. It wires its CloseButton to a TapButton and
        // caches the color bar renderer for race tinting. It then fills the body text with
        // WARNING_TEXT and puts the text and title on the Popup layer at order 15.
        if (m_unitSelectObj == null)
        {
            return;
        }

        m_warningPopup = m_unitSelectObj.transform.FindChild(WARNING_POPUP);
        if (m_warningPopup != null)
        {
            m_warningCloseButtonObj = m_warningPopup.FindChild("CloseButton");
            if (m_warningCloseButtonObj != null)
            {
                m_warningClosebutton = m_warningCloseButtonObj.gameObject.AddComponent<TapButton>();
                if (m_warningClosebutton != null)
                {
                    m_warningClosebutton.Initialize();
                    m_warningClosebutton.SetStartDelegate(_OnWarningCloseButtonTap);
                    m_warningClosebutton.SetEndDelegate(_OnWarningCloseButtonTapEnd);
                }
            }
            // The bar renderer is looked up by path under BG and recolored each time the popup is
            // shown.
            m_warningColorBarRenderer = m_warningPopup.FindChild("BG/Petri_bar_changecolorpls").GetComponent<SpriteRenderer>();

            Transform warningText = m_warningPopup.FindChild("Text");
            if (warningText != null)
            {
                warningText.renderer.sortingLayerName = "Popup";
                warningText.renderer.sortingOrder = 15;
                warningText.GetComponent<TextMesh>().text = WARNING_TEXT;
            }

            Transform warningTitle = m_warningPopup.FindChild("Title");
            if (warningTitle != null)
            {
                warningTitle.renderer.sortingLayerName = "Popup";
                warningTitle.renderer.sortingOrder = 15;
            }
        }
    }

    /// <summary>
    /// Tints the warning bar with the same race color used for the unit name label; a race outside
    /// the four cases keeps the previous color.
    /// </summary>
    private void _UpdateWarningPopup()
    {
        switch (_GetCurRace())
        {
            case QuestManager.RACE.WBC:
                if (m_warningColorBarRenderer != null)
                {
                    m_warningColorBarRenderer.color = m_wbcColor;
                }
                break;
            case QuestManager.RACE.BAC:
                if (m_warningColorBarRenderer != null)
                {
                    m_warningColorBarRenderer.color = m_bacteriaColor;
                }
                break;
            case QuestManager.RACE.VIR:
                if (m_warningColorBarRenderer != null)
                {
                    m_warningColorBarRenderer.color = m_virusColor;
                }
                break;
            case QuestManager.RACE.PAR:
                if (m_warningColorBarRenderer != null)
                {
                    m_warningColorBarRenderer.color = m_parasiteColor;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Recolors and shows the popup, then sets m_state to POPUP; the state changes even if the
    /// popup was not found. While POPUP, the support and scout confirm taps are ignored and the
    /// warning close tap is accepted.
    /// </summary>
    private void _ShowWarningPopup()
    {
        if (m_warningPopup != null)
        {
            _UpdateWarningPopup();
            m_warningPopup.gameObject.SetActive(true);
        }

        m_state = State.POPUP;
    }

    /// <summary>
    /// Returns m_state to ACTIVE whether or not the popup exists, which re-enables the confirm
    /// taps.
    /// </summary>
    private void _HideWarningPopup()
    {
        if (m_warningPopup != null)
        {
            m_warningPopup.gameObject.SetActive(false);
        }

        m_state = State.ACTIVE;
    }

    /// <summary>
    /// Accepts the tap only while m_state is POPUP, so once the popup has been hidden and the state
    /// is ACTIVE again, a further tap does not press the button.
    /// </summary>
    private void _OnWarningCloseButtonTap()
    {
        if (m_warningClosebutton == null ||
           m_state != State.POPUP)
        {
            return;
        }

        _PlayButtonClickSound();
        m_warningClosebutton.OnPress();
    }
}
