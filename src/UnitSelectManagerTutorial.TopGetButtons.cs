/*
 * Wires the top row of a tutorial unit-selection screen. For the basic, tank, support and scout
 * unit types it finds the info and get buttons under the unit select object, attaches TapButton
 * components and routes their start and end callbacks into this class. Info buttons switch the
 * shared m_state from ACTIVE to POPUP and open a popup for that type. Get buttons charge the price
 * shown on their own text against m_currentAtpLeft, then refresh the bottom panel's counts, images
 * and total attack. Sprites must be loaded before the get buttons are set up, and the get-button
 * texts must be set before a purchase completes, because each price is read back from its text.
 */
using UnityEngine;

public partial class UnitSelectManagerTutorial : MonoBehaviour
{

    /// <summary>
    /// Start callback of the basic info button. Taps are ignored unless the state is ACTIVE, so a
    /// tap made while a popup is open (state POPUP) does nothing. Otherwise it plays the click,
    /// hides the tutorial text and lets the TapButton run its press; the button's end callback then
    /// opens the popup.
    /// </summary>
    private void _OnBasicInfoButtonTap()
    {
        if (m_basicInfoButton == null || m_state != State.ACTIVE)
        {
            return;
        }
        _PlayButtonClickSound();
        Tutorial.Instance.ToggleText(false);
        m_basicInfoButton.OnPress();
    }

    /// <summary>
    /// End callback of the basic info button. Setting POPUP first makes every tap handler in this
    /// file return early until the state is ACTIVE again. Of the info buttons, only this one also
    /// refreshes the top attack text before the popup opens. Races other than PAR get the normal
    /// popup, and PAR gets the special-unit popup.
    /// </summary>
    private void _OnBasicInfoButtonTapEnd()
    {
        m_state = State.POPUP;

        _UpdateUnitTypeText("BASIC");
        _UpdateTopAttackText();

        m_curUnitPopupSelected = CurUnitSelected.BASIC;
        if (_GetCurRace() != QuestManager.RACE.PAR)
        {
            _ShowNormalPopup();
        }
        else
        {
            _ShowSpecialUnitPopup();
        }
    }

    /// <summary>
    /// Looks up the tank info button by its path under the unit select object. FindChild yields
    /// null when the path is missing, and then no handler is attached. Each call adds a new
    /// TapButton component to the found object.
    /// </summary>
    private void _InitializeTankInfoButton()
    {
        if (m_unitSelectObj == null)
        {
            return;
        }
        m_tankInfoButtonObj = m_unitSelectObj.transform.FindChild("Top/Tank/InfoButton");
        if (m_tankInfoButtonObj != null)
        {
            m_tankInfoButton = m_tankInfoButtonObj.gameObject.AddComponent<TapButton>();
            if (m_tankInfoButton != null)
            {
                m_tankInfoButton.Initialize();
                m_tankInfoButton.SetStartDelegate(_OnTankInfoButtonTap);
                m_tankInfoButton.SetEndDelegate(_OnTankInfoButtonTapEnd);
            }
        }
    }

    /// <summary>
    /// Same guard and sequence as the basic info tap: it acts only in the ACTIVE state.
    /// </summary>
    private void _OnTankInfoButtonTap()
    {
        if (m_tankInfoButton == null || m_state != State.ACTIVE)
        {
            return;
        }
        _PlayButtonClickSound();

        Tutorial.Instance.ToggleText(false);
        m_tankInfoButton.OnPress();
    }

    /// <summary>
    /// Tank version of the info end callback. It labels the popup TANK and, like basic, chooses the
    /// special-unit popup only for the PAR race.
    /// </summary>
    private void _OnTankInfoButtonTapEnd()
    {
        m_state = State.POPUP;

        _UpdateUnitTypeText("TANK");

        m_curUnitPopupSelected = CurUnitSelected.TANK;
        if (_GetCurRace() != QuestManager.RACE.PAR)
        {
            _ShowNormalPopup();
        }
        else
        {
            _ShowSpecialUnitPopup();
        }
    }

    private void _InitializeSupportInfoButton()
    {
        if (m_unitSelectObj == null)
        {
            return;
        }
        m_supportInfoButtonObj = m_unitSelectObj.transform.FindChild("Top/Support/InfoButton");
        if (m_supportInfoButtonObj != null)
        {
            m_supportInfoButton = m_supportInfoButtonObj.gameObject.AddComponent<TapButton>();
            if (m_supportInfoButton != null)
            {
                m_supportInfoButton.Initialize();
                m_supportInfoButton.SetStartDelegate(_OnSupportInfoButtonTap);
                m_supportInfoButton.SetEndDelegate(_OnSupportInfoButtonTapEnd);
            }
        }
    }

