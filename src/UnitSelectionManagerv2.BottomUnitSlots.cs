/*
 * Builds and runs the bottom row of the unit-selection screen, which has four slots (basic, tank,
 * support, scout) showing the units the player has taken. Each _InitializeBottom* method finds one
 * slot's children under Bottom/UnitHolder, moves its texts onto the Popup sorting layer and
 * attaches a TapButton to its remove control. When a remove tap ends, the handler refunds the cost
 * shown on the matching top "get" button, lowers that slot's count, refreshes the shared totals
 * and removes the unit type for the current race. The confirm buttons use NormalButton instead,
 * and their tap ends choose which slot is highlighted and stored in m_curUnitConfirmSelected.
 * Every handler reads fields that the initializers fill, so the initializers have to run before
 * any tap arrives.
 */
using UnityEngine;

public partial class UnitSelectionManagerv2 : MonoBehaviour
{
    /// <summary>
    /// Initializes the bottom basic part
    /// </summary>
    void _InitializeBottomBasic()
    {
        // Without the root object there is nothing to search, so the method returns before loading
        // any sprites. That includes the two remove-button sprites, which the tank, support and
        // scout remove handlers also use.
        if (m_unitSelectObj == null)
        {
            return;
        }

        // The normal and pressed remove sprites are loaded only here, yet all four slots' remove
        // handlers swap between them. This method therefore prepares them for the whole row, not
        // just the basic slot.
        m_removeButtonNormalSprite = Resources.Load<Sprite>(REMOVE_BUTTON_NORMAL);
        m_removeButtonSelectSprite = Resources.Load<Sprite>(REMOVE_BUTTON_SELECT);

        // One highlight sprite is loaded for each of the four races that the remove handlers
        // switch over (BAC, WBC, VIR, PAR).
        m_bacHighlightSprite = Resources.Load<Sprite>(BAC_HIGHLIGHT);
        m_wbcHighlightSprite = Resources.Load<Sprite>(WBC_HIGHLIGHT);
        m_virHighlightSprite = Resources.Load<Sprite>(VIR_HIGHLIGHT);
        m_parHighlightSprite = Resources.Load<Sprite>(PAR_HIGHLIGHT);

        // Unit1 is the basic slot. The tank, support and scout initializers search Unit2, Unit3
        // and Unit4 using the same child layout (Image/Highlight, Frame texts, RemoveButton), so a
        // change to that layout has to be made in all four.
        m_bottomBasicObj = m_unitSelectObj.transform.FindChild("Bottom/UnitHolder/Unit1");
        if (m_bottomBasicObj != null)
        {
            // Highlight is looked up under Image, not directly under the slot. The confirm tap-end
            // handlers turn this transform's GameObject on to mark the chosen slot.
            m_bottomBasicImageObj = m_bottomBasicObj.FindChild("Image");
            if (m_bottomBasicImageObj != null)
            {
                m_bottomBasicHighlight = m_bottomBasicImageObj.FindChild("Highlight");
                if (m_bottomBasicHighlight != null)
                {
                    m_bottomBasicHighlightRenderer = m_bottomBasicHighlight.GetComponent<SpriteRenderer>();
                }

                m_bottomBasicImageRenderer = m_bottomBasicImageObj.GetComponent<SpriteRenderer>();
            }

            // The attack and quantity texts sit on the Popup layer at order 10. The box text at
            // the end of this method uses order 11 on the same layer, so it draws above them where
            // they overlap.
            m_bottomBasicAttackText = m_bottomBasicObj.FindChild("Frame/AttackText").GetComponent<TextMesh>();
            if (m_bottomBasicAttackText != null)
            {
                m_bottomBasicAttackText.renderer.sortingLayerName = "Popup";
                m_bottomBasicAttackText.renderer.sortingOrder = 10;
            }

            m_bottomBasicQtyText = m_bottomBasicObj.FindChild("Frame/QtyText").GetComponent<TextMesh>();
            if (m_bottomBasicQtyText != null)
            {
                m_bottomBasicQtyText.renderer.sortingLayerName = "Popup";
                m_bottomBasicQtyText.renderer.sortingOrder = 10;
            }

            // The remove control needs both a SpriteRenderer for visual feedback and a TapButton
            // for input; each is stored separately so the handlers can reach them.
            m_bottomBasicRemoveButtonObj = m_bottomBasicObj.FindChild("RemoveButton");
            if (m_bottomBasicRemoveButtonObj != null)
            {
                m_bottomBasicRemoveRenderer = m_bottomBasicRemoveButtonObj.GetComponent<SpriteRenderer>();

                // AddComponent attaches a new TapButton every time it is called. Running this
                // initializer twice would therefore leave two buttons on the same object, both
                // calling the same delegates.
                m_bottomBasicRemoveButton = m_bottomBasicRemoveButtonObj.gameObject.AddComponent<TapButton>();
                if (m_bottomBasicRemoveButton != null)
                {
                    m_bottomBasicRemoveButton.Initialize();
                    // The start delegate only gives press feedback. The end delegate does the
                    // actual refund and removal.
                    m_bottomBasicRemoveButton.SetStartDelegate(_OnBasicRemoveButtonTap);
                    m_bottomBasicRemoveButton.SetEndDelegate(_OnBasicRemoveButtonTapEnd);
                }
            }
        }

        // Box1 is a sibling of Unit1 under UnitHolder, not a child of it, so it is looked up from
        // the root again. Only its Text child is adjusted.
        m_bottomBasicBox = m_unitSelectObj.transform.FindChild("Bottom/UnitHolder/Box1");
        if (m_bottomBasicBox != null)
        {
            Transform boxPurchasedText = m_bottomBasicBox.FindChild("Text");
            if (boxPurchasedText != null)
            {
                boxPurchasedText.renderer.sortingLayerName = "Popup";
                boxPurchasedText.renderer.sortingOrder = 11;
            }
        }
    }

