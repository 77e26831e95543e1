/*
 * Part of the unit selection manager that places a selected unit and slides the main camera
 * between the two players' boards. UnitSelectedPlaced turns the confirmed category and the current
 * race into a unit type and spends one unit of that category. It then refreshes the bottom bar and
 * the attack points and removes the unit from the player. Camera movement takes two steps:
 * _NotifyMoveCamera records the target board and raises m_moveCamera. _UpdateMoveCamera runs every
 * frame and moves the camera along z until that board is reached, then sets m_state back to
 * ACTIVE.
 */
using UnityEngine;

public partial class UnitSelectionManagerv2 : MonoBehaviour{

	#region InnerClass and Enum

	enum State
	{
		INACTIVE,
		ACTIVE,
		MOVECAMERA,
		MOVETOPPANEL,
		MOVETOPPANELREWIND,
		POPUP,
	}
	
	enum CurUnitSelected
	{
		NONE,
		BASIC,
		TANK,
		SUPPORT,
		SCOUT,
	}

	enum UnitType
	{
		HEX_4,
		HEX_3a,
		HEX_3b,
		HEX_2,
		HEX_1,
	}

	#endregion

	#region Public Functions

	public void UnitSelectedPlaced()
	{
		// Stays DEFAULT when nothing is confirmed or the race matches none of the four cases. In
		// that case no count changes, yet the bottom bar is still refreshed and
		// _RemoveUnitFromPlayer still receives DEFAULT.
		UnitManager.UNIT_TYPE unitType = UnitManager.UNIT_TYPE.DEFAULT;

		// In single mode the click is silent on player 2's turn.
		if (QuestManager.Instance.Mode == QuestManager.MODE.SINGLE) 
		{
			if(GameManager.Instance.GetPlayerTurn() != 2)
				_PlayButtonClickSound ();
		} 
		else 
		{
			_PlayButtonClickSound ();
		}

		switch (_GetCurRace ()) {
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
		default:
			break;
		}

		_UpdateBottomUnitCount();
		_UpdateBottomUnits();
		
		_UpdateTotalAttackPoints();

		_RemoveUnitFromPlayer(unitType);
		
		_HideDrawingTutObj ();

		// reset to default highlight color in case count is 0
		switch (m_curUnitConfirmSelected) {
		// For example, placing the last basic unit takes the count from 1 to 0, so the selection
		// drops to NONE and the highlight is reset. While units remain, the selection stays for
		// the next placement.
		case CurUnitSelected.BASIC:
			if(m_basicUnitCount <= 0)
			{
				m_curUnitConfirmSelected = CurUnitSelected.NONE;
				_ResetBottomUnitHighlight();
			}
			break;
		case CurUnitSelected.TANK:
			if(m_tankUnitCount <= 0)
			{
				m_curUnitConfirmSelected = CurUnitSelected.NONE;
				_ResetBottomUnitHighlight();
			}
			break;
		case CurUnitSelected.SUPPORT:
			if(m_supportUnitCount <= 0)
			{
				m_curUnitConfirmSelected = CurUnitSelected.NONE;
				_ResetBottomUnitHighlight();
			}
			break;
		case CurUnitSelected.SCOUT:
			if(m_scoutUnitCount <= 0)
			{
				m_curUnitConfirmSelected = CurUnitSelected.NONE;
				_ResetBottomUnitHighlight();
			}
			break;
		default:
			break;
		}
	}
	#endregion

	#region Private functions

	private void _NotifyMoveCamera(int playerBoard)
	{
		// Nothing happens when the camera already targets that board, so repeated calls don't
		// restart the move.
		if (playerBoard != m_currentCamPos) {
			m_moveCamera = true;
			m_currentCamPos = playerBoard;
		}
	}

	private void _UpdateMoveCamera(float deltaTime)
	{
		if (m_moveCamera) {
			// Player 1's board lies toward smaller z, and any other board value toward larger z.
			// For example, with m_shiftSpeed 10 and deltaTime 0.1 the camera moves 1 unit per
			// frame. The clamp stops it exactly on the target instead of overshooting.
			if (m_currentCamPos == 1)
			{
				if (m_mainCamera.transform.position.z > m_P1Position.z)
				{
					float deltaShift = m_shiftSpeed * deltaTime;
					Vector3 newPos = m_mainCamera.transform.position;
					newPos.z -= deltaShift;
					
					// Clamping
					if (newPos.z < m_P1Position.z) 
						newPos.z = m_P1Position.z;
					
					m_mainCamera.transform.position = newPos;
				}
				else
				{
					// Reached on the first call after arrival, so the move ends one frame after
					// the camera stops.
					m_moveCamera = false;
					m_state = State.ACTIVE;
				}
			}
			else
			{
				if (m_mainCamera.transform.position.z < m_P2Position.z)
				{
					float deltaShift = m_shiftSpeed * deltaTime;
					Vector3 newPos = m_mainCamera.transform.position;
					newPos.z += deltaShift;
					
					// Clamping
					if (newPos.z > m_P2Position.z) 
						newPos.z = m_P2Position.z;
					
					m_mainCamera.transform.position = newPos;
				}
				else
				{
					m_moveCamera = false;
					m_state = State.ACTIVE;
				}
			}
		}
	}

	private void _PlayButtonClickSound()
	{
		m_soundManager.PlaySoundOnce(GameSoundManager.GameSoundName.ButtonClick);
	}

	/// <summary>
	/// The click of the confirm button, which ends a step; GameSoundManager has one click sound.
	/// </summary>
	private void _PlayButtonClickSoundFinal()
	{
		_PlayButtonClickSound();
	}

	/// <summary>
	/// Reads the first touch, so at least one touch must exist when this runs.
	/// </summary>
	private void _SetCurPressedButton()
	{
		Vector2 pos = InputHandler.GetTouch(0).position;
		m_curPressedButton = UIManager.Instance.GetButton (pos);
	}

	#endregion
}
