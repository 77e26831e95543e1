/*
 * Drives the versus page of the scene, where each player picks a race and inspects unit HP before
 * a match. Each frame, _UpdateVersusPage ticks every TapButton and then checks whether the
 * required players are ready; once they are, it records the chosen races in QuestManager, shows
 * the black cover and sets m_nextSceneState. The back button's end handler does the same with
 * BACK. m_bIsReadyToStart is the shared latch: once set, the back and close taps are ignored and
 * the race commit never repeats. The _UpdateRace* methods refresh each player's name, image,
 * description and race panel from m_curRace1Selected and m_curRace2Selected.
 */
using UnityEngine;


public partial class VersusScene : Scene
{
	/// <summary>
	/// Looks up the HP of player 2's chosen unit type for player 2's race and writes it into every
	/// text of each visible unit cell. m_unitParam.HP is read as four blocks of four, one block per
	/// race (WBC 0, BACTERIA 4, VIRUS 8, PARASITE 12), with the unit slot added inside the block
	/// (basic +0, tank +1, support +2, scout +3). For example, VIRUS with TANK gives 8 + 1 = 9.
	/// When the race is RANDOM or the unit matches no case, _hp stays 0 and "0" is shown.
	/// </summary>
	private void _UpdateUnitImageHP2()
	{
		int _hp = 0;

		switch (m_curPlayer2UnitSelected)
		{
			// basic unit
			case CurPlayerUnitSelected.BASIC:
				if(m_curRace2Selected == CurRaceSelected.WBC)
				{
					_hp = m_unitParam.HP[0];
				}
				else if(m_curRace2Selected == CurRaceSelected.BACTERIA)
				{
					_hp = m_unitParam.HP[4];
				}
				else if(m_curRace2Selected == CurRaceSelected.VIRUS)
				{
					_hp = m_unitParam.HP[8];
				}
				else if(m_curRace2Selected == CurRaceSelected.PARASITE)
				{
					_hp = m_unitParam.HP[12];
				}
				break;
			// tank unit
			case CurPlayerUnitSelected.TANK:
				if(m_curRace2Selected == CurRaceSelected.WBC)
				{
					_hp = m_unitParam.HP[1];
				}
				else if(m_curRace2Selected == CurRaceSelected.BACTERIA)
				{
					_hp = m_unitParam.HP[5];
				}
				else if(m_curRace2Selected == CurRaceSelected.VIRUS)
				{
					_hp = m_unitParam.HP[9];
				}
				else if(m_curRace2Selected == CurRaceSelected.PARASITE)
				{
					_hp = m_unitParam.HP[13];
				}
				break;
			// support unit
			case CurPlayerUnitSelected.SUPPORT:
				if(m_curRace2Selected == CurRaceSelected.WBC)
				{
					_hp = m_unitParam.HP[2];
				}
				else if(m_curRace2Selected == CurRaceSelected.BACTERIA)
				{
					_hp = m_unitParam.HP[6];
				}
				else if(m_curRace2Selected == CurRaceSelected.VIRUS)
				{
					_hp = m_unitParam.HP[10];
				}
				else if(m_curRace2Selected == CurRaceSelected.PARASITE)
				{
					_hp = m_unitParam.HP[14];
				}
				break;
			// scout unit
			case CurPlayerUnitSelected.SCOUT:
				if(m_curRace2Selected == CurRaceSelected.WBC)
				{
					_hp = m_unitParam.HP[3];
				}
				else if(m_curRace2Selected == CurRaceSelected.BACTERIA)
				{
					_hp = m_unitParam.HP[7];
				}
				else if(m_curRace2Selected == CurRaceSelected.VIRUS)
				{
					_hp = m_unitParam.HP[11];
				}
				else if(m_curRace2Selected == CurRaceSelected.PARASITE)
				{
					_hp = m_unitParam.HP[15];
				}
				break;
		}

		// Only cells whose GameObject is active get the new value; hidden cells keep whatever text
		// they held before, so they must be refreshed again if they are shown later.
		if(m_cell1Obj2.gameObject.activeSelf)
		{
			for(int i = 0; i < m_cell1ObjText2.Length; i++)
			{
				m_cell1ObjText2[i].text = _hp.ToString();
			}
		}
		
		if(m_cell2Obj2.gameObject.activeSelf)
		{
			for(int i = 0; i < m_cell2ObjText2.Length; i++)
			{
				m_cell2ObjText2[i].text = _hp.ToString();
			}
		}

		if(m_cell3Obj2.gameObject.activeSelf)
		{
			for(int i = 0; i < m_cell3ObjText2.Length; i++)
			{
				m_cell3ObjText2[i].text = _hp.ToString();
			}
		}
		
		if(m_cell3bObj2.gameObject.activeSelf)
		{
			for(int i = 0; i < m_cell3bObjText2.Length; i++)
			{
				m_cell3bObjText2[i].text = _hp.ToString();
			}
		}

		if(m_cell4Obj2.gameObject.activeSelf)
		{
			for(int i = 0; i < m_cell4ObjText2.Length; i++)
			{
				m_cell4ObjText2[i].text = _hp.ToString();
			}
		}
	}