    /// <summary>
    /// Tap start of the basic remove button.
    /// </summary>
    void _OnBasicRemoveButtonTap()
    {
        // Taps are ignored unless the screen is in State.ACTIVE. Returning here skips the sound,
        // the sprite swap and OnPress.
        if (m_bottomBasicRemoveButton == null || m_state != State.ACTIVE)
        {
            return;
        }

        // The click sound plays first, then the remove icon switches to the pressed sprite, and
        // the press is passed to the button last.
        _PlayButtonClickSound();

        if (m_bottomBasicRemoveRenderer != null)
        {
            m_bottomBasicRemoveRenderer.sprite = m_removeButtonSelectSprite;
        }

        m_bottomBasicRemoveButton.OnPress();
    }

    /// <summary>
    /// Tap end of the basic remove button.
    /// </summary>
    void _OnBasicRemoveButtonTapEnd()
    {
        // The normal sprite is restored first, so the icon goes back to its idle look before the
        // counts and totals are recomputed.
        if (m_bottomBasicRemoveRenderer != null)
        {
            m_bottomBasicRemoveRenderer.sprite = m_removeButtonNormalSprite;
        }

        // The refund is not stored per unit; it is read back from the top basic "get" button's
        // text. For example, with m_currentAtpLeft at 40 and that text reading "15", the balance
        // becomes 55 before _UpdateATPLeft redraws it. Text that is not an integer makes int.Parse
        // throw, and then none of the later steps run.
        int cost = int.Parse(m_topBasicGetButtonText.text);
        m_currentAtpLeft += cost;
        _UpdateATPLeft();

        // The count drops before the four refresh calls so that each of them sees the new value.
        // For example, 3 basic units become 2 before _UpdateBottomUnits, the count text, the
        // attack text and the total attack points are redrawn.
        m_basicUnitCount--;
        _UpdateBottomUnits();
        _UpdateBottomUnitCount();
        _UpdateBottomUnitAttack();
        _UpdateTotalAttackPoints();

        // DEFAULT stays in place when the current race matches none of the four cases, and it is
        // then passed to _RemoveUnitFromPlayer unchanged.
        UnitManager.UNIT_TYPE unitType = UnitManager.UNIT_TYPE.DEFAULT;
        // Each slot has its own race-to-type table. The tank, support and scout handlers repeat
        // this switch with their own types, so a new race needs a case added in all four.
        switch (_GetCurRace())
        {
            case QuestManager.RACE.WBC:
                unitType = UnitManager.UNIT_TYPE.WBC_TCELL;
                break;
            case QuestManager.RACE.BAC:
                unitType = UnitManager.UNIT_TYPE.BAC_LISTE;
                break;
            case QuestManager.RACE.VIR:
                unitType = UnitManager.UNIT_TYPE.VIR_PARVO;
                break;
            case QuestManager.RACE.PAR:
                unitType = UnitManager.UNIT_TYPE.PAR_PLASM;
                break;
        }

        // The unit leaves the player's roster last, after the ATP refund and after every display
        // has been refreshed.
        _RemoveUnitFromPlayer(unitType);
    }