    /// <summary>
    /// Support info tap; it follows the same ACTIVE-only guard as the other info buttons.
    /// </summary>
    private void _OnSupportInfoButtonTap()
    {
        if (m_supportInfoButton == null || m_state != State.ACTIVE)
        {
            return;
        }
        _PlayButtonClickSound();

        Tutorial.Instance.ToggleText(false);
        m_supportInfoButton.OnPress();
    }

    /// <summary>
    /// Unlike basic and tank, the support popup does not depend on race. It is labelled SPECIAL and
    /// opens through _ShowSpecialPopup for every race.
    /// </summary>
    private void _OnSupportInfoButtonTapEnd()
    {
        m_state = State.POPUP;

        _UpdateUnitTypeText("SPECIAL");

        m_curUnitPopupSelected = CurUnitSelected.SUPPORT;

        _ShowSpecialPopup();
    }

    private void _InitializeScoutInfoButton()
    {
        if (m_unitSelectObj == null)
        {
            return;
        }
        m_scoutInfoButtonObj = m_unitSelectObj.transform.FindChild("Top/Scout/InfoButton");
        if (m_scoutInfoButtonObj != null)
        {
            m_scoutInfoButton = m_scoutInfoButtonObj.gameObject.AddComponent<TapButton>();
            if (m_scoutInfoButton != null)
            {
                m_scoutInfoButton.Initialize();
                m_scoutInfoButton.SetStartDelegate(_OnScoutInfoButtonTap);
                m_scoutInfoButton.SetEndDelegate(_OnScoutInfoButtonTapEnd);
            }
        }
    }

    /// <summary>
    /// Scout info tap, with the same ACTIVE-only guard.
    /// </summary>
    private void _OnScoutInfoButtonTap()
    {
        if (m_scoutInfoButton == null || m_state != State.ACTIVE)
        {
            return;
        }
        _PlayButtonClickSound();

        Tutorial.Instance.ToggleText(false);
        m_scoutInfoButton.OnPress();
    }

    /// <summary>
    /// Scout info also opens a single popup, _ShowScoutPopup, for every race.
    /// </summary>
    private void _OnScoutInfoButtonTapEnd()
    {
        m_state = State.POPUP;

        _UpdateUnitTypeText("SCOUT");

        m_curUnitPopupSelected = CurUnitSelected.SCOUT;

        _ShowScoutPopup();
    }

    /// <summary>
    /// Loads normal and selected get-button sprites into two arrays, one entry per path in each
    /// table. Resources.Load returns null for a path that is not found, which leaves a null slot
    /// rather than throwing. Both arrays are later indexed by the integer value of the current
    /// race, so each table needs an entry at every race index that can occur.
    /// </summary>
    private void _LoadAllTopButtonSprites()
    {
        m_topGetButtonNormalSprites = new Sprite[TOP_GET_BUTTON_NORMAL.Length]; 
        m_topGetButtonSelectSprites = new Sprite[TOP_GET_BUTTON_SELECT.Length];

        for (int i = 0; i < m_topGetButtonNormalSprites.Length; i++)
        {
            m_topGetButtonNormalSprites[i] = Resources.Load<Sprite>(TOP_GET_BUTTON_NORMAL[i]);
        }

        for (int i = 0; i < m_topGetButtonSelectSprites.Length; i++)
        {
            m_topGetButtonSelectSprites[i] = Resources.Load<Sprite>(TOP_GET_BUTTON_SELECT[i]);
        }
    }

    /// <summary>
    /// Sprite loading has to come first. Each get-button initializer assigns a sprite from these
    /// arrays, and an array that has not been created would be null at that point.
    /// </summary>
    private void _InitializeTopGetButton()
    {
        _LoadAllTopButtonSprites();
        _InitializeTopBasicGetButton();
        _InitializeTopTankGetButton();
        _InitializeTopSupportGetButton();
        _InitializeTopScoutGetButton();
    }

