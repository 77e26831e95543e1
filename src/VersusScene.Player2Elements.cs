/*
 * Builds and drives player 2's race and unit selection panel in the versus scene, along with
 * player 1's confirm button. Each initializer finds a child transform by name and adds a TapButton
 * with a start delegate and an end delegate. Start delegates check the scene state and ready
 * flags, play the click sound and call OnPress. End delegates change m_curRace2Selected,
 * m_curPlayer2UnitSelected or a ready flag, then refresh the shared views through
 * _UpdatePlayerElements, _UpdatePlayerHexSelectSprites and the popup methods.
 * _InitializePlayer1ConfirmButton must run before _InitializePlayer2ConfirmButton, because player
 * 2's button uses the sprites it loads.
 */
using UnityEngine;

public partial class VersusScene : Scene {
	/// <summary>
	/// Loads the normal and selected confirm sprites into fields that player 2's confirm button
	/// also reads. It then turns the "ConfirmButton" child into a TapButton that starts in the
	/// normal sprite.
	/// </summary>
	private void _InitializePlayer1ConfirmButton() {
		if(m_player1ElementsObj == null)
			return;

		// Load confirm button objects.
		m_player1ConfirmButtonNormalSprite = Resources.Load<Sprite>(CONFIRM_BUTTON_NORMAL_SPRITE);
		m_player1ConfirmButtonSelectSprite = Resources.Load<Sprite>(CONFIRM_BUTTON_SELECT_SPRITE);
		m_player1ConfirmButtonObj = m_player1ElementsObj.FindChild("ConfirmButton");
		
		// Initialize button.
		if(m_player1ConfirmButtonObj != null) {
			m_player1ConfirmButtonRenderer = m_player1ConfirmButtonObj.GetComponent<SpriteRenderer>();
			if(m_player1ConfirmButtonRenderer != null) {
				m_player1ConfirmButtonRenderer.sprite = m_player1ConfirmButtonNormalSprite;
			}
			// AddComponent adds a new TapButton on every call, so each initializer here should run
			// only once per scene setup.
			m_player1ConfirmButton = m_player1ConfirmButtonObj.gameObject.AddComponent<TapButton>();
			if(m_player1ConfirmButton != null) {
				m_player1ConfirmButton.Initialize();
				m_player1ConfirmButton.SetStartDelegate(_OnPlayer1ConfirmButtonTap);
				m_player1ConfirmButton.SetEndDelegate(_OnPlayer1ConfirmButtonTapEnd);
			}
		}
	}
	/// <summary>
	/// Does not check m_bIsPlayer1Ready, so a player who has confirmed can still press the button
	/// again to cancel. Once m_bIsReadyToStart is set, or the state leaves START, the button is
	/// locked.
	/// </summary>
	private void _OnPlayer1ConfirmButtonTap() {
		if (m_player1ConfirmButton == null)
			return;
		
		if(m_state != State.START || m_bIsReadyToStart)
			return;
		
		_PlayButtonClickSound();
		m_player1ConfirmButton.OnPress();
	}
	private void _OnPlayer1ConfirmButtonTapEnd() {
		// Toggles rather than sets the flag, so each completed tap alternates between ready and
		// not ready. The sprite below follows the new value: selected when ready, normal
		// otherwise.
		m_bIsPlayer1Ready = !m_bIsPlayer1Ready;
		if(m_bIsPlayer1Ready) {
			if(m_player1ConfirmButtonRenderer != null) {
				m_player1ConfirmButtonRenderer.sprite = m_player1ConfirmButtonSelectSprite;
			}
		}
		else {
			if(m_player1ConfirmButtonRenderer != null) {
				m_player1ConfirmButtonRenderer.sprite = m_player1ConfirmButtonNormalSprite;
			}
		}
	}
	/// <summary>
	/// Does nothing unless the versus screen object exists. The sub-initializers repeat the null
	/// check on m_player2ElementsObj, so they can also be called on their own.
	/// </summary>
	private void _InitializePlayer2Elements() {
		if(m_versusScreenObj == null)
			return;

		m_player2ElementsObj = m_versusScreenObj.transform.FindChild(PLAYER2_ELEMENTS_PATH);
		if(m_player2ElementsObj != null) {
			// m_player2ElementsPos is read as a viewport coordinate, where 0..1 spans the camera
			// view, and mapped to world space by the UI camera. The Vector2 conversion drops z, so
			// the panel keeps a depth of 0.
			Vector2 position = m_uiCamera.ViewportToWorldPoint(m_player2ElementsPos);
			m_player2ElementsObj.position = position;
			// The race select buttons must exist before the unit and popup handlers use
			// _ShowPlayer2RaceButtons and _HidePlayer2RaceButtons. Those two methods skip null
			// buttons, so a missing child is tolerated.
			_InitializePlayer2LeftArrow();
			_InitializePlayer2RightArrow();
			_InitializePlayer2RaceImage();
			_InitializePlayer2RaceSelect();
			_InitializePlayer2RaceDescription();
			_InitializePlayer2RaceName();
			_InitializePlayer2RaceUnits();
			_InitializePlayer2ConfirmButton();
		}
	}
	/// <summary>
	/// Always shows the WBC sprite first. The starting race then depends on the previous scene.
	/// </summary>
	private void _InitializePlayer2RaceImage() {
		if(m_player2ElementsObj == null)
			return;
		
		m_race2ImageObj = m_player2ElementsObj.FindChild("RaceImage");
		if(m_race2ImageObj != null) {
			m_race2ImageRenderer = m_race2ImageObj.GetComponent<SpriteRenderer>();

			if(m_race2ImageRenderer != null) {
				m_race2ImageRenderer.sprite = m_wbcImageSprite;
			}

			// After MapSelectionScene or GameScene, a non-DEFAULT P2Race stored in QuestManager is
			// restored. If P2Race is DEFAULT, m_curRace2Selected keeps whatever value it already
			// had. Any other previous scene resets the choice to WBC.
			if (m_sceneManager.PrevScene.GetType().Equals(typeof(MapSelectionScene)))
			{
				if (QuestManager.Instance.P2Race != QuestManager.RACE.DEFAULT )
				{
                    switch (QuestManager.Instance.P2Race)
                    {
					    // Maps QuestManager's race codes onto the scene's own enum. An unlisted
					    // value leaves the selection unchanged.
					    case QuestManager.RACE.WBC: m_curRace2Selected = CurRaceSelected.WBC; break;
					    case QuestManager.RACE.BAC: m_curRace2Selected = CurRaceSelected.BACTERIA; break;
					    case QuestManager.RACE.VIR: m_curRace2Selected = CurRaceSelected.VIRUS; break;
					    case QuestManager.RACE.PAR: m_curRace2Selected = CurRaceSelected.PARASITE; break;
					    default: break;
                    }
				}
			}
			else if (m_sceneManager.PrevScene.GetType().Equals(typeof(GameScene)))
			{
				if (QuestManager.Instance.P2Race != QuestManager.RACE.DEFAULT )
				{
					switch (QuestManager.Instance.P2Race)
					{
						case QuestManager.RACE.WBC: m_curRace2Selected = CurRaceSelected.WBC; break;
						case QuestManager.RACE.BAC: m_curRace2Selected = CurRaceSelected.BACTERIA; break;
						case QuestManager.RACE.VIR: m_curRace2Selected = CurRaceSelected.VIRUS; break;
						case QuestManager.RACE.PAR: m_curRace2Selected = CurRaceSelected.PARASITE; break;
						default: break;
					}
				}
			}
			else{
				m_curRace2Selected = CurRaceSelected.WBC;
			}
		}
	}
	private void _InitializePlayer2RaceSelect() {
		if(m_player2ElementsObj == null)
			return;

		// The race display objects and the race buttons are all children of "RaceSelect". Nothing
		// is set up when "RaceSelect" is missing.
		m_player2RaceSelectObj = m_player2ElementsObj.FindChild("RaceSelect");
		if(m_player2RaceSelectObj != null) {
			// First, find the race objects.
			m_player2WbcRaceObj = m_player2RaceSelectObj.FindChild("WBC");
			m_player2BacRaceObj = m_player2RaceSelectObj.FindChild("Bacteria");
			m_player2VirRaceObj = m_player2RaceSelectObj.FindChild("Virus");
			m_player2ParRaceObj = m_player2RaceSelectObj.FindChild("Parasite");
			m_player2RanRaceObj = m_player2RaceSelectObj.FindChild("Random");
			// Then, add the TapButton script to whatever buttons we have
			_InitializeWbcButton2();
			_InitializeBacteriaButton2();
			_InitializeVirusButton2();
			_InitializeParasiteButton2();
			_InitializeRandomButton2();
		}
	}
	/// <summary>
	/// Hides the five race buttons while the unit popup is open. Checking activeSelf first skips
	/// redundant SetActive calls, and null checks allow any button to be absent.
	/// </summary>
	private void _HidePlayer2RaceButtons() {
		if(m_wbcButtonObj2 != null && m_wbcButtonObj2.gameObject.activeSelf) {
			m_wbcButtonObj2.gameObject.SetActive(false);
		}
		if(m_bacteriaButtonObj2 != null && m_bacteriaButtonObj2.gameObject.activeSelf) {
			m_bacteriaButtonObj2.gameObject.SetActive(false);
		}
		if(m_virusButtonObj2 != null && m_virusButtonObj2.gameObject.activeSelf) {
			m_virusButtonObj2.gameObject.SetActive(false);
		}
		if(m_parasiteButtonObj2 != null && m_parasiteButtonObj2.gameObject.activeSelf) {
			m_parasiteButtonObj2.gameObject.SetActive(false);
		}
		if(m_randomButtonObj2 != null && m_randomButtonObj2.gameObject.activeSelf) {
			m_randomButtonObj2.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Mirror of _HidePlayer2RaceButtons, called whenever a race is chosen or cycled so that the
	/// popup and the race buttons are never both visible.
	/// </summary>
	private void _ShowPlayer2RaceButtons() {
		if(m_wbcButtonObj2 != null && m_wbcButtonObj2.gameObject.activeSelf == false) {
			m_wbcButtonObj2.gameObject.SetActive(true);
		}
		if(m_bacteriaButtonObj2 != null && m_bacteriaButtonObj2.gameObject.activeSelf == false) {
			m_bacteriaButtonObj2.gameObject.SetActive(true);
		}
		if(m_virusButtonObj2 != null && m_virusButtonObj2.gameObject.activeSelf == false) {
			m_virusButtonObj2.gameObject.SetActive(true);
		}
		if(m_parasiteButtonObj2 != null && m_parasiteButtonObj2.gameObject.activeSelf == false) {
			m_parasiteButtonObj2.gameObject.SetActive(true);
		}
		if(m_randomButtonObj2 != null && m_randomButtonObj2.gameObject.activeSelf == false) {
			m_randomButtonObj2.gameObject.SetActive(true);
		}
	}
	private void _InitializeWbcButton2() {
		if(m_player2RaceSelectObj == null)
			return;

		m_wbcButtonObj2 = m_player2RaceSelectObj.FindChild("WBCButton");
		if(m_wbcButtonObj2 != null) {
			m_wbcButton2 = m_wbcButtonObj2.gameObject.AddComponent<TapButton>();
			if(m_wbcButton2 != null) {
				m_wbcButton2.Initialize();
				m_wbcButton2.SetStartDelegate(_OnWBCButton2Tap);
				m_wbcButton2.SetEndDelegate(_OnWBCButton2TapEnd);
			}
		}
	}
	/// <summary>
	/// Race buttons are locked once the match is about to start, and also while player 2 is ready.
	/// Player 2 must toggle the confirm button off before changing race.
	/// </summary>
	private void _OnWBCButton2Tap() {
		if(m_wbcButton2 == null)
			return;
		
		if(m_bIsReadyToStart)
			return;

		if(m_state != State.START || m_bIsPlayer2Ready)
			return;
		
		_PlayButtonClickSound();
		m_wbcButton2.OnPress();
	}
	/// <summary>
	/// Order matters: the race is set before _UpdatePlayerElements redraws the panels. The unit
	/// selection is then reset to NONE before _UpdatePlayerHexSelectSprites runs, so the old unit's
	/// highlight is cleared for the new race.
	/// </summary>
	private void _OnWBCButton2TapEnd() {
		m_curRace2Selected = CurRaceSelected.WBC;
		_HidePopup2();
		_ShowPlayer2RaceButtons();

		_UpdatePlayerElements();

		m_curPlayer2UnitSelected = CurPlayerUnitSelected.NONE;
		_UpdatePlayerHexSelectSprites();
	}
	private void _InitializeBacteriaButton2() {
		if(m_player2RaceSelectObj == null)
			return;
		
		m_bacteriaButtonObj2 = m_player2RaceSelectObj.FindChild("BacteriaButton");
		if(m_bacteriaButtonObj2 != null) {
			m_bacteriaButton2 = m_bacteriaButtonObj2.gameObject.AddComponent<TapButton>();
			if(m_bacteriaButton2 != null) {
				m_bacteriaButton2.Initialize();
				m_bacteriaButton2.SetStartDelegate(_OnBacteriaButton2Tap);
				m_bacteriaButton2.SetEndDelegate(_OnBacteriaButton2TapEnd);
			}
		}
	}
	private void _OnBacteriaButton2Tap() {
		if(m_bacteriaButton2 == null)
			return;
		
		if(m_bIsReadyToStart)
			return;

		if(m_state != State.START || m_bIsPlayer2Ready)
			return;
		
		_PlayButtonClickSound();
		m_bacteriaButton2.OnPress();
	}
	private void _OnBacteriaButton2TapEnd() {
		m_curRace2Selected = CurRaceSelected.BACTERIA;
		_HidePopup2();
		_ShowPlayer2RaceButtons();

		_UpdatePlayerElements();

		m_curPlayer2UnitSelected = CurPlayerUnitSelected.NONE;
		_UpdatePlayerHexSelectSprites();
	}
	private void _InitializeVirusButton2() {
		if(m_player2RaceSelectObj == null)
			return;
		
		m_virusButtonObj2 = m_player2RaceSelectObj.FindChild("VirusButton");
		if(m_virusButtonObj2 != null) {
			m_virusButton2 = m_virusButtonObj2.gameObject.AddComponent<TapButton>();
			if(m_virusButton2 != null) {
				m_virusButton2.Initialize();
				m_virusButton2.SetStartDelegate(_OnVirusButton2Tap);
				m_virusButton2.SetEndDelegate(_OnVirusButton2TapEnd);
			}
		}
	}
	private void _OnVirusButton2Tap() {
		if(m_virusButton2 == null) {
			return;
		}

		if(m_bIsReadyToStart) {
			return;
		}
		
		if(m_state != State.START || m_bIsPlayer2Ready) {
			return;
		}
		
		_PlayButtonClickSound();
		m_virusButton2.OnPress();
	}
	private void _OnVirusButton2TapEnd() {
		m_curRace2Selected = CurRaceSelected.VIRUS;
		_HidePopup2();
		_ShowPlayer2RaceButtons();

		_UpdatePlayerElements();

		m_curPlayer2UnitSelected = CurPlayerUnitSelected.NONE;
		_UpdatePlayerHexSelectSprites();
	}
	private void _InitializeParasiteButton2() {
		if(m_player2RaceSelectObj == null)
			return;
		
		m_parasiteButtonObj2 = m_player2RaceSelectObj.FindChild("ParasiteButton");
		if(m_parasiteButtonObj2 != null) {
			m_parasiteButton2 = m_parasiteButtonObj2.gameObject.AddComponent<TapButton>();
			if(m_parasiteButton2 != null) {
				m_parasiteButton2.Initialize();
				m_parasiteButton2.SetStartDelegate(_OnParasiteButton2Tap);
				m_parasiteButton2.SetEndDelegate(_OnParasiteButton2TapEnd);
			}
		}
	}
	private void _OnParasiteButton2Tap() {
		if(m_parasiteButton2 == null)
			return;
		
		if(m_bIsReadyToStart)
			return;

		if(m_state != State.START || m_bIsPlayer2Ready)
			return;
		
		_PlayButtonClickSound();
		m_parasiteButton2.OnPress();
	}
	private void _OnParasiteButton2TapEnd() {
		m_curRace2Selected = CurRaceSelected.PARASITE;
		_HidePopup2();
		_ShowPlayer2RaceButtons();

		_UpdatePlayerElements();

		m_curPlayer2UnitSelected = CurPlayerUnitSelected.NONE;
		_UpdatePlayerHexSelectSprites();
	}
	private void _InitializeRandomButton2() {
		if(m_player2RaceSelectObj == null)
			return;
		
		m_randomButtonObj2 = m_player2RaceSelectObj.FindChild("RandomButton");
		if(m_randomButtonObj2 != null) {
			m_randomButton2 = m_randomButtonObj2.gameObject.AddComponent<TapButton>();
			if(m_randomButton2 != null) {
				m_randomButton2.Initialize();
				m_randomButton2.SetStartDelegate(_OnRandomButton2Tap);
				m_randomButton2.SetEndDelegate(_OnRandomButton2TapEnd);
			}
		}
	}
	private void _OnRandomButton2Tap() {
		if(m_randomButton2 == null) {
			return;
		}
		
		if(m_bIsReadyToStart) {
			return;
		}

		if(m_state != State.START || m_bIsPlayer2Ready) {
			return;
		}
		
		_PlayButtonClickSound();
		m_randomButton2.OnPress();
	}
	private void _OnRandomButton2TapEnd() {
		// RANDOM is handled like a concrete race here. However, _OnPlayer2UnitTap refuses unit
		// taps while RANDOM is selected, so no unit popup can open for it.
		m_curRace2Selected = CurRaceSelected.RANDOM;
		_HidePopup2();
		_ShowPlayer2RaceButtons();

		_UpdatePlayerElements();

		m_curPlayer2UnitSelected = CurPlayerUnitSelected.NONE;
		_UpdatePlayerHexSelectSprites();
	}
	private void _InitializePlayer2RaceDescription() {
		if(m_player2ElementsObj == null)
			return;

		m_player2RaceDescriptionObj = m_player2ElementsObj.FindChild("Description");
		if(m_player2RaceDescriptionObj != null) {
			// Puts the text on the "UI" sorting layer at order 4, so it draws above sprites on
			// that layer with lower orders.
			m_player2RaceDescriptionObj.renderer.sortingLayerName = "UI";
			m_player2RaceDescriptionObj.renderer.sortingOrder = 4;
			m_player2RaceDescription = m_player2RaceDescriptionObj.GetComponent<TextMesh>();
		}
	}
	private void _InitializePlayer2RaceName() {
		if(m_player2ElementsObj == null)
			return;

		// The slash path finds the "Text" child nested under "RaceName".
		m_player2RaceNameObj = m_player2ElementsObj.FindChild("RaceName/Text");
		if(m_player2RaceNameObj != null) {
			m_player2RaceNameObj.renderer.sortingLayerName = "UI";
			m_player2RaceNameObj.renderer.sortingOrder = 4;
			m_player2RaceName = m_player2RaceNameObj.GetComponent<TextMesh>();
		}
	}
	/// <summary>
	/// All four unit slots share the same two handlers. The handlers tell the slots apart through
	/// m_curPressedButton and its transform name, not through separate delegates.
	/// </summary>
	private void _InitializePlayer2RaceUnits() {
		if(m_player2ElementsObj == null)
			return;

		Transform unitTransform;

		// Each slot expects a "Highlight" child whose SpriteRenderer marks the selected unit.
		unitTransform = m_player2ElementsObj.FindChild("UnitFrame/Basic");
		m_player2BasicUnit = unitTransform.GetComponent<SpriteRenderer>();
		m_player2BasicHighlight = unitTransform.FindChild("Highlight").GetComponent<SpriteRenderer>();
		m_player2BasicUnitButton = unitTransform.gameObject.AddComponent<TapButton>();
		if(m_player2BasicUnitButton != null) {
			m_player2BasicUnitButton.Initialize();
			m_player2BasicUnitButton.SetStartDelegate(_OnPlayer2UnitTap);
			m_player2BasicUnitButton.SetEndDelegate(_OnPlayer2UnitTapEnd);
		}

		unitTransform = m_player2ElementsObj.FindChild("UnitFrame/Tank");
		m_player2TankUnit = unitTransform.GetComponent<SpriteRenderer>();
		m_player2TankHighlight = unitTransform.FindChild("Highlight").GetComponent<SpriteRenderer>();
		m_player2TankUnitButton = unitTransform.gameObject.AddComponent<TapButton>();
		if(m_player2TankUnitButton != null) {
			m_player2TankUnitButton.Initialize();
			m_player2TankUnitButton.SetStartDelegate(_OnPlayer2UnitTap);
			m_player2TankUnitButton.SetEndDelegate(_OnPlayer2UnitTapEnd);
		}

		unitTransform = m_player2ElementsObj.FindChild("UnitFrame/Support");
		m_player2SupportUnit = unitTransform.GetComponent<SpriteRenderer>();
		m_player2SupportHighlight = unitTransform.FindChild("Highlight").GetComponent<SpriteRenderer>();
		m_player2SupportUnitButton = unitTransform.gameObject.AddComponent<TapButton>();
		if(m_player2SupportUnitButton != null) {
			m_player2SupportUnitButton.Initialize();
			m_player2SupportUnitButton.SetStartDelegate(_OnPlayer2UnitTap);
			m_player2SupportUnitButton.SetEndDelegate(_OnPlayer2UnitTapEnd);
		}

		unitTransform = m_player2ElementsObj.FindChild("UnitFrame/Scout");
		m_player2ScoutUnit = unitTransform.GetComponent<SpriteRenderer>();
		m_player2ScoutHighlight = unitTransform.FindChild("Highlight").GetComponent<SpriteRenderer>();
		m_player2ScoutUnitButton = unitTransform.gameObject.AddComponent<TapButton>();
		if(m_player2ScoutUnitButton != null) {
			m_player2ScoutUnitButton.Initialize();
			m_player2ScoutUnitButton.SetStartDelegate(_OnPlayer2UnitTap);
			m_player2ScoutUnitButton.SetEndDelegate(_OnPlayer2UnitTapEnd);
		}
	}
	private void _OnPlayer2UnitTap() {
		// Unit taps are ignored outside START, after both players are set to start, and while
		// RANDOM is selected, since a random race has no fixed units to inspect.
		if(m_state != State.START || m_bIsReadyToStart || m_curRace2Selected == CurRaceSelected.RANDOM)
			return;

		_PlayButtonClickSound();
		// _SetCurPressedButton picks the tapped slot into m_curPressedButton, and the end handler
		// reads that same field. The press animation runs on the TapButton found on that object.
		_SetCurPressedButton();
		if(m_curPressedButton != null) {
			m_curPressedButton.gameObject.GetComponent<TapButton>().OnPress();
		}
	}
	/// <summary>
	/// The object's name selects the unit. The case strings must match the child names "Basic",
	/// "Tank", "Support" and "Scout" used in _InitializePlayer2RaceUnits.
	/// </summary>
	private void _OnPlayer2UnitTapEnd() {
		switch(m_curPressedButton.name) {
		case "Basic":
			m_curPlayer2UnitSelected = CurPlayerUnitSelected.BASIC;
			break;
		case "Tank":
			m_curPlayer2UnitSelected = CurPlayerUnitSelected.TANK;
			break;
		case "Support":
			m_curPlayer2UnitSelected = CurPlayerUnitSelected.SUPPORT;
			break;
		case "Scout":
			m_curPlayer2UnitSelected = CurPlayerUnitSelected.SCOUT;
			break;
		// For any other name the previous selection stays, but the sprites and popup below are
		// still refreshed.
		default:
			break;
		}
		_UpdatePlayerHexSelectSprites();
		// The popup content is filled before it is shown. The race buttons are hidden last, so
		// choosing a race later closes the popup and brings them back.
		_UpdatePopup2Elements();
		_ShowPopup2();
		_HidePlayer2RaceButtons();
	}
	private void _InitializePlayer2LeftArrow() {
		if(m_player2ElementsObj == null)
			return;
		
		m_player2LeftArrowObj = m_player2ElementsObj.FindChild("LeftArrow");
		if(m_player2LeftArrowObj != null) {
			m_player2LeftArrow = m_player2LeftArrowObj.gameObject.AddComponent<TapButton>();
			if(m_player2LeftArrow != null) {
				m_player2LeftArrow.Initialize();
				m_player2LeftArrow.SetStartDelegate(_OnPlayer2LeftArrowTap);
				m_player2LeftArrow.SetEndDelegate(_OnPlayer2LeftArrowTapEnd);
			}
		}
	}
	/// <summary>
	/// Same locks as the race buttons: START state only, not ready to start, and player 2 not
	/// ready.
	/// </summary>
	private void _OnPlayer2LeftArrowTap() {
		if(m_player2LeftArrow == null)
			return;
		
		if(m_state != State.START || m_bIsReadyToStart)
			return;

		if(m_bIsPlayer2Ready)
			return;
		
		_PlayButtonClickSound();
		m_player2LeftArrow.OnPress();
	}
	private void _OnPlayer2LeftArrowTapEnd() {
		// Cycles backward with wrap-around, assuming WBC is the lowest and RANDOM the highest
		// value in the cycle. For example, left from WBC gives RANDOM, and left again gives the
		// value just below RANDOM.
		if(m_curRace2Selected > CurRaceSelected.WBC) {
			m_curRace2Selected--;
		}
		else {
			m_curRace2Selected = CurRaceSelected.RANDOM;
		}
		_HidePopup2();
		_ShowPlayer2RaceButtons();

		_UpdatePlayerElements();

		m_curPlayer2UnitSelected = CurPlayerUnitSelected.NONE;
		_UpdatePlayerHexSelectSprites();
	}
	private void _InitializePlayer2RightArrow() {
		if(m_player2ElementsObj == null)
			return;
		
		m_player2RightArrowObj = m_player2ElementsObj.FindChild("RightArrow");
		if(m_player2RightArrowObj != null) {
			m_player2RightArrow = m_player2RightArrowObj.gameObject.AddComponent<TapButton>();
			if(m_player2RightArrow != null) {
				m_player2RightArrow.Initialize();
				m_player2RightArrow.SetStartDelegate(_OnPlayer2RightArrowTap);
				m_player2RightArrow.SetEndDelegate(_OnPlayer2RightArrowTapEnd);
			}
		}
	}
	private void _OnPlayer2RightArrowTap() {
		if(m_player2RightArrow == null)
			return;
		
		if(m_state != State.START || m_bIsReadyToStart)
			return;

		if(m_bIsPlayer2Ready)
			return;
		
		_PlayButtonClickSound();
		m_player2RightArrow.OnPress();
	}
	private void _OnPlayer2RightArrowTapEnd() {
		// Forward cycle with the same bounds: right from RANDOM wraps back to WBC.
		if(m_curRace2Selected < CurRaceSelected.RANDOM) {
			m_curRace2Selected++;
		}
		else {
			m_curRace2Selected = CurRaceSelected.WBC;
		}
		_HidePopup2();
		_ShowPlayer2RaceButtons();

		_UpdatePlayerElements();

		m_curPlayer2UnitSelected = CurPlayerUnitSelected.NONE;
		_UpdatePlayerHexSelectSprites();
	}
	/// <summary>
	/// Uses the sprites loaded by _InitializePlayer1ConfirmButton, so that method must run first
	/// for the renderer to get a sprite.
	/// </summary>
	private void _InitializePlayer2ConfirmButton() {
		if(m_player2ElementsObj == null)
			return;

		// Load confirm button objects.
		m_player2ConfirmButtonObj = m_player2ElementsObj.FindChild("ConfirmButton");
		
		// Initialize button.
		if(m_player2ConfirmButtonObj != null) {
			m_player2ConfirmButtonRenderer = m_player2ConfirmButtonObj.GetComponent<SpriteRenderer>();
			if(m_player2ConfirmButtonRenderer != null) {
				m_player2ConfirmButtonRenderer.sprite = m_player1ConfirmButtonNormalSprite;
			}
			m_player2ConfirmButton = m_player2ConfirmButtonObj.gameObject.AddComponent<TapButton>();
			if(m_player2ConfirmButton != null) {
				m_player2ConfirmButton.Initialize();
				m_player2ConfirmButton.SetStartDelegate(_OnPlayer2ConfirmButtonTap);
				m_player2ConfirmButton.SetEndDelegate(_OnPlayer2ConfirmButtonTapEnd);
			}

			// Player 2's confirm button is active only in PASSPLAY mode. In every other mode the
			// GameObject is deactivated right after setup.
			if(QuestManager.Instance.Mode != QuestManager.MODE.PASSPLAY){
				m_player2ConfirmButtonObj.gameObject.SetActive(false);
			}

		}
	}
	/// <summary>
	/// Like player 1's button, it skips the m_bIsPlayer2Ready check so that a confirmed player can
	/// cancel by tapping again.
	/// </summary>
	private void _OnPlayer2ConfirmButtonTap() {
		if(m_player2ConfirmButton == null)
			return;
		
		if(m_state != State.START || m_bIsReadyToStart)
			return;
		
		_PlayButtonClickSound();
		m_player2ConfirmButton.OnPress();
	}
	private void _OnPlayer2ConfirmButtonTapEnd() {
		// Flipping this flag also unlocks or locks player 2's race buttons and arrows, whose tap
		// handlers return early while it is true.
		m_bIsPlayer2Ready = !m_bIsPlayer2Ready;
		if(m_bIsPlayer2Ready) {
			if(m_player2ConfirmButtonRenderer != null) {
				m_player2ConfirmButtonRenderer.sprite = m_player1ConfirmButtonSelectSprite;
			}
		}
		else {
			if(m_player2ConfirmButtonRenderer != null) {
				m_player2ConfirmButtonRenderer.sprite = m_player1ConfirmButtonNormalSprite;
			}
		}
	}
}