    /// <summary>
    /// Initializes the bottom tank part
    /// </summary>
    void _InitializeBottomTank()
    {
        // As in the basic initializer, a missing root leaves every tank field unset.
        if (m_unitSelectObj == null)
        {
            return;
        }

        // Unit2 holds the tank slot. It has the same child layout as Unit1, but this method does
        // not load any sprites; it relies on the ones loaded for the basic slot.
        m_bottomTankObj = m_unitSelectObj.transform.FindChild("Bottom/UnitHolder/Unit2");
        if (m_bottomTankObj != null)
        {
            m_bottomTankImageObj = m_bottomTankObj.FindChild("Image");
            if (m_bottomTankImageObj != null)
            {
                m_bottomTankHighlight = m_bottomTankImageObj.FindChild("Highlight");
                if (m_bottomTankHighlight != null)
                {
                    m_bottomTankHighlightRenderer = m_bottomTankHighlight.GetComponent<SpriteRenderer>();
                }

                m_bottomTankImageRenderer = m_bottomTankImageObj.GetComponent<SpriteRenderer>();
            }

            // The tank texts use order 10 on the Popup layer, below Box2's text at order 11.
            m_bottomTankAttackText = m_bottomTankObj.FindChild("Frame/AttackText").GetComponent<TextMesh>();
            if (m_bottomTankAttackText != null)
            {
                m_bottomTankAttackText.renderer.sortingLayerName = "Popup";
                m_bottomTankAttackText.renderer.sortingOrder = 10;
            }

            m_bottomTankQtyText = m_bottomTankObj.FindChild("Frame/QtyText").GetComponent<TextMesh>();
            if (m_bottomTankQtyText != null)
            {
                m_bottomTankQtyText.renderer.sortingLayerName = "Popup";
                m_bottomTankQtyText.renderer.sortingOrder = 10;
            }

            m_bottomTankRemoveButtonObj = m_bottomTankObj.FindChild("RemoveButton");
            if (m_bottomTankRemoveButtonObj != null)
            {
                m_bottomTankRemoveRenderer = m_bottomTankRemoveButtonObj.GetComponent<SpriteRenderer>();

                // A new TapButton is attached on each call. Its end delegate is the one that
                // refunds ATP and removes a tank unit.
                m_bottomTankRemoveButton = m_bottomTankRemoveButtonObj.gameObject.AddComponent<TapButton>();
                if (m_bottomTankRemoveButton != null)
                {
                    m_bottomTankRemoveButton.Initialize();
                    m_bottomTankRemoveButton.SetStartDelegate(_OnTankRemoveButtonTap);
                    m_bottomTankRemoveButton.SetEndDelegate(_OnTankRemoveButtonTapEnd);
                }
            }
        }

        // Box2 is found from the root as a sibling of Unit2, and only its Text child is moved to
        // the Popup layer.
        m_bottomTankBox = m_unitSelectObj.transform.FindChild("Bottom/UnitHolder/Box2");
        if (m_bottomTankBox != null)
        {
            Transform boxPurchasedText = m_bottomTankBox.FindChild("Text");
            if (boxPurchasedText != null)
            {
                boxPurchasedText.renderer.sortingLayerName = "Popup";
                boxPurchasedText.renderer.sortingOrder = 11;
            }
        }
    }

    /// <summary>
    /// Tap start of the tank remove button.
    /// </summary>
    void _OnTankRemoveButtonTap()
    {
        // Ignored outside State.ACTIVE, which matches the other remove buttons.
        if (m_bottomTankRemoveButton == null || m_state != State.ACTIVE)
        {
            return;
        }

        _PlayButtonClickSound();

        // The pressed sprite comes from the basic initializer's shared load, so it is available
        // only if that method ran.
        if (m_bottomTankRemoveRenderer != null)
        {
            m_bottomTankRemoveRenderer.sprite = m_removeButtonSelectSprite;
        }

        m_bottomTankRemoveButton.OnPress();
    }