    /// <summary>
    /// Picks the normal sprite by converting the current race to its integer value. For example, a
    /// race that converts to 2 reads element 2.
    /// </summary>
    private Sprite _GetCurButtonNormalSprite()
    {
        Sprite temp = null;
        temp = m_topGetButtonNormalSprites[(int)_GetCurRace()];
        return temp;
    }

    /// <summary>
    /// Selected-state counterpart of the lookup above, using the same race index.
    /// </summary>
    private Sprite _GetCurButtonSelectSprite()
    {
        Sprite temp = null;
        temp = m_topGetButtonSelectSprites[(int)_GetCurRace()];
        return temp;
    }

    /// <summary>
    /// Reapplies the normal sprite to all four get buttons, so they follow whatever _GetCurRace
    /// returns now. Renderers that were not found are skipped.
    /// </summary>
    private void _UpdateGetButtonSprite()
    {
        if (m_topBasicGetButtonRenderer != null)
        {
            m_topBasicGetButtonRenderer.sprite = _GetCurButtonNormalSprite();
        }
        if (m_topTankGetButtonRenderer != null)
        {
            m_topTankGetButtonRenderer.sprite = _GetCurButtonNormalSprite();
        }
        if (m_topSupportGetButtonRenderer != null)
        {
            m_topSupportGetButtonRenderer.sprite = _GetCurButtonNormalSprite();
        }
        if (m_topScoutGetButtonRenderer != null)
        {
            m_topScoutGetButtonRenderer.sprite = _GetCurButtonNormalSprite();
        }
    }

    /// <summary>
    /// Finds the basic get button and gives it the current race's normal sprite if it has a
    /// SpriteRenderer. It then attaches a TapButton whose start handler shows the selected sprite
    /// and whose end handler performs the purchase. The renderer and the TapButton are set up
    /// independently, so a button without a renderer can still be tapped.
    /// </summary>
    private void _InitializeTopBasicGetButton()
    {
        if (m_unitSelectObj == null)
        {
            return;
        }
        m_topBasicGetButtonObj = m_unitSelectObj.transform.FindChild("Top/Basic/GetButton");

        if (m_topBasicGetButtonObj != null)
        {
            m_topBasicGetButtonRenderer = m_topBasicGetButtonObj.GetComponent<SpriteRenderer>();
            if (m_topBasicGetButtonRenderer != null)
            {
                m_topBasicGetButtonRenderer.sprite = _GetCurButtonNormalSprite();
            }
            m_topBasicGetButton = m_topBasicGetButtonObj.gameObject.AddComponent<TapButton>();
            if (m_topBasicGetButton != null)
            {
                m_topBasicGetButton.Initialize();
                m_topBasicGetButton.SetStartDelegate(_OnTopBasicGetButtonTap);
                m_topBasicGetButton.SetEndDelegate(_OnTopBasicGetButtonTapEnd);
            }
        }
    }

    /// <summary>
    /// Refuses the tap unless the state is ACTIVE, selection is not locked, and basic is still
    /// zero. The purchase increments basic, so no further basic tap passes this guard while basic
    /// stays above zero. A refused tap plays no sound and changes no sprite.
    /// </summary>
    private void _OnTopBasicGetButtonTap()
    {
        if (m_topBasicGetButton == null || m_state != State.ACTIVE || basic > 0 || b_lockSelection)
        {
            return;
        }
        _PlayButtonClickSound();

        if (m_topBasicGetButtonRenderer != null)
        {
            m_topBasicGetButtonRenderer.sprite = _GetCurButtonSelectSprite();
        }
        m_topBasicGetButton.OnPress();
    }

    /// <summary>
    /// Restores the normal sprite before anything else, so the button looks released even when the
    /// purchase is refused. The price is the integer shown on the button's text, so that text must
    /// have been filled in by _UpdateGetButtonText and must parse, or int.Parse throws. Example:
    /// with 10 ATP left, a price of 4 leaves 6 and counts one basic unit; a price of 12 leaves the
    /// 10 untouched and returns without counting.
    /// </summary>
    private void _OnTopBasicGetButtonTapEnd()
    {
        if (m_topBasicGetButtonRenderer != null)
        {
            m_topBasicGetButtonRenderer.sprite = _GetCurButtonNormalSprite();
        }
        int getButtonPrice = int.Parse(m_topBasicGetButtonText.text);
        if (m_currentAtpLeft >= getButtonPrice)
        {
            m_currentAtpLeft -= getButtonPrice;
        }
        else
        {
            return;
        }

        // Two counters change here. The tap guard checks basic, while the bottom panel and the
        // attack total read m_basicUnitCount. The refreshes come after the counts so they show the
        // new values, and the unit is handed to the player last.
        basic++;
        _UpdateATPLeft();
        m_basicUnitCount++;
        _UpdateBottomUnits();
        _UpdateBottomUnitCount();
        _UpdateBottomUnitAttack();
        _UpdateTotalAttackPoints();
        _AddUnitToPlayer(CurUnitSelected.BASIC);
    }

