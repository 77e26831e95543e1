using UnityEngine;
using System;
using UI;

public partial class UnitSelectManagerTutorial : MonoBehaviour
{
	/// <summary>
	/// Builds the selection HUD from the prefab only while m_unitSelectObj is null, so later calls
	/// skip straight to marking the state ACTIVE. If the prefab fails to load, the state still
	/// becomes ACTIVE with no HUD behind it.
	/// </summary>
	private void	_InitializeHUD()
	{
		if(m_unitSelectObj == null)
		{
			var loadObj = (Resources.Load(UNIT_SELECT_PATH) as UnityEngine.GameObject);
			
			if(loadObj != null)
			{
				m_unitSelectObj = Instantiate(loadObj) as UnityEngine.GameObject;
				if(m_unitSelectObj != null)
				{
					// Aspect ratios at or below 1.34 cover 4:3 screens (1.333). The whole HUD is
					// shrunk by 10% there, so a prefab scale of 1 becomes 0.9.
					if(Main.Instance.CameraAspectRatio <= 1.34f)	// iPads
					{
						Vector3	scale = m_unitSelectObj.transform.localScale;
						scale *= 0.9f;
						m_unitSelectObj.transform.localScale = scale;
					}

					if(m_mainCamera != null)
					{
						m_mainCamera.transform.position = m_P1Position;
					}

					// Every child initializer finds its node under m_unitSelectObj and returns
					// early when it is null. They must run after the Instantiate above.
					_InitializeRemoveTapButton();
					_InitializeTopTextBar();
					_InitializeMapSprites();
					_InitializeTopObj();
					_InitializeBotObj();
					_InitializePopups();

					_InitializeBackButton();
					_InitializeConfirmButton();
					// m_currentAtpLeft is reset to MAX_ATP here, so the ATP readout starts at the
					// full budget.
					_InitializeATPLeft();
					// Sprites are loaded before the image renderers are looked up.
					// _UpdateUnitImages inside this call then needs both the sprites and the
					// renderers.
					_InitializeTopUnitImages();
					_InitializeTopInfoButtons();
					_InitializeTopBar();
					_InitializeTopAttackText();
					_InitializeTopGetButton();
					_InitializeTopGetButtonText();
					_InitializeTotalAttackPoints();
					_InitializeBottomUnits();
					_InitializeBottomConfirmButton();

					// The elements are refreshed once every reference is cached. After that the
					// HUD is re-parented under this object, so it follows this object's transform
					// from then on.
					_UpdateUnitSelectElements();
					m_unitSelectObj.transform.parent = gameObject.transform;
				}
			}
		}
		m_state = State.ACTIVE;
	}


