/*
 * Builds and runs the two bottom HUD bars of the tutorial scene: a bottom-right bar holding the
 * end-turn button, and a bottom bar with a sliding panel of per-player unit frames and a toggle
 * that opens and closes it. The initializers find child transforms under m_HUDObj, place each bar
 * through the UI camera, and attach TapButton components whose start delegate gives press feedback
 * and whose end delegate performs the action. _UpdateVisibleButtons and _UpdateUnitPanel take a
 * frame time and act on flags set by the tap handlers, with m_isToggleOpen and m_isMovingPanel
 * linking the toggle to the slide. The unit frames live in two dictionaries keyed by unit-type
 * index; SetActiveUnitList and UpdateUnitList show them and refresh their counts. Every tap
 * handler returns early unless m_state is ACTIVE, and the press handlers also need m_isTransition
 * to be false.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Handles the sequence of events on the HUD of the game scene
/// </summary>
public partial class HUDManagerTutorial : MonoBehaviour {

    private void UpdateMapButtonState()
    {
        // If any button reference or the quest manager is missing, the method returns before
        // touching the buttons.
        if (m_p1MapButton == null || m_p1MapButtonText == null || m_p2MapButton == null || m_p2MapButtonText == null || QuestManager.Instance == null)
        {
            return;
        }

        // Once every reference is present, both map buttons are always hidden. No branch here
        // shows them.
        m_p1MapButton.gameObject.SetActive(false);
        m_p2MapButton.gameObject.SetActive(false);
        return;
    }

	/// <summary>
	/// Positions and initializes the bottom right bar of the HUD.
	/// </summary>
	private void _InitializeRightBottomBar()
	{
		// _InitializeEndTurnButton depends on this bar, so a missing HUD root leaves the end-turn
		// button unset.
		if(m_HUDObj == null)
		{
			return;
		}

		// Transform.FindChild returns null when no child has this name, which the next check
		// handles.
		m_rightBottomBarObj = m_HUDObj.transform.FindChild("RightBottom");
		
		if(m_rightBottomBarObj != null)
		{
			// m_rightBottomBarPos is in viewport space, where (0,0) is the bottom-left of the
			// camera view and (1,1) the top-right. Because the result is stored in a Vector2, z is
			// lost and the bar is placed at z = 0.
			Vector2 temp = m_uiCamera.ViewportToWorldPoint(m_rightBottomBarPos);
			m_rightBottomBarObj.position = temp;
			
			// Initialize the buttons on the bottom right bar
			_InitializeEndTurnButton();
		}
	} // _InitializeRightBottomBar()

	/// <summary>
	/// Initializes the end turn button on the bottom right bar of the HUD.
	/// </summary>
	private void _InitializeEndTurnButton()
	{
		// This method reads the bar that _InitializeRightBottomBar finds, so it must run after
		// that assignment.
		if(m_rightBottomBarObj == null)
		{
			return;
		}

		// Both sprites are loaded even if the button is not found. Resources.Load returns null for
		// a missing path, and the handlers then assign a null sprite.
		m_endTurnNormalSprite = Resources.Load<Sprite>(END_TURN_NORMAL_SPRITE);
		m_endTurnSelectSprite = Resources.Load<Sprite>(END_TURN_SELECT_SPRITE);
		
		m_endTurnButtonObj = m_rightBottomBarObj.FindChild("EndTurnButton");
		if(m_endTurnButtonObj != null)
		{
			// AddComponent adds a new TapButton on every call, so running this initializer twice
			// leaves two buttons on the same object.
			m_endTurnButton = m_endTurnButtonObj.gameObject.AddComponent<TapButton>();
			m_endTurnButtonRenderer = m_endTurnButtonObj.GetComponent<SpriteRenderer>();
			
			if(m_endTurnButton != null)
			{
				m_endTurnButton.Initialize();
				// The start delegate gives the pressed look and the end delegate performs the turn
				// action. The pair restores the normal sprite on release.
				m_endTurnButton.SetStartDelegate(_OnEndTurnButtonTap);
				m_endTurnButton.SetEndDelegate(_OnEndTurnButtonTapEnd);
			}
		}
	} // _InitializeEndTurnButton()

	/// <summary>
	/// Handles the state changes of the end turn button.
	/// </summary>
	private void _OnEndTurnButtonTap()
	{
		// The IsFullTutorial == false clause blocks the press outside the full tutorial, so the
		// select sprite and click sound appear only there.
		if(m_endTurnButton == null || m_state != State.ACTIVE || m_isTransition == true || Tutorial.Instance.IsFullTutorial == false)
		{
			return;
		}

        // Taken together with the gate above, the press continues only in the full tutorial when
        // player 1 has zero scouts left.
        if (Tutorial.Instance.IsFullTutorial && UnitManager.Instance.GetP1Scouts > 0)
        {
            // Do not progress the tutorial. Player must choose between surveillance and the shuttle
            return;
        }

		_PlayButtonClickSound();

		if(m_endTurnButtonRenderer != null)
		{
			m_endTurnButtonRenderer.sprite = m_endTurnSelectSprite;
		}

		// OnPress runs last, after the sound and the sprite swap, so the feedback is set before
		// the button updates its own state.
		m_endTurnButton.OnPress();
	} // _OnEndTurnButtonTap()

	/// <summary>
	/// Handles the end event of the end turn button tap.
	/// </summary>
	private void _OnEndTurnButtonTapEnd()
	{
		// This handler has no tutorial or transition check, unlike the press handler. It runs
		// whenever the HUD is ACTIVE and the game manager exists.
		if(m_endTurnButton == null || m_state != State.ACTIVE || GameManagerTutorial.Instance == null)
		{
			return;
		}

		if(m_endTurnButtonRenderer != null)
		{
			// The normal sprite is restored before either branch runs, so the button looks
			// released even when the tutorial only changes state.
			m_endTurnButtonRenderer.sprite = m_endTurnNormalSprite;
		}

        // If we are in the tutorial, and this is the first turn, go to the game board
        if (Tutorial.Instance.IsFullTutorial)
        {
            // Update the tutorial state
            Tutorial.Instance._SetState(Tutorial.TUTORIAL_STATE.TUTORIAL_6);

            // Update the tutorial text after the state has been updated
            Tutorial.Instance._SetText(Tutorial.TUTORIAL_STATE.TUTORIAL_13);
        }
        // Otherwise, if we are in the single player first move, call the AI
        // Not in the tutorial and the player's turn
        else
        {
            // The AI check below reads the turn status after NextTurn, so it sees the turn that
            // has just started rather than the one that ended.
            GameManagerTutorial.Instance.NextTurn();

            // The AI is only started when it is now player 2's turn in single-player mode.
            if (GameManagerTutorial.Instance.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_2_TURN
                && QuestManager.Instance.Mode == QuestManager.MODE.SINGLE
                && AIManager.Instance != null)
            {
                AIManager.Instance.StartAITurn();
            }
        }
	} // _OnEndTurnButtonTapEnd()

    /// <summary>
    /// Toggles the end turn button depending on the number of attacks left for the current player.
    /// </summary>
    private void _UpdateVisibleButtons(float deltaTime)
    {
        // The deltaTime argument is not read. Visibility depends only on the current attack
        // counts.
        if(GameManagerTutorial.Instance == null || UnitManager.Instance == null || m_endTurnButtonObj == null)
        {
            return;
        }

        // If GetPlayerTurn returns neither 1 nor 2, this stays 0 and the code takes the "no
        // attacks left" branch.
        float attackRemains = 0.0f;

        if(GameManagerTutorial.Instance.GetPlayerTurn() == 1)
        {
            // Remaining attacks are the allowance minus the attacks already used. For example, 3
            // allowed and 1 used leaves 2, which hides the button.
            attackRemains = UnitManager.Instance.GetP1Attacks - UnitManager.Instance.Player1CurrentAttacks;
        }
        else if(GameManagerTutorial.Instance.GetPlayerTurn() == 2)
        {
            attackRemains = UnitManager.Instance.GetP2Attacks - UnitManager.Instance.Player2CurrentAttacks;
        }

        if(attackRemains > 0.0f)
        {
            // SetActive is called only when the state actually changes, which avoids toggling the
            // object every frame.
            if(m_endTurnButtonObj.gameObject != null && m_endTurnButtonObj.gameObject.activeSelf == true)
            {
                m_endTurnButtonObj.gameObject.SetActive(false);
            }
        }
        else
        {
            if(m_endTurnButtonObj.gameObject != null)
            {
                // In the basic game, the player can only end turn when it is their turn
                if(QuestManager.Instance.Mode == QuestManager.MODE.SINGLE)
                {
                    // In single mode the button is only switched on during player 1's turn. On
                    // player 2's turn this branch does not hide a button that is already active.
                    if(GameManagerTutorial.Instance.GetPlayerTurn() == 1 && !m_endTurnButtonObj.gameObject.activeSelf)
                    {
                        m_endTurnButtonObj.gameObject.SetActive(true);
                    }
                }
                // In the tutorial, the player can see (and hit) the button at any time
                else if(m_endTurnButtonObj.gameObject.activeSelf == false)
                {
                    m_endTurnButtonObj.gameObject.SetActive(true);
                }
            }
        }
    }
	
	/// <summary>
	/// Initializes the bottom bar of the HUD.
	/// </summary>
	private void _InitializeBottomBar()
	{
		// The status frames, toggle and panel below all hang off this bar, so without the HUD root
		// none of them are created.
		if(m_HUDObj == null)
		{
			return;
		}

		m_BottomBarObj = m_HUDObj.transform.FindChild("Bottom");
		
		if(m_BottomBarObj != null)
		{
			Vector2 temp = m_uiCamera.ViewportToWorldPoint(m_bottomBarPos);
			// As on the right bar, the viewport position is converted to a world point and z
			// becomes 0.
			m_BottomBarObj.transform.position = temp;
			
			// Initialize the unit status display
			_InitializeUnitStatus();
			
			// Initialize the toggle button for the bottom unit bar
			_InitializeUnitToggleButton();
			
			// Initialize the unit bar itself
			_InitializeUnitPanelButton();
		}
	} // _InitializeBottomBar()

	/// <summary>
	/// Initializes the unit toggle button.
	/// </summary>
	private void _InitializeUnitToggleButton()
	{
		if(m_BottomBarObj == null)
		{
			return;
		}

		// The toggle is a child of the panel ("BottomBar"), so it moves together with the panel
		// when it slides.
		m_unitToggleButtonObj = m_BottomBarObj.FindChild("BottomBar/toggle");
		if(m_unitToggleButtonObj != null)
		{
			m_unitToggleButton = m_unitToggleButtonObj.gameObject.AddComponent<TapButton>();
			
			if(m_unitToggleButton != null)
			{
				m_unitToggleButton.Initialize();
				m_unitToggleButton.SetStartDelegate(_OnUnitToggleButtonTap);
				m_unitToggleButton.SetEndDelegate(_OnUnitToggleButtonTapEnd);
			}
			
			// The panel starts open, matching the open position that _InitializeUnitPanelButton
			// records from the panel's starting x.
			m_isToggleOpen = true;
		}
	} // _InitializeUnitToggleButton()

	/// <summary>
	/// Handles the start event of the unit toggle button event.
	/// </summary>
	private void _OnUnitToggleButtonTap()
	{
		if(m_unitToggleButton == null || m_state != State.ACTIVE || m_isTransition == true)
		{
			return;
		}

		_PlayButtonClickSound();

		m_unitToggleButton.OnPress();
	} // _OnUnitToggleButtonTap()

	/// <summary>
	/// Handles the end event of the unit toggle button event.
	/// </summary>
	private void _OnUnitToggleButtonTapEnd()
	{
		if(m_unitToggleButton == null || m_state != State.ACTIVE)
		{
			return;
		}
		
		// A tap during a slide is ignored, so the direction cannot flip halfway through. The next
		// tap only counts once _UpdateUnitPanel clears m_isMovingPanel.
		if(m_isMovingPanel == false)
		{
			// Toggle the panel status
			m_isToggleOpen = !m_isToggleOpen;
			// Setting this flag starts the slide; _UpdateUnitPanel moves toward whichever end
			// m_isToggleOpen now names.
			m_isMovingPanel = true;
		}
	} // _OnUnitToggleButtonTapEnd()

	/// <summary>
	/// Initializes the bottom unit panel.
	/// </summary>
	private void _InitializeUnitPanelButton()
	{
		if(m_BottomBarObj == null)
		{
			return;
		}

		m_unitPanelObj = m_BottomBarObj.FindChild("BottomBar");
		if(m_unitPanelObj != null)
		{
			Vector3 temp = m_unitPanelObj.localPosition;
			// The panel's position at load time is treated as open, and closed lies TRAVEL_DIST to
			// the left. For example, with x = 5 and a TRAVEL_DIST of 10, the closed position is
			// -5.
			m_openPos = temp.x;
			m_closePos = temp.x - TRAVEL_DIST;
			
			if(m_unitFrameHolder != null)
			{
				temp = m_unitFrameHolder.localPosition;
				// The frame holder gets its own pair of limits, because it is moved separately
				// from the panel by the same distance.
				m_openPosHldr = temp.x;
				m_closePosHldr = temp.x - TRAVEL_DIST;
			}
			
			// The panel starts at rest, so nothing moves until the toggle is released.
			m_isMovingPanel = false;
		}
	} // _InitializeUnitPanelButton()

	/// <summary>
	/// Updates the unit panel.
	/// </summary>
	private void _UpdateUnitPanel(float deltaTime)
	{
		// Both transforms are required, so the panel never slides when the frame holder was not
		// found.
		if(m_unitFrameHolder == null || m_unitPanelObj == null)
		{
			return;
		}

		if(m_isMovingPanel == true)
		{
			if(m_isToggleOpen == true)
			{
				if(m_unitPanelObj.localPosition.x < m_openPos)
				{
					// The speed is 32 local units per second. At deltaTime 0.02 a frame moves
					// 0.64, and the clamp below stops the last step exactly at the limit instead
					// of overshooting.
					float dX = 32f * deltaTime;
					Vector3 temp = m_unitPanelObj.localPosition;
					temp.x += dX;
					if(temp.x > m_openPos)
					{
						temp.x = m_openPos;
					}
					m_unitPanelObj.localPosition = temp;

					temp = m_unitFrameHolder.localPosition;
					temp.x += dX;

					// The holder is clamped against its own limit, but the slide ends only when
					// the panel itself reaches its target.
					if(temp.x > m_openPosHldr)
					{
						temp.x = m_openPosHldr;
					}
					m_unitFrameHolder.localPosition = temp;
				}
				else
				{
					// Transition complete
					m_isMovingPanel = false;
					
					// The toggle's x-scale sign mirrors its graphic. The value is positive when
					// the panel is open and negative when it is closed, while the size stays the
					// same.
					Vector3 temp = m_unitToggleButtonObj.localScale;
					
					if(m_isToggleOpen == true)
					{
						temp.x = 0.0625f;
					}
					else
					{
						temp.x = -0.0625f;
					}
					
					m_unitToggleButtonObj.localScale = temp;
				}
			}
			else
			{
				// Closing mirrors the opening branch, subtracting the same step and clamping at
				// the closed limits.
				if(m_unitPanelObj.localPosition.x > m_closePos)
				{
					float dX = 32f * deltaTime;
					Vector3 temp = m_unitPanelObj.localPosition;
					temp.x -= dX;

					if(temp.x < m_closePos)
					{
						temp.x = m_closePos;
					}
					m_unitPanelObj.localPosition = temp;

					temp = m_unitFrameHolder.localPosition;
					temp.x -= dX;
					if(temp.x < m_closePosHldr)
					{
						temp.x = m_closePosHldr;
					}
					m_unitFrameHolder.localPosition = temp;
				}
				else
				{
					// Transition complete
					m_isMovingPanel = false;
					
					// The closing branch sets the same scale as the opening branch, so the arrow
					// flips only after the slide has finished.
					Vector3 temp = m_unitToggleButtonObj.localScale;
					
					if(m_isToggleOpen == true)
					{
						temp.x = 0.0625f;
					}
					else
					{
						temp.x = -0.0625f;
					}
					
					m_unitToggleButtonObj.localScale = temp;
				}
			}
		}
	} // _UpdateUnitPanel(float deltaTime)
    
	/// <summary>
	/// Initializes the status panel of the HUD.
	/// </summary>
	private void _InitializeUnitStatus()
	{
		if(UnitManager.Instance == null || m_BottomBarObj == null)
		{
			return;
		}
		
		// Load the unit sprites
		m_WBCImageSprite = new Sprite[4];
		// Each race array holds one sprite per unit type and is indexed by the UNIT_TYPE value. It
		// holds four entries, which matches the four unit types filled here.
		m_BACImageSprite = new Sprite[4];
		m_VIRImageSprite = new Sprite[4];
		m_PARImageSprite = new Sprite[4];
		m_WBCImageSprite[(int)UNIT_TYPE.BASIC]  = Resources.Load<Sprite>(WBC_BASIC_IMAGE_SPRITE);
		m_WBCImageSprite[(int)UNIT_TYPE.TANK]   = Resources.Load<Sprite>(WBC_TANK_IMAGE_SPRITE);
		m_WBCImageSprite[(int)UNIT_TYPE.SPECIAL]= Resources.Load<Sprite>(WBC_SPECIAL_IMAGE_SPRITE);
		m_WBCImageSprite[(int)UNIT_TYPE.SCOUT]  = Resources.Load<Sprite>(WBC_SCOUT_IMAGE_SPRITE);
		m_BACImageSprite[(int)UNIT_TYPE.BASIC]  = Resources.Load<Sprite>(BAC_BASIC_IMAGE_SPRITE);
		m_BACImageSprite[(int)UNIT_TYPE.TANK]   = Resources.Load<Sprite>(BAC_TANK_IMAGE_SPRITE);
		m_BACImageSprite[(int)UNIT_TYPE.SPECIAL]= Resources.Load<Sprite>(BAC_SPECIAL_IMAGE_SPRITE);
		m_BACImageSprite[(int)UNIT_TYPE.SCOUT]  = Resources.Load<Sprite>(BAC_SCOUT_IMAGE_SPRITE);
		m_VIRImageSprite[(int)UNIT_TYPE.BASIC]  = Resources.Load<Sprite>(VIR_BASIC_IMAGE_SPRITE);
		m_VIRImageSprite[(int)UNIT_TYPE.TANK]   = Resources.Load<Sprite>(VIR_TANK_IMAGE_SPRITE);
		m_VIRImageSprite[(int)UNIT_TYPE.SPECIAL]= Resources.Load<Sprite>(VIR_SPECIAL_IMAGE_SPRITE);
		m_VIRImageSprite[(int)UNIT_TYPE.SCOUT]  = Resources.Load<Sprite>(VIR_SCOUT_IMAGE_SPRITE);
		m_PARImageSprite[(int)UNIT_TYPE.BASIC]  = Resources.Load<Sprite>(PAR_BASIC_IMAGE_SPRITE);
		m_PARImageSprite[(int)UNIT_TYPE.TANK]   = Resources.Load<Sprite>(PAR_TANK_IMAGE_SPRITE);
		m_PARImageSprite[(int)UNIT_TYPE.SPECIAL]= Resources.Load<Sprite>(PAR_SPECIAL_IMAGE_SPRITE);
		m_PARImageSprite[(int)UNIT_TYPE.SCOUT]  = Resources.Load<Sprite>(PAR_SCOUT_IMAGE_SPRITE);

		// Grab the frames for the units based upon race
		m_unitInfoGreySprite  = Resources.Load<Sprite>(UNIT_INFO_GREY_SPRITE);
		// The grey info sprite is what UpdateUnitList shows for a unit type whose count has
		// dropped to zero.
		m_unitInfoBlackSprite = Resources.Load<Sprite>(UNIT_INFO_BLACK_SPRITE);
		
		// Load the parent for the frames
		m_unitFrameHolder = m_BottomBarObj.FindChild(UNIT_FRAME_PARENT_PATH);
		if(m_unitFrameHolder != null)
		{
			// Load the prefab for the unit frame
			m_unitFramePrefab = Resources.Load(UNIT_FRAME_PREFAB_PATH) as GameObject;
			// Both frame and info dictionaries are created fresh here, so calling this again
			// discards the earlier entries. The frame objects already created stay in the scene.
			m_p1FrameList = new Dictionary<int, GameObject>();
			m_p2FrameList = new Dictionary<int, GameObject>();
			m_p1UnitInfoList = new Dictionary<int, TapButton>();
			m_p2UnitInfoList = new Dictionary<int, TapButton>();

            // A frame is created only for unit types that the player owns at this moment. A type
            // with a count of 0 here never gets a frame later.
            if(UnitManager.Instance.P1Basic > 0)
			{
				GameObject parent = Instantiate(m_unitFramePrefab) as GameObject;
				// Assigning transform.parent keeps the world position. PositionFrames then
				// overwrites the local position.
				parent.transform.parent = m_unitFrameHolder;
				// The literal keys 0 to 3 are read back elsewhere as (int)UNIT_TYPE values and
				// used as sprite indexes, so they must match the UNIT_TYPE numbering of basic,
				// tank, special and scout.
				m_p1FrameList.Add(0, parent);
			}

            if(UnitManager.Instance.P1Tank > 0)
			{
				GameObject parent = Instantiate(m_unitFramePrefab) as GameObject;
				parent.transform.parent = m_unitFrameHolder;
				m_p1FrameList.Add(1, parent);
			}

            if(UnitManager.Instance.P1Special > 0)
			{
				GameObject parent = Instantiate(m_unitFramePrefab) as GameObject;
				parent.transform.parent = m_unitFrameHolder;
				m_p1FrameList.Add(2, parent);
			}

            if(UnitManager.Instance.P1Scout > 0)
			{
				GameObject parent = Instantiate(m_unitFramePrefab) as GameObject;
				parent.transform.parent = m_unitFrameHolder;
				m_p1FrameList.Add(3, parent);
			}
			
			// Player 2 frames
			if(UnitManager.Instance.P2Basic > 0)
			{
				GameObject parent = Instantiate(m_unitFramePrefab) as GameObject;
				parent.transform.parent = m_unitFrameHolder;
				m_p2FrameList.Add(0, parent);
			}
			
			if(UnitManager.Instance.P2Tank > 0)
			{
				GameObject parent = Instantiate(m_unitFramePrefab) as GameObject;
				parent.transform.parent = m_unitFrameHolder;
				m_p2FrameList.Add(1, parent);
			}
			
			if(UnitManager.Instance.P2Special > 0)
			{
				GameObject parent = Instantiate(m_unitFramePrefab) as GameObject;
				parent.transform.parent = m_unitFrameHolder;
				m_p2FrameList.Add(2, parent);
			}

            if(UnitManager.Instance.P2Scout > 0)
			{
				GameObject parent = Instantiate(m_unitFramePrefab) as GameObject;
				parent.transform.parent = m_unitFrameHolder;
				m_p2FrameList.Add(3, parent);
			}

			// Arrange the frames and turn them off
			PositionFrames(m_p2FrameList);
			PositionFrames(m_p1FrameList);

			// Populate the frame details
			_PopulateFrameDetails(m_p2FrameList, 2);
			// Positioning and populating need the dictionaries filled, so these calls come after
			// every Add above.
			_PopulateFrameDetails(m_p1FrameList, 1);
		}
	} // _InitializeUnitStatus()

	/// <summary>
	/// All frames are hidden first, then one player's set is shown. Any player value other than 1
	/// shows player 2's frames.
	/// </summary>
	public void SetActiveUnitList(int player)
	{
		if(m_p1FrameList == null || m_p2FrameList == null)
		{
			return;
		}
		
		// Turn off the active units
		foreach(GameObject unit in m_p1FrameList.Values)
		{
			unit.SetActive(false);
		}

		foreach(GameObject unit in m_p2FrameList.Values)
		{
			unit.SetActive(false);
		}
		
		// Turn On the active units
		if(player == 1)
		{
			foreach(GameObject unit in m_p1FrameList.Values)
			{
				unit.SetActive(true);
			}
		}
		else
		{
			foreach(GameObject unit in m_p2FrameList.Values)
			{
				unit.SetActive(true);
			}
		}
	} // SetActiveUnitList(int player)
	
	/// <summary>
	/// Private function to pre-populate the unit frames with configured information for the current race.
	/// </summary>
    private void _PopulateFrameDetails(Dictionary<int, GameObject> d, int player)
	{
        if (UnitManager.Instance == null || QuestManager.Instance == null)
        {
            return;
        }

        // Any player number other than 1 reads player 2's race.
        QuestManager.RACE currentRace = QuestManager.RACE.DEFAULT;
        if(player == 1)
        {
            currentRace = QuestManager.Instance.P1Race;
        }
        else
        {
            currentRace = QuestManager.Instance.P2Race;
        }

        #region Tweened to use a Unit Param
        // UnitParam.Attacks is read as four blocks of four, one per race, so the index is the race
        // block start plus the unit type. For example, a BAC tank (type 1) reads Attacks[4 + 1] =
        // Attacks[5].
        int offset = 0;

        switch(currentRace)
        {
            case QuestManager.RACE.WBC:
            offset = 0;
            break;
            case QuestManager.RACE.BAC:
            offset = 4;
            break;
            case QuestManager.RACE.VIR:
            offset = 8;
            break;
            case QuestManager.RACE.PAR:
            offset = 12;
            break;
            default:
            // An unmatched race uses WBC's block for attack values, while GetUnitImage returns
            // null for it, so the frame's image is cleared.
            offset = 0;
            break;
        }
        #endregion Tweened to use a Unit Param

		for(int i = 0; i < (int)UNIT_TYPE.NUM_UNIT_TYPE; i++)
		{
			if(d.ContainsKey(i))
			{
				GameObject centerFrame = d[i];
                // The dictionary key doubles as the sprite-array index, which only works while the
                // keys follow UNIT_TYPE numbering.
                centerFrame.transform.FindChild("image").GetComponent<SpriteRenderer>().sprite = GetUnitImage(i, currentRace);

				TextMesh countText = centerFrame.transform.FindChild("info/count/current").GetComponent<TextMesh>();
				// Putting the text meshes on the "UI" sorting layer at order 6 draws them above
				// lower-ordered sprites on that layer. Without this, a TextMesh can render behind
				// the frame art.
				countText.renderer.sortingLayerName = "UI";
				countText.renderer.sortingOrder = 6;
				
				TextMesh atkText = centerFrame.transform.FindChild("info/attack/current").GetComponent<TextMesh>();
				atkText.renderer.sortingLayerName = "UI";
				atkText.renderer.sortingOrder = 6;

                #region Atk Params
                // Only the attack text is filled here. The count text is written later by
                // UpdateUnitList.
                atkText.text = UnitManager.Instance.UnitParam.Attacks[offset + i].ToString();
                #endregion Atk Params
			}
		}
	} // _PopulateFrameDetails

	/// <summary>
	/// Private function to set the position of the frames.
	/// </summary>
	private void PositionFrames(Dictionary<int, GameObject> d)
	{
		int i = 0;
		foreach(GameObject frames in d.Values)
		{
			// Frames sit 2 local units apart in the dictionary's enumeration order, so the third
			// frame lands at x = 4. Every frame starts hidden until SetActiveUnitList shows one
			// player's set.
			frames.transform.localPosition = new Vector3(i * 2.0f, 0.0f, 0.0f);
			frames.SetActive(false);
			i++;
		}
	}

	/// <summary>
	/// Private function to determine which sprite gets load into the unit frame
	/// depending on the race.
	/// </summary>
	private Sprite GetUnitImage(int unitRef, QuestManager.RACE r)
	{
		// The result stays null for any race not listed. unitRef must be within 0 to 3, or the
		// array access throws.
		Sprite displaySpr = null;

		switch(r)
		{
			case QuestManager.RACE.WBC:
            displaySpr = m_WBCImageSprite[unitRef];
			break;
			case QuestManager.RACE.BAC:
            displaySpr = m_BACImageSprite[unitRef];
			break;
			case QuestManager.RACE.VIR:
            displaySpr = m_VIRImageSprite[unitRef];
			break;
			case QuestManager.RACE.PAR:
            displaySpr = m_PARImageSprite[unitRef];
			break;
			default:
			break;
		}

		return displaySpr;
	}

	/// <summary>
	/// Updates the unit list with the correct number of units. This is called during the end turn and when units are destroyed.
	/// </summary>
	public void UpdateUnitList(int player)
	{
        if (UnitManager.Instance == null || QuestManager.Instance == null
            || m_p1FrameList == null || m_p2FrameList == null)
        {
            return;
        }

        // Any player value other than 1 selects player 2's frames.
        Dictionary<int, GameObject> unitList = null;
		if(player == 1)
		{
			unitList = m_p1FrameList;
		}
		else
		{
			unitList = m_p2FrameList;
		}

        #region Unit counts
        // A missing key means no frame was made at initialization, so that type is skipped.
        if (unitList.ContainsKey((int)UNIT_TYPE.BASIC))
		{
            GameObject unitFrame = unitList[(int)UNIT_TYPE.BASIC];
            TextMesh countText = unitFrame.transform.FindChild("info/count/current").GetComponent<TextMesh>();

			if(player == 1)
			{
				countText.text = UnitManager.Instance.P1Basic.ToString();

				// At zero or below, the count background becomes the grey sprite and the unit
				// image is tinted with the default race colour. No branch here switches a frame
				// back.
				if(UnitManager.Instance.P1Basic <= 0)
				{
                    unitFrame.transform.FindChild("info/count").GetComponent<SpriteRenderer>().sprite = m_unitInfoGreySprite;
                    unitFrame.transform.FindChild("image").GetComponent<SpriteRenderer>().color = GetRaceColor(QuestManager.RACE.DEFAULT);
				}
			}
			else
			{
                countText.text = UnitManager.Instance.P2Basic.ToString();

				if(UnitManager.Instance.P2Basic <= 0)
				{
                    unitFrame.transform.FindChild("info/count").GetComponent<SpriteRenderer>().sprite = m_unitInfoGreySprite;
                    unitFrame.transform.FindChild("image").GetComponent<SpriteRenderer>().color = GetRaceColor(QuestManager.RACE.DEFAULT);
				}
			}
		}
		
		// The tank, special and scout blocks repeat the basic block, each reading its own P1 or P2
		// count.
		if(unitList.ContainsKey((int)UNIT_TYPE.TANK))
		{
            GameObject unitFrame = unitList[(int)UNIT_TYPE.TANK];
            TextMesh countText = unitFrame.transform.FindChild("info/count/current").GetComponent<TextMesh>();

			if(player == 1)
			{
				countText.text = UnitManager.Instance.P1Tank.ToString();

				if(UnitManager.Instance.P1Tank <= 0)
				{
                    unitFrame.transform.FindChild("info/count").GetComponent<SpriteRenderer>().sprite = m_unitInfoGreySprite;
                    unitFrame.transform.FindChild("image").GetComponent<SpriteRenderer>().color = GetRaceColor(QuestManager.RACE.DEFAULT);
				}
			}
			else
			{
                countText.text = UnitManager.Instance.P2Tank.ToString();

				if(UnitManager.Instance.P2Tank <= 0)
				{
                    unitFrame.transform.FindChild("info/count").GetComponent<SpriteRenderer>().sprite = m_unitInfoGreySprite;
                    unitFrame.transform.FindChild("image").GetComponent<SpriteRenderer>().color = GetRaceColor(QuestManager.RACE.DEFAULT);
				}
			}
		}
		
		if(unitList.ContainsKey((int)UNIT_TYPE.SPECIAL))
		{
            GameObject unitFrame = unitList[(int)UNIT_TYPE.SPECIAL];
            TextMesh countText = unitFrame.transform.FindChild("info/count/current").GetComponent<TextMesh>();

			if(player == 1)
			{
				countText.text = UnitManager.Instance.P1Special.ToString();

				if(UnitManager.Instance.P1Special <= 0)
				{
                    unitFrame.transform.FindChild("info/count").GetComponent<SpriteRenderer>().sprite = m_unitInfoGreySprite;
                    unitFrame.transform.FindChild("image").GetComponent<SpriteRenderer>().color = GetRaceColor(QuestManager.RACE.DEFAULT);
				}
			}
			else
			{
                countText.text = UnitManager.Instance.P2Special.ToString();

				if(UnitManager.Instance.P2Special <= 0)
				{
                    unitFrame.transform.FindChild("info/count").GetComponent<SpriteRenderer>().sprite = m_unitInfoGreySprite;
                    unitFrame.transform.FindChild("image").GetComponent<SpriteRenderer>().color = GetRaceColor(QuestManager.RACE.DEFAULT);
				}
			}
		}

		if(unitList.ContainsKey((int)UNIT_TYPE.SCOUT))
		{
            GameObject unitFrame = unitList[(int)UNIT_TYPE.SCOUT];
            TextMesh countText = unitFrame.transform.FindChild("info/count/current").GetComponent<TextMesh>();

            if (player == 1)
			{
				countText.text = UnitManager.Instance.P1Scout.ToString();

				if(UnitManager.Instance.P1Scout <= 0)
				{
                    unitFrame.transform.FindChild("info/count").GetComponent<SpriteRenderer>().sprite = m_unitInfoGreySprite;
                    unitFrame.transform.FindChild("image").GetComponent<SpriteRenderer>().color = GetRaceColor(QuestManager.RACE.DEFAULT);
				}
			}
			else
			{
                countText.text = UnitManager.Instance.P2Scout.ToString();

				if(UnitManager.Instance.P2Scout <= 0)
				{
                    unitFrame.transform.FindChild("info/count").GetComponent<SpriteRenderer>().sprite = m_unitInfoGreySprite;
                    unitFrame.transform.FindChild("image").GetComponent<SpriteRenderer>().color = GetRaceColor(QuestManager.RACE.DEFAULT);
				}
			}
		}
        #endregion Unit counts
    }

	/// <summary>
	/// Handles the event when the basic unit info button has been pressed.
	/// </summary>
	private void _OnUnitInfoBasicButtonTap()
	{
		// The info dictionaries are created at initialization, so this null check fails only if
		// _InitializeUnitStatus never got as far as the frame holder.
		if(GameManagerTutorial.Instance == null || m_p1UnitInfoList == null || m_p2UnitInfoList == null || m_state != State.ACTIVE || m_isTransition == true)
		{
			return;
		}

		TapButton currentTapButton = null;
		
		// On player 1's turn the handler reads player 2's entry, and on any other turn player 1's.
		// The button shown therefore belongs to the player who is not taking the turn.
		if(GameManagerTutorial.Instance.GetPlayerTurn() == 1)
		{
			if(m_p2UnitInfoList.ContainsKey((int)UNIT_TYPE.BASIC) == true)
			{
				currentTapButton = m_p2UnitInfoList[(int)UNIT_TYPE.BASIC];
			}
			else
			{
				// Without an entry for this unit type there is nothing to press, so no sound is
				// played.
				return;
			}
		}
		else
		{
			if(m_p1UnitInfoList.ContainsKey((int)UNIT_TYPE.BASIC) == true)
			{
				currentTapButton = m_p1UnitInfoList[(int)UNIT_TYPE.BASIC];
			}
			else
			{
				return;
			}
		}
		
		_PlayButtonClickSound();

		currentTapButton.OnPress();
	} // _OnUnitInfoBasicButtonTap()

	/// <summary>
	/// Handles the event when the basic unit info button has ended its tap state.
	/// </summary>
	private void _OnUnitInfoBasicButtonTapEnd()
	{
		// Unlike the press handler, this one does not check m_isTransition, so a release during a
		// transition can still open a popup.
		if(GameManagerTutorial.Instance == null || m_p1UnitInfoList == null || m_p2UnitInfoList == null || m_state != State.ACTIVE)
		{
			return;
		}
		
		if(GameManagerTutorial.Instance.GetPlayerTurn() == 1)
		{
			if(m_p2UnitInfoList.ContainsKey((int)UNIT_TYPE.BASIC) == true)
			{
				// The popup's unit follows the race of the player whose info list matched. The
				// trailing number tells the popup which player's unit it is.
				QuestManager.RACE _r = QuestManager.Instance.P2Race;
				
				switch(_r)
				{
				case QuestManager.RACE.WBC:
					UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.WBC_TCELL, 2);
					break;
				case QuestManager.RACE.BAC:
					UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.BAC_LISTE, 2);
					break;
				case QuestManager.RACE.VIR:
					UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.VIR_PARVO, 2);
					break;
				case QuestManager.RACE.PAR:
					UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.PAR_PLASM, 2);
					break;
				// A race outside the four listed opens no popup.
				default:
					break;
				}
			}
			else
			{
				return;
			}
		}
		else
		{
			if(m_p1UnitInfoList.ContainsKey((int)UNIT_TYPE.BASIC) == true)
			{
				QuestManager.RACE _r = QuestManager.Instance.P1Race;
				
				switch(_r)
				{
				case QuestManager.RACE.WBC:
					UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.WBC_TCELL, 1);
					break;
				case QuestManager.RACE.BAC:
					UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.BAC_LISTE, 1);
					break;
				case QuestManager.RACE.VIR:
					UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.VIR_PARVO, 1);
					break;
				case QuestManager.RACE.PAR:
					UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.PAR_PLASM, 1);
					break;
				default:
					break;
				}
			}
			else
			{
				return;
			}
		}
	} // _OnUnitInfoBasicButtonTapEnd()

	/// <summary>
	/// Handles the event when the tank unit info button has been pressed.
	/// </summary>
	private void _OnUnitInfoTankButtonTap()
	{
		// The tank handler follows the basic one but looks up the TANK key in the same
		// opposing-player way.
		if(GameManagerTutorial.Instance == null || m_p1UnitInfoList == null || m_p2UnitInfoList == null || m_state != State.ACTIVE || m_isTransition == true)
		{
			return;
		}
		
		TapButton currentTapButton = null;
		
		if(GameManagerTutorial.Instance.GetPlayerTurn() == 1)
		{
			if(m_p2UnitInfoList.ContainsKey((int)UNIT_TYPE.TANK) == true)
			{
				currentTapButton = m_p2UnitInfoList[(int)UNIT_TYPE.TANK];
			}
			else
			{
				return;
			}
		}
		else
		{
			if(m_p1UnitInfoList.ContainsKey((int)UNIT_TYPE.TANK) == true)
			{
				currentTapButton = m_p1UnitInfoList[(int)UNIT_TYPE.TANK];
			}
			else
			{
				return;
			}
		}

        _PlayButtonClickSound();

		currentTapButton.OnPress();
	} // _OnUnitInfoTankButtonTap()
} // HUDManagerTutorial