    private void _InitializeTopTankGetButton()
    {
        if (m_unitSelectObj == null)
        {
            return;
        }
        m_topTankGetButtonObj = m_unitSelectObj.transform.FindChild("Top/Tank/GetButton");

        if (m_topTankGetButtonObj != null)
        {
            m_topTankGetButtonRenderer = m_topTankGetButtonObj.GetComponent<SpriteRenderer>();
            if (m_topTankGetButtonRenderer != null)
            {
                m_topTankGetButtonRenderer.sprite = _GetCurButtonNormalSprite();
            }
            m_topTankGetButton = m_topTankGetButtonObj.gameObject.AddComponent<TapButton>();
            if (m_topTankGetButton != null)
            {
                m_topTankGetButton.Initialize();
                m_topTankGetButton.SetStartDelegate(_OnTopTankGetButtonTap);
                m_topTankGetButton.SetEndDelegate(_OnTopTankGetButtonTapEnd);
            }
        }
    }

    /// <summary>
    /// Tank counterpart of the basic get guard; the counter checked is tank.
    /// </summary>
    private void _OnTopTankGetButtonTap()
    {
        if (m_topTankGetButton == null || m_state != State.ACTIVE || tank > 0 || b_lockSelection)
        {
            return;
        }
        _PlayButtonClickSound();

        if (m_topTankGetButtonRenderer != null)
        {
            m_topTankGetButtonRenderer.sprite = _GetCurButtonSelectSprite();
        }
        m_topTankGetButton.OnPress();
    }

    /// <summary>
    /// Same purchase sequence as basic, priced from the tank button's text and counted in both tank
    /// and m_tankUnitCount.
    /// </summary>
    private void _OnTopTankGetButtonTapEnd()
    {
        if (m_topTankGetButtonRenderer != null)
        {
            m_topTankGetButtonRenderer.sprite = _GetCurButtonNormalSprite();
        }
        int getButtonPrice = int.Parse(m_topTankGetButtonText.text);
        if (m_currentAtpLeft >= getButtonPrice)
        {
            m_currentAtpLeft -= getButtonPrice;
        }
        else
        {
            return;
        }

        tank++;
        _UpdateATPLeft();
        m_tankUnitCount++;
        _UpdateBottomUnits();
        _UpdateBottomUnitCount();
        _UpdateBottomUnitAttack();
        _UpdateTotalAttackPoints();
        _AddUnitToPlayer(CurUnitSelected.TANK);
    }

    private void _InitializeTopSupportGetButton()
    {
        if (m_unitSelectObj == null)
        {
            return;
        }
        m_topSupportGetButtonObj = m_unitSelectObj.transform.FindChild("Top/Support/GetButton");

        if (m_topSupportGetButtonObj != null)
        {
            m_topSupportGetButtonRenderer = m_topSupportGetButtonObj.GetComponent<SpriteRenderer>();
            if (m_topSupportGetButtonRenderer != null)
            {
                m_topSupportGetButtonRenderer.sprite = _GetCurButtonNormalSprite();
            }
            m_topSupportGetButton = m_topSupportGetButtonObj.gameObject.AddComponent<TapButton>();
            if (m_topSupportGetButton != null)
            {
                m_topSupportGetButton.Initialize();
                m_topSupportGetButton.SetStartDelegate(_OnTopSupportGetButtonTap);
                m_topSupportGetButton.SetEndDelegate(_OnTopSupportGetButtonTapEnd);
            }
        }
    }

    /// <summary>
    /// The support button is guarded by the counter named special, which is the counter the support
    /// purchase increments.
    /// </summary>
    private void _OnTopSupportGetButtonTap()
    {
        if (m_topSupportGetButton == null || m_state != State.ACTIVE || special > 0 || b_lockSelection)
        {
            return;
        }
        _PlayButtonClickSound();

        if (m_topSupportGetButtonRenderer != null)
        {
            m_topSupportGetButtonRenderer.sprite = _GetCurButtonSelectSprite();
        }
        m_topSupportGetButton.OnPress();
    }