    /// <summary>
    /// Tap end of the tank remove button.
    /// </summary>
    void _OnTankRemoveButtonTapEnd()
    {
        // The tank icon is restored to the shared normal sprite before any totals change.
        if (m_bottomTankRemoveRenderer != null)
        {
            m_bottomTankRemoveRenderer.sprite = m_removeButtonNormalSprite;
        }

        // The tank cost is read from the top tank "get" button's text. For example, "25" with 10
        // ATP left gives 35. Text that is not an integer makes int.Parse throw before the count
        // changes.
        int cost = int.Parse(m_topTankGetButtonText.text);
        m_currentAtpLeft += cost;
        _UpdateATPLeft();

        // The tank count is lowered before the refresh calls so that they draw the new value.
        m_tankUnitCount--;
        _UpdateBottomUnits();
        _UpdateBottomUnitCount();
        _UpdateBottomUnitAttack();
        _UpdateTotalAttackPoints();

        UnitManager.UNIT_TYPE unitType = UnitManager.UNIT_TYPE.DEFAULT;
        // Tank types per race: WBC_MACRO, BAC_LEGIO, VIR_ROTAV and PAR_AFTRY. Any other race
        // leaves DEFAULT.
        switch (_GetCurRace())
        {
            case QuestManager.RACE.WBC:
                unitType = UnitManager.UNIT_TYPE.WBC_MACRO;
                break;
            case QuestManager.RACE.BAC:
                unitType = UnitManager.UNIT_TYPE.BAC_LEGIO;
                break;
            case QuestManager.RACE.VIR:
                unitType = UnitManager.UNIT_TYPE.VIR_ROTAV;
                break;
            case QuestManager.RACE.PAR:
                unitType = UnitManager.UNIT_TYPE.PAR_AFTRY;
                break;
        }

        // Roster removal comes after the refund and the display updates, in the same order as the
        // other slots.
        _RemoveUnitFromPlayer(unitType);
    }

    /// <summary>
    /// Initializes the bottom support part
    /// </summary>
    void _InitializeBottomSupport()
    {
        if (m_unitSelectObj == null)
        {
            return;
        }

        // Unit3 is the support slot and follows the shared slot layout.
        m_bottomSupportObj = m_unitSelectObj.transform.FindChild("Bottom/UnitHolder/Unit3");
        if (m_bottomSupportObj != null)
        {
            m_bottomSupportImageObj = m_bottomSupportObj.FindChild("Image");
            if (m_bottomSupportImageObj != null)
            {
                m_bottomSupportHighlight = m_bottomSupportImageObj.FindChild("Highlight");
                if (m_bottomSupportHighlight != null)
                {
                    m_bottomSupportHighlightRenderer = m_bottomSupportHighlight.GetComponent<SpriteRenderer>();
                }

                m_bottomSupportImageRenderer = m_bottomSupportImageObj.GetComponent<SpriteRenderer>();
            }

            // The support texts join the Popup layer at order 10, one below the box text.
            m_bottomSupportAttackText = m_bottomSupportObj.FindChild("Frame/AttackText").GetComponent<TextMesh>();
            if (m_bottomSupportAttackText != null)
            {
                m_bottomSupportAttackText.renderer.sortingLayerName = "Popup";
                m_bottomSupportAttackText.renderer.sortingOrder = 10;
            }

            m_bottomSupportQtyText = m_bottomSupportObj.FindChild("Frame/QtyText").GetComponent<TextMesh>();
            if (m_bottomSupportQtyText != null)
            {
                m_bottomSupportQtyText.renderer.sortingLayerName = "Popup";
                m_bottomSupportQtyText.renderer.sortingOrder = 10;
            }

            m_bottomSupportRemoveButtonObj = m_bottomSupportObj.FindChild("RemoveButton");
            if (m_bottomSupportRemoveButtonObj != null)
            {
                m_bottomSupportRemoveRenderer = m_bottomSupportRemoveButtonObj.GetComponent<SpriteRenderer>();

                // The support remove button gets its own TapButton, wired to the support handlers
                // only.
                m_bottomSupportRemoveButton = m_bottomSupportRemoveButtonObj.gameObject.AddComponent<TapButton>();
                if (m_bottomSupportRemoveButton != null)
                {
                    m_bottomSupportRemoveButton.Initialize();
                    m_bottomSupportRemoveButton.SetStartDelegate(_OnSupportRemoveButtonTap);
                    m_bottomSupportRemoveButton.SetEndDelegate(_OnSupportRemoveButtonTapEnd);
                }
            }
        }

        // Box3's Text is raised to order 11 so it draws above the support slot's texts.
        m_bottomSupportBox = m_unitSelectObj.transform.FindChild("Bottom/UnitHolder/Box3");
        if (m_bottomSupportBox != null)
        {
            Transform boxPurchasedText = m_bottomSupportBox.FindChild("Text");
            if (boxPurchasedText != null)
            {
                boxPurchasedText.renderer.sortingLayerName = "Popup";
                boxPurchasedText.renderer.sortingOrder = 11;
            }
        }
    }