	/// <summary>
	/// Wires the close button of player 2's popup and does nothing if the popup is missing. It
	/// finds the "CloseButton" child, forces it active, and adds a fresh TapButton with separate
	/// press-start and press-end handlers. The button is only ticked once _UpdateVersusButtons sees
	/// m_closeButton2 set.
	/// </summary>
	private void _InitializeClose2Button()
	{
		if(m_popup2Obj == null)
		{
			return;
		}

		m_closeButton2Obj = m_popup2Obj.transform.FindChild("CloseButton");
		if(m_closeButton2Obj != null)
		{
			m_closeButton2Obj.gameObject.SetActive(true);
			
			m_closeButton2 = m_closeButton2Obj.gameObject.AddComponent<TapButton>();
			if(m_closeButton2 != null)
			{
				m_closeButton2.Initialize();
				m_closeButton2.SetStartDelegate(_OnClose2ButtonTap);
				m_closeButton2.SetEndDelegate(_OnClose2ButtonTapEnd);
			}
		}
	}

	/// <summary>
	/// Handles the start of a press. It ignores the tap outside State.START and once the scene has
	/// committed to leaving through m_bIsReadyToStart. Otherwise it plays the click sound and
	/// passes the press on to the button through OnPress.
	/// </summary>
	private void _OnClose2ButtonTap()
	{
		if(m_closeButton2 == null || m_state != State.START || m_bIsReadyToStart)
		{
			return;
		}

		_PlayButtonClickSound();
		m_closeButton2.OnPress();
	}

	/// <summary>
	/// Handles the end of a press. It clears player 2's unit choice to NONE before refreshing the
	/// hex select sprites so the highlight drops, then hides the popup and brings back player 2's
	/// race buttons.
	/// </summary>
	private void _OnClose2ButtonTapEnd()
	{
		m_curPlayer2UnitSelected = CurPlayerUnitSelected.NONE;
		_UpdatePlayerHexSelectSprites();
		_HidePopup2();
		_ShowPlayer2RaceButtons();
	}

	/// <summary>
	/// Loads the back button's normal and pressed sprites from Resources and wires a TapButton onto
	/// the button found at BACK_BUTTON_PATH under the versus screen. Nothing is set up when the
	/// versus screen or the button is missing.
	/// </summary>
	private void _InitializeBackButton()
	{
		if(m_versusScreenObj == null)
		{
			return;
		}

		m_backButtonNormalSprite = Resources.Load<Sprite>(BACK_BUTTON_NORMAL);
		m_backButtonSelectSprite = Resources.Load<Sprite>(BACK_BUTTON_SELECT);

		m_backButtonObj = m_versusScreenObj.transform.FindChild(BACK_BUTTON_PATH);
		if(m_backButtonObj != null)
		{
			// Viewport (0,0) is the bottom-left corner of the UI camera's view. The parent is
			// moved rather than the button, so everything under that parent moves with it.
			Vector2 _topLeftPos = m_uiCamera.ViewportToWorldPoint(new Vector2(0, 0));
			m_backButtonObj.parent.position = _topLeftPos;

			m_backButtonRenderer = m_backButtonObj.GetComponent<SpriteRenderer>();

			m_backButton = m_backButtonObj.gameObject.AddComponent<TapButton>();
			if(m_backButton != null)
			{
				m_backButton.Initialize();
				m_backButton.SetStartDelegate(_OnBackButtonTap);
				m_backButton.SetEndDelegate(_OnBackButtonTapEnd);
			}
		}
	}