    /// <summary>
    /// Support purchase, priced from the support button's text. It increments special and
    /// m_supportUnitCount and adds a SUPPORT unit.
    /// </summary>
    private void _OnTopSupportGetButtonTapEnd()
    {
        if (m_topSupportGetButtonRenderer != null)
        {
            m_topSupportGetButtonRenderer.sprite = _GetCurButtonNormalSprite();
        }
        int getButtonPrice = int.Parse(m_topSupportGetButtonText.text);
        if (m_currentAtpLeft >= getButtonPrice)
        {
            m_currentAtpLeft -= getButtonPrice;
        }
        else
        {
            return;
        }

        special++;
        _UpdateATPLeft();
        m_supportUnitCount++;
        _UpdateBottomUnits();
        _UpdateBottomUnitCount();
        _UpdateBottomUnitAttack();
        _UpdateTotalAttackPoints();
        _AddUnitToPlayer(CurUnitSelected.SUPPORT);
    }

    private void _InitializeTopScoutGetButton()
    {
        if (m_unitSelectObj == null)
        {
            return;
        }
        m_topScoutGetButtonObj = m_unitSelectObj.transform.FindChild("Top/Scout/GetButton");

        if (m_topScoutGetButtonObj != null)
        {
            m_topScoutGetButtonRenderer = m_topScoutGetButtonObj.GetComponent<SpriteRenderer>();
            if (m_topScoutGetButtonRenderer != null)
            {
                m_topScoutGetButtonRenderer.sprite = _GetCurButtonNormalSprite();
            }
            m_topScoutGetButton = m_topScoutGetButtonObj.gameObject.AddComponent<TapButton>();
            if (m_topScoutGetButton != null)
            {
                m_topScoutGetButton.Initialize();
                m_topScoutGetButton.SetStartDelegate(_OnTopScoutGetButtonTap);
                m_topScoutGetButton.SetEndDelegate(_OnTopScoutGetButtonTapEnd);
            }
        }
    }

    /// <summary>
    /// Scout guard, checking the scout counter together with the shared state and lock.
    /// </summary>
    private void _OnTopScoutGetButtonTap()
    {
        if (m_topScoutGetButton == null || m_state != State.ACTIVE || scout > 0 || b_lockSelection)
        {
            return;
        }
        _PlayButtonClickSound();

        if (m_topScoutGetButtonRenderer != null)
        {
            m_topScoutGetButtonRenderer.sprite = _GetCurButtonSelectSprite();
        }
        m_topScoutGetButton.OnPress();
    }

    /// <summary>
    /// Scout purchase, priced from the scout button's text. It increments scout and
    /// m_scoutUnitCount and adds a SCOUT unit.
    /// </summary>
    private void _OnTopScoutGetButtonTapEnd()
    {
        if (m_topScoutGetButtonRenderer != null)
        {
            m_topScoutGetButtonRenderer.sprite = _GetCurButtonNormalSprite();
        }
        int getButtonPrice = int.Parse(m_topScoutGetButtonText.text);
        if (m_currentAtpLeft >= getButtonPrice)
        {
            m_currentAtpLeft -= getButtonPrice;
        }
        else
        {
            return;
        }

        scout++;
        _UpdateATPLeft();
        m_scoutUnitCount++;
        _UpdateBottomUnits();
        _UpdateBottomUnitCount();
        _UpdateBottomUnitAttack();
        _UpdateTotalAttackPoints();
        _AddUnitToPlayer(CurUnitSelected.SCOUT);
    }