    /// <summary>
    /// Tap start of the support remove button.
    /// </summary>
    void _OnSupportRemoveButtonTap()
    {
        // A tap is ignored unless State.ACTIVE holds and the button was created.
        if (m_bottomSupportRemoveButton == null || m_state != State.ACTIVE)
        {
            return;
        }

        _PlayButtonClickSound();

        if (m_bottomSupportRemoveRenderer != null)
        {
            m_bottomSupportRemoveRenderer.sprite = m_removeButtonSelectSprite;
        }

        m_bottomSupportRemoveButton.OnPress();
    }

    /// <summary>
    /// Tap end of the support remove button.
    /// </summary>
    void _OnSupportRemoveButtonTapEnd()
    {
        if (m_bottomSupportRemoveRenderer != null)
        {
            m_bottomSupportRemoveRenderer.sprite = m_removeButtonNormalSprite;
        }

        // The refund comes from the top support "get" button's text. For example, "20" with 5 ATP
        // left gives 25, and text that is not an integer makes int.Parse throw.
        int cost = int.Parse(m_topSupportGetButtonText.text);
        m_currentAtpLeft += cost;
        _UpdateATPLeft();

        // The support count drops before the four refresh calls read it.
        m_supportUnitCount--;
        _UpdateBottomUnits();
        _UpdateBottomUnitCount();
        _UpdateBottomUnitAttack();
        _UpdateTotalAttackPoints();

        UnitManager.UNIT_TYPE unitType = UnitManager.UNIT_TYPE.DEFAULT;
        // Support types per race: WBC_NETRO, BAC_STAUR, VIR_PICOR and PAR_AMOEB. Any other race
        // keeps DEFAULT.
        switch (_GetCurRace())
        {
            case QuestManager.RACE.WBC:
                unitType = UnitManager.UNIT_TYPE.WBC_NETRO;
                break;
            case QuestManager.RACE.BAC:
                unitType = UnitManager.UNIT_TYPE.BAC_STAUR;
                break;
            case QuestManager.RACE.VIR:
                unitType = UnitManager.UNIT_TYPE.VIR_PICOR;
                break;
            case QuestManager.RACE.PAR:
                unitType = UnitManager.UNIT_TYPE.PAR_AMOEB;
                break;
        }

        _RemoveUnitFromPlayer(unitType);
    }

    /// <summary>
    /// Initializes the bottom scout part
    /// </summary>
    void _InitializeBottomScout()
    {
        if (m_unitSelectObj == null)
        {
            return;
        }

        // Unit4 is the scout slot, the last of the four, and follows the same layout.
        m_bottomScoutObj = m_unitSelectObj.transform.FindChild("Bottom/UnitHolder/Unit4");
        if (m_bottomScoutObj != null)
        {
            m_bottomScoutImageObj = m_bottomScoutObj.FindChild("Image");
            if (m_bottomScoutImageObj != null)
            {
                m_bottomScoutHighlight = m_bottomScoutImageObj.FindChild("Highlight");
                if (m_bottomScoutHighlight != null)
                {
                    m_bottomScoutHighlightRenderer = m_bottomScoutHighlight.GetComponent<SpriteRenderer>();
                }

                m_bottomScoutImageRenderer = m_bottomScoutImageObj.GetComponent<SpriteRenderer>();
            }

            // The scout texts use order 10 on the Popup layer, like the other three slots.
            m_bottomScoutAttackText = m_bottomScoutObj.FindChild("Frame/AttackText").GetComponent<TextMesh>();
            if (m_bottomScoutAttackText != null)
            {
                m_bottomScoutAttackText.renderer.sortingLayerName = "Popup";
                m_bottomScoutAttackText.renderer.sortingOrder = 10;
            }

            m_bottomScoutQtyText = m_bottomScoutObj.FindChild("Frame/QtyText").GetComponent<TextMesh>();
            if (m_bottomScoutQtyText != null)
            {
                m_bottomScoutQtyText.renderer.sortingLayerName = "Popup";
                m_bottomScoutQtyText.renderer.sortingOrder = 10;
            }

            m_bottomScoutRemoveButtonObj = m_bottomScoutObj.FindChild("RemoveButton");
            if (m_bottomScoutRemoveButtonObj != null)
            {
                m_bottomScoutRemoveRenderer = m_bottomScoutRemoveButtonObj.GetComponent<SpriteRenderer>();

                // The scout remove button gets its own TapButton, whose end delegate refunds and
                // removes a scout unit.
                m_bottomScoutRemoveButton = m_bottomScoutRemoveButtonObj.gameObject.AddComponent<TapButton>();
                if (m_bottomScoutRemoveButton != null)
                {
                    m_bottomScoutRemoveButton.Initialize();
                    m_bottomScoutRemoveButton.SetStartDelegate(_OnScoutRemoveButtonTap);
                    m_bottomScoutRemoveButton.SetEndDelegate(_OnScoutRemoveButtonTapEnd);
                }
            }
        }

        // Box4's Text is placed at order 11, above the scout slot's texts.
        m_bottomScoutBox = m_unitSelectObj.transform.FindChild("Bottom/UnitHolder/Box4");
        if (m_bottomScoutBox != null)
        {
            Transform boxPurchasedText = m_bottomScoutBox.FindChild("Text");
            if (boxPurchasedText != null)
            {
                boxPurchasedText.renderer.sortingLayerName = "Popup";
                boxPurchasedText.renderer.sortingOrder = 11;
            }
        }
    }