	/// <summary>
	/// Returns early unless the scene is in State.START and not yet committed. On a valid press it
	/// plays the click sound, swaps in the pressed sprite and calls OnPress on the button.
	/// </summary>
	private void _OnBackButtonTap()
	{
		if(m_backButton == null || m_bIsReadyToStart || m_state != State.START || m_bIsReadyToStart)
		{
			return;
		}

		_PlayButtonClickSound();

		if(m_state == State.START)
		{
			_PlayButtonClickSound();

			if(m_backButtonRenderer != null)
			{
				m_backButtonRenderer.sprite = m_backButtonSelectSprite;
			}

			m_backButton.OnPress();
		}
		else
		{
			_PlayButtonDisabledClickSound();
		}
	}

	/// <summary>
	/// Restores the normal sprite, covers the screen and latches m_bIsReadyToStart. The latch
	/// blocks further back and close taps and makes _UpdateReadyStatus skip its race commit, so the
	/// scene leaves with BACK rather than NEXT.
	/// </summary>
	private void _OnBackButtonTapEnd()
	{
		if(m_backButtonRenderer != null)
		{
			m_backButtonRenderer.sprite = m_backButtonNormalSprite;
		}

		_ShowBlackCover(true);

		m_bIsReadyToStart = true;
		m_nextSceneState = NextSceneState.BACK;
	}

	/// <summary>
	/// Finds the "BG/Hexes" group under the versus screen and starts it hidden. If the group is not
	/// found, m_hexObj stays null and _ShowHex and _HideHex become no-ops.
	/// </summary>
	private void _InitializeHex()
	{
		if(m_versusScreenObj == null)
		{
			return;
		}

		m_hexObj = m_versusScreenObj.transform.FindChild("BG/Hexes");
		if(m_hexObj != null)
		{
			_HideHex();
		}
	}

	private void _ShowHex()
	{
		if(m_hexObj != null)
		{
			m_hexObj.gameObject.SetActive(true);
		}
	}