    /// <summary>
    /// Finds the price text under each get button and places its renderer in the Popup sorting
    /// layer at order 4; within a layer, higher orders draw over lower ones. It keeps each TextMesh
    /// so prices can be written now and parsed at purchase time. The prices are filled in once,
    /// after all four lookups.
    /// </summary>
    private void _InitializeTopGetButtonText()
    {
        if (m_unitSelectObj == null)
        {
            return;
        }


        // Initializing Basic Get Button Text
        Transform textObj = m_unitSelectObj.transform.FindChild("Top/Basic/GetButton/Text");
        if (textObj != null)
        {
            textObj.renderer.sortingLayerName = "Popup";
            textObj.renderer.sortingOrder = 4;
            m_topBasicGetButtonText = textObj.GetComponent<TextMesh>();
        }

        // Initializing Tank Get Button Text
        textObj = m_unitSelectObj.transform.FindChild("Top/Tank/GetButton/Text");
        if (textObj != null)
        {
            textObj.renderer.sortingLayerName = "Popup";
            textObj.renderer.sortingOrder = 4;
            m_topTankGetButtonText = textObj.GetComponent<TextMesh>();
        }

        // Initializing Support Get Button Text
        textObj = m_unitSelectObj.transform.FindChild("Top/Support/GetButton/Text");
        if (textObj != null)
        {
            textObj.renderer.sortingLayerName = "Popup";
            textObj.renderer.sortingOrder = 4;
            m_topSupportGetButtonText = textObj.GetComponent<TextMesh>();
        }

        // Initializing Scout Get Button Text
        textObj = m_unitSelectObj.transform.FindChild("Top/Scout/GetButton/Text");
        if (textObj != null)
        {
            textObj.renderer.sortingLayerName = "Popup";
            textObj.renderer.sortingOrder = 4;
            m_topScoutGetButtonText = textObj.GetComponent<TextMesh>();
        }

        _UpdateGetButtonText();
    }

