/*
 * Runs the tutorial's unit-selection screen frame by frame and keeps the player's roster in
 * UnitManager in step with it. FrameUpdate dispatches on m_state: ACTIVE ticks the screen buttons,
 * POPUP ticks only popup close buttons, and the MOVE states slide the top HUD until the slide ends
 * and sets ACTIVE again. _GetCurRace turns the current player turn into a race, and that race
 * picks the highlight sprite and maps the four slot kinds (basic, tank, support, scout) to
 * concrete UnitManager unit types. Adding, cancelling and returning units all go through
 * UnitManager.Instance, keyed by m_gameManager.GetPlayerTurn(). Initialize fills m_gameManager,
 * m_questManager and the other references when they are null, and most methods here use
 * m_gameManager without a null check.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class UnitSelectManagerTutorial : MonoBehaviour {

    /// <summary>
    /// Puts the current race's highlight sprite on all four bottom highlight renderers. For a race
    /// outside the four cases, such as DEFAULT, currentRaceSprite stays null and each renderer gets
    /// a null sprite.
    /// </summary>
    private void _UpdateBottomUnitHighlight() {

        Sprite currentRaceSprite = null;
        switch (_GetCurRace()) {
            case QuestManager.RACE.WBC:
                currentRaceSprite = m_wbcHighlightSprite;
                break;
            case QuestManager.RACE.BAC:
                currentRaceSprite = m_bacHighlightSprite;
                break;
            case QuestManager.RACE.VIR:
                currentRaceSprite = m_virHighlightSprite;
                break;
            case QuestManager.RACE.PAR:
                currentRaceSprite = m_parHighlightSprite;
                break;
            default:
                break;
        }

        // Each renderer is checked on its own, so a slot that has no renderer wired is skipped and
        // the others are still updated.
        if (m_bottomBasicHighlightRenderer != null) {
            m_bottomBasicHighlightRenderer.sprite = currentRaceSprite;
        }

        if (m_bottomTankHighlightRenderer != null) {
            m_bottomTankHighlightRenderer.sprite = currentRaceSprite;
        }

        if (m_bottomSupportHighlightRenderer != null) {
            m_bottomSupportHighlightRenderer.sprite = currentRaceSprite;
        }

        if (m_bottomScoutHighlightRenderer != null) {
            m_bottomScoutHighlightRenderer.sprite = currentRaceSprite;
        }
    }

    /// <summary>
    /// Only deactivates the four highlight objects and leaves their sprites alone, so a later
    /// _UpdateBottomUnitHighlight plus reactivation shows the right race again.
    /// </summary>
    private void _ResetBottomUnitHighlight() {

        if (m_bottomBasicHighlight != null) {
            m_bottomBasicHighlight.gameObject.SetActive(false);
        }

        if (m_bottomTankHighlight != null) {
            m_bottomTankHighlight.gameObject.SetActive(false);
        }

        if (m_bottomSupportHighlight != null) {
            m_bottomSupportHighlight.gameObject.SetActive(false);
        }

        if (m_bottomScoutHighlight != null) {
            m_bottomScoutHighlight.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Restores the ATP budget to MAX_ATP and zeroes the four per-kind counters; it does not touch
    /// the UnitManager lists or the remove buttons.
    /// </summary>
    private void _ResetVariables() {

        m_currentAtpLeft = MAX_ATP;
        m_basicUnitCount = 0;
        m_tankUnitCount = 0;
        m_supportUnitCount = 0;
        m_scoutUnitCount = 0;
    }

    /// <summary>
    /// Destroys the GameObject of each remove button and then empties the list. Unity carries out
    /// Destroy at the end of the frame, so the objects still exist for the rest of this frame, but
    /// the list no longer refers to them.
    /// </summary>
    private void _ClearAllRemoveButtons() {
        for (int i = 0; i < m_removeButtonList.Count; i++) {
            GameObject.Destroy(m_removeButtonList[i].gameObject);
            // Setting each slot to null drops the list's reference before Clear runs.
            m_removeButtonList[i] = null;
        }
        m_removeButtonList.Clear();
    }

    /// <summary>
    /// Hides the remove buttons but keeps them in the list, so _ShowAllRemoveButtons can bring the
    /// same objects back. Entries whose GameObject reads as null are skipped.
    /// </summary>
    private void _HideallRemoveButtons() {

        for (int i = 0; i < m_removeButtonList.Count; i++) {
            if (m_removeButtonList[i].gameObject != null) {
                m_removeButtonList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Reactivates every listed remove button. It is called when a top-panel slide finishes, just
    /// before m_state returns to ACTIVE.
    /// </summary>
    private void _ShowAllRemoveButtons() {

        for (int i = 0; i < m_removeButtonList.Count; i++) {
            if (m_removeButtonList[i].gameObject != null) {
                m_removeButtonList[i].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Ticks every screen button with the frame delta. FrameUpdate calls this only in the ACTIVE
    /// state, so these buttons do not react during popups, panel slides or camera moves. The null
    /// checks also cover the period after _Finalize has cleared the fields.
    /// </summary>
    private void _UpdateButtons(float deltaTime) {

        if (m_backButton != null) {
            m_backButton.UpdateButton(deltaTime);
        }

        if (m_confirmButton != null) {
            m_confirmButton.UpdateButton(deltaTime);
        }

        if (m_drawingTutCloseButton != null) {
            m_drawingTutCloseButton.UpdateButton(deltaTime);
        }

        if (m_topBasicGetButton != null) {
            m_topBasicGetButton.UpdateButton(deltaTime);
        }

        if (m_topTankGetButton != null) {
            m_topTankGetButton.UpdateButton(deltaTime);
        }

        if (m_topSupportGetButton != null) {
            m_topSupportGetButton.UpdateButton(deltaTime);
        }

        if (m_topScoutGetButton != null) {
            m_topScoutGetButton.UpdateButton(deltaTime);
        }

        if (m_bottomBasicRemoveButton != null) {
            m_bottomBasicRemoveButton.UpdateButton(deltaTime);
        }

        if (m_bottomTankRemoveButton != null) {
            m_bottomTankRemoveButton.UpdateButton(deltaTime);
        }

        if (m_bottomSupportRemoveButton != null) {
            m_bottomSupportRemoveButton.UpdateButton(deltaTime);
        }

        if (m_bottomScoutRemoveButton != null) {
            m_bottomScoutRemoveButton.UpdateButton(deltaTime);
        }

        if (m_bottomBasicConfirmButton != null) {
            m_bottomBasicConfirmButton.UpdateButton(deltaTime);
        }

        if (m_bottomTankConfirmButton != null) {
            m_bottomTankConfirmButton.UpdateButton(deltaTime);
        }

        if (m_bottomSupportConfirmButton != null) {
            m_bottomSupportConfirmButton.UpdateButton(deltaTime);
        }

        if (m_bottomScoutConfirmButton != null) {
            m_bottomScoutConfirmButton.UpdateButton(deltaTime);
        }

        if (m_basicInfoButton != null) {
            m_basicInfoButton.UpdateButton(deltaTime);
        }

        if (m_tankInfoButton != null) {
            m_tankInfoButton.UpdateButton(deltaTime);
        }

        if (m_supportInfoButton != null) {
            m_supportInfoButton.UpdateButton(deltaTime);
        }

        if (m_scoutInfoButton != null) {
            m_scoutInfoButton.UpdateButton(deltaTime);
        }
    }

    /// <summary>
    /// The popup counterpart of _UpdateButtons. In the POPUP state only these close buttons are
    /// ticked, so the screen behind a popup stays inert.
    /// </summary>
    private void _UpdatePopupButtons(float deltaTime) {

        if (m_warningClosebutton != null) {
            m_warningClosebutton.UpdateButton(deltaTime);
        }

        if (m_normalClosebutton != null) {
            m_normalClosebutton.UpdateButton(deltaTime);
        }

        if (m_scoutCloseButton != null) {
            m_scoutCloseButton.UpdateButton(deltaTime);
        }

        if (m_specialCloseButton != null) {
            m_specialCloseButton.UpdateButton(deltaTime);
        }

        if (m_specialUnitCloseButton != null) {
            m_specialUnitCloseButton.UpdateButton(deltaTime);
        }
    }

    /// <summary>
    /// True only when each of the four counters is at least 1. For example, counts 1, 2, 0, 1 give
    /// false because special is 0.
    /// </summary>
    public bool UnitsReady() {
        if (basic > 0 && tank > 0 && special > 0 && scout > 0) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Builds a roster by replaying taps instead of setting state directly. b_lockSelection is
    /// cleared first because _AddUnitToPlayer returns early while it is set, and b_readySkip and
    /// b_testUnits are raised before the taps run.
    /// </summary>
    public void AddTestUnits() {
        b_readySkip = true;
        b_testUnits = true;
        b_lockSelection = false;

        // Tap order is basic, tank, scout, and then a second tank and a second scout. No support
        // tap is made, and the confirm tap comes last, after all the get taps.
        _OnTopBasicGetButtonTapEnd();
        _OnTopTankGetButtonTapEnd();
        _OnTopScoutGetButtonTapEnd();

        _OnTopTankGetButtonTapEnd();
        _OnTopScoutGetButtonTapEnd();

        _OnConfirmButtonTapEnd();
    }

    /// <summary>
    /// Clears the lock that makes _AddUnitToPlayer ignore requests.
    /// </summary>
    public void AllowSelection() {
        b_lockSelection = false;
    }

    /// <summary>
    /// Turns a slot kind into the current race's unit type and adds it to the current player's
    /// roster. This race-by-kind table is repeated in _ReturnUnitToPlayer and
    /// GetCurFrameUnitSelected, so a change to one must be made in all three. Example: race BAC
    /// with TANK adds BAC_LEGIO. A race outside the four cases, or an unmatched kind, adds nothing.
    /// </summary>
    private void _AddUnitToPlayer(CurUnitSelected unitSelected) {

        // While selection is locked the call does nothing, and nothing is added.
        if (b_lockSelection) {
            return;
        }

        switch (_GetCurRace()) {
            case QuestManager.RACE.WBC:
                if (unitSelected == CurUnitSelected.BASIC) {
                    UnitManager.Instance.AddUnit(m_gameManager.GetPlayerTurn(), UnitManager.UNIT_TYPE.WBC_TCELL);
                } else if (unitSelected == CurUnitSelected.TANK) {
                    UnitManager.Instance.AddUnit(m_gameManager.GetPlayerTurn(), UnitManager.UNIT_TYPE.WBC_MACRO);
                } else if (unitSelected == CurUnitSelected.SUPPORT) {
                    UnitManager.Instance.AddUnit(m_gameManager.GetPlayerTurn(), UnitManager.UNIT_TYPE.WBC_NETRO);
                } else if (unitSelected == CurUnitSelected.SCOUT) {
                    UnitManager.Instance.AddUnit(m_gameManager.GetPlayerTurn(), UnitManager.UNIT_TYPE.WBC_BCELL);
                }

                break;
            case QuestManager.RACE.BAC:
                if (unitSelected == CurUnitSelected.BASIC) {
                    UnitManager.Instance.AddUnit(m_gameManager.GetPlayerTurn(), UnitManager.UNIT_TYPE.BAC_LISTE);
                } else if (unitSelected == CurUnitSelected.TANK) {
                    UnitManager.Instance.AddUnit(m_gameManager.GetPlayerTurn(), UnitManager.UNIT_TYPE.BAC_LEGIO);
                } else if (unitSelected == CurUnitSelected.SUPPORT) {
                    UnitManager.Instance.AddUnit(m_gameManager.GetPlayerTurn(), UnitManager.UNIT_TYPE.BAC_STAUR);
                } else if (unitSelected == CurUnitSelected.SCOUT) {
                    UnitManager.Instance.AddUnit(m_gameManager.GetPlayerTurn(), UnitManager.UNIT_TYPE.BAC_STPYO);
                }
                break;
            case QuestManager.RACE.VIR:
                if (unitSelected == CurUnitSelected.BASIC) {
                    UnitManager.Instance.AddUnit(m_gameManager.GetPlayerTurn(), UnitManager.UNIT_TYPE.VIR_PARVO);
                } else if (unitSelected == CurUnitSelected.TANK) {
                    UnitManager.Instance.AddUnit(m_gameManager.GetPlayerTurn(), UnitManager.UNIT_TYPE.VIR_ROTAV);
                } else if (unitSelected == CurUnitSelected.SUPPORT) {
                    UnitManager.Instance.AddUnit(m_gameManager.GetPlayerTurn(), UnitManager.UNIT_TYPE.VIR_PICOR);
                } else if (unitSelected == CurUnitSelected.SCOUT) {
                    UnitManager.Instance.AddUnit(m_gameManager.GetPlayerTurn(), UnitManager.UNIT_TYPE.VIR_RUBIV);
                }
                break;
            case QuestManager.RACE.PAR:
                if (unitSelected == CurUnitSelected.BASIC) {
                    UnitManager.Instance.AddUnit(m_gameManager.GetPlayerTurn(), UnitManager.UNIT_TYPE.PAR_PLASM);
                } else if (unitSelected == CurUnitSelected.TANK) {
                    UnitManager.Instance.AddUnit(m_gameManager.GetPlayerTurn(), UnitManager.UNIT_TYPE.PAR_AFTRY);
                } else if (unitSelected == CurUnitSelected.SUPPORT) {
                    UnitManager.Instance.AddUnit(m_gameManager.GetPlayerTurn(), UnitManager.UNIT_TYPE.PAR_AMOEB);
                } else if (unitSelected == CurUnitSelected.SCOUT) {
                    UnitManager.Instance.AddUnit(m_gameManager.GetPlayerTurn(), UnitManager.UNIT_TYPE.PAR_TRICH);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Cancels one pending unit of the given type for the current player. Turn 1 uses Player1Types
    /// and turn 2 uses Player2Types; any other turn value leaves the list null and nothing happens.
    /// </summary>
    private void _RemoveUnitFromPlayer(UnitManager.UNIT_TYPE unitSelected) {

        List<UnitManager.UNIT_TYPE> currentPlayerTypes = null;
        if (m_gameManager.GetPlayerTurn() == 1) {
            currentPlayerTypes = UnitManager.Instance.Player1Types;
        } else if (m_gameManager.GetPlayerTurn() == 2) {
            currentPlayerTypes = UnitManager.Instance.Player2Types;
        }

        if (currentPlayerTypes != null) {

            // A type the player does not hold is ignored rather than passed on to CancelUnit.
            if (!currentPlayerTypes.Contains(unitSelected)) {
                return;
            }

            // IndexOf finds the first match, so with duplicates the earliest entry is cancelled.
            // Example: in [WBC_TCELL, WBC_MACRO, WBC_MACRO], removing WBC_MACRO cancels index 1.
            int index = currentPlayerTypes.IndexOf(unitSelected);
            UnitManager.Instance.CancelUnit(m_gameManager.GetPlayerTurn(), index);
        }
    }

    /// <summary>
    /// Sends a unit that is already placed back to the pending pool. It first maps the slot kind
    /// and race to a type, as in _AddUnitToPlayer, and adds that type for the current player. Then
    /// it looks up the given Unitbase in that player's unit list, releases its tiles and removes
    /// it.
    /// </summary>
    private void _ReturnUnitToPlayer(CurUnitSelected curUnitSelected, Unitbase unitBase) {

        UnitManager.UNIT_TYPE unitSelected = UnitManager.UNIT_TYPE.DEFAULT;

        switch (curUnitSelected) {
            case CurUnitSelected.BASIC:
                switch (_GetCurRace()) {
                    case QuestManager.RACE.WBC:
                        unitSelected = UnitManager.UNIT_TYPE.WBC_TCELL;
                        break;
                    case QuestManager.RACE.BAC:
                        unitSelected = UnitManager.UNIT_TYPE.BAC_LISTE;
                        break;
                    case QuestManager.RACE.VIR:
                        unitSelected = UnitManager.UNIT_TYPE.VIR_PARVO;
                        break;
                    case QuestManager.RACE.PAR:
                        unitSelected = UnitManager.UNIT_TYPE.PAR_PLASM;
                        break;
                }
                break;
            case CurUnitSelected.TANK:
                switch (_GetCurRace()) {
                    case QuestManager.RACE.WBC:
                        unitSelected = UnitManager.UNIT_TYPE.WBC_MACRO;
                        break;
                    case QuestManager.RACE.BAC:
                        unitSelected = UnitManager.UNIT_TYPE.BAC_LEGIO;
                        break;
                    case QuestManager.RACE.VIR:
                        unitSelected = UnitManager.UNIT_TYPE.VIR_ROTAV;
                        break;
                    case QuestManager.RACE.PAR:
                        unitSelected = UnitManager.UNIT_TYPE.PAR_AFTRY;
                        break;
                }
                break;
            case CurUnitSelected.SUPPORT:
                switch (_GetCurRace()) {
                    case QuestManager.RACE.WBC:
                        unitSelected = UnitManager.UNIT_TYPE.WBC_NETRO;
                        break;
                    case QuestManager.RACE.BAC:
                        unitSelected = UnitManager.UNIT_TYPE.BAC_STAUR;
                        break;
                    case QuestManager.RACE.VIR:
                        unitSelected = UnitManager.UNIT_TYPE.VIR_PICOR;
                        break;
                    case QuestManager.RACE.PAR:
                        unitSelected = UnitManager.UNIT_TYPE.PAR_AMOEB;
                        break;
                }
                break;
            case CurUnitSelected.SCOUT:
                switch (_GetCurRace()) {
                    case QuestManager.RACE.WBC:
                        unitSelected = UnitManager.UNIT_TYPE.WBC_BCELL;
                        break;
                    case QuestManager.RACE.BAC:
                        unitSelected = UnitManager.UNIT_TYPE.BAC_STPYO;
                        break;
                    case QuestManager.RACE.VIR:
                        unitSelected = UnitManager.UNIT_TYPE.VIR_RUBIV;
                        break;
                    case QuestManager.RACE.PAR:
                        unitSelected = UnitManager.UNIT_TYPE.PAR_TRICH;
                        break;
                }
                break;
        }

        // AddUnit runs before the placed-unit lookup and is not conditional on it. If turn is
        // neither 1 nor 2, the type is still added but no placed unit is removed.
        UnitManager.Instance.AddUnit(m_gameManager.GetPlayerTurn(), unitSelected);

        List<Unitbase> currentPlayerUnits = null;
        if (m_gameManager.GetPlayerTurn() == 1) {
            currentPlayerUnits = UnitManager.Instance.Player1Units;
        } else if (m_gameManager.GetPlayerTurn() == 2) {
            currentPlayerUnits = UnitManager.Instance.Player2Units;
        }

        if (currentPlayerUnits != null) {
            // The search uses Equals and stops at the first match, so at most one placed unit is
            // removed per call.
            for (int i = 0; i < currentPlayerUnits.Count; i++) {
                if (currentPlayerUnits[i].Equals(unitBase)) {
                    // Each tile slot is nulled and the list is then cleared, so the unit holds no
                    // tile references when RemoveUnit is called.
                    for (int j = 0; j < currentPlayerUnits[i].Tiles.Count; j++) {
                        currentPlayerUnits[i].Tiles[j] = null;
                    }
                    currentPlayerUnits[i].Tiles.Clear();
                    UnitManager.Instance.RemoveUnit(currentPlayerUnits[i]);

                    break;
                }
            }
        }

    }

    /// <summary>
    /// Turn 1 reads P1Race, and every other turn value, 2 included, reads P2Race. The DEFAULT start
    /// value is therefore overwritten on every call and is only returned if the stored race is
    /// DEFAULT itself.
    /// </summary>
    private QuestManager.RACE _GetCurRace() {
        QuestManager.RACE curRace = QuestManager.RACE.DEFAULT;
        if (m_gameManager.GetPlayerTurn() == 1) {
            curRace = m_questManager.P1Race;
        } else {
            curRace = m_questManager.P2Race;
        }
        return curRace;
    }

    /// <summary>
    /// Runs each frame in the MOVETOPPANEL state. It reads the panel's local position, moves it by
    /// MOVE_SPEED * deltaTime, and once the target is passed it snaps to the target, runs the
    /// follow-up once and sets ACTIVE, so it is not called again. In any other turn status
    /// m_panelPos is not reloaded, and its previous value is written back.
    /// </summary>
    private void _MoveTopPanel(float deltaTime) {

        if (m_topHUDObj == null) {
            return;
        }

        // In READY the panel slides up to m_finalTopPanelPos, and then the turn advances, the top
        // text is refreshed and the remove buttons reappear.
        if (m_gameManager.GetTurnStatus() == GameManagerTutorial.TurnStatus.READY) {

            m_panelPos = m_topHUDObj.transform.localPosition;
            m_panelPos.y += MOVE_SPEED * deltaTime;

            // The check comes after the step, so the frame that crosses the target is snapped
            // there instead of overshooting. Example: y at final minus 2 with a step of 5 would
            // land 3 past final, and it is set to the final position.
            if (m_panelPos.y > m_finalTopPanelPos.y) {
                m_panelPos = m_finalTopPanelPos;
                m_gameManager.NextTurn();
                _UpdateTopText();
                _ShowAllRemoveButtons();
                m_state = State.ACTIVE;
            }

        } else if (m_gameManager.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_2_CHOOSING) {

            // With m_bIsPanelHiding set, the panel slides down to its start position and the main
            // camera jumps to m_P2Position. The turn is not advanced on this path.
            if (m_bIsPanelHiding) {

                m_panelPos = m_topHUDObj.transform.localPosition;
                m_panelPos.y -= MOVE_SPEED * deltaTime;

                if (m_panelPos.y < m_initializeTopPanelPos.y) {
                    m_panelPos = m_initializeTopPanelPos;
                    m_mainCamera.transform.position = m_P2Position;
                    _ShowAllRemoveButtons();
                    m_state = State.ACTIVE;
                }

            } else {
                // Without the hiding flag, player 2's turn follows the same slide-up, NextTurn and
                // refresh sequence as READY.
                m_panelPos = m_topHUDObj.transform.localPosition;
                m_panelPos.y += MOVE_SPEED * deltaTime;

                if (m_panelPos.y > m_finalTopPanelPos.y) {
                    m_panelPos = m_finalTopPanelPos;
                    m_gameManager.NextTurn();
                    _UpdateTopText();
                    _ShowAllRemoveButtons();
                    m_state = State.ACTIVE;
                }
            }
        }

        // Written every frame, including the snapped final frame, so the panel ends exactly on the
        // target.
        m_topHUDObj.transform.localPosition = m_panelPos;
    }

    /// <summary>
    /// The reverse slide for the MOVETOPPANELREWIND state. In either SET_UP status the panel moves
    /// down to m_initializeTopPanelPos, and then the turn steps back with PrevTurn, the text is
    /// refreshed, the remove buttons are hidden and the state returns to ACTIVE.
    /// </summary>
    private void _MoveTopPanelRewind(float deltaTime) {

        if (m_topHUDObj == null) {
            return;
        }

        if (m_gameManager.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_2_SET_UP ||
            m_gameManager.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_1_SET_UP) {

            m_panelPos = m_topHUDObj.transform.localPosition;
            m_panelPos.y -= MOVE_SPEED * deltaTime;

            if (m_panelPos.y < m_initializeTopPanelPos.y) {
                m_panelPos = m_initializeTopPanelPos;
                m_gameManager.PrevTurn();
                _UpdateTopText();
                _HideallRemoveButtons();
                m_state = State.ACTIVE;
            }
        }

        m_topHUDObj.transform.localPosition = m_panelPos;
    }

    /// <summary>
    /// Only drops the references and does not destroy the button objects. After it runs, the null
    /// checks in _UpdateButtons and _UpdatePopupButtons make those methods skip every button.
    /// </summary>
    private void _Finalize() {
        // null off the things gameObject/scripts

        // buttons
        m_backButton = null;
        m_confirmButton = null;
        m_drawingTutCloseButton = null;
        m_warningClosebutton = null;
        m_topBasicGetButton = null;
        m_topTankGetButton = null;
        m_topSupportGetButton = null;
        m_topScoutGetButton = null;
        m_bottomBasicRemoveButton = null;
        m_bottomTankRemoveButton = null;
        m_bottomSupportRemoveButton = null;
        m_bottomScoutRemoveButton = null;
        m_bottomBasicConfirmButton = null;
        m_bottomTankConfirmButton = null;
        m_bottomSupportConfirmButton = null;
        m_bottomScoutConfirmButton = null;
        m_normalClosebutton = null;
        m_scoutCloseButton = null;
        m_specialCloseButton = null;
        m_specialUnitCloseButton = null;
        m_basicInfoButton = null;
        m_tankInfoButton = null;
        m_supportInfoButton = null;
        m_scoutInfoButton = null;
    }

    /// <summary>
    /// Registers this component as the shared instance when Unity loads it; a later Awake on
    /// another instance overwrites the reference.
    /// </summary>
    private void Awake() {
        s_instance = this;
    }

    /// <summary>
    /// Clears the shared reference when this object is destroyed, for example after DestroyManager.
    /// </summary>
    private void OnDestroy() {
        s_instance = null;
    }

    /// <summary>
    /// Called every frame by the tutorial game. ACTIVE updates the screen buttons, the remove
    /// buttons beside placed units and the confirm button; POPUP only the popup close buttons; the
    /// MOVE states run their slide until it sets ACTIVE again.
    /// </summary>
    public void FrameUpdate(float deltaTime) {
        // In ACTIVE the button ticks run first, then the tap-button list, then the confirm button
        // refresh, all in the same frame. A state without a case here does nothing.
        switch (m_state) {
            case State.ACTIVE:
                _UpdateButtons(deltaTime);
                _UpdateTapButtonList(deltaTime);
                _UpdateConfirmButton();
                break;
            case State.POPUP:
                _UpdatePopupButtons(deltaTime);
                break;
            case State.MOVETOPPANEL:
                _MoveTopPanel(deltaTime);
                break;
            case State.MOVETOPPANELREWIND:
                _MoveTopPanelRewind(deltaTime);
                break;
            case State.MOVECAMERA:
                _UpdateMoveCamera(deltaTime);
                break;
        }
    }

    /// <summary>
    /// Plays the click once through the sound manager that Initialize obtains.
    /// </summary>
    private void _PlayButtonClickSound() {
        m_soundManager.PlaySoundOnce(GameSoundManager.GameSoundName.ButtonClick);
    }

    /// <summary>
    /// The click of the confirm button that ends a selection step; the same click sound.
    /// </summary>
    private void _PlayButtonClickSoundFinal() {
        _PlayButtonClickSound();
    }

    /// <summary>
    /// Fills each dependency only while it is null, so references set beforehand are kept and a
    /// repeated call does not replace them. _InitializeHUD runs last, after all the references are
    /// in place.
    /// </summary>
    public void Initialize() {

        if (m_dataManager == null) {
            m_dataManager = DataManager.Instance;
        }

        if (m_soundManager == null) {
            m_soundManager = Main.Instance.SoundManager;
        }

        if (m_uiManager == null) {
            m_uiManager = UIManager.Instance;
        }

        if (m_uiCamera == null) {
            // Looks the UI camera up by object name at call time, through the legacy camera
            // component shortcut.
            m_uiCamera = GameObject.Find("UICamera").camera;
        }

        if (m_mainCamera == null) {
            m_mainCamera = Camera.main;
        }

        if (m_questManager == null) {
            m_questManager = QuestManager.Instance;
        }

        if (m_gameManager == null) {
            m_gameManager = GameManagerTutorial.Instance;
        }

        if (m_unitParam == null) {
            m_unitParam = new UnitParam();
        }

        _InitializeHUD();
    }

    /// <summary>
    /// Switches to selection mode: it hides the parent of the back button, shows the top HUD and
    /// the four bottom remove-button objects, and hides the bottom confirm button.
    /// ShowUnitPlacementHUD is the mirror, except that it leaves the back button's parent alone.
    /// </summary>
    public void ShowUnitSelectionHUD() {

        if (m_backButtonObj.parent.gameObject != null) {
            m_backButtonObj.parent.gameObject.SetActive(false);
        }

        if (m_topHUDObj != null) {
            m_topHUDObj.gameObject.SetActive(true);
        }

        if (m_bottomTankRemoveButtonObj != null) {
            m_bottomTankRemoveButtonObj.gameObject.SetActive(true);
        }

        if (m_bottomBasicRemoveButtonObj != null) {
            m_bottomBasicRemoveButtonObj.gameObject.SetActive(true);
        }

        if (m_bottomSupportRemoveButtonObj != null) {
            m_bottomSupportRemoveButtonObj.gameObject.SetActive(true);
        }

        if (m_bottomScoutRemoveButtonObj != null) {
            m_bottomScoutRemoveButtonObj.gameObject.SetActive(true);
        }

        _HideBottomConfirmButton();
    }

    /// <summary>
    /// Switches to placement mode: it hides the top HUD and the four bottom remove-button objects
    /// and shows the bottom confirm button.
    /// </summary>
    public void ShowUnitPlacementHUD() {

        if (m_topHUDObj != null) {
            m_topHUDObj.gameObject.SetActive(false);
        }

        if (m_bottomTankRemoveButtonObj != null) {
            m_bottomTankRemoveButtonObj.gameObject.SetActive(false);
        }

        if (m_bottomBasicRemoveButtonObj != null) {
            m_bottomBasicRemoveButtonObj.gameObject.SetActive(false);
        }

        if (m_bottomSupportRemoveButtonObj != null) {
            m_bottomSupportRemoveButtonObj.gameObject.SetActive(false);
        }

        if (m_bottomScoutRemoveButtonObj != null) {
            m_bottomScoutRemoveButtonObj.gameObject.SetActive(false);
        }

        _ShowBottomConfirmButton();
    }

    /// <summary>
    /// Has an empty body, so calling it changes nothing.
    /// </summary>
    public void ReinitializeHUD() {
    }

    /// <summary>
    /// Drops the button references, then destroys this manager's GameObject. When Unity destroys
    /// it, OnDestroy clears s_instance.
    /// </summary>
    public void DestroyManager() {
        _Finalize();
        // remove
        if (gameObject != null) {
            GameObject.Destroy(gameObject);
        }
    }

    /// <summary>
    /// Returns the unit type for the confirmed slot kind under the current race, using the same
    /// table as _AddUnitToPlayer. Example: race VIR with SCOUT confirmed gives VIR_RUBIV. An
    /// unmatched race or kind leaves the result as DEFAULT.
    /// </summary>
    public UnitManager.UNIT_TYPE GetCurFrameUnitSelected() {

        UnitManager.UNIT_TYPE unitType = UnitManager.UNIT_TYPE.DEFAULT;

        switch (_GetCurRace()) {
            case QuestManager.RACE.WBC:

                if (m_curUnitConfirmSelected == CurUnitSelected.BASIC) {
                    unitType = UnitManager.UNIT_TYPE.WBC_TCELL;
                } else if (m_curUnitConfirmSelected == CurUnitSelected.TANK) {
                    unitType = UnitManager.UNIT_TYPE.WBC_MACRO;
                } else if (m_curUnitConfirmSelected == CurUnitSelected.SUPPORT) {
                    unitType = UnitManager.UNIT_TYPE.WBC_NETRO;
                } else if (m_curUnitConfirmSelected == CurUnitSelected.SCOUT) {
                    unitType = UnitManager.UNIT_TYPE.WBC_BCELL;
                }

                break;
            case QuestManager.RACE.BAC:

                if (m_curUnitConfirmSelected == CurUnitSelected.BASIC) {
                    unitType = UnitManager.UNIT_TYPE.BAC_LISTE;
                } else if (m_curUnitConfirmSelected == CurUnitSelected.TANK) {
                    unitType = UnitManager.UNIT_TYPE.BAC_LEGIO;
                } else if (m_curUnitConfirmSelected == CurUnitSelected.SUPPORT) {
                    unitType = UnitManager.UNIT_TYPE.BAC_STAUR;
                } else if (m_curUnitConfirmSelected == CurUnitSelected.SCOUT) {
                    unitType = UnitManager.UNIT_TYPE.BAC_STPYO;
                }

                break;
            case QuestManager.RACE.VIR:

                if (m_curUnitConfirmSelected == CurUnitSelected.BASIC) {
                    unitType = UnitManager.UNIT_TYPE.VIR_PARVO;
                } else if (m_curUnitConfirmSelected == CurUnitSelected.TANK) {
                    unitType = UnitManager.UNIT_TYPE.VIR_ROTAV;
                } else if (m_curUnitConfirmSelected == CurUnitSelected.SUPPORT) {
                    unitType = UnitManager.UNIT_TYPE.VIR_PICOR;
                } else if (m_curUnitConfirmSelected == CurUnitSelected.SCOUT) {
                    unitType = UnitManager.UNIT_TYPE.VIR_RUBIV;
                }

                break;
            case QuestManager.RACE.PAR:

                if (m_curUnitConfirmSelected == CurUnitSelected.BASIC) {
                    unitType = UnitManager.UNIT_TYPE.PAR_PLASM;
                } else if (m_curUnitConfirmSelected == CurUnitSelected.TANK) {
                    unitType = UnitManager.UNIT_TYPE.PAR_AFTRY;
                } else if (m_curUnitConfirmSelected == CurUnitSelected.SUPPORT) {
                    unitType = UnitManager.UNIT_TYPE.PAR_AMOEB;
                } else if (m_curUnitConfirmSelected == CurUnitSelected.SCOUT) {
                    unitType = UnitManager.UNIT_TYPE.PAR_TRICH;
                }

                break;
            default:
                break;
        }

        return unitType;
    }
}