    /// <summary>
    /// Tap start of the scout remove button.
    /// </summary>
    void _OnScoutRemoveButtonTap()
    {
        // Outside State.ACTIVE the tap does nothing at all.
        if (m_bottomScoutRemoveButton == null || m_state != State.ACTIVE)
        {
            return;
        }

        _PlayButtonClickSound();

        if (m_bottomScoutRemoveRenderer != null)
        {
            m_bottomScoutRemoveRenderer.sprite = m_removeButtonSelectSprite;
        }

        m_bottomScoutRemoveButton.OnPress();
    }

    /// <summary>
    /// Tap end of the scout remove button.
    /// </summary>
    void _OnScoutRemoveButtonTapEnd()
    {
        if (m_bottomScoutRemoveRenderer != null)
        {
            m_bottomScoutRemoveRenderer.sprite = m_removeButtonNormalSprite;
        }

        // The refund comes from the top scout "get" button's text. For example, "12" with 0 ATP
        // left gives 12.
        int cost = int.Parse(m_topScoutGetButtonText.text);
        m_currentAtpLeft += cost;
        _UpdateATPLeft();

        // The scout count drops before the refresh calls so the row shows the new quantity.
        m_scoutUnitCount--;
        _UpdateBottomUnits();
        _UpdateBottomUnitCount();
        _UpdateBottomUnitAttack();
        _UpdateTotalAttackPoints();

        UnitManager.UNIT_TYPE unitType = UnitManager.UNIT_TYPE.DEFAULT;
        // Scout types per race: WBC_BCELL, BAC_STPYO, VIR_RUBIV and PAR_TRICH. Any other race
        // keeps DEFAULT.
        switch (_GetCurRace())
        {
            case QuestManager.RACE.WBC:
                unitType = UnitManager.UNIT_TYPE.WBC_BCELL;
                break;
            case QuestManager.RACE.BAC:
                unitType = UnitManager.UNIT_TYPE.BAC_STPYO;
                break;
            case QuestManager.RACE.VIR:
                unitType = UnitManager.UNIT_TYPE.VIR_RUBIV;
                break;
            case QuestManager.RACE.PAR:
                unitType = UnitManager.UNIT_TYPE.PAR_TRICH;
                break;
        }

        _RemoveUnitFromPlayer(unitType);
    }

    /// <summary>
    /// Initializes the bottom confirm button.
    /// </summary>
    void _InitializeBottomConfirmButton()
    {
        // The hex sprites load first and the four buttons are built next. The final hide leaves
        // every confirm button inactive until _ShowBottomConfirmButton turns them on.
        _InitializeAllConfirmHexSprites();
        _InitializeBasicConfirmButton();
        _InitializeTankConfirmButton();
        _InitializeSupportConfirmButton();
        _InitializeScoutConfirmButton();
        _HideBottomConfirmButton();
    }

