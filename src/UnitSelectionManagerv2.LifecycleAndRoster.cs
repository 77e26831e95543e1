/*
 * Drives the unit-selection screen as a per-frame state machine and edits each player's roster
 * through UnitManager. FrameUpdate runs only the current state's work: screen buttons, popup close
 * buttons, the top panel sliding forward or back, or the camera move. The panel slides end by
 * calling NextTurn or PrevTurn and setting the state back to ACTIVE. Roster edits combine the
 * current race with the chosen slot (BASIC, TANK, SUPPORT or SCOUT) to pick a unit type. Both the
 * race and the player's lists are chosen from GameManager.GetPlayerTurn, so every add, remove and
 * lookup acts on whichever player the turn points at. Initialize fills any manager references that
 * are still null, and most methods here use m_gameManager and m_questManager without checking
 * them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public partial class UnitSelectionManagerv2 : MonoBehaviour
{
	//resets highlights
	private void _ResetBottomUnitHighlight()
	{
		// Each of the four highlights is checked and hidden on its own, so a missing one does not
		// stop the others from being hidden.
		if(m_bottomBasicHighlight != null)
		{
			m_bottomBasicHighlight.gameObject.SetActive(false);
		}
		
		if(m_bottomTankHighlight != null)
		{
			m_bottomTankHighlight.gameObject.SetActive(false);
		}
		
		if(m_bottomSupportHighlight != null)
		{
			m_bottomSupportHighlight.gameObject.SetActive(false);
		}
		
		if(m_bottomScoutHighlight != null)
		{
			m_bottomScoutHighlight.gameObject.SetActive(false);
		}
	}
	
	//resets variables when we go to the next player
	private void _ResetVariables()
	{
		// Refills the point budget to MAX_ATP and zeroes the four per-slot counters kept by this
		// manager; nothing in UnitManager is touched here.
		m_currentAtpLeft = MAX_ATP;
		
		m_basicUnitCount = 0;
		m_tankUnitCount = 0;
		m_supportUnitCount = 0;
		m_scoutUnitCount = 0;
	}
	
	//destroys all active remove buttons
	private void _ClearAllRemoveButtons()
	{
		// Object.Destroy is deferred until the end of the current frame, so the button objects may
		// still exist for the rest of this frame, but the list itself is emptied right away.
		for (int i = 0; i < m_removeButtonList.Count; ++i)
		{
			if (m_removeButtonList[i] != null
                && m_removeButtonList[i].gameObject != null)
			{
				UnityEngine.Object.Destroy(m_removeButtonList[i].gameObject);
			}
			// The slot is nulled whether or not anything was destroyed, and Clear then empties the
			// list, so later hide or show calls have nothing to iterate until new buttons are
			// added.
			m_removeButtonList[i] = null;
		}
		m_removeButtonList.Clear();
	}

	//hides all remove buttons
	private void _HideallRemoveButtons()
	{
		for(int i = 0; i < m_removeButtonList.Count; ++i)
		{
			// Only toggles visibility; the buttons stay in m_removeButtonList so
			// _ShowAllRemoveButtons can bring back the same objects.
			if (m_removeButtonList[i].gameObject != null)
			{
				m_removeButtonList[i].gameObject.SetActive(false);
			}
		}
	}

	//shows all remove buttons
	private void _ShowAllRemoveButtons()
	{
		for (int i = 0; i < m_removeButtonList.Count; ++i)
		{
			// Reactivates the same buttons _HideallRemoveButtons deactivated; the panel slides
			// call one or the other when a turn change finishes.
			if (m_removeButtonList[i].gameObject != null)
			{
				m_removeButtonList[i].gameObject.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Update buttons.
	/// </summary>
	/// <param name="deltaTime">Delta time.</param>
	private void _UpdateButtons(float deltaTime)
	{
		// Every button gets the same deltaTime, and null references are skipped, so this still
		// runs once _Finalize has nulled the fields.
		if (m_backButton != null)
		{
			m_backButton.UpdateButton(deltaTime);
		}
		
		if (m_confirmButton != null)
		{
			m_confirmButton.UpdateButton(deltaTime);
		}
		
		if (m_drawingTutCloseButton != null)
		{
			m_drawingTutCloseButton.UpdateButton(deltaTime);
		}
		
		if (m_topBasicGetButton != null)
		{
			m_topBasicGetButton.UpdateButton(deltaTime);
		}
		
		if (m_topTankGetButton != null)
		{
			m_topTankGetButton.UpdateButton(deltaTime);
		}
		
		if (m_topSupportGetButton != null)
		{
			m_topSupportGetButton.UpdateButton(deltaTime);
		}
		
		if (m_topScoutGetButton != null)
		{
			m_topScoutGetButton.UpdateButton(deltaTime);
		}
		
		if (m_bottomBasicRemoveButton != null)
		{
			m_bottomBasicRemoveButton.UpdateButton(deltaTime);
		}
		
		if (m_bottomTankRemoveButton != null)
		{
			m_bottomTankRemoveButton.UpdateButton(deltaTime);
		}
		
		if (m_bottomSupportRemoveButton != null)
		{
			m_bottomSupportRemoveButton.UpdateButton(deltaTime);
		}
		
		if (m_bottomScoutRemoveButton != null)
		{
			m_bottomScoutRemoveButton.UpdateButton(deltaTime);
		}
		
		if (m_bottomBasicConfirmButton != null)
		{
			m_bottomBasicConfirmButton.UpdateButton(deltaTime);
		}
		
		if (m_bottomTankConfirmButton != null)
		{
			m_bottomTankConfirmButton.UpdateButton(deltaTime);
		}
		
		if (m_bottomSupportConfirmButton != null)
		{
			m_bottomSupportConfirmButton.UpdateButton(deltaTime);
		}
		
		if (m_bottomScoutConfirmButton != null)
		{
			m_bottomScoutConfirmButton.UpdateButton(deltaTime);
		}
		
		// The four info buttons are ticked here as well, so they respond only while the screen is
		// ACTIVE.
		if (m_basicInfoButton != null)
		{
			m_basicInfoButton.UpdateButton(deltaTime);
		}
		
		if (m_tankInfoButton != null)
		{
			m_tankInfoButton.UpdateButton(deltaTime);
		}
		
		if (m_supportInfoButton != null)
		{
			m_supportInfoButton.UpdateButton(deltaTime);
		}
		
		if (m_scoutInfoButton != null)
		{
			m_scoutInfoButton.UpdateButton(deltaTime);
		}
	}
	
	/// <summary>
	/// Updates the popup buttons.
	/// </summary>
	/// <param name="deltaTime">Delta time.</param>
	private void _UpdatePopupButtons(float deltaTime)
	{
		// FrameUpdate ticks only these close buttons while the state is POPUP, so none of the
		// screen buttons are updated while a popup is open.
		if (m_warningClosebutton != null)
		{
			m_warningClosebutton.UpdateButton(deltaTime);
		}
		
		if (m_normalClosebutton != null)
		{
			m_normalClosebutton.UpdateButton(deltaTime);
		}
		
		if (m_scoutCloseButton != null)
		{
			m_scoutCloseButton.UpdateButton(deltaTime);
		}
		
		if (m_specialCloseButton != null)
		{
			m_specialCloseButton.UpdateButton(deltaTime);
		}
		
		if (m_specialUnitCloseButton != null)
		{
			m_specialUnitCloseButton.UpdateButton(deltaTime);
		}
	}

    //add new unit based on player race
	private void _AddUnitToPlayer(CurUnitSelected unitSelected)
	{
		// Race and slot together pick one of sixteen unit types; for example, race BAC with TANK
		// adds BAC_LEGIO to the current player. A race with no case, or a slot that matches none
		// of the four, adds nothing.
		switch (_GetCurRace())
		{
			case QuestManager.RACE.WBC:
			if (unitSelected == CurUnitSelected.BASIC)
			{
				UnitManager.Instance.AddUnit(m_gameManager.GetPlayerTurn(), UnitManager.UNIT_TYPE.WBC_TCELL);
			}
			else if (unitSelected == CurUnitSelected.TANK)
			{
				UnitManager.Instance.AddUnit(m_gameManager.GetPlayerTurn(), UnitManager.UNIT_TYPE.WBC_MACRO);
			}
			else if (unitSelected == CurUnitSelected.SUPPORT)
			{
				UnitManager.Instance.AddUnit(m_gameManager.GetPlayerTurn(), UnitManager.UNIT_TYPE.WBC_NETRO);
			}
			else if (unitSelected == CurUnitSelected.SCOUT)
			{
				UnitManager.Instance.AddUnit(m_gameManager.GetPlayerTurn(), UnitManager.UNIT_TYPE.WBC_BCELL);
			}
			break;
			
			case QuestManager.RACE.BAC:
			if (unitSelected == CurUnitSelected.BASIC)
			{
				UnitManager.Instance.AddUnit(m_gameManager.GetPlayerTurn(), UnitManager.UNIT_TYPE.BAC_LISTE);
			}
			else if (unitSelected == CurUnitSelected.TANK)
			{
				UnitManager.Instance.AddUnit(m_gameManager.GetPlayerTurn(), UnitManager.UNIT_TYPE.BAC_LEGIO);
			}
			else if (unitSelected == CurUnitSelected.SUPPORT)
			{
				UnitManager.Instance.AddUnit(m_gameManager.GetPlayerTurn(), UnitManager.UNIT_TYPE.BAC_STAUR);
			}
			else if (unitSelected == CurUnitSelected.SCOUT)
			{
				UnitManager.Instance.AddUnit(m_gameManager.GetPlayerTurn(), UnitManager.UNIT_TYPE.BAC_STPYO);
			}
			break;
			
			case QuestManager.RACE.VIR:
			if (unitSelected == CurUnitSelected.BASIC)
			{
				UnitManager.Instance.AddUnit(m_gameManager.GetPlayerTurn(), UnitManager.UNIT_TYPE.VIR_PARVO);
			}
			else if (unitSelected == CurUnitSelected.TANK)
			{
				UnitManager.Instance.AddUnit(m_gameManager.GetPlayerTurn(), UnitManager.UNIT_TYPE.VIR_ROTAV);
			}
			else if (unitSelected == CurUnitSelected.SUPPORT)
			{
				UnitManager.Instance.AddUnit(m_gameManager.GetPlayerTurn(), UnitManager.UNIT_TYPE.VIR_PICOR);
			}
			else if (unitSelected == CurUnitSelected.SCOUT)
			{
				UnitManager.Instance.AddUnit(m_gameManager.GetPlayerTurn(), UnitManager.UNIT_TYPE.VIR_RUBIV);
			}
			break;
			
			case QuestManager.RACE.PAR:
			if (unitSelected == CurUnitSelected.BASIC)
			{
				UnitManager.Instance.AddUnit(m_gameManager.GetPlayerTurn(), UnitManager.UNIT_TYPE.PAR_PLASM);
			}
			else if (unitSelected == CurUnitSelected.TANK)
			{
				UnitManager.Instance.AddUnit(m_gameManager.GetPlayerTurn(), UnitManager.UNIT_TYPE.PAR_AFTRY);
			}
			else if (unitSelected == CurUnitSelected.SUPPORT)
			{
				UnitManager.Instance.AddUnit(m_gameManager.GetPlayerTurn(), UnitManager.UNIT_TYPE.PAR_AMOEB);
			}
			else if (unitSelected == CurUnitSelected.SCOUT)
			{
				UnitManager.Instance.AddUnit(m_gameManager.GetPlayerTurn(), UnitManager.UNIT_TYPE.PAR_TRICH);
			}
			break;
			
			default:
			break;
		}
	}
	
	/// <summary>
	/// Remove unit from unit manager.
	/// </summary>
	/// <param name="unitSelected">Unit selected.</param>
	private void _RemoveUnitFromPlayer(UnitManager.UNIT_TYPE unitSelected)
	{
		List<UnitManager.UNIT_TYPE> types = null;

		// Only turns 1 and 2 have a type list; any other turn value leaves types null and nothing
		// is cancelled.
		if (m_gameManager.GetPlayerTurn() == 1)
		{
			types = UnitManager.Instance.Player1Types;
		}
		else if (m_gameManager.GetPlayerTurn() == 2)
		{
			types = UnitManager.Instance.Player2Types;
		}

		if (types != null)
		{
			// A type the player does not hold is a silent no-op.
			if (!types.Contains(unitSelected))
			{
				return;
			}

			// IndexOf returns the first match. With [WBC_TCELL, WBC_MACRO, WBC_TCELL], removing
			// WBC_TCELL cancels index 0. The index is a position in this player's list, which is
			// why the list is chosen by the same turn value passed to CancelUnit.
			int index = types.IndexOf(unitSelected);

			UnitManager.Instance.CancelUnit(m_gameManager.GetPlayerTurn(), index);
		}
	}

	/// <summary>
	/// Return unit back to unit manager.
	/// </summary>
	/// <param name="curUnitSelected">Current unit selected.</param>
	/// <param name="unitBase">Unit base.</param>
	private void _ReturnUnitToPlayer(CurUnitSelected curUnitSelected, Unitbase unitBase)
	{
		// Starts as DEFAULT, and AddUnit below runs whatever the switches leave here, so a race
		// that matches no case adds a DEFAULT entry.
		UnitManager.UNIT_TYPE type = UnitManager.UNIT_TYPE.DEFAULT;

		// Same race-and-slot mapping as _AddUnitToPlayer, with the slot as the outer switch
		// instead of the race.
		switch (curUnitSelected)
		{
			case CurUnitSelected.BASIC:
			switch (_GetCurRace())
			{
				case QuestManager.RACE.WBC:
				type = UnitManager.UNIT_TYPE.WBC_TCELL;
				break;
				
				case QuestManager.RACE.BAC:
				type = UnitManager.UNIT_TYPE.BAC_LISTE;
				break;
				
				case QuestManager.RACE.VIR:
				type = UnitManager.UNIT_TYPE.VIR_PARVO;
				break;
				
				case QuestManager.RACE.PAR:
				type = UnitManager.UNIT_TYPE.PAR_PLASM;
				break;
			}
			break;
			
			case CurUnitSelected.TANK:
			switch (_GetCurRace())
			{
				case QuestManager.RACE.WBC:
				type = UnitManager.UNIT_TYPE.WBC_MACRO;
				break;
				
				case QuestManager.RACE.BAC:
				type = UnitManager.UNIT_TYPE.BAC_LEGIO;
				break;
				
				case QuestManager.RACE.VIR:
				type = UnitManager.UNIT_TYPE.VIR_ROTAV;
				break;
				
				case QuestManager.RACE.PAR:
				type = UnitManager.UNIT_TYPE.PAR_AFTRY;
				break;
			}
			break;
			
			case CurUnitSelected.SUPPORT:
			switch (_GetCurRace())
			{
				case QuestManager.RACE.WBC:
				type = UnitManager.UNIT_TYPE.WBC_NETRO;
				break;
				
				case QuestManager.RACE.BAC:
				type = UnitManager.UNIT_TYPE.BAC_STAUR;
				break;
				
				case QuestManager.RACE.VIR:
				type = UnitManager.UNIT_TYPE.VIR_PICOR;
				break;
				
				case QuestManager.RACE.PAR:
				type = UnitManager.UNIT_TYPE.PAR_AMOEB;
				break;
			}
			break;
			
			case CurUnitSelected.SCOUT:
			switch (_GetCurRace())
			{
				case QuestManager.RACE.WBC:
				type = UnitManager.UNIT_TYPE.WBC_BCELL;
				break;
				
				case QuestManager.RACE.BAC:
				type = UnitManager.UNIT_TYPE.BAC_STPYO;
				break;
				
				case QuestManager.RACE.VIR:
				type = UnitManager.UNIT_TYPE.VIR_RUBIV;
				break;
				
				case QuestManager.RACE.PAR:
				type = UnitManager.UNIT_TYPE.PAR_TRICH;
				break;
			}
			break;
		}
		
		//gets unit selected and adds it back to the unit manager
		UnitManager.Instance.AddUnit(m_gameManager.GetPlayerTurn(), type);

		//gets list of units based on playerturn, then destroys it.
		List<Unitbase> currentPlayerUnits = null;
		// As with the type lists, only turns 1 and 2 pick a unit list; for any other turn the
		// placed unit is left alone.
		if (m_gameManager.GetPlayerTurn() == 1)
		{
			currentPlayerUnits = UnitManager.Instance.Player1Units;
		}
		else if (m_gameManager.GetPlayerTurn() == 2)
		{
			currentPlayerUnits = UnitManager.Instance.Player2Units;
		}
		
		if (currentPlayerUnits != null)
		{
			for (int i = 0; i < currentPlayerUnits.Count; ++i)
			{
				// Units are matched with Equals, and the break right after RemoveUnit means only
				// the first match is removed.
				if (currentPlayerUnits[i].Equals(unitBase))
				{
					// Nulls the unit's own references to its tiles before clearing that list; the
					// tile objects themselves are not changed here.
					for(int j = 0; j < currentPlayerUnits[i].Tiles.Count; ++j)
					{
						currentPlayerUnits[i].Tiles[j] = null;
					}
					currentPlayerUnits[i].Tiles.Clear();
					UnitManager.Instance.RemoveUnit(currentPlayerUnits[i]);
					break;
				}
			}
		}
	}
	
	//get current race
	private QuestManager.RACE _GetCurRace()
	{
		QuestManager.RACE race = QuestManager.RACE.DEFAULT;
		
		// Any turn other than 1 reads P2Race, while the roster lookups above treat only turn 2 as
		// player two.
		if (m_gameManager.GetPlayerTurn() == 1)
		{
			race = m_questManager.P1Race;
		}
		else
		{
			race = m_questManager.P2Race;
		}
		
		return race;
	}

    //move top panel to show passed device to another player
	private void _MoveTopPanel(float deltaTime)
	{
		if (m_topHUDObj == null)
		{
			return;
		}

		// While player 1 is choosing, the panel rises MOVE_SPEED units per second from its current
		// local position; at 60 frames a second each frame adds MOVE_SPEED / 60 to y.
		if (m_gameManager.GetTurnStatus() == GameManager.TurnStatus.PLAYER_1_CHOOSING)
		{
			m_panelPos = m_topHUDObj.transform.localPosition;
			m_panelPos.y += MOVE_SPEED * deltaTime;
			
			// Only y is compared. On overshoot the whole position is replaced by
			// m_finalTopPanelPos, so the panel ends exactly there, and the turn advance, text
			// refresh and return to ACTIVE happen once.
			if (m_panelPos.y > m_finalTopPanelPos.y)
			{
				m_panelPos = m_finalTopPanelPos;
				m_gameManager.NextTurn();
				_UpdateTopText();
				_ShowAllRemoveButtons();
				m_state = State.ACTIVE;
			}
		}
		else if (m_gameManager.GetTurnStatus() == GameManager.TurnStatus.PLAYER_2_CHOOSING)
		{
			// In player 2's choosing turn, m_bIsPanelHiding sets the direction. Sliding down ends
			// at the initial position and jumps the camera to m_P2Position without calling
			// NextTurn. Sliding up ends like player 1's case.
			if (m_bIsPanelHiding)
			{
				m_panelPos = m_topHUDObj.transform.localPosition;
				m_panelPos.y -= MOVE_SPEED * deltaTime;
				
				if (m_panelPos.y < m_initializeTopPanelPos.y)
				{
					m_panelPos = m_initializeTopPanelPos;
					
					m_mainCamera.transform.position = m_P2Position;
					_ShowAllRemoveButtons();
					m_state = State.ACTIVE;
				}
			}
			else
			{
				m_panelPos = m_topHUDObj.transform.localPosition;
				m_panelPos.y += MOVE_SPEED * deltaTime;

				if (m_panelPos.y > m_finalTopPanelPos.y)
				{
					m_panelPos = m_finalTopPanelPos;
					m_gameManager.NextTurn();
					_UpdateTopText();
					_ShowAllRemoveButtons();
					m_state = State.ACTIVE;
				}
			}
		}
		
		// Written on every call; if the turn status matched neither branch, m_panelPos still holds
		// its last value and the panel is set back to it.
		m_topHUDObj.transform.localPosition = m_panelPos;
	}

    //moves top HUD panel when player hits the back button
	private void _MoveTopPanelRewind(float deltaTime)
	{
		if (m_topHUDObj == null)
		{
			return;
		}
		
		// Rewind runs only in the two set-up statuses: the panel slides down, snaps to its initial
		// position, steps the turn back with PrevTurn and hides the remove buttons instead of
		// showing them.
		if (m_gameManager.GetTurnStatus() == GameManager.TurnStatus.PLAYER_2_SET_UP || 
		    m_gameManager.GetTurnStatus() == GameManager.TurnStatus.PLAYER_1_SET_UP)
		{
			m_panelPos = m_topHUDObj.transform.localPosition;
			m_panelPos.y -= MOVE_SPEED * deltaTime;
			
			if (m_panelPos.y < m_initializeTopPanelPos.y)
			{
				m_panelPos = m_initializeTopPanelPos;
				
				m_gameManager.PrevTurn();
				_UpdateTopText();
				_HideallRemoveButtons();
				m_state = State.ACTIVE;
			}
		}
		
		// As in _MoveTopPanel, the position is written even when no branch ran.
		m_topHUDObj.transform.localPosition = m_panelPos;
	}
	
	//destroys all references and makes them null, has to be called before destroying manager
	private void _Finalize()
	{
		// Only the button references are dropped here; HUD objects, highlights, remove-button list
		// and manager references keep their values.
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
	
	private void Awake()
	{
		// s_instance holds the most recently awakened manager; OnDestroy sets it to null without
		// checking which instance it holds.
		s_instance = this;
	}

	private void OnDestroy()
	{
		s_instance = null;
	}

	/// <summary>
	/// Called every frame by GameManager. Only the current state's work runs: the screen's buttons
	/// while ACTIVE, the popup close buttons while a popup is open, the panel or camera move while
	/// one runs.
	/// </summary>
	public void FrameUpdate(float deltaTime)
	{
		// A state with no case does no work this frame.
		switch (m_state)
		{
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
	/// Initialize this instance.
	/// </summary>
	public void Initialize()
	{
		// Each reference is filled only while still null, so values assigned beforehand are kept
		// and repeated calls do not replace them; _InitializeHUD runs on every call.
		if (m_dataManager == null)
		{
			m_dataManager = DataManager.Instance;
		}
		
		if (m_soundManager == null)
		{
			m_soundManager = Main.Instance.SoundManager;
		}
		
		if (m_uiManager == null)
		{
			m_uiManager = UIManager.Instance;
		}
		
		if (m_uiCamera == null)
		{
			// Found by scene object name, then the legacy camera shortcut reads that object's
			// Camera component.
			m_uiCamera = GameObject.Find("UICamera").camera;
		}
		
		if (m_mainCamera == null)
		{
			m_mainCamera = Camera.main;
		}
		
		if (m_questManager == null)
		{
			m_questManager = QuestManager.Instance;
		}
		
		if (m_gameManager == null)
		{
			m_gameManager = GameManager.Instance;
		}
		
		if (m_unitParam == null)
		{
			m_unitParam = new UnitParam();
		}
		
		_InitializeHUD();
	}

	/// <summary>
	/// Shows the unit selection HUD.
	/// </summary>
	public void ShowUnitSelectionHUD()
	{
		// Selection and placement views mirror each other. Selection hides the back button's
		// parent and shows the top panel and four remove buttons. Placement reverses each of
		// these. Each then hides or shows the bottom confirm button to match.
		if (m_backButtonObj.parent.gameObject != null)
		{
			m_backButtonObj.parent.gameObject.SetActive(false);
		}
		
		if (m_topHUDObj != null)
		{
			m_topHUDObj.gameObject.SetActive(true);
		}

		if (m_bottomTankRemoveButtonObj != null)
		{
			m_bottomTankRemoveButtonObj.gameObject.SetActive(true);
		}
		if (m_bottomBasicRemoveButtonObj != null)
		{
			m_bottomBasicRemoveButtonObj.gameObject.SetActive(true);
		}
		if (m_bottomSupportRemoveButtonObj != null)
		{
			m_bottomSupportRemoveButtonObj.gameObject.SetActive(true);
		}
		if (m_bottomScoutRemoveButtonObj != null)
		{
			m_bottomScoutRemoveButtonObj.gameObject.SetActive(true);
		}

		_HideBottomConfirmButton();
	}

	/// <summary>
	/// Shows the unit placement HUD.
	/// </summary>
	public void ShowUnitPlacementHUD()
	{
		// Here the parent Transform is checked for null, while ShowUnitSelectionHUD checks the
		// parent's gameObject.
		if (m_backButtonObj.parent != null)
        {
			m_backButtonObj.parent.gameObject.SetActive(true);
		}
		
		if (m_topHUDObj != null)
		{
			m_topHUDObj.gameObject.SetActive(false);
		}
		
		if (m_bottomTankRemoveButtonObj != null)
		{
			m_bottomTankRemoveButtonObj.gameObject.SetActive(false);
		}
		if (m_bottomBasicRemoveButtonObj != null)
		{
			m_bottomBasicRemoveButtonObj.gameObject.SetActive(false);
		}
		if (m_bottomSupportRemoveButtonObj != null)
		{
			m_bottomSupportRemoveButtonObj.gameObject.SetActive(false);
		}
		if (m_bottomScoutRemoveButtonObj != null)
		{
			m_bottomScoutRemoveButtonObj.gameObject.SetActive(false);
		}

		_ShowBottomConfirmButton();
	}
	
	public void ReinitializeHUD()
	{
	}
	
	//completely destroys the manager, including its parent object.
	public void DestroyManager()
	{
		// _Finalize runs first, so the button fields are null before the GameObject is queued for
		// destruction; OnDestroy then clears s_instance when Unity destroys it.
		_Finalize();
		
		if (this.gameObject != null)
		{
			UnityEngine.Object.Destroy(this.gameObject);
		}
	}
	
	//gets current frame's unity selected
	public UnitManager.UNIT_TYPE GetCurFrameUnitSelected()
	{
		// Same mapping as _AddUnitToPlayer but read from m_curUnitConfirmSelected. For example,
		// race PAR with SCOUT confirmed returns PAR_TRICH. DEFAULT comes back when the race or the
		// slot matches no case.
		UnitManager.UNIT_TYPE returnVal = UnitManager.UNIT_TYPE.DEFAULT;

		switch (_GetCurRace())
		{
			case QuestManager.RACE.WBC:
			if (m_curUnitConfirmSelected == CurUnitSelected.BASIC)
			{
				returnVal = UnitManager.UNIT_TYPE.WBC_TCELL;
			}
			else if (m_curUnitConfirmSelected == CurUnitSelected.TANK)
			{
				returnVal = UnitManager.UNIT_TYPE.WBC_MACRO;
			}
			else if (m_curUnitConfirmSelected == CurUnitSelected.SUPPORT)
			{
				returnVal = UnitManager.UNIT_TYPE.WBC_NETRO;
			}
			else if (m_curUnitConfirmSelected == CurUnitSelected.SCOUT)
			{
				returnVal = UnitManager.UNIT_TYPE.WBC_BCELL;
			}
			break;
			
			case QuestManager.RACE.BAC:
			if (m_curUnitConfirmSelected == CurUnitSelected.BASIC)
			{
				returnVal = UnitManager.UNIT_TYPE.BAC_LISTE;
			}
			else if (m_curUnitConfirmSelected == CurUnitSelected.TANK)
			{
				returnVal = UnitManager.UNIT_TYPE.BAC_LEGIO;
			}
			else if (m_curUnitConfirmSelected == CurUnitSelected.SUPPORT)
			{
				returnVal = UnitManager.UNIT_TYPE.BAC_STAUR;
			}
			else if (m_curUnitConfirmSelected == CurUnitSelected.SCOUT)
			{
				returnVal = UnitManager.UNIT_TYPE.BAC_STPYO;
			}
			break;
			
			case QuestManager.RACE.VIR:
			if (m_curUnitConfirmSelected == CurUnitSelected.BASIC)
			{
				returnVal = UnitManager.UNIT_TYPE.VIR_PARVO;
			}
			else if (m_curUnitConfirmSelected == CurUnitSelected.TANK)
			{
				returnVal = UnitManager.UNIT_TYPE.VIR_ROTAV;
			}
			else if (m_curUnitConfirmSelected == CurUnitSelected.SUPPORT)
			{
				returnVal = UnitManager.UNIT_TYPE.VIR_PICOR;
			}
			else if (m_curUnitConfirmSelected == CurUnitSelected.SCOUT)
			{
				returnVal = UnitManager.UNIT_TYPE.VIR_RUBIV;
			}
			break;
			
			case QuestManager.RACE.PAR:
			if (m_curUnitConfirmSelected == CurUnitSelected.BASIC)
			{
				returnVal = UnitManager.UNIT_TYPE.PAR_PLASM;
			}
			else if (m_curUnitConfirmSelected == CurUnitSelected.TANK)
			{
				returnVal = UnitManager.UNIT_TYPE.PAR_AFTRY;
			}
			else if (m_curUnitConfirmSelected == CurUnitSelected.SUPPORT)
			{
				returnVal = UnitManager.UNIT_TYPE.PAR_AMOEB;
			}
			else if (m_curUnitConfirmSelected == CurUnitSelected.SCOUT)
			{
				returnVal = UnitManager.UNIT_TYPE.PAR_TRICH;
			}
			break;
			
			default:
			break;
		}
		
		return returnVal;
	}
}
