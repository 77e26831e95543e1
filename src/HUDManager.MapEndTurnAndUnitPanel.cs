/*
 * Builds and runs three groups of HUD controls: the two map buttons that switch which player's map
 * is shown, the end-turn button, and a sliding bottom panel with one frame per unit type a player
 * owns. Each initializer finds child transforms by path, attaches a TapButton and registers a
 * press delegate and a release delegate. The press delegate mostly checks the HUD state and plays
 * a click, and the release delegate does the action. The per-frame methods _UpdateVisibleButtons
 * and _UpdateUnitPanel read flags such as m_isToggleOpen and m_isMovingPanel that the tap handlers
 * set. _InitializeBottomBar runs _InitializeUnitStatus before the panel setup because the panel's
 * slide bounds come from the frame holder that it creates.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class HUDManager : MonoBehaviour {
	#region MapButtonFunctions

	/// <summary>
	/// Shows the selected pause sprite, and leaves the current sprite alone if either the sprite
	/// asset or the renderer is missing.
	/// </summary>
	private void _PauseActiveChangeSprite() {
		if (m_pauseSelected != null && m_pauseButtonRenderer != null) {
			m_pauseButtonRenderer.sprite = m_pauseSelected;
		}
	}

	private void _PauseInactiveChangeSprite() {
		if (m_pauseDefault != null && m_pauseButtonRenderer != null) {
			m_pauseButtonRenderer.sprite = m_pauseDefault;
		}
	}
	
	/// <summary>
	/// Only a missing right bar stops setup here; each map button is set up only when its child
	/// object is found.
	/// </summary>
	private void _InitializeMapButtons() {
		if (m_rightBarObj == null) {
			return;
		}
		
		// Starting with the flag false makes the final UpdateMapButtonState call show the p1
		// button and hide the p2 button, unless it is a single-player game on a turn other than
		// player 1's.
		m_isP1MapShown = false;
		m_p1MapButtonObj = m_leftBarObj.FindChild("p1mapbutton");
		if (m_p1MapButtonObj != null) {
			// The press delegate only gives feedback, while the release delegate does the map
			// switch.
			m_p1MapButton = m_p1MapButtonObj.gameObject.AddComponent<TapButton>();
			if (m_p1MapButton != null) {
				m_p1MapButton.Initialize();
				m_p1MapButton.SetStartDelegate(_OnP1MapButtonTap);
				m_p1MapButton.SetEndDelegate(_OnP1MapButtonTapEnd);
			}
			
			// The label is looked up by BUTTON_PAUSE_LABEL_PATH and put on the UI sorting layer at
			// order 2 so it sorts with the rest of the HUD.
			m_p1MapButtonText = m_p1MapButtonObj.transform.FindChild(BUTTON_PAUSE_LABEL_PATH).GetComponent<TextMesh>();
			if (m_p1MapButtonText != null) {
				m_p1MapButtonText.transform.renderer.sortingLayerName = "UI";
				m_p1MapButtonText.transform.renderer.sortingOrder = 2;
				m_p1MapButtonText.text =  "Your\nMap";
			}
		}
		
		m_p2MapButtonObj = m_rightBarObj.FindChild("p2mapbutton");
		if (m_p2MapButtonObj != null) {
			m_p2MapButton = m_p2MapButtonObj.gameObject.AddComponent<TapButton>();
			if (m_p2MapButton != null) {
				m_p2MapButton.Initialize();
				m_p2MapButton.SetStartDelegate(_OnP2MapButtonTap);
				m_p2MapButton.SetEndDelegate(_OnP2MapButtonTapEnd);
			}
			
			m_p2MapButtonText = m_p2MapButtonObj.transform.FindChild(BUTTON_PAUSE_LABEL_PATH).GetComponent<TextMesh>();
			if (m_p2MapButtonText != null) {
				m_p2MapButtonText.transform.renderer.sortingLayerName = "UI";
				m_p2MapButtonText.transform.renderer.sortingOrder = 2;
				m_p2MapButtonText.text =  "Enemy\nMap";
			}
		}
		
		UpdateMapButtonState();
	}
	
	/// <summary>
	/// A press is ignored unless the HUD is ACTIVE, no transition is running and no unit popup is
	/// open.
	/// </summary>
	private void _OnP1MapButtonTap() {
		if (m_p1MapButton == null || m_state != State.ACTIVE || m_isTransition || UnitPopupManager.Instance.IsActive ) {
			return;
		}
		_PlayButtonClickSound();		
		m_p1MapButton.OnPress();
	}
	
	private void _OnP1MapButtonTapEnd() {
		if (m_p1MapButton == null || m_state != State.ACTIVE) {
			return;
		}
		
		// The p1 button marks the p1 map as shown, and _CheckCameraPos then acts on the new flag.
		m_isP1MapShown = true;
		_CheckCameraPos();
	}
	
	private void _OnP2MapButtonTap() {
		if (m_p2MapButton == null || m_state != State.ACTIVE || m_isTransition || UnitPopupManager.Instance.IsActive ) {
			return;
		}
		_PlayButtonClickSound();		
		m_p2MapButton.OnPress();
	}
	
	private void _OnP2MapButtonTapEnd() {
		if (m_p2MapButton == null || m_state != State.ACTIVE) {
			return;
		}
		
		// The p2 button clears the same flag, so a single boolean records which map is shown.
		m_isP1MapShown = false;
		_CheckCameraPos();
	}
	
	
	/// <summary>
	/// At most one map button is visible: the one for the map that is not shown. For example, with
	/// m_isP1MapShown true the p2 button is shown. Labels follow the turn, so on player 1's turn
	/// the p1 button reads "Your Map", and on player 2's turn in a two-player game it reads "Enemy
	/// Map".
	/// </summary>
	private void UpdateMapButtonState() {
		if (m_p1MapButton == null || m_p1MapButtonText == null || m_p2MapButton == null || m_p2MapButtonText == null || QuestManager.Instance == null ) {
			return;
		}
		
		// Hiding both first gives every branch below the same starting state.
		m_p1MapButton.gameObject.SetActive(false);
		m_p2MapButton.gameObject.SetActive(false);
		
		if (GameManager.Instance.GetPlayerTurn() == 1) {
			m_p1MapButtonText.text =  "Your\nMap";
			m_p2MapButtonText.text =  "Enemy\nMap";
			if (m_isP1MapShown) {
					
				m_p1MapButton.gameObject.SetActive(false);
				m_p2MapButton.gameObject.SetActive(true);
			} else {
				m_p1MapButton.gameObject.SetActive(true);
				m_p2MapButton.gameObject.SetActive(false);
			}
		} else if (QuestManager.Instance.Mode == QuestManager.MODE.SINGLE) {
			m_p1MapButton.gameObject.SetActive(false);
			m_p2MapButton.gameObject.SetActive(false);
		} else {
			m_p1MapButtonText.text =  "Enemy\nMap";
			m_p2MapButtonText.text =  "Your\nMap";
			if (m_isP1MapShown) {
				m_p1MapButton.gameObject.SetActive(false);
				m_p2MapButton.gameObject.SetActive(true);
			} else {
				m_p1MapButton.gameObject.SetActive(true);
				m_p2MapButton.gameObject.SetActive(false);
			}
		}
		
	}
	#endregion
	
	#region EndTurnButtonFunctions

	/// <summary>
	/// The bar is placed by turning the viewport coordinate m_rightBottomBarPos into a world point
	/// with the UI camera. For example, (1,0) is the bottom-right corner. Because the result passes
	/// through a Vector2, the bar's z becomes 0.
	/// </summary>
	private void _InitializeRightBottomBar() {
		if (m_HUDObj == null) {
			return;
		}
		
		m_rightBottomBarObj = m_HUDObj.transform.FindChild("RightBottom");
		if (m_rightBottomBarObj != null) {
			Vector2 barPos = m_uiCamera.ViewportToWorldPoint(m_rightBottomBarPos);
			m_rightBottomBarObj.position = barPos;	
			_InitializeEndTurnButton();
		}
	}
	
	private void _InitializeEndTurnButton() {
		if (m_rightBottomBarObj == null) {
			return;
		}
		
		// Resources.Load returns null for a missing asset, and the tap handlers would then set a
		// null sprite.
		m_endTurnNormalSprite = Resources.Load<Sprite>(END_TURN_NORMAL_SPRITE);
		m_endTurnSelectSprite = Resources.Load<Sprite>(END_TURN_SELECT_SPRITE);
		
		m_endTurnButtonObj = m_rightBottomBarObj.FindChild("EndTurnButton");
		if (m_endTurnButtonObj != null) {
			m_endTurnButton = m_endTurnButtonObj.gameObject.AddComponent<TapButton>();
			m_endTurnButtonRenderer = m_endTurnButtonObj.GetComponent<SpriteRenderer>();
			
			if (m_endTurnButton != null) {
				m_endTurnButton.Initialize();
				m_endTurnButton.SetStartDelegate(_OnEndTurnButtonTap);
				m_endTurnButton.SetEndDelegate(_OnEndTurnButtonTapEnd);
			}
		}
	}
	
	/// <summary>
	/// On press the button shows its selected sprite, and the release handler puts back the normal
	/// sprite.
	/// </summary>
	private void _OnEndTurnButtonTap() {
		if (m_endTurnButton == null || m_state != State.ACTIVE || m_isTransition || UnitPopupManager.Instance.IsActive ) {
			return;
		}

		_PlayButtonClickSound();
		
		if (m_endTurnButtonRenderer != null) {
			m_endTurnButtonRenderer.sprite = m_endTurnSelectSprite;
		}
		m_endTurnButton.OnPress();
	}
	
	private void _OnEndTurnButtonTapEnd() {
		if (m_endTurnButton == null || m_state != State.ACTIVE || GameManager.Instance == null) {
			return;
		}
		
		if (m_endTurnButtonRenderer != null) {
			m_endTurnButtonRenderer.sprite = m_endTurnNormalSprite;
		}
		// The turn status must be read after NextTurn so that the check below sees the turn that
		// is just starting. In single-player mode a switch to player 2 hands control to the AI.
		GameManager.Instance.NextTurn();
		
		if (GameManager.Instance.GetTurnStatus() == GameManager.TurnStatus.PLAYER_2_TURN && QuestManager.Instance.Mode == QuestManager.MODE.SINGLE ) {
			if (AIManager.Instance != null) {
				AIManager.Instance.StartAITurn();
			}
		}
	}
	
	/// <summary>
	/// The end-turn button is shown only when the first attack count minus the current attack count
	/// is zero or less. For example, 3 and 1 gives 2, which hides the button, while 3 and 3 gives
	/// 0, which shows it. A turn number other than 1 or 2 leaves the remainder at 0.
	/// </summary>
	private void _UpdateVisibleButtons(float deltaTime) {
		if (GameManager.Instance == null || UnitManager.Instance == null || m_endTurnButtonObj == null ) {
			return;
		}
		
		float remainder = 0.0f;
		
		if (GameManager.Instance.GetPlayerTurn() == 1) {
			remainder = (float)UnitManager.Instance.GetP1Attacks - (float)UnitManager.Instance.Player1CurrentAttacks;
		} else if (GameManager.Instance.GetPlayerTurn() == 2) {
			remainder = (float)UnitManager.Instance.GetP2Attacks - (float)UnitManager.Instance.Player2CurrentAttacks;
		}
		
		if (remainder > 0.0f) {
			// The activeSelf check avoids calling SetActive every frame when nothing changes.
			if (m_endTurnButtonObj.gameObject != null && m_endTurnButtonObj.gameObject.activeSelf) {
				m_endTurnButtonObj.gameObject.SetActive(false);
			}	
		} else {
			if (m_endTurnButtonObj.gameObject != null ) {
				// In single-player mode the button is only switched on during player 1's turn. On
				// other turns it keeps its current active state, so the AI side never turns it on.
				if (QuestManager.Instance.Mode == QuestManager.MODE.SINGLE ) {
					if (GameManager.Instance.GetPlayerTurn() == 1 ) {
						if (!m_endTurnButtonObj.gameObject.activeSelf) {
							m_endTurnButtonObj.gameObject.SetActive(true);
						}	
					}
				} else {
					if (!m_endTurnButtonObj.gameObject.activeSelf) {
						m_endTurnButtonObj.gameObject.SetActive(true);
					}	
				}
			}
			
		}
	}
	
	#endregion
	
	#region UnitToggle

	/// <summary>
	/// The order matters: _InitializeUnitStatus creates m_unitFrameHolder, which
	/// _InitializeUnitPanelButton needs in order to record the holder's open and closed positions.
	/// </summary>
	private void _InitializeBottomBar() {
		if (m_HUDObj == null) {
			return;
		}
		
		m_BottomBarObj = m_HUDObj.transform.FindChild("Bottom");
		if (m_BottomBarObj != null) {
			Vector2 barPos = m_uiCamera.ViewportToWorldPoint(m_bottomBarPos);
			m_BottomBarObj.transform.position = barPos;	
			_InitializeUnitStatus();
			_InitializeUnitToggleButton();
			_InitializeUnitPanelButton();
		}
	}
	
	private void _InitializeUnitToggleButton() {
		if (m_BottomBarObj == null) {
			return;
		}
		
		m_unitToggleButtonObj = m_BottomBarObj.FindChild("BottomBar/toggle");
		if (m_unitToggleButtonObj != null) {
			m_unitToggleButton = m_unitToggleButtonObj.gameObject.AddComponent<TapButton>();
			if (m_unitToggleButton != null) {
				m_unitToggleButton.Initialize();
				m_unitToggleButton.SetStartDelegate(_OnUnitToggleButtonTap);
				m_unitToggleButton.SetEndDelegate(_OnUnitToggleButtonTapEnd);
			}
			
			// The panel starts open, which matches _InitializeUnitPanelButton taking the current
			// positions as the open ones.
			m_isToggleOpen = true;
		}
	}
	
	private void _OnUnitToggleButtonTap() {
		if (m_unitToggleButton == null || m_state != State.ACTIVE || m_isTransition ) {
			return;
		}
		
		_PlayButtonClickSound();
		m_unitToggleButton.OnPress();
	}
	
	/// <summary>
	/// A tap during a slide is ignored. This keeps m_isToggleOpen matched to the direction
	/// _UpdateUnitPanel is moving, and setting m_isMovingPanel starts that movement.
	/// </summary>
	private void _OnUnitToggleButtonTapEnd() {
		if (m_unitToggleButton == null || m_state != State.ACTIVE) {
			return;
		}
		
		if (!m_isMovingPanel) {
			m_isToggleOpen = !m_isToggleOpen;
			m_isMovingPanel = true;
		}	
	}
	
	private void _InitializeUnitPanelButton() {
		if (m_BottomBarObj == null) {
			return;
		}
		
		
		// The bar's current local x becomes the open position, and the closed position is
		// TRAVEL_DIST to the left. The frame holder gets its own pair of positions the same
		// distance apart, so both slide together.
		m_unitPanelObj = m_BottomBarObj.FindChild("BottomBar");
		if (m_unitPanelObj != null) {
			Vector3 localPos = m_unitPanelObj.localPosition;
			m_openPos = localPos.x;
			m_closePos = localPos.x - TRAVEL_DIST;
			
			if ( m_unitFrameHolder != null) {
				localPos = m_unitFrameHolder.localPosition;
				m_openPosHldr = localPos.x;
				m_closePosHldr = localPos.x - TRAVEL_DIST;
			}
			
			m_isMovingPanel = false;
		}
	}
	
	/// <summary>
	/// While m_isMovingPanel is set, the panel and the frame holder move 32 local units per second
	/// toward their targets and are clamped there. At 60 fps, a deltaTime of about 0.0167 gives
	/// about 0.53 units per frame. Only the panel's position decides when the movement is finished.
	/// </summary>
	private void _UpdateUnitPanel(float deltaTime) {
		if (m_unitFrameHolder == null || m_unitPanelObj == null ) {
			return;
		}
		
		if (m_isMovingPanel) {
			if (m_isToggleOpen) {
				if (m_unitPanelObj.localPosition.x < m_openPos) {
					float movement = 32.0f * deltaTime;
					Vector3 pos = m_unitPanelObj.localPosition;
					pos.x += movement;
					if (pos.x > m_openPos) {
						pos.x = m_openPos;
					}
					m_unitPanelObj.localPosition = pos;	
					
					Vector3 hldrPos = m_unitFrameHolder.localPosition;
					hldrPos.x += movement;
					if (hldrPos.x > m_openPosHldr) {
						hldrPos.x = m_openPosHldr;
					}
					m_unitFrameHolder.localPosition = hldrPos;
				} else {
					// This branch runs on the frame after the panel reaches its target. It ends
					// the movement and mirrors the toggle icon through the sign of its x scale:
					// positive when open, negative when closed.
					m_isMovingPanel = false;
									
					Vector3 scale = m_unitToggleButtonObj.localScale;
					
					if (m_isToggleOpen) {
						scale.x = 0.0625f;
					} else {
						scale.x = -0.0625f;
					}
					m_unitToggleButtonObj.localScale = scale;
				}
			} else {
				// Closing mirrors the opening branch with the signs reversed, clamped at the
				// closed positions.
				if (m_unitPanelObj.localPosition.x > m_closePos) {
					float movement = 32.0f * deltaTime;
					Vector3 pos = m_unitPanelObj.localPosition;
					pos.x -= movement;
					if (pos.x < m_closePos) {
						pos.x = m_closePos;
					}
					m_unitPanelObj.localPosition = pos;	
					
					Vector3 hldrPos = m_unitFrameHolder.localPosition;
					hldrPos.x -= movement;
					if (hldrPos.x < m_closePosHldr) {
						hldrPos.x = m_closePosHldr;
					}
					m_unitFrameHolder.localPosition = hldrPos;
				} else {
					m_isMovingPanel = false;
					
					Vector3 scale = m_unitToggleButtonObj.localScale;
					
					if (m_isToggleOpen) {
						scale.x = 0.0625f;
					} else {
						scale.x = -0.0625f;
					}
					m_unitToggleButtonObj.localScale = scale;
				}
			}
		}
	}
	
	/// <summary>
	/// Each race gets four sprites in a fixed order: basic, tank, special, scout. The indices 0 to
	/// 3 are also the unit keys in the frame dictionaries, in GetUnitImage and in the attack-table
	/// offset.
	/// </summary>
	private void _InitializeUnitStatus() {
		if (UnitManager.Instance == null || m_BottomBarObj == null) {
			return;
		}
		
		m_WBCImageSprite = new Sprite[4];
		m_BACImageSprite = new Sprite[4];
		m_VIRImageSprite = new Sprite[4];
		m_PARImageSprite = new Sprite[4];
		
		m_WBCImageSprite[0] = Resources.Load<Sprite>(WBC_BASIC_IMAGE_SPRITE);
		m_WBCImageSprite[1] = Resources.Load<Sprite>(WBC_TANK_IMAGE_SPRITE);
		m_WBCImageSprite[2] = Resources.Load<Sprite>(WBC_SPECIAL_IMAGE_SPRITE);
		m_WBCImageSprite[3] = Resources.Load<Sprite>(WBC_SCOUT_IMAGE_SPRITE);
		
		m_BACImageSprite[0] = Resources.Load<Sprite>(BAC_BASIC_IMAGE_SPRITE);
		m_BACImageSprite[1] = Resources.Load<Sprite>(BAC_TANK_IMAGE_SPRITE);
		m_BACImageSprite[2] = Resources.Load<Sprite>(BAC_SPECIAL_IMAGE_SPRITE);
		m_BACImageSprite[3] = Resources.Load<Sprite>(BAC_SCOUT_IMAGE_SPRITE);
		
		m_VIRImageSprite[0] = Resources.Load<Sprite>(VIR_BASIC_IMAGE_SPRITE);
		m_VIRImageSprite[1] = Resources.Load<Sprite>(VIR_TANK_IMAGE_SPRITE);
		m_VIRImageSprite[2] = Resources.Load<Sprite>(VIR_SPECIAL_IMAGE_SPRITE);
		m_VIRImageSprite[3] = Resources.Load<Sprite>(VIR_SCOUT_IMAGE_SPRITE);
		
		m_PARImageSprite[0] = Resources.Load<Sprite>(PAR_BASIC_IMAGE_SPRITE);
		m_PARImageSprite[1] = Resources.Load<Sprite>(PAR_TANK_IMAGE_SPRITE);
		m_PARImageSprite[2] = Resources.Load<Sprite>(PAR_SPECIAL_IMAGE_SPRITE);
		m_PARImageSprite[3] = Resources.Load<Sprite>(PAR_SCOUT_IMAGE_SPRITE);
		
		m_unitInfoGreySprite = Resources.Load<Sprite>(UNIT_INFO_GREY_SPRITE);
		m_unitInfoBlackSprite = Resources.Load<Sprite>(UNIT_INFO_BLACK_SPRITE);
		
		m_unitFrameHolder = m_BottomBarObj.FindChild(UNIT_FRAME_PARENT_PATH);
		
		if ( m_unitFrameHolder != null) {
			m_unitFramePrefab = Resources.Load(UNIT_FRAME_PREFAB_PATH) as GameObject;
			m_p1FrameList = new Dictionary<int, GameObject>();	
			m_p2FrameList = new Dictionary<int, GameObject>();
			
			m_p1UnitInfoList = new Dictionary<int, TapButton>();	
			m_p2UnitInfoList = new Dictionary<int, TapButton>();	
			
			// A frame is made only for unit types with a count above zero, so the keys can have
			// gaps. For example, a player with only basic and scout units has keys 0 and 3.
			if (UnitManager.Instance.P1Basic > 0) {
				GameObject basic = Instantiate (m_unitFramePrefab) as GameObject;
				basic.transform.parent = m_unitFrameHolder;
				m_p1FrameList.Add(0, basic);
			}
			
			if (UnitManager.Instance.P1Tank > 0) {
				GameObject tank = Instantiate (m_unitFramePrefab) as GameObject;
				tank.transform.parent = m_unitFrameHolder;
				m_p1FrameList.Add(1, tank);
			}
			
			if (UnitManager.Instance.P1Special > 0) {
				GameObject special = Instantiate (m_unitFramePrefab) as GameObject;
				special.transform.parent = m_unitFrameHolder;
				m_p1FrameList.Add(2, special);
			}
			
			if (UnitManager.Instance.P1Scout > 0) {
				GameObject scout = Instantiate (m_unitFramePrefab) as GameObject;
				scout.transform.parent = m_unitFrameHolder;
				m_p1FrameList.Add(3, scout);
			}
			
			if (UnitManager.Instance.P2Basic > 0) {
				GameObject basic = Instantiate (m_unitFramePrefab) as GameObject;
				basic.transform.parent = m_unitFrameHolder;
				m_p2FrameList.Add(0, basic);
			}
			
			if (UnitManager.Instance.P2Tank > 0) {
				GameObject tank = Instantiate (m_unitFramePrefab) as GameObject;
				tank.transform.parent = m_unitFrameHolder;
				m_p2FrameList.Add(1, tank);
			}
			
			if (UnitManager.Instance.P2Special > 0) {
				GameObject special = Instantiate (m_unitFramePrefab) as GameObject;
				special.transform.parent = m_unitFrameHolder;
				m_p2FrameList.Add(2, special);
			}
			
			if (UnitManager.Instance.P2Scout > 0) {
				GameObject scout = Instantiate (m_unitFramePrefab) as GameObject;
				scout.transform.parent = m_unitFrameHolder;
				m_p2FrameList.Add(3, scout);
			}
			
			// PositionFrames lays out and hides every frame. Both players' frames share one holder
			// and the same slots, and SetActiveUnitList later shows only one player's set.
			PositionFrames(m_p2FrameList);
			PositionFrames(m_p1FrameList);
			
			
			_PopulateFrameDetails(m_p2FrameList, 2);
			_PopulateFrameDetails(m_p1FrameList, 1);
		}
	}
	
	/// <summary>
	/// Every frame of both players has its animation stopped and is hidden, then the chosen
	/// player's frames are shown. Any value other than 1 shows player 2's frames.
	/// </summary>
	public void SetActiveUnitList(int player) {
		if (m_p1FrameList == null || m_p2FrameList == null) {
			return;
		}
		
		foreach(GameObject obj in m_p1FrameList.Values)
		{
			_StopUnitAnim(obj);
			obj.SetActive(false);
		}
		
		foreach(GameObject obj in m_p2FrameList.Values)
		{
			_StopUnitAnim(obj);
			obj.SetActive(false);
		}
		
		if (player == 1) {
			foreach(GameObject obj in m_p1FrameList.Values)
			{
				obj.SetActive(true);
			}		
		} else {
			foreach(GameObject obj in m_p2FrameList.Values)
			{
				obj.SetActive(true);
			}	
		}
	}
	
	/// <summary>
	/// The race offset indexes UnitParam.Attacks as a flat table with four entries per race in unit
	/// order. For example, a VIR scout reads index 8+3=11. An unknown race uses offset 0 and gets a
	/// null image from GetUnitImage.
	/// </summary>
	private void _PopulateFrameDetails(Dictionary<int,GameObject> d, int player) {
		if (UnitManager.Instance == null || QuestManager.Instance == null) {
			return;
		}
		
		QuestManager.RACE race = QuestManager.RACE.DEFAULT;
		if (player == 1) {
			race = QuestManager.Instance.P1Race;
		} else {
			race = QuestManager.Instance.P2Race;
		}
		
		int raceOffset = 0;
		switch (race) {
			case QuestManager.RACE.WBC:
				raceOffset = 0;
				break;
			case QuestManager.RACE.BAC:
				raceOffset = 4;
				break;
			case QuestManager.RACE.VIR:
				raceOffset = 8;
				break;
			case QuestManager.RACE.PAR:
				raceOffset = 12;
				break;
			default:
				raceOffset = 0;
				break;
		}
		
		for (int i = 0; i < 4; ++i) {
			// Only unit types that have a frame are filled in, so missing keys are skipped without
			// error.
			if (d.ContainsKey(i)) {
				GameObject obj = d[i];
				
				SpriteRenderer sprite = obj.transform.FindChild("image").GetComponent<SpriteRenderer>();
				sprite.sprite = GetUnitImage(i, race);
				
				//Set current unit number
				TextMesh count = obj.transform.FindChild("info/count/current").GetComponent<TextMesh>();
				count.transform.renderer.sortingLayerName = "UI";
				count.transform.renderer.sortingOrder = 6;
				
				//Set attack icon
				TextMesh attacks = obj.transform.FindChild("info/attack/current").GetComponent<TextMesh>();
				attacks.transform.renderer.sortingLayerName = "UI";
				attacks.transform.renderer.sortingOrder = 6;
				
				attacks.text = UnitManager.Instance.UnitParam.Attacks[raceOffset+i].ToString();
				
				//Initialize unit info button
				TapButton unitInfoButton = obj.AddComponent<TapButton>();
				if (unitInfoButton != null) {
					if (player == 1) {
						m_p1UnitInfoList.Add(i,unitInfoButton);
					} else {
						m_p2UnitInfoList.Add(i,unitInfoButton);
					}

					unitInfoButton.Initialize();
				}
				
				//populate numbers
				switch (i) {
					
					case 0:
						if (player == 1) {
							count.text = UnitManager.Instance.P1Basic.ToString();
						} else {
							count.text = UnitManager.Instance.P2Basic.ToString();
						}
						
						if (unitInfoButton != null) {
							unitInfoButton.SetStartDelegate(_OnUnitInfoBasicButtonTap);
							unitInfoButton.SetEndDelegate(_OnUnitInfoBasicButtonTapEnd);
						}
						
						break;
					case 1:
						if (player == 1) {
							count.text = UnitManager.Instance.P1Tank.ToString();
						} else {
							count.text = UnitManager.Instance.P2Tank.ToString();
						}
						
						if (unitInfoButton != null) {
							unitInfoButton.SetStartDelegate(_OnUnitInfoTankButtonTap);
							unitInfoButton.SetEndDelegate(_OnUnitInfoTankButtonTapEnd);
						}
						
						break;
					case 2:
						if (player == 1) {
							count.text = UnitManager.Instance.P1Special.ToString();
						} else {
							count.text = UnitManager.Instance.P2Special.ToString();							
						}
						
						if (unitInfoButton != null) {
							unitInfoButton.SetStartDelegate(_OnUnitInfoSpecialButtonTap);
							unitInfoButton.SetEndDelegate(_OnUnitInfoSpecialButtonTapEnd);
						}
						
						break;
					case 3:
						if (player == 1) {
							count.text = UnitManager.Instance.P1Scout.ToString();
						} else {
							count.text = UnitManager.Instance.P2Scout.ToString();							
						}

						if (unitInfoButton != null) {
							unitInfoButton.SetStartDelegate(_OnUnitInfoScoutButtonTap);
							unitInfoButton.SetEndDelegate(_OnUnitInfoScoutButtonTapEnd);
						}

						break;
					default:
						break;
				}
			}
		}
	}
	
	/// <summary>
	/// Frames are placed 2 units apart along local x in the dictionary's enumeration order, so gaps
	/// in the keys leave no gap on screen. For example, keys 0 and 3 end up at x 0 and 2. Each
	/// frame starts hidden.
	/// </summary>
	private void PositionFrames(Dictionary<int,GameObject> d) {
		int count = 0;
		foreach(GameObject obj in d.Values)
		{
			obj.transform.localPosition = new Vector3(count*(2.0f),0.0f,0.0f);
			obj.SetActive(false);
			
			count++;
		}
	}
	

	/// <summary>
	/// unitRef must be from 0 to 3, or the array access throws. A race outside the four known ones
	/// returns null.
	/// </summary>
	private Sprite GetUnitImage(int unitRef, QuestManager.RACE r) {
		Sprite result = null;
		
		switch (r) {
			case QuestManager.RACE.WBC:
				result = m_WBCImageSprite[unitRef];
				break;
			case QuestManager.RACE.BAC:
				result = m_BACImageSprite[unitRef];
				break;
			case QuestManager.RACE.VIR:
				result = m_VIRImageSprite[unitRef];
				break;
			case QuestManager.RACE.PAR:
				result = m_PARImageSprite[unitRef];
				break;
			default:
				break;
		}
		
		return result;
	}
	#endregion
}