    /// <summary>
    /// Shows the bottom confirm buttons.
    /// </summary>
    void _ShowBottomConfirmButton()
    {
        // Each button is checked on its own, so a slot whose ConfirmButton was not found is
        // skipped while the others are still shown.
        if (m_bottomBasicConfirmButtonObj != null)
        {
            m_bottomBasicConfirmButtonObj.gameObject.SetActive(true);
        }

        if (m_bottomTankConfirmButtonObj != null)
        {
            m_bottomTankConfirmButtonObj.gameObject.SetActive(true);
        }

        if (m_bottomSupportConfirmButtonObj != null)
        {
            m_bottomSupportConfirmButtonObj.gameObject.SetActive(true);
        }

        if (m_bottomScoutConfirmButtonObj != null)
        {
            m_bottomScoutConfirmButtonObj.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Hides the bottom confirm buttons.
    /// </summary>
    void _HideBottomConfirmButton()
    {
        // This mirrors the show method: every confirm button found is deactivated, and any that
        // are missing are skipped.
        if (m_bottomBasicConfirmButtonObj != null)
        {
            m_bottomBasicConfirmButtonObj.gameObject.SetActive(false);
        }

        if (m_bottomTankConfirmButtonObj != null)
        {
            m_bottomTankConfirmButtonObj.gameObject.SetActive(false);
        }

        if (m_bottomSupportConfirmButtonObj != null)
        {
            m_bottomSupportConfirmButtonObj.gameObject.SetActive(false);
        }

        if (m_bottomScoutConfirmButtonObj != null)
        {
            m_bottomScoutConfirmButtonObj.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Initializes all the confirm hex sprites.
    /// </summary>
    void _InitializeAllConfirmHexSprites()
    {
        // Each array is sized from its own path array, so every slot gets one sprite slot per path
        // entry.
        m_confirmBasicHexSprites = new Sprite[CONFIRM_BASIC_SPRITE_PATH.Length];
        m_confirmTankHexSprites = new Sprite[CONFIRM_TANK_SPRITE_PATH.Length];
        m_confirmSupportHexSprites = new Sprite[CONFIRM_SUPPORT_SPRITE_PATH.Length];
        m_confirmScoutHexSprites = new Sprite[CONFIRM_SCOUT_SPRITE_PATH.Length];
        // A single loop fills all four arrays. Index i of each array is loaded from index i of its
        // matching path array, and the loop count comes from the basic array's length.
        for (int i = 0; i < m_confirmBasicHexSprites.Length; i++)
        {
            m_confirmBasicHexSprites[i] = Resources.Load<Sprite>(CONFIRM_BASIC_SPRITE_PATH[i]);
            m_confirmTankHexSprites[i] = Resources.Load<Sprite>(CONFIRM_TANK_SPRITE_PATH[i]);
            m_confirmSupportHexSprites[i] = Resources.Load<Sprite>(CONFIRM_SUPPORT_SPRITE_PATH[i]);
            m_confirmScoutHexSprites[i] = Resources.Load<Sprite>(CONFIRM_SCOUT_SPRITE_PATH[i]);
        }
    }

    /// <summary>
    /// Initializes the basic confirm button.
    /// </summary>
    void _InitializeBasicConfirmButton()
    {
        if (m_unitSelectObj == null)
        {
            return;
        }

        // ConfirmButton lives inside Unit1, so it is the same slot object that
        // _InitializeBottomBasic found. It is looked up from the root by its full path.
        m_bottomBasicConfirmButtonObj = m_unitSelectObj.transform.FindChild("Bottom/UnitHolder/Unit1/ConfirmButton");
        if (m_bottomBasicConfirmButtonObj != null)
        {
            // Confirm buttons use NormalButton instead of the TapButton that the remove controls
            // use. A component is attached on each call.
            m_bottomBasicConfirmButton = m_bottomBasicConfirmButtonObj.gameObject.AddComponent<NormalButton>();
            if (m_bottomBasicConfirmButton != null)
            {
                m_bottomBasicConfirmButton.Initialize();
                m_bottomBasicConfirmButton.SetStartDelegate(_OnBasicConfirmButtonTap);
                m_bottomBasicConfirmButton.SetEndDelegate(_OnBasicConfirmButtonTapEnd);
            }
        }
    }

    /// <summary>
    /// Tap start of the basic confirm button.
    /// </summary>
    void _OnBasicConfirmButtonTap()
    {
        // A tap is refused when the screen is not ACTIVE, when the slot is empty, or when this
        // slot is already the confirmed one. For example, with m_basicUnitCount at 0, or with
        // BASIC already selected, a tap plays no sound.
        if (m_bottomBasicConfirmButton == null || m_state != State.ACTIVE || m_basicUnitCount <= 0 || m_curUnitConfirmSelected == CurUnitSelected.BASIC)
        {
            return;
        }

        _PlayButtonClickSound();
        m_bottomBasicConfirmButton.OnPress();
    }

    /// <summary>
    /// Tap end of the basic confirm button.
    /// </summary>
    void _OnBasicConfirmButtonTapEnd()
    {
        // All slot highlights are cleared first so that exactly one highlight is shown after the
        // next step turns the basic one on.
        _ResetBottomUnitHighlight();

        if (m_bottomBasicHighlight != null)
        {
            m_bottomBasicHighlight.gameObject.SetActive(true);
        }

        // The selection is stored before _UpdateBottomConfirmUnit runs, so that method sees BASIC
        // as the current choice.
        m_curUnitConfirmSelected = CurUnitSelected.BASIC;
        _UpdateBottomConfirmUnit();
    }

    /// <summary>
    /// Initializes the tank confirm button.
    /// </summary>
    void _InitializeTankConfirmButton()
    {
        if (m_unitSelectObj == null)
        {
            return;
        }

        // The tank confirm button is found inside Unit2 by its full path from the root.
        m_bottomTankConfirmButtonObj = m_unitSelectObj.transform.FindChild("Bottom/UnitHolder/Unit2/ConfirmButton");
        if (m_bottomTankConfirmButtonObj != null)
        {
            m_bottomTankConfirmButton = m_bottomTankConfirmButtonObj.gameObject.AddComponent<NormalButton>();
            if (m_bottomTankConfirmButton != null)
            {
                m_bottomTankConfirmButton.Initialize();
                m_bottomTankConfirmButton.SetStartDelegate(_OnTankConfirmButtonTap);
                m_bottomTankConfirmButton.SetEndDelegate(_OnTankConfirmButtonTapEnd);
            }
        }
    }

    /// <summary>
    /// Tap start of the tank confirm button.
    /// </summary>
    void _OnTankConfirmButtonTap()
    {
        // Empty tank slots and repeat taps on an already-selected TANK are ignored, as are taps
        // outside ACTIVE.
        if (m_bottomTankConfirmButton == null || m_state != State.ACTIVE || m_tankUnitCount <= 0 || m_curUnitConfirmSelected == CurUnitSelected.TANK)
        {
            return;
        }

        _PlayButtonClickSound();
        m_bottomTankConfirmButton.OnPress();
    }

    /// <summary>
    /// Tap end of the tank confirm button.
    /// </summary>
    void _OnTankConfirmButtonTapEnd()
    {
        // All highlights are reset, then only the tank highlight is turned on.
        _ResetBottomUnitHighlight();

        if (m_bottomTankHighlight != null)
        {
            m_bottomTankHighlight.gameObject.SetActive(true);
        }

        // TANK is recorded before _UpdateBottomConfirmUnit reads the current selection.
        m_curUnitConfirmSelected = CurUnitSelected.TANK;
        _UpdateBottomConfirmUnit();
    }

    /// <summary>
    /// Initializes the support confirm button.
    /// </summary>
    void _InitializeSupportConfirmButton()
    {
        if (m_unitSelectObj == null)
        {
            return;
        }

        // The support confirm button is found inside Unit3 and gets a NormalButton wired to the
        // support handlers.
        m_bottomSupportConfirmButtonObj = m_unitSelectObj.transform.FindChild("Bottom/UnitHolder/Unit3/ConfirmButton");
        if (m_bottomSupportConfirmButtonObj != null)
        {
            m_bottomSupportConfirmButton = m_bottomSupportConfirmButtonObj.gameObject.AddComponent<NormalButton>();
            if (m_bottomSupportConfirmButton != null)
            {
                m_bottomSupportConfirmButton.Initialize();
                m_bottomSupportConfirmButton.SetStartDelegate(_OnSupportConfirmButtonTap);
                m_bottomSupportConfirmButton.SetEndDelegate(_OnSupportConfirmButtonTapEnd);
            }
        }
    }

    /// <summary>
    /// Tap start of the support confirm button.
    /// </summary>
    void _OnSupportConfirmButtonTap()
    {
        // A tap is refused when the support slot is empty, when SUPPORT is already selected, or
        // when the screen is not ACTIVE.
        if (m_bottomSupportConfirmButton == null || m_state != State.ACTIVE || m_supportUnitCount <= 0 || m_curUnitConfirmSelected == CurUnitSelected.SUPPORT)
        {
            return;
        }

        _PlayButtonClickSound();
        m_bottomSupportConfirmButton.OnPress();
    }

    /// <summary>
    /// Tap end of the support confirm button.
    /// </summary>
    void _OnSupportConfirmButtonTapEnd()
    {
        // Clearing every highlight first keeps the support slot as the only one marked.
        _ResetBottomUnitHighlight();

        if (m_bottomSupportHighlight != null)
        {
            m_bottomSupportHighlight.gameObject.SetActive(true);
        }

        // SUPPORT is stored before the confirm unit is updated, so that update reflects this slot.
        m_curUnitConfirmSelected = CurUnitSelected.SUPPORT;
        _UpdateBottomConfirmUnit();
    }
}