    /// <summary>
    /// Writes the prices from m_unitParam.Weight, read as four entries per race in the order basic,
    /// tank, support, scout. WBC uses 0 to 3, BAC 4 to 7, VIR 8 to 11 and PAR 12 to 15; for
    /// example, the PAR tank price is Weight[13]. A race that matches none of these cases leaves
    /// the texts unchanged.
    /// </summary>
    private void _UpdateGetButtonText()
    {
        switch (_GetCurRace())
        {
            case QuestManager.RACE.WBC:
                if (m_topBasicGetButtonText != null)
                {
                    m_topBasicGetButtonText.text = m_unitParam.Weight[0].ToString();
                }
                if (m_topTankGetButtonText != null)
                {
                    m_topTankGetButtonText.text = m_unitParam.Weight[1].ToString();
                }
                if (m_topSupportGetButtonText != null)
                {
                    m_topSupportGetButtonText.text = m_unitParam.Weight[2].ToString();
                }
                if (m_topScoutGetButtonText != null)
                {
                    m_topScoutGetButtonText.text = m_unitParam.Weight[3].ToString();
                }
                break;

            case QuestManager.RACE.BAC:
                if (m_topBasicGetButtonText != null)
                {
                    m_topBasicGetButtonText.text = m_unitParam.Weight[4].ToString();
                }
                if (m_topTankGetButtonText != null)
                {
                    m_topTankGetButtonText.text = m_unitParam.Weight[5].ToString();
                }
                if (m_topSupportGetButtonText != null)
                {
                    m_topSupportGetButtonText.text = m_unitParam.Weight[6].ToString();
                }
                if (m_topScoutGetButtonText != null)
                {
                    m_topScoutGetButtonText.text = m_unitParam.Weight[7].ToString();
                }
                break;

            case QuestManager.RACE.VIR:
                if (m_topBasicGetButtonText != null)
                {
                    m_topBasicGetButtonText.text = m_unitParam.Weight[8].ToString();
                }
                if (m_topTankGetButtonText != null)
                {
                    m_topTankGetButtonText.text = m_unitParam.Weight[9].ToString();
                }
                if (m_topSupportGetButtonText != null)
                {
                    m_topSupportGetButtonText.text = m_unitParam.Weight[10].ToString();
                }
                if (m_topScoutGetButtonText != null)
                {
                    m_topScoutGetButtonText.text = m_unitParam.Weight[11].ToString();
                }
                break;

            case QuestManager.RACE.PAR:
                if (m_topBasicGetButtonText != null)
                {
                    m_topBasicGetButtonText.text = m_unitParam.Weight[12].ToString();
                }
                if (m_topTankGetButtonText != null)
                {
                    m_topTankGetButtonText.text = m_unitParam.Weight[13].ToString();
                }
                if (m_topSupportGetButtonText != null)
                {
                    m_topSupportGetButtonText.text = m_unitParam.Weight[14].ToString();
                }
                if (m_topScoutGetButtonText != null)
                {
                    m_topScoutGetButtonText.text = m_unitParam.Weight[15].ToString();
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Finds the total-attack text and places it in the Popup layer at order 5, one above the
    /// get-button price texts.
    /// </summary>
    private void _InitializeTotalAttackPoints()
    {
        if (m_unitSelectObj == null)
        {
            return;
        }

        // Find the text for total attacks
        Transform textObj = m_unitSelectObj.transform.FindChild("Bottom/TotalAttack");
        if (textObj != null)
        {
            textObj.renderer.sortingLayerName = "Popup";
            textObj.renderer.sortingOrder = 5;
            m_totalAttackPoints = textObj.GetComponent<TextMesh>();
        }
    }

    /// <summary>
    /// Skipped when the text was not found; the number itself comes from GetTotalAttackPoints.
    /// </summary>
    private void _UpdateTotalAttackPoints()
    {
        if (m_totalAttackPoints != null)
        {
            m_totalAttackPoints.text = "Total Attack Points: " + GetTotalAttackPoints().ToString();
        }
    }

    /// <summary>
    /// Adds the attack of the units bought on this screen to the attacks already stored for the
    /// player whose turn it is. Each per-unit attack is parsed from a top attack text, so those
    /// four texts must hold integers. Example: basic attack 3 with 2 units, tank 5 with 1, no
    /// others, and 10 stored for player 1 on turn 1 gives 6 + 5 + 0 + 0 + 10 = 21.
    /// </summary>
    private int GetTotalAttackPoints()
    {
        int basicPoints = int.Parse(m_topAttackBasicText.text) * m_basicUnitCount;
        int tankPoints = int.Parse(m_topAttackTankText.text) * m_tankUnitCount;
        int supPoints = int.Parse(m_topAttackSupportText.text) * m_supportUnitCount;
        int scoutPoints = int.Parse(m_topAttackScoutText.text) * m_scoutUnitCount;
        int allUnitTotalAttack = basicPoints + tankPoints + supPoints + scoutPoints;

        int prevPoints = 0;

        // Any turn value other than 1 reads player 2's stored attacks.
        if(m_gameManager.GetPlayerTurn() == 1)
        {
            prevPoints = UnitManager.Instance.GetP1Attacks;
        }
        else
        {
            prevPoints = UnitManager.Instance.GetP2Attacks;
        }
        int total = allUnitTotalAttack + prevPoints;
        return total;
    }

    /// <summary>
    /// Small images load before the slots are set up. _UpdateBottomUnitImage runs last because it
    /// indexes those image arrays by race.
    /// </summary>
    private void _InitializeBottomUnits()
    {
        _LoadAllSmallUnitImages();
        _InitializeBottomBasic();
        _InitializeBottomTank();
        _InitializeBottomSupport();
        _InitializeBottomScout();
        _UpdateBottomUnitImage();
    }

    /// <summary>
    /// Loads four sprite arrays, one per unit type, each later indexed by a player's race value. A
    /// missing path leaves a null entry.
    /// </summary>
    private void _LoadAllSmallUnitImages()
    {
        m_basicSmallImagesSprite = new Sprite[BASIC_SMALL_IMAGES.Length];
        m_tankSmallImagesSprite = new Sprite[TANK_SMALL_IMAGES.Length];
        m_supportSmallImagesSprite = new Sprite[SUPPORT_SMALL_IMAGES.Length];
        m_scoutSmallImagesSprite = new Sprite[SCOUT_SMALL_IMAGES.Length];

        for (int i = 0; i < BASIC_SMALL_IMAGES.Length; i++)
        {
            m_basicSmallImagesSprite[i] = Resources.Load<Sprite>(BASIC_SMALL_IMAGES[i]);
        }
        for (int i = 0; i < TANK_SMALL_IMAGES.Length; i++)
        {
            m_tankSmallImagesSprite[i] = Resources.Load<Sprite>(TANK_SMALL_IMAGES[i]);
        }
        for (int i = 0; i < SUPPORT_SMALL_IMAGES.Length; i++)
        {
            m_supportSmallImagesSprite[i] = Resources.Load<Sprite>(SUPPORT_SMALL_IMAGES[i]);
        }
        for (int i = 0; i < SCOUT_SMALL_IMAGES.Length; i++)
        {
            m_scoutSmallImagesSprite[i] = Resources.Load<Sprite>(SCOUT_SMALL_IMAGES[i]);
        }
    }

    /// <summary>
    /// For each type, a count above zero shows the unit object and hides its empty box, and a count
    /// of zero does the reverse, so exactly one of each pair is active. The objects and boxes are
    /// used without null checks, so all of them must be assigned before this runs.
    /// </summary>
    private void _UpdateBottomUnits()
    {
        // Re print the bottom basic unit
        if (m_basicUnitCount > 0)
        {
            m_bottomBasicObj.gameObject.SetActive(true);
            m_bottomBasicBox.gameObject.SetActive(false);
        }
        else
        {
            m_bottomBasicObj.gameObject.SetActive(false);
            m_bottomBasicBox.gameObject.SetActive(true);
        }

        // Re print the bottom tank unit
        if (m_tankUnitCount > 0)
        {
            m_bottomTankObj.gameObject.SetActive(true);
            m_bottomTankBox.gameObject.SetActive(false);
        }
        else
        {
            m_bottomTankObj.gameObject.SetActive(false);
            m_bottomTankBox.gameObject.SetActive(true);
        }

        // Re print the bottom support unit
        if (m_supportUnitCount > 0)
        {
            m_bottomSupportObj.gameObject.SetActive(true);
            m_bottomSupportBox.gameObject.SetActive(false);
        }
        else
        {
            m_bottomSupportObj.gameObject.SetActive(false);
            m_bottomSupportBox.gameObject.SetActive(true);
        }

        // Re print the bottom scout unit
        if (m_scoutUnitCount > 0)
        {
            m_bottomScoutObj.gameObject.SetActive(true);
            m_bottomScoutBox.gameObject.SetActive(false);
        }
        else
        {
            m_bottomScoutObj.gameObject.SetActive(false);
            m_bottomScoutBox.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Chooses the small images by the race of the player whose turn it is. Turn 1 uses P1Race and
    /// turn 2 uses P2Race; any other turn value leaves the sprites as they were. This differs from
    /// GetTotalAttackPoints, where every turn other than 1 counts as player 2.
    /// </summary>
    private void _UpdateBottomUnitImage()
    {
        if (m_gameManager.GetPlayerTurn() == 1)
        {
            if (m_bottomBasicImageRenderer != null)
            {
                m_bottomBasicImageRenderer.sprite = m_basicSmallImagesSprite[(int)m_questManager.P1Race];
            }
            if (m_bottomTankImageRenderer != null)
            {
                m_bottomTankImageRenderer.sprite = m_tankSmallImagesSprite[(int)m_questManager.P1Race];
            }
            if (m_bottomSupportImageRenderer != null)
            {
                m_bottomSupportImageRenderer.sprite = m_supportSmallImagesSprite[(int)m_questManager.P1Race];
            }
            if (m_bottomScoutImageRenderer != null)
            {
                m_bottomScoutImageRenderer.sprite = m_scoutSmallImagesSprite[(int)m_questManager.P1Race];
            }
        }
        else if (m_gameManager.GetPlayerTurn() == 2)
        {
            if (m_bottomBasicImageRenderer != null)
            {
                m_bottomBasicImageRenderer.sprite = m_basicSmallImagesSprite[(int)m_questManager.P2Race];
            }
            if (m_bottomTankImageRenderer != null)
            {
                m_bottomTankImageRenderer.sprite = m_tankSmallImagesSprite[(int)m_questManager.P2Race];
            }
            if (m_bottomSupportImageRenderer != null)
            {
                m_bottomSupportImageRenderer.sprite = m_supportSmallImagesSprite[(int)m_questManager.P2Race];
            }
            if (m_bottomScoutImageRenderer != null)
            {
                m_bottomScoutImageRenderer.sprite = m_scoutSmallImagesSprite[(int)m_questManager.P2Race];
            }
        }
    }

    /// <summary>
    /// Writes each type's count as text and skips labels that were not found. The counts are the
    /// unit-count fields that the purchase handlers increment.
    /// </summary>
    private void _UpdateBottomUnitCount()
    {
        if (m_bottomBasicQtyText != null)
        {
            m_bottomBasicQtyText.text = m_basicUnitCount.ToString();
        }

        if (m_bottomTankQtyText != null)
        {
            m_bottomTankQtyText.text = m_tankUnitCount.ToString();
        }

        if (m_bottomSupportQtyText != null)
        {
            m_bottomSupportQtyText.text = m_supportUnitCount.ToString();
        }

        if (m_bottomScoutQtyText != null)
        {
            m_bottomScoutQtyText.text = m_scoutUnitCount.ToString();
        }

    }
}