	private void	_InitializeBackButton()
	{
		if(m_unitSelectObj == null)
		{
			return;
		}

		m_backButtonNormalSprite = Resources.Load<Sprite>(BACK_BUTTON_NORMAL_PATH);
		m_backButtonSelectSprite = Resources.Load<Sprite>(BACK_BUTTON_SELECT_PATH);

		m_backButtonObj = m_unitSelectObj.transform.FindChild("BackButtonHolder/BackButton");
		
		if(m_backButtonObj != null)
		{
			// Viewport coordinates run from 0 to 1 across the UI camera. The holder parent is
			// moved rather than the button, so the button keeps its local offset inside the
			// holder.
			Vector2	worldBackButtonPos = m_uiCamera.ViewportToWorldPoint(m_backButtonPos);
			m_backButtonObj.transform.parent.position = worldBackButtonPos;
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
	
	private void	_OnBackButtonTap()
	{
	}
	
	private void	_OnBackButtonTapEnd()
	{
		if(m_backButtonRenderer != null)
		{
			m_backButtonRenderer.sprite = m_backButtonNormalSprite;
		}
		
		// The panel state is reset only during a set-up phase. In every other phase this just
		// restores the sprite and rewinds the top panel.
		if(m_gameManager.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_1_SET_UP || m_gameManager.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_2_SET_UP)
		{
			m_bIsPanelHiding = false;
			
			_ResetBottomUnitHighlight();
			ShowUnitSelectionHUD();
			_HideallRemoveButtons();
			_UpdateTotalAttackPoints();
			_UpdateBottomUnitImage();
			m_curUnitConfirmSelected = CurUnitSelected.NONE;
		}
		
		// This runs on every back tap, even outside set-up, so the top panel always rewinds.
		m_state = State.MOVETOPPANELREWIND;
	}

	
	private void	_InitializeConfirmButton()
	{
		if(m_unitSelectObj == null)
		{
			return;
		}
		
		m_confirmButtonNormalSprite = Resources.Load<Sprite>(CONFIRM_BUTTON_NORMAL_PATH);
		m_confirmButtonSelectSprite = Resources.Load<Sprite>(CONFIRM_BUTTON_SELECT_PATH);

		m_confirmButtonObj = m_unitSelectObj.transform.FindChild("CheckButtonHolder/CheckButton");
		
		if(m_confirmButtonObj != null)
		{
			Vector2	worldConfirmButtonPos = m_uiCamera.ViewportToWorldPoint(m_confirmButtonPos);
			m_confirmButtonObj.transform.parent.position = worldConfirmButtonPos;
			m_confirmButtonRenderer = m_confirmButtonObj.GetComponent<SpriteRenderer>();
			m_confirmButton = m_confirmButtonObj.gameObject.AddComponent<TapButton>();
			if(m_confirmButton != null)
			{
				m_confirmButton.Initialize();
				m_confirmButton.SetStartDelegate(_OnConfirmButtonTap);
				m_confirmButton.SetEndDelegate(_OnConfirmButtonTapEnd);
				
				// The confirm button starts hidden. Only _UpdateConfirmButton shows it again, once
				// the phase checks pass.
				_HideConfirmButton();
			}
		}
	}
	
	private void	_ShowConfirmButton()
	{
		if(m_confirmButtonObj != null)
		{
			if(!m_confirmButtonObj.gameObject.activeSelf)
			{
				m_confirmButtonObj.gameObject.SetActive(true);
			}
		}
	}
	
	private void	_HideConfirmButton()
	{
		if(m_confirmButtonObj != null)
		{
			if(m_confirmButtonObj.gameObject.activeSelf)
			{
				m_confirmButtonObj.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// This method only ever shows the button and never hides it. During choosing it needs at least
	/// one type or unit for the current player. During set-up it needs that player's Types list to
	/// be empty.
	/// </summary>
	private void	_UpdateConfirmButton()
	{
		if(m_gameManager.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_1_CHOOSING &&
		   UnitManager.Instance.Player1Types.Count <= 0 &&
		   UnitManager.Instance.Player1Units.Count <= 0)
		{
			return;
		}
		
		if(m_gameManager.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_2_CHOOSING &&
		   UnitManager.Instance.Player2Types.Count <= 0 &&
		   UnitManager.Instance.Player2Units.Count <= 0)
		{
			return;
		}
		
		if(m_gameManager.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_1_SET_UP &&
		   UnitManager.Instance.Player1Types.Count > 0)
		{
			return;
		}
		
		if(m_gameManager.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_2_SET_UP &&
		   UnitManager.Instance.Player2Types.Count > 0)
		{
			return;
		}
		
		_ShowConfirmButton();
	}
		
	private void	_OnConfirmButtonTap()
	{
		// Taps are ignored unless the HUD is ACTIVE and the full tutorial is running, so no press
		// sound or pressed sprite appears in other states.
		if(m_confirmButton == null || m_state != State.ACTIVE || !Tutorial.Instance.IsFullTutorial)
		{
			return;
		}
		
		_PlayButtonClickSoundFinal();
		
		if(m_confirmButtonRenderer != null)
		{
			m_confirmButtonRenderer.sprite = m_confirmButtonSelectSprite;
		}

		m_confirmButton.OnPress();
	}
	
	/// <summary>
	/// The phase checks below are separate ifs, not else-ifs. Each one re-reads the turn status, so
	/// a status changed by NextTurn in an earlier block is seen by the later checks. Every early
	/// return leaves m_state unchanged, so the top panel does not move.
	/// </summary>
	private void	_OnConfirmButtonTapEnd()
	{
		if(m_confirmButtonRenderer != null)
		{
			m_confirmButtonRenderer.sprite = m_confirmButtonNormalSprite;
		}

		if(m_gameManager.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_1_CHOOSING)
		{
			// With b_readySkip set, confirm is blocked only while player 1 has neither types nor
			// units. Without it, confirm is blocked until UnitsReady() is true.
			if((UnitManager.Instance.Player1Types.Count <= 0 && UnitManager.Instance.Player1Units.Count <= 0 && b_readySkip) || (!UnitsReady() && !b_readySkip))
			{
				return;
			}		
			
			Tutorial.Instance._SetState(Tutorial.TUTORIAL_STATE.TUTORIAL_4);	
			Tutorial.Instance._SetText(Tutorial.TUTORIAL_STATE.TUTORIAL_1);		
		}

		if(m_gameManager.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_2_CHOOSING)
		{
			if(UnitManager.Instance.Player2Types.Count <= 0 && UnitManager.Instance.Player2Units.Count <= 0)
			{
				return;
			}
			
			m_bIsPanelHiding = false;
			_ShowDrawingTutObj();
		}
		
		if(m_gameManager.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_1_SET_UP)
		{
			if(UnitManager.Instance.Player1Types.Count > 0)
			{
				return;
			}
			
			// A total of zero or less opens the warning popup instead of ending set-up.
			if(GetTotalAttackPoints() <= 0)
			{
				_ShowWarningPopup();
				return;
			}

			Tutorial.Instance._SetState(Tutorial.TUTORIAL_STATE.TUTORIAL_5);			
			Tutorial.Instance._SetText(Tutorial.TUTORIAL_STATE.TUTORIAL_1);

			m_bIsPanelHiding = true;
			
			// NextTurn runs before the reset and refresh, so the cleared variables and redrawn
			// elements belong to the next player's turn.
			m_gameManager.NextTurn();
			_ResetVariables();
			_ClearAllRemoveButtons();
			_UpdateUnitSelectElements();
			ShowUnitSelectionHUD();
			
			_HideDrawingTutObj();

			// This is cleared so the tutorial prompt can show again for the next player.
			m_bHasShownTutorial = false;
		}
		
		if(m_gameManager.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_2_SET_UP)
		{
			if(UnitManager.Instance.Player2Types.Count > 0)
			{
				return;
			}

			if(GetTotalAttackPoints() <= 0)
			{
				_ShowWarningPopup();
				return;
			}

			// Player 2's set-up ends here: the remove buttons are cleared and the turn advances.
			// Unlike player 1, no tutorial state change follows.
			_HideDrawingTutObj();
			_ClearAllRemoveButtons();
			m_gameManager.NextTurn();
		}
		
		m_state = State.MOVETOPPANEL;
	}

	
	//	//	//	//	//	//	//	//	//	//	//
	
	private void	_InitializeTopObj()
	{
		if(m_unitSelectObj == null)
		{
			return;
		}
		
		m_topHUDObj = m_unitSelectObj.transform.FindChild("Top");
	}
	
	private void	_InitializeBotObj()
	{
		if(m_unitSelectObj == null)
		{
			return;
		}
		
		m_botHUDObj = m_unitSelectObj.transform.FindChild("Bottom");
		
		if(m_botHUDObj != null)
		{
			Vector2	worldBotPos = m_uiCamera.ViewportToWorldPoint(m_botHUDPos);
			m_botHUDObj.transform.position = worldBotPos;
		}
	}
	
	private void	_InitializeTopTextBar()
	{
		if(m_unitSelectObj == null)
		{
			return;
		}
		
		m_topTextBarObj = m_unitSelectObj.transform.FindChild("TopBarHolder/TopBar");

		if(m_topTextBarObj != null)
		{
			Vector2	worldTopTextBarPos = m_uiCamera.ViewportToWorldPoint(m_topTextBarPos);
			m_topTextBarObj.transform.parent.position = worldTopTextBarPos;
			m_topTextBarRenderer = m_topTextBarObj.GetComponent<SpriteRenderer>();
			// This assumes a "Text" child exists under the top bar. If it is absent, FindChild
			// returns null and the GetComponent call fails.
			m_topText = m_topTextBarObj.FindChild("Text").GetComponent<TextMesh>();

			if(m_topText != null)
			{
				// Sort orders on the Popup layer decide draw order: bar texts and ATP use 3,
				// attack values 5, and this prompt 6, so the prompt draws above the others.
				m_topText.renderer.sortingLayerName = "Popup";
				m_topText.renderer.sortingOrder = 6;
			}
			
			_UpdateTopTextBar();
			_UpdateTopText();
		}
	}
	
	/// <summary>
	/// If the race matches none of the four cases, the bar keeps whatever colour it already had.
	/// </summary>
	private void	_UpdateTopTextBar()
	{
		QuestManager.RACE	curRace = _GetCurRace();
		
		switch(curRace)
		{
		case QuestManager.RACE.WBC:			m_topTextBarRenderer.color = m_wbcColor;		break;
		case QuestManager.RACE.BAC:			m_topTextBarRenderer.color = m_bacteriaColor;	break;
		case QuestManager.RACE.VIR:			m_topTextBarRenderer.color = m_virusColor;		break;
		case QuestManager.RACE.PAR:			m_topTextBarRenderer.color = m_parasiteColor;	break;
		default:																			break;
		}
	}
	
	private void	_UpdateTopText()
	{
		if(m_topText != null)
		{
			switch(m_gameManager.GetTurnStatus())
			{
			case GameManagerTutorial.TurnStatus.PLAYER_1_CHOOSING:
			case GameManagerTutorial.TurnStatus.PLAYER_2_CHOOSING:
				// GetPlayerTurn() supplies the number, so the same prompt serves both players'
				// choosing phases.
				m_topText.text = "PLAYER " + m_gameManager.GetPlayerTurn() + " SELECT YOUR UNITS";
				break;
				
			case GameManagerTutorial.TurnStatus.PLAYER_1_SET_UP:
			case GameManagerTutorial.TurnStatus.PLAYER_2_SET_UP:
				m_topText.text = "PLAYER " + m_gameManager.GetPlayerTurn() + " THIS IS YOUR MAP. PLACE YOUR UNITS NOW";
				break;
			}
		}
	}
	
	private void	_InitializeATPLeft()
	{
		if(m_unitSelectObj == null)
		{
			return;
		}
		
		m_atpLeftObj = m_unitSelectObj.transform.FindChild("Top/ATPLeft/Text");

		if(m_atpLeftObj != null)
		{
			m_currentAtpLeft = MAX_ATP;
			m_atpLeftObj.renderer.sortingLayerName = "Popup";
			m_atpLeftObj.renderer.sortingOrder = 3;

			m_atpLeftText = m_atpLeftObj.GetComponent<TextMesh>();
		
			if(m_atpLeftText != null)
			{
				_UpdateATPLeft();
			}
		}
	}
	
	private void	_UpdateATPLeft()
	{
		if(m_atpLeftText != null)
		{
			// In the custom format "0 0" the space is a literal, so 12 shows as "1 2" and 5 as "0
			// 5". With three digits the extra digit goes to the leftmost placeholder, so 123 shows
			// as "12 3".
			m_atpLeftText.text = m_currentAtpLeft.ToString("0 0");
		}
	}
	
	private void _LoadAllUnitImageSprites()
	{
		m_basicImagesSprite = new Sprite[BASIC_IMAGES.Length];
		m_tankImagesSprite = new Sprite[TANK_IMAGES.Length];
		m_supportImagesSprite = new Sprite[SUPPORT_IMAGES.Length];
		m_scoutImagesSprite = new Sprite[SCOUT_IMAGES.Length];
		
		for(int i = 0; i < m_basicImagesSprite.Length; ++i)
		{
			m_basicImagesSprite[i] = Resources.Load<Sprite>(BASIC_IMAGES[i]);
		}
		
		for(int i = 0; i < m_tankImagesSprite.Length; ++i)
		{
			m_tankImagesSprite[i] = Resources.Load<Sprite>(TANK_IMAGES[i]);
		}
		
		for(int i = 0; i < m_supportImagesSprite.Length; ++i)
		{
			m_supportImagesSprite[i] = Resources.Load<Sprite>(SUPPORT_IMAGES[i]);
		}
		
		for(int i = 0; i < m_scoutImagesSprite.Length; ++i)
		{
			m_scoutImagesSprite[i] = Resources.Load<Sprite>(SCOUT_IMAGES[i]);
		}
	}
	
	private void _InitializeTopUnitImages()
	{
		_LoadAllUnitImageSprites();
		
		_InitializeTopBasicUnitImage();
		_InitializeTopTankUnitImage();
		_InitializeTopSupportUnitImage();
		_InitializeTopScoutUnitImage();
		
		_UpdateUnitImages();
	}
	
	/// <summary>
	/// Each sprite array is indexed by the race cast to int, so every image array needs an entry
	/// for each race value. A player turn other than 1 or 2 leaves the images unchanged.
	/// </summary>
	private void	_UpdateUnitImages()
	{
		if(m_gameManager.GetPlayerTurn() == 1)
		{
			if(m_topBasicUnitImageRenderer != null)
			{
				m_topBasicUnitImageRenderer.sprite = m_basicImagesSprite[(int)m_questManager.P1Race];
			}
			
			if(m_topTankUnitImageRenderer != null)
			{
				m_topTankUnitImageRenderer.sprite = m_tankImagesSprite[(int)m_questManager.P1Race];
			}
			
			if(m_topSupportUnitImageRenderer != null)
			{
				m_topSupportUnitImageRenderer.sprite = m_supportImagesSprite[(int)m_questManager.P1Race];
			}
			
			if(m_topScoutUnitImageRenderer != null)
			{
				m_topScoutUnitImageRenderer.sprite = m_scoutImagesSprite[(int)m_questManager.P1Race];
			}	
		}
		else if(m_gameManager.GetPlayerTurn() == 2)
		{
			if(m_topBasicUnitImageRenderer != null)
			{
				m_topBasicUnitImageRenderer.sprite = m_basicImagesSprite[(int)m_questManager.P2Race];
			}
			
			if(m_topTankUnitImageRenderer != null)
			{
				m_topTankUnitImageRenderer.sprite = m_tankImagesSprite[(int)m_questManager.P2Race];
			}
			
			if(m_topSupportUnitImageRenderer != null)
			{
				m_topSupportUnitImageRenderer.sprite = m_supportImagesSprite[(int)m_questManager.P2Race];
			}
			
			if(m_topScoutUnitImageRenderer != null)
			{
				m_topScoutUnitImageRenderer.sprite = m_scoutImagesSprite[(int)m_questManager.P2Race];
			}
		}
	}
	
	private void	_InitializeTopBasicUnitImage()
	{
		if(m_unitSelectObj == null)
		{
			return;
		}
		
		m_topBasicUnitImageObj = m_unitSelectObj.transform.FindChild("Top/Basic/Image");
		
		if(m_topBasicUnitImageObj != null)
		{
			m_topBasicUnitImageRenderer = m_topBasicUnitImageObj.GetComponent<SpriteRenderer>();
		}
	}

	private void	_InitializeTopTankUnitImage()
	{
		if(m_unitSelectObj == null)
		{
			return;
		}
		
		m_topTankUnitImageObj = m_unitSelectObj.transform.FindChild("Top/Tank/Image");
		
		if(m_topTankUnitImageObj != null)
		{
			m_topTankUnitImageRenderer = m_topTankUnitImageObj.GetComponent<SpriteRenderer>();
		}
	}

	private void	_InitializeTopSupportUnitImage()
	{
		if(m_unitSelectObj == null)
		{
			return;
		}
		
		m_topSupportUnitImageObj = m_unitSelectObj.transform.FindChild("Top/Support/Image");
		
		if(m_topSupportUnitImageObj != null)
		{
			m_topSupportUnitImageRenderer = m_topSupportUnitImageObj.GetComponent<SpriteRenderer>();
		}
	}

	private void	_InitializeTopScoutUnitImage()
	{
		if(m_unitSelectObj == null)
		{
			return;
		}
		
		m_topScoutUnitImageObj = m_unitSelectObj.transform.FindChild("Top/Scout/Image");
		
		if(m_topScoutUnitImageObj != null)
		{
			m_topScoutUnitImageRenderer = m_topScoutUnitImageObj.GetComponent<SpriteRenderer>();
		}
	}

	//	//	//	//	//	//	//	//	//	//	//
	
	private void	_InitializeTopBar()
	{
		_InitializeTopBarBasicTexts();
		_InitializeTopBarTankTexts();
		_InitializeTopBarSupportTexts();
		_InitializeTopBarScoutTexts();
	}
	
	private void	_InitializeTopBarBasicTexts()
	{
		if(m_unitSelectObj == null)
		{
			return;
		}
		
		Transform	topBarObj = m_unitSelectObj.transform.FindChild("Top/Basic/Bar");
		
		if(topBarObj != null)
		{
			m_topBarBasicRenderer = topBarObj.GetComponent<SpriteRenderer>();
			
			Transform	textObj = topBarObj.FindChild("Text");
			
			if(textObj != null)
			{
				textObj.renderer.sortingLayerName = "Popup";
				textObj.renderer.sortingOrder = 3;
			}
		}
	}
	
	private void	_InitializeTopBarTankTexts()
	{
		if(m_unitSelectObj == null)
		{
			return;
		}
		
		Transform	topBarObj = m_unitSelectObj.transform.FindChild("Top/Tank/Bar");
		
		if(topBarObj != null)
		{
			m_topBarTankRenderer = topBarObj.GetComponent<SpriteRenderer>();
			
			Transform	textObj = topBarObj.FindChild("Text");
			
			if(textObj != null)
			{
				textObj.renderer.sortingLayerName = "Popup";
				textObj.renderer.sortingOrder = 3;
			}
		}
	}
	
	private void	_InitializeTopBarSupportTexts()
	{
		if(m_unitSelectObj == null)
		{
			return;
		}
		
		Transform	topBarObj = m_unitSelectObj.transform.FindChild("Top/Support/Bar");
		
		if(topBarObj != null)
		{
			m_topBarSupportRenderer = topBarObj.GetComponent<SpriteRenderer>();
			
			Transform	textObj = topBarObj.FindChild("Text");
			
			if(textObj != null)
			{
				textObj.renderer.sortingLayerName = "Popup";
				textObj.renderer.sortingOrder = 3;
			}
		}
	}
	
	private void	_InitializeTopBarScoutTexts()
	{
		if(m_unitSelectObj == null)
		{
			return;
		}
		
		Transform	topBarObj = m_unitSelectObj.transform.FindChild("Top/Scout/Bar");
		
		if(topBarObj != null)
		{
			m_topBarScoutRenderer = topBarObj.GetComponent<SpriteRenderer>();
			
			Transform	textObj = topBarObj.FindChild("Text");
			
			if(textObj != null)
			{
				textObj.renderer.sortingLayerName = "Popup";
				textObj.renderer.sortingOrder = 3;
			}
			
			// The bar colour is applied only after the last of the four bar renderers is cached,
			// so one call colours them all.
			_UpdateTopBarColor();
		}
	}

	private void	_UpdateTopBarColor()
	{
		// White is the fallback for a race that matches no case, unlike the top text bar, which
		// keeps its old colour.
		Color	topColor = Color.white;
		QuestManager.RACE	curRace = _GetCurRace();
		
		switch(curRace)
		{
		case QuestManager.RACE.WBC:			topColor = m_wbcColor;			break;
		case QuestManager.RACE.BAC:			topColor = m_bacteriaColor;		break;
		case QuestManager.RACE.VIR:			topColor = m_virusColor;		break;
		case QuestManager.RACE.PAR:			topColor = m_parasiteColor;		break;
		default:																break;
		}
		
		if(m_topBarBasicRenderer != null)
		{
			m_topBarBasicRenderer.color = topColor;
		}
		
		if(m_topBarTankRenderer != null)
		{
			m_topBarTankRenderer.color = topColor;
		}
		
		if(m_topBarSupportRenderer != null)
		{
			m_topBarSupportRenderer.color = topColor;
		}
		
		if(m_topBarScoutRenderer != null)
		{
			m_topBarScoutRenderer.color = topColor;
		}
	}
	
	private void	_InitializeTopAttackText()
	{
		if(m_unitSelectObj == null)
		{
			return;
		}
		
		Transform	topAttackObj = m_unitSelectObj.transform.FindChild("Top/Basic/AttackFrame/Text");
		
		if(topAttackObj != null)
		{
			topAttackObj.renderer.sortingLayerName = "Popup";
			topAttackObj.renderer.sortingOrder = 5;
			m_topAttackBasicText = topAttackObj.GetComponent<TextMesh>();
		}
		
		topAttackObj = m_unitSelectObj.transform.FindChild("Top/Tank/AttackFrame/Text");
		
		if(topAttackObj != null)
		{
			topAttackObj.renderer.sortingLayerName = "Popup";
			topAttackObj.renderer.sortingOrder = 5;
			m_topAttackTankText = topAttackObj.GetComponent<TextMesh>();
		}
		
		topAttackObj = m_unitSelectObj.transform.FindChild("Top/Support/AttackFrame/Text");
		
		if(topAttackObj != null)
		{
			topAttackObj.renderer.sortingLayerName = "Popup";
			topAttackObj.renderer.sortingOrder = 5;
			m_topAttackSupportText = topAttackObj.GetComponent<TextMesh>();
		}
		
		topAttackObj = m_unitSelectObj.transform.FindChild("Top/Scout/AttackFrame/Text");
		
		if(topAttackObj != null)
		{
			topAttackObj.renderer.sortingLayerName = "Popup";
			topAttackObj.renderer.sortingOrder = 5;
			m_topAttackScoutText = topAttackObj.GetComponent<TextMesh>();
		}
		
		_UpdateTopAttackText();
	}
	
	/// <summary>
	/// Attack values are looked up by the race-specific unit type. A race that matches no case
	/// leaves the previous numbers on screen.
	/// </summary>
	private void	_UpdateTopAttackText()
	{
		QuestManager.RACE	curRace = _GetCurRace();
		
		switch(curRace)
		{
		case QuestManager.RACE.WBC:
			if(m_topAttackBasicText != null)		{	m_topAttackBasicText.text = m_unitParam.Attacks[(int)UnitParam.UNIT_TYPE.WBC_BASIC].ToString();			}
			if(m_topAttackTankText != null)			{	m_topAttackTankText.text = m_unitParam.Attacks[(int)UnitParam.UNIT_TYPE.WBC_TANK].ToString();				}
			if(m_topAttackSupportText != null)		{	m_topAttackSupportText.text = m_unitParam.Attacks[(int)UnitParam.UNIT_TYPE.WBC_SUPPORT].ToString();		}
			if(m_topAttackScoutText != null)		{	m_topAttackScoutText.text = m_unitParam.Attacks[(int)UnitParam.UNIT_TYPE.WBC_SCOUT].ToString();			}
			break;
			
		case QuestManager.RACE.BAC:
			if(m_topAttackBasicText != null)		{	m_topAttackBasicText.text = m_unitParam.Attacks[(int)UnitParam.UNIT_TYPE.BAC_BASIC].ToString();			}
			if(m_topAttackTankText != null)			{	m_topAttackTankText.text = m_unitParam.Attacks[(int)UnitParam.UNIT_TYPE.BAC_TANK].ToString();				}
			if(m_topAttackSupportText != null)		{	m_topAttackSupportText.text = m_unitParam.Attacks[(int)UnitParam.UNIT_TYPE.BAC_SUPPORT].ToString();		}
			if(m_topAttackScoutText != null)		{	m_topAttackScoutText.text = m_unitParam.Attacks[(int)UnitParam.UNIT_TYPE.BAC_SCOUT].ToString();			}
			break;
			
		case QuestManager.RACE.VIR:
			if(m_topAttackBasicText != null)		{	m_topAttackBasicText.text = m_unitParam.Attacks[(int)UnitParam.UNIT_TYPE.VIR_BASIC].ToString();			}
			if(m_topAttackTankText != null)			{	m_topAttackTankText.text = m_unitParam.Attacks[(int)UnitParam.UNIT_TYPE.VIR_TANK].ToString();				}
			if(m_topAttackSupportText != null)		{	m_topAttackSupportText.text = m_unitParam.Attacks[(int)UnitParam.UNIT_TYPE.VIR_SUPPORT].ToString();		}
			if(m_topAttackScoutText != null)		{	m_topAttackScoutText.text = m_unitParam.Attacks[(int)UnitParam.UNIT_TYPE.VIR_SCOUT].ToString();			}
			break;
			
		case QuestManager.RACE.PAR:
			if(m_topAttackBasicText != null)		{	m_topAttackBasicText.text = m_unitParam.Attacks[(int)UnitParam.UNIT_TYPE.PAR_BASIC].ToString();			}
			if(m_topAttackTankText != null)			{	m_topAttackTankText.text = m_unitParam.Attacks[(int)UnitParam.UNIT_TYPE.PAR_TANK].ToString();				}
			if(m_topAttackSupportText != null)		{	m_topAttackSupportText.text = m_unitParam.Attacks[(int)UnitParam.UNIT_TYPE.PAR_SUPPORT].ToString();		}
			if(m_topAttackScoutText != null)		{	m_topAttackScoutText.text = m_unitParam.Attacks[(int)UnitParam.UNIT_TYPE.PAR_SCOUT].ToString();			}
			break;
			
		default:																										break;
		}
	}
	
	//	//	//	//	//	//	//	//	//	//	//
	
	private void	_InitializeTopInfoButtons()
	{
		_InitializeBasicInfoButton();
		_InitializeTankInfoButton();
		_InitializeSupportInfoButton();
		_InitializeScoutInfoButton();
	}
	
	private void	_InitializeBasicInfoButton()
	{
		if(m_unitSelectObj == null)
		{
			return;
		}
		
		m_basicInfoButtonObj = m_unitSelectObj.transform.FindChild("Top/Basic/InfoButton");
		
		if(m_basicInfoButtonObj != null)
		{
			// A fresh TapButton is added on every call. This only happens once, because HUD setup
			// runs just while m_unitSelectObj is null.
			m_basicInfoButton = m_basicInfoButtonObj.gameObject.AddComponent<TapButton>();
			
			if(m_basicInfoButton != null)
			{
				m_basicInfoButton.Initialize();
				m_basicInfoButton.SetStartDelegate(_OnBasicInfoButtonTap);
				m_basicInfoButton.SetEndDelegate(_OnBasicInfoButtonTapEnd);
			}
		}
	}
}
