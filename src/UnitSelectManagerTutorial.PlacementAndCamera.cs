/*
 * Places a confirmed unit and moves the camera between the two player boards. UnitSelectedPlaced
 * maps the current race and the confirmed slot (basic, tank, support or scout) to a concrete unit
 * type, decrements that slot's count, refreshes the bottom panel and attack total, and removes the
 * unit from the player. When the slot's count runs out, the selection is cleared.
 * _NotifyMoveCamera records a target board and raises m_moveCamera, and _UpdateMoveCamera then
 * steps the camera along z on each call until it reaches that board and returns m_state to ACTIVE.
 */
using UnityEngine;

public partial class UnitSelectManagerTutorial : MonoBehaviour
{
    public void UnitSelectedPlaced()
    {        
        // Stays DEFAULT when the race matches none of the four cases or the selection is NONE; in
        // that case no counter is decremented and DEFAULT is passed to _RemoveUnitFromPlayer.
        UnitManager.UNIT_TYPE unitType = UnitManager.UNIT_TYPE.DEFAULT;

        // Play sound only if it's single-player or random AND not in Tutorial
        if (QuestManager.Instance.Mode == QuestManager.MODE.SINGLE && Tutorial.Instance == null)
        {
            // In single-player mode the click sound is skipped on player 2's (the AI's) turn.
            if (GameManagerTutorial.Instance.GetPlayerTurn() != 2)
            {
                _PlayButtonClickSound();
            }
        }
        else if (Tutorial.Instance == null)
        {
            _PlayButtonClickSound();
        }

        // The race picks the unit family and the confirmed slot picks both the type and the
        // counter to decrement, e.g. BAC with TANK gives BAC_LEGIO and m_tankUnitCount drops from
        // 2 to 1.
        QuestManager.RACE race = _GetCurRace();
        switch (race)
        {
            case QuestManager.RACE.WBC:
                if (m_curUnitConfirmSelected == CurUnitSelected.BASIC)
                {
                    unitType = UnitManager.UNIT_TYPE.WBC_TCELL;
                    m_basicUnitCount--;
                }
                else if (m_curUnitConfirmSelected == CurUnitSelected.TANK)
                {
                    unitType = UnitManager.UNIT_TYPE.WBC_MACRO;
                    m_tankUnitCount--;
                }
                else if (m_curUnitConfirmSelected == CurUnitSelected.SUPPORT)
                {
                    unitType = UnitManager.UNIT_TYPE.WBC_NETRO;
                    m_supportUnitCount--;
                }
                else if (m_curUnitConfirmSelected == CurUnitSelected.SCOUT)
                {
                    unitType = UnitManager.UNIT_TYPE.WBC_BCELL;
                    m_scoutUnitCount--;
                }
                break;

            case QuestManager.RACE.BAC:
                if (m_curUnitConfirmSelected == CurUnitSelected.BASIC)
                {
                    unitType = UnitManager.UNIT_TYPE.BAC_LISTE;
                    m_basicUnitCount--;
                }
                else if (m_curUnitConfirmSelected == CurUnitSelected.TANK)
                {
                    unitType = UnitManager.UNIT_TYPE.BAC_LEGIO;
                    m_tankUnitCount--;
                }
                else if (m_curUnitConfirmSelected == CurUnitSelected.SUPPORT)
                {
                    unitType = UnitManager.UNIT_TYPE.BAC_STAUR;
                    m_supportUnitCount--;
                }
                else if (m_curUnitConfirmSelected == CurUnitSelected.SCOUT)
                {
                    unitType = UnitManager.UNIT_TYPE.BAC_STPYO;
                    m_scoutUnitCount--;
                }
                break;

            case QuestManager.RACE.VIR:
                if (m_curUnitConfirmSelected == CurUnitSelected.BASIC)
                {
                    unitType = UnitManager.UNIT_TYPE.VIR_PARVO;
                    m_basicUnitCount--;
                }
                else if (m_curUnitConfirmSelected == CurUnitSelected.TANK)
                {
                    unitType = UnitManager.UNIT_TYPE.VIR_ROTAV;
                    m_tankUnitCount--;
                }
                else if (m_curUnitConfirmSelected == CurUnitSelected.SUPPORT)
                {
                    unitType = UnitManager.UNIT_TYPE.VIR_PICOR;
                    m_supportUnitCount--;
                }
                else if (m_curUnitConfirmSelected == CurUnitSelected.SCOUT)
                {
                    unitType = UnitManager.UNIT_TYPE.VIR_RUBIV;
                    m_scoutUnitCount--;
                }
                break;

            case QuestManager.RACE.PAR:
                if (m_curUnitConfirmSelected == CurUnitSelected.BASIC)
                {
                    unitType = UnitManager.UNIT_TYPE.PAR_PLASM;
                    m_basicUnitCount--;
                }
                else if (m_curUnitConfirmSelected == CurUnitSelected.TANK)
                {
                    unitType = UnitManager.UNIT_TYPE.PAR_AFTRY;
                    m_tankUnitCount--;
                }
                else if (m_curUnitConfirmSelected == CurUnitSelected.SUPPORT)
                {
                    unitType = UnitManager.UNIT_TYPE.PAR_AMOEB;
                    m_supportUnitCount--;
                }
                else if (m_curUnitConfirmSelected == CurUnitSelected.SCOUT)
                {
                    unitType = UnitManager.UNIT_TYPE.PAR_TRICH;
                    m_scoutUnitCount--;
                }
                break;
        }

        // These calls run after the decrement, so any of them that read the unit counters see the
        // post-placement values.
        _UpdateBottomUnitCount();
        _UpdateBottomUnits();
        _UpdateTotalAttackPoints();
        _RemoveUnitFromPlayer(unitType);
        _HideDrawingTutObj();

        // Set back to none so that when no units left, buttons will not be highlighted anymore
        switch (m_curUnitConfirmSelected)
        {
            case CurUnitSelected.BASIC:
                // Example: placing the last basic unit takes m_basicUnitCount from 1 to 0, so the
                // selection becomes NONE and the highlight is reset; with 2 left it drops to 1 and
                // the slot stays selected for the next placement.
                if (m_basicUnitCount <= 0)
                {
                    m_curUnitConfirmSelected = CurUnitSelected.NONE;
                    _ResetBottomUnitHighlight();
                }
                break;

            case CurUnitSelected.TANK:
                if (m_tankUnitCount <= 0)
                {
                    m_curUnitConfirmSelected = CurUnitSelected.NONE;
                    _ResetBottomUnitHighlight();
                }
                break;

            case CurUnitSelected.SUPPORT:
                if (m_supportUnitCount <= 0)
                {
                    m_curUnitConfirmSelected = CurUnitSelected.NONE;
                    _ResetBottomUnitHighlight();
                }
                break;

            case CurUnitSelected.SCOUT:
                if (m_scoutUnitCount <= 0)
                {
                    m_curUnitConfirmSelected = CurUnitSelected.NONE;
                    _ResetBottomUnitHighlight();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Read-only access to the position of the basic slot's remove button object.
    /// </summary>
    public Vector2 RemoveButtonPos { 
        get {
            return m_bottomBasicRemoveButtonObj.position;
        } 
    }

    /// <summary>
    /// Read-only access to the position of the support slot's info button object.
    /// </summary>
    public Vector2 InfoButtonPos
    {
        get
        {
            return m_supportInfoButtonObj.position;
        }
    }

    /// <summary>
    /// _UpdateMoveCamera sets this back to ACTIVE once the camera has reached its board.
    /// </summary>
    private enum State
    {
        INACTIVE,
        ACTIVE,
        MOVECAMERA,
        MOVETOPPANEL,
        MOVETOPPANELREWIND,
        POPUP
    };

    private enum UnitType
    {
        HEX_4,
        HEX_3a,
        HEX_3b,
        HEX_2,
        HEX_1
    };

    /// <summary>
    /// NONE means no slot is confirmed; UnitSelectedPlaced then decrements nothing and uses
    /// UNIT_TYPE.DEFAULT.
    /// </summary>
    private enum CurUnitSelected
    {
        NONE,
        BASIC,
        TANK,
        SUPPORT,
        SCOUT
    };

    #region Camera
    
    /// <summary>
    /// Takes the position of touch index 0 and stores the UI button that UIManager reports at that
    /// point, replacing any earlier value in m_curPressedButton.
    /// </summary>
    private void _SetCurPressedButton()
    {
        Vector2 t_touchPos = InputHandler.GetTouch(0).position;
        m_curPressedButton = UIManager.Instance.GetButton(t_touchPos);
    }
    #endregion

    /// <summary>
    /// Asking for the board that is already the target does nothing, so a running move is not
    /// restarted; board 1 means player 1, and _UpdateMoveCamera treats any other value as board 2.
    /// </summary>
    private void _NotifyMoveCamera(int playerBoard)
    {
        // The button is only active after the previous animation has ended
        if (playerBoard != m_currentCamPos)
        {
            m_moveCamera = true;
            m_currentCamPos = playerBoard;
        }
    }

    /// <summary>
    /// Only the camera's z changes; x and y are left as they are. Example: z at 0, m_P1Position.z
    /// at -2.5, m_shiftSpeed 10, deltaTime 0.1: calls move z to -1, then -2, then -3, which is
    /// clamped to -2.5. The next call finds z no longer greater, so it ends the move.
    /// </summary>
    private void _UpdateMoveCamera(float deltaTime)
    {
        if (m_moveCamera)
        {
            // Player board 1
            if (m_currentCamPos == 1)
            {
                // If the camera already sits at or below the board's z, no step is taken and the
                // move ends on this call.
                if (m_mainCamera.transform.position.z > m_P1Position.z)
                {
                    float shiftAmt = m_shiftSpeed * deltaTime;

                    Vector3 camPos = m_mainCamera.transform.position;
                    camPos.z -= shiftAmt;
                    // Clamps the overshoot from the last step so the camera stops exactly on the
                    // board.
                    if (camPos.z < m_P1Position.z)
                    {
                        camPos.z = m_P1Position.z;
                    }
                    m_mainCamera.transform.position = camPos;
                }
                else
                {
                    // Arrival is detected one call after the final step, and only then is input
                    // state returned to ACTIVE.
                    m_moveCamera = false;
                    m_state = State.ACTIVE;
                }
            }

            // Player board 2
            else
            {
                // Mirror of the board 1 case: z rises toward m_P2Position.z and is clamped so it
                // does not pass it.
                if (m_mainCamera.transform.position.z < m_P2Position.z)
                {
                    float shiftAmt = m_shiftSpeed * deltaTime;

                    Vector3 camPos = m_mainCamera.transform.position;
                    camPos.z += shiftAmt;
                    if (camPos.z > m_P2Position.z)
                    {
                        camPos.z = m_P2Position.z;
                    }
                    m_mainCamera.transform.position = camPos;
                }
                else
                {
                    m_moveCamera = false;
                    m_state = State.ACTIVE;
                }
            }
        }
    }
}