	private void _HideHex()
	{
		if(m_hexObj != null)
		{
			m_hexObj.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Runs once per frame while this page is active. Buttons are ticked first, then the readiness
	/// check runs, then the time update.
	/// </summary>
	private void _UpdateVersusPage(float deltaTime)
	{
		_UpdateVersusButtons(deltaTime);
		_UpdateReadyStatus();
		_UpdateTime(deltaTime);
	}

	private void _UpdateTime(float deltaTime)
	{
	}

	private void _UpdateReadyStatus()
	{
		// In PASSPLAY both players share the device, so both ready flags are required; in any
		// other mode only player 1's flag gates the start.
		if(QuestManager.Instance.Mode == QuestManager.MODE.PASSPLAY)
		{
			if(m_bIsPlayer1Ready == false || m_bIsPlayer2Ready == false)
			{
				return;
			}
		}
		else
		{
			if(m_bIsPlayer1Ready == false)
			{
				return;
			}
		}
		
		// Ready flags stay true on later frames, so this latch makes the race commit, the cover
		// and the NEXT state happen a single time.
		if(m_bIsReadyToStart == false)
		{
			if(QuestManager.Instance != null)
			{
				// 1P
				switch (m_curRace1Selected)
				{
					case CurRaceSelected.WBC:
						QuestManager.Instance.SetRace(1, QuestManager.RACE.WBC);
						break;
					case CurRaceSelected.BACTERIA:
						QuestManager.Instance.SetRace(1, QuestManager.RACE.BAC);
						break;
					case CurRaceSelected.PARASITE:
						QuestManager.Instance.SetRace(1, QuestManager.RACE.PAR);
						break;
					case CurRaceSelected.VIRUS:
						QuestManager.Instance.SetRace(1, QuestManager.RACE.VIR);
						break;
					case CurRaceSelected.RANDOM:
						// The int overload of Random.Range excludes its maximum, so this yields 0
						// to 3 and the clamp leaves it unchanged. The cast relies on
						// QuestManager.RACE having its four races at underlying values 0 to 3.
						int _rand = Random.Range(0, 4);
						_rand = Mathf.Clamp (_rand, 0, 3);
						QuestManager.Instance.SetRace(1, (QuestManager.RACE)_rand);
						break;
				}

				// 2P
				switch (m_curRace2Selected)
				{
					case CurRaceSelected.WBC:
						QuestManager.Instance.SetRace(2, QuestManager.RACE.WBC);
						break;
					case CurRaceSelected.BACTERIA:
						QuestManager.Instance.SetRace(2, QuestManager.RACE.BAC);
						break;
					case CurRaceSelected.PARASITE:
						QuestManager.Instance.SetRace(2, QuestManager.RACE.PAR);
						break;
					case CurRaceSelected.VIRUS:
						QuestManager.Instance.SetRace(2, QuestManager.RACE.VIR);
						break;
					case CurRaceSelected.RANDOM:
						// Player 2's roll is separate from player 1's, so two RANDOM picks can
						// land on the same race.
						int _rand = Random.Range(0, 4);
						_rand = Mathf.Clamp (_rand, 0, 3);
						QuestManager.Instance.SetRace(2, (QuestManager.RACE)_rand);
						break;
				}
			}

			// The cover goes up in the same frame the commit happens, before the latch and the
			// NEXT state are set.
			_ShowBlackCover(true);

			m_bIsReadyToStart = true;
			m_nextSceneState = NextSceneState.NEXT;
		}
	}

	/// <summary>
	/// Advances every TapButton on the page by deltaTime. Each one is null-checked because its
	/// initializer may have returned before creating it, for example when its parent object or
	/// child was not found.
	/// </summary>
	private void _UpdateVersusButtons(float deltaTime)
	{
		// back button
		if(m_backButton != null)
		{
			m_backButton.UpdateButton(deltaTime);
		}

		// hex select arrow
		if(m_player1LeftArrow != null)
		{
			m_player1LeftArrow.UpdateButton(deltaTime);
		}

		if(m_player1RightArrow != null)
		{
			m_player1RightArrow.UpdateButton(deltaTime);
		}

		if(m_player2LeftArrow != null)
		{
			m_player2LeftArrow.UpdateButton(deltaTime);
		}

		if(m_player2RightArrow != null)
		{
			m_player2RightArrow.UpdateButton(deltaTime);
		}

		// ready confirm
		if(m_player1ConfirmButton != null)
		{
			m_player1ConfirmButton.UpdateButton(deltaTime);
		}

		if(m_player2ConfirmButton != null)
		{
			m_player2ConfirmButton.UpdateButton(deltaTime);
		}

		// player 1 unit selections
		if(m_player1BasicUnitButton != null)
		{
			m_player1BasicUnitButton.UpdateButton(deltaTime);
		}
	
		if(m_player1TankUnitButton != null)
		{
			m_player1TankUnitButton.UpdateButton(deltaTime);
		}
	
		if(m_player1SupportUnitButton != null)
		{
			m_player1SupportUnitButton.UpdateButton(deltaTime);
		}
	
		if(m_player1ScoutUnitButton != null)
		{
			m_player1ScoutUnitButton.UpdateButton(deltaTime);
		}

		// player 2 unit selections
		if(m_player2BasicUnitButton != null)
		{
			m_player2BasicUnitButton.UpdateButton(deltaTime);
		}
	
		if(m_player2TankUnitButton != null)
		{
			m_player2TankUnitButton.UpdateButton(deltaTime);
		}
	
		if(m_player2SupportUnitButton != null)
		{
			m_player2SupportUnitButton.UpdateButton(deltaTime);
		}
	
		if(m_player2ScoutUnitButton != null)
		{
			m_player2ScoutUnitButton.UpdateButton(deltaTime);
		}

		// close buttons
		if(m_closeButton1 != null)
		{
			m_closeButton1.UpdateButton(deltaTime);
		}

		if(m_closeButton2 != null)
		{
			m_closeButton2.UpdateButton(deltaTime);
		}
	
		// buttons
		if(m_wbcButton1 != null)
		{
			m_wbcButton1.UpdateButton(deltaTime);
		}
	
		if(m_wbcButton2 != null)
		{
			m_wbcButton2.UpdateButton(deltaTime);
		}
	
		if(m_bacteriaButton1 != null)
		{
			m_bacteriaButton1.UpdateButton(deltaTime);
		}
	
		if(m_bacteriaButton2 != null)
		{
			m_bacteriaButton2.UpdateButton(deltaTime);
		}
	
		if(m_virusButton1 != null)
		{
			m_virusButton1.UpdateButton(deltaTime);
		}
	
		if(m_virusButton2 != null)
		{
			m_virusButton2.UpdateButton(deltaTime);
		}

		if(m_parasiteButton1 != null)
		{
			m_parasiteButton1.UpdateButton(deltaTime);
		}
	
		if(m_parasiteButton2 != null)
		{
			m_parasiteButton2.UpdateButton(deltaTime);
		}
	
		if(m_randomButton1 != null)
		{
			m_randomButton1.UpdateButton(deltaTime);
		}
	
		if(m_randomButton2 != null)
		{
			m_randomButton2.UpdateButton(deltaTime);
		}
	}

	/// <summary>
	/// Refreshes all race-driven visuals for both players from the current selection fields. Call
	/// it after changing m_curRace1Selected or m_curRace2Selected so the name, image, description
	/// and panels stay in step.
	/// </summary>
	private void _UpdatePlayerElements()
	{
		_UpdateRaceImage();
		_UpdateRaceDescription();
		_UpdateRaceSelect();
		_UpdateRaceName();
		_UpdatePlayerHexSprites();
	}

	/// <summary>
	/// Shows each player's race name constant for the current selection. Any value not listed, or a
	/// missing text field, leaves the old text in place.
	/// </summary>
	private void _UpdateRaceName()
	{
		// race 1
		switch (m_curRace1Selected)
		{
			case CurRaceSelected.WBC:
				if(m_player1RaceName != null)
				{
					m_player1RaceName.text = WBC_NAME;
				}
				break;
			case CurRaceSelected.BACTERIA:
				if(m_player1RaceName != null)
				{
					m_player1RaceName.text = BAC_NAME;
				}
				break;
			case CurRaceSelected.VIRUS:
				if(m_player1RaceName != null)
				{
					m_player1RaceName.text = VIR_NAME;
				}
				break;
			case CurRaceSelected.PARASITE:
				if(m_player1RaceName != null)
				{
					m_player1RaceName.text = PAR_NAME;
				}
				break;
			case CurRaceSelected.RANDOM:
				if(m_player1RaceName != null)
				{
					m_player1RaceName.text = RAN_NAME;
				}
				break;
			default:
				break;
		}

		// race 2
		switch (m_curRace2Selected)
		{
			case CurRaceSelected.WBC:
				if(m_player2RaceName != null)
				{
					m_player2RaceName.text = WBC_NAME;
				}
				break;
			case CurRaceSelected.BACTERIA:
				if(m_player2RaceName != null)
				{
					m_player2RaceName.text = BAC_NAME;
				}
				break;
			case CurRaceSelected.VIRUS:
				if(m_player2RaceName != null)
				{
					m_player2RaceName.text = VIR_NAME;
				}
				break;
			case CurRaceSelected.PARASITE:
				if(m_player2RaceName != null)
				{
					m_player2RaceName.text = PAR_NAME;
				}
				break;
			case CurRaceSelected.RANDOM:
				if(m_player2RaceName != null)
				{
					m_player2RaceName.text = RAN_NAME;
				}
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Assigns the matching race sprite to each player's image renderer. Both players draw from the
	/// same five sprites, so a RANDOM pick shows the random image, not a rolled race.
	/// </summary>
	private void _UpdateRaceImage()
	{
		// race 1
		switch (m_curRace1Selected)
		{
			case CurRaceSelected.WBC:
				if(m_race1ImageRenderer != null)
				{
					m_race1ImageRenderer.sprite = m_wbcImageSprite;
				}
				break;
			case CurRaceSelected.BACTERIA:
				if(m_race1ImageRenderer != null)
				{
					m_race1ImageRenderer.sprite = m_bacImageSprite;
				}
				break;
			case CurRaceSelected.VIRUS:
				if(m_race1ImageRenderer != null)
				{
					m_race1ImageRenderer.sprite = m_virImageSprite;
				}
				break;
			case CurRaceSelected.PARASITE:
				if(m_race1ImageRenderer != null)
				{
					m_race1ImageRenderer.sprite = m_parImageSprite;
				}
				break;
			case CurRaceSelected.RANDOM:
				if(m_race1ImageRenderer != null)
				{
					m_race1ImageRenderer.sprite = m_ranImageSprite;
				}
				break;
			default:
				break;
		}

		// race 2
		switch (m_curRace2Selected)
		{
			case CurRaceSelected.WBC:
				if(m_race2ImageRenderer != null)
				{
					m_race2ImageRenderer.sprite = m_wbcImageSprite;
				}
				break;
			case CurRaceSelected.BACTERIA:
				if(m_race2ImageRenderer != null)
				{
					m_race2ImageRenderer.sprite = m_bacImageSprite;
				}
				break;
			case CurRaceSelected.VIRUS:
				if(m_race2ImageRenderer != null)
				{
					m_race2ImageRenderer.sprite = m_virImageSprite;
				}
				break;
			case CurRaceSelected.PARASITE:
				if(m_race2ImageRenderer != null)
				{
					m_race2ImageRenderer.sprite = m_parImageSprite;
				}
				break;
			case CurRaceSelected.RANDOM:
				if(m_race2ImageRenderer != null)
				{
					m_race2ImageRenderer.sprite = m_ranImageSprite;
				}
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Sets each player's description text to the constant for the selected race, following the
	/// same mapping and the same no-change default as the name update.
	/// </summary>
	private void _UpdateRaceDescription()
	{
		// race 1
		switch (m_curRace1Selected)
		{
			case CurRaceSelected.WBC:
				if(m_player1RaceDescription != null)
				{
					m_player1RaceDescription.text = WBC_DESC;
				}
				break;
			case CurRaceSelected.BACTERIA:
				if(m_player1RaceDescription != null)
				{
					m_player1RaceDescription.text = BAC_DESC;
				}
				break;
			case CurRaceSelected.VIRUS:
				if(m_player1RaceDescription != null)
				{
					m_player1RaceDescription.text = VIR_DESC;
				}
				break;
			case CurRaceSelected.PARASITE:
				if(m_player1RaceDescription != null)
				{
					m_player1RaceDescription.text = PAR_DESC;
				}
				break;
			case CurRaceSelected.RANDOM:
				if(m_player1RaceDescription != null)
				{
					m_player1RaceDescription.text = RAN_DESC;
				}
				break;
			default:
				break;
		}

		// race 2
		switch (m_curRace2Selected)
		{
			case CurRaceSelected.WBC:
				if(m_player2RaceDescription != null)
				{
					m_player2RaceDescription.text = WBC_DESC;
				}
				break;
			case CurRaceSelected.BACTERIA:
				if(m_player2RaceDescription != null)
				{
					m_player2RaceDescription.text = BAC_DESC;
				}
				break;
			case CurRaceSelected.VIRUS:
				if(m_player2RaceDescription != null)
				{
					m_player2RaceDescription.text = VIR_DESC;
				}
				break;
			case CurRaceSelected.PARASITE:
				if(m_player2RaceDescription != null)
				{
					m_player2RaceDescription.text = PAR_DESC;
				}
				break;
			case CurRaceSelected.RANDOM:
				if(m_player2RaceDescription != null)
				{
					m_player2RaceDescription.text = RAN_DESC;
				}
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Leaves exactly one of the five race panels active for each player, the one matching the
	/// selection. Unlike the sibling updates, these objects are not null-checked, so all ten must
	/// be assigned before this runs. An unlisted selection leaves the panels as they were.
	/// </summary>
	private void _UpdateRaceSelect()
	{
		// race 1
		switch (m_curRace1Selected)
		{
			case CurRaceSelected.WBC:
				m_player1WbcRaceObj.gameObject.SetActive(true);
				m_player1BacRaceObj.gameObject.SetActive(false);
				m_player1VirRaceObj.gameObject.SetActive(false);
				m_player1ParRaceObj.gameObject.SetActive(false);
				m_player1RanRaceObj.gameObject.SetActive(false);
				break;
			case CurRaceSelected.BACTERIA:
				m_player1WbcRaceObj.gameObject.SetActive(false);
				m_player1BacRaceObj.gameObject.SetActive(true);
				m_player1VirRaceObj.gameObject.SetActive(false);
				m_player1ParRaceObj.gameObject.SetActive(false);
				m_player1RanRaceObj.gameObject.SetActive(false);
				break;
			case CurRaceSelected.VIRUS:
				m_player1WbcRaceObj.gameObject.SetActive(false);
				m_player1BacRaceObj.gameObject.SetActive(false);
				m_player1VirRaceObj.gameObject.SetActive(true);
				m_player1ParRaceObj.gameObject.SetActive(false);
				m_player1RanRaceObj.gameObject.SetActive(false);
				break;
			case CurRaceSelected.PARASITE:
				m_player1WbcRaceObj.gameObject.SetActive(false);
				m_player1BacRaceObj.gameObject.SetActive(false);
				m_player1VirRaceObj.gameObject.SetActive(false);
				m_player1ParRaceObj.gameObject.SetActive(true);
				m_player1RanRaceObj.gameObject.SetActive(false);
				break;
			case CurRaceSelected.RANDOM:
				m_player1WbcRaceObj.gameObject.SetActive(false);
				m_player1BacRaceObj.gameObject.SetActive(false);
				m_player1VirRaceObj.gameObject.SetActive(false);
				m_player1ParRaceObj.gameObject.SetActive(false);
				m_player1RanRaceObj.gameObject.SetActive(true);
				break;
		}

		// race 2
		switch (m_curRace2Selected)
		{
			case CurRaceSelected.WBC:
				m_player2WbcRaceObj.gameObject.SetActive(true);
				m_player2BacRaceObj.gameObject.SetActive(false);
				m_player2VirRaceObj.gameObject.SetActive(false);
				m_player2ParRaceObj.gameObject.SetActive(false);
				m_player2RanRaceObj.gameObject.SetActive(false);
				break;
			case CurRaceSelected.BACTERIA:
				m_player2WbcRaceObj.gameObject.SetActive(false);
				m_player2BacRaceObj.gameObject.SetActive(true);
				m_player2VirRaceObj.gameObject.SetActive(false);
				m_player2ParRaceObj.gameObject.SetActive(false);
				m_player2RanRaceObj.gameObject.SetActive(false);
				break;
			case CurRaceSelected.VIRUS:
				m_player2WbcRaceObj.gameObject.SetActive(false);
				m_player2BacRaceObj.gameObject.SetActive(false);
				m_player2VirRaceObj.gameObject.SetActive(true);
				m_player2ParRaceObj.gameObject.SetActive(false);
				m_player2RanRaceObj.gameObject.SetActive(false);
				break;
			case CurRaceSelected.PARASITE:
				m_player2WbcRaceObj.gameObject.SetActive(false);
				m_player2BacRaceObj.gameObject.SetActive(false);
				m_player2VirRaceObj.gameObject.SetActive(false);
				m_player2ParRaceObj.gameObject.SetActive(true);
				m_player2RanRaceObj.gameObject.SetActive(false);
				break;
			case CurRaceSelected.RANDOM:
				m_player2WbcRaceObj.gameObject.SetActive(false);
				m_player2BacRaceObj.gameObject.SetActive(false);
				m_player2VirRaceObj.gameObject.SetActive(false);
				m_player2ParRaceObj.gameObject.SetActive(false);
				m_player2RanRaceObj.gameObject.SetActive(true);
				break;
		}
	}
}
