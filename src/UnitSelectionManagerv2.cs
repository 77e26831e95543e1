using UnityEngine;
using System.Linq;
using System;

/// <summary>
/// Unit selection manager.
/// Selects units for game.
/// </summary>
public partial class UnitSelectionManagerv2 : MonoBehaviour 
{
	private void _InitializeHUD()
	{
		if( m_unitSelectObj == null )
		{
			GameObject unitObj = Resources.Load(UNIT_SELECT_PATH) as GameObject;
			if( unitObj != null )
			{
				m_unitSelectObj = Instantiate(unitObj) as GameObject;
				
				if( m_unitSelectObj != null )
				{
					// Screens at 4:3 or narrower (1.34 is just over 4/3) shrink the whole HUD to
					// 90 percent so its parts fit the width.
					if( Main.Instance.CameraAspectRatio <= 1.34f )
					{
						Vector3 scale = m_unitSelectObj.transform.localScale;
						scale = scale * 0.9f;
						m_unitSelectObj.transform.localScale = scale;
					}

					// Player 1's view is used first, since the first turn belongs to player 1.
					if( m_mainCamera != null )	{	m_mainCamera.transform.position = m_P1Position; }

					// The calls run in order: the top text bar and top object are found before the
					// parts placed under them, image sprites are loaded before they are assigned,
					// and _UpdateUnitSelectElements runs last, once every element exists.
					_InitializeRemoveTapButton();
					_InitializeTopTextBar();
					_InitializeMapSprites();
					_InitializeTopObj();
					_InitializeBotObj();
					_InitializePopups();
					_InitializeBackButton();
					_InitializeConfirmButton();
					_InitializeATPLeft();
					_InitializeTopUnitImages();
					_InitializeTopInfoButtons();
					_InitializeTopBar();
					_InitializeTopAttackText();
					_InitializeTopGetButton();
					_InitializeTopGetButtonText();
					_InitializeTotalAttackPoints();
					_InitializeBottomUnits();
					_InitializeBottomConfirmButton();
					_UpdateUnitSelectElements();

					// Parenting happens after all placement, so positions set from the UI camera
					// are world positions that are not shifted by this object's transform.
					m_unitSelectObj.transform.parent = this.gameObject.transform;
				}
			}			
		}

		// Set even when the prefab could not be loaded, so the tap handlers do not stay blocked
		// waiting on a HUD that never appears.
		m_state = State.ACTIVE;
	}

	private void _InitializeBackButton()
	{
		if( m_unitSelectObj == null )
		{ return; }

		m_backButtonNormalSprite = Resources.Load<Sprite>(BACK_BUTTON_NORMAL_PATH);
		m_backButtonSelectSprite = Resources.Load<Sprite>(BACK_BUTTON_SELECT_PATH);

		m_backButtonObj = m_unitSelectObj.transform.FindChild("BackButtonHolder/BackButton");

		if( m_backButtonObj != null )
		{
			// The button is placed through its holder parent, so a viewport position of (0,0) to
			// (1,1) maps to the screen corners whatever the screen size.
			Vector2 pos = m_uiCamera.ViewportToWorldPoint(m_backButtonPos);
			m_backButtonObj.transform.parent.position = pos;

			m_backButtonRenderer = m_backButtonObj.GetComponent<SpriteRenderer>();

			m_backButton = m_backButtonObj.gameObject.AddComponent<TapButton>();

			if( m_backButton != null )
			{
				m_backButton.Initialize();
				m_backButton.SetStartDelegate(_OnBackButtonTap);
				m_backButton.SetEndDelegate(_OnBackButtonTapEnd);
			}
		}
	}

	private void _OnBackButtonTap()
	{
		// Presses are ignored unless the screen is ACTIVE, so a tap during a panel move cannot
		// start a second transition.
		if( m_backButton == null || m_state != State.ACTIVE )
		{ return; }

		_PlayButtonClickSound();

		if( m_backButtonRenderer != null )					{	m_backButtonRenderer.sprite = m_backButtonSelectSprite;	}
		
		m_backButton.OnPress();
	}

	private void _OnBackButtonTapEnd()
	{
		if( m_backButtonRenderer != null )					{	m_backButtonRenderer.sprite = m_backButtonNormalSprite;	}

		// Only during set-up does going back restore the selection panel and recount attack
		// points; in every other state it simply rewinds the top panel.
		if( m_gameManager.GetTurnStatus() == GameManager.TurnStatus.PLAYER_1_SET_UP || m_gameManager.GetTurnStatus() == GameManager.TurnStatus.PLAYER_2_SET_UP )
		{
			m_bIsPanelHiding = false;
			_ResetBottomUnitHighlight();
			ShowUnitSelectionHUD();
			_HideallRemoveButtons();
			_UpdateTotalAttackPoints();
			_UpdateBottomUnitImage();

			m_curUnitConfirmSelected = CurUnitSelected.NONE;
		}
		
		// Set after the reset above, so the rewind starts from the refreshed selection view.
		m_state = State.MOVETOPPANELREWIND;
	}

	private void _InitializeConfirmButton()
	{
		if( m_unitSelectObj == null )
		{ return; }

		m_confirmButtonNormalSprite = Resources.Load<Sprite>(CONFIRM_BUTTON_NORMAL_PATH);
		m_confirmButtonSelectSprite = Resources.Load<Sprite>(CONFIRM_BUTTON_SELECT_PATH);

		m_confirmButtonObj = m_unitSelectObj.transform.FindChild("CheckButtonHolder/CheckButton");

		if( m_confirmButtonObj != null )
		{
			Vector2 pos = m_uiCamera.ViewportToWorldPoint(m_confirmButtonPos);
			m_confirmButtonObj.transform.parent.position = pos;

			m_confirmButtonRenderer = m_confirmButtonObj.GetComponent<SpriteRenderer>();
			
			m_confirmButton = m_confirmButtonObj.gameObject.AddComponent<TapButton>();
			
			if( m_confirmButton != null )
			{
				m_confirmButton.Initialize();
				m_confirmButton.SetStartDelegate(_OnConfirmButtonTap);
				m_confirmButton.SetEndDelegate(_OnConfirmButtonTapEnd);
 				// Starts hidden; _UpdateConfirmButton decides when it may be shown.
 				_HideConfirmButton();
			}
		}
	}

	private void _ShowConfirmButton()
	{
		if( m_confirmButtonObj != null && !m_confirmButtonObj.gameObject.activeSelf )
		{
			m_confirmButtonObj.gameObject.SetActive(true);
		}
	}

	private void _HideConfirmButton()
	{
		if( m_confirmButtonObj != null && m_confirmButtonObj.gameObject.activeSelf )
		{
			m_confirmButtonObj.gameObject.SetActive(false);
		}
	}

	private void _UpdateConfirmButton()
	{
		// Player 1 pregame.
		if( m_gameManager.GetTurnStatus() == GameManager.TurnStatus.PLAYER_1_TUTORIAL && 
		    UnitManager.Instance.Player1Types.Count <= 0 && 
		    UnitManager.Instance.Player1Units.Count <= 0 )
			   {
					_HideConfirmButton();
					return;
			   }

		// Player 2 pregame.
		if( m_gameManager.GetTurnStatus() == GameManager.TurnStatus.PLAYER_2_CHOOSING && 
		    UnitManager.Instance.Player2Types.Count <= 0 && 
		    UnitManager.Instance.Player2Units.Count <= 0 )
		{
			_HideConfirmButton();
			return;
		}

		// Player 1 ingame.
		if( m_gameManager.GetTurnStatus() == GameManager.TurnStatus.PLAYER_1_SET_UP && 
		    UnitManager.Instance.Player1Types.Count > 0 )
			   {
					_HideConfirmButton();
					return;
			   }

		// Player 2 ingame.
		if( m_gameManager.GetTurnStatus() == GameManager.TurnStatus.PLAYER_2_SET_UP && 
		    UnitManager.Instance.Player2Types.Count > 0 )
		{
			_HideConfirmButton();
			return;
		}

		_ShowConfirmButton();
	}
	
	private void _OnConfirmButtonTap()
	{
		if( m_confirmButton == null || m_state != State.ACTIVE )
		{ return; }
			
		_PlayButtonClickSoundFinal();
		
		if( m_confirmButtonRenderer != null )					{	m_confirmButtonRenderer.sprite = m_confirmButtonSelectSprite;	}
		
		m_confirmButton.OnPress();
	}
	
	/// <summary>
	/// Runs the checks in order against the live turn status; NextTurn inside one branch changes
	/// that status, so a later branch can also run in the same call. The state always ends as
	/// MOVETOPPANEL, even when a branch returns early without moving on.
	/// </summary>
	private void _OnConfirmButtonTapEnd()
	{
		if( m_confirmButtonRenderer != null )		{	m_confirmButtonRenderer.sprite = m_confirmButtonNormalSprite;	}
		
		// CHOOSE PLAYER 1 NOT TUTORIALED.
		if( m_gameManager.GetTurnStatus() == GameManager.TurnStatus.PLAYER_1_TUTORIAL )
		{
			// Cant do anythign if didnt select units.
			if( UnitManager.Instance.Player1Types.Count <= 0 && UnitManager.Instance.Player1Units.Count <= 0 )
			{ return;	}
			
			_ShowDrawingTutObj();
		}

		// CHOOSE PLAYER 2.
		if( m_gameManager.GetTurnStatus() == GameManager.TurnStatus.PLAYER_2_CHOOSING )
		{
			// Cant do anythign if didnt select units.
			if( UnitManager.Instance.Player2Types.Count <= 0 && UnitManager.Instance.Player2Units.Count <= 0 )
			{ return;	}

			m_bIsPanelHiding = false;
			_ShowDrawingTutObj();
		}
		
		// SETUP PLAYER 1
		if( m_gameManager.GetTurnStatus() == GameManager.TurnStatus.PLAYER_1_SET_UP )
		{
			// Cant do anythign if didnt select units.
			if( UnitManager.Instance.Player1Types.Count > 0 )
			{ return;	}
			
			// A player may not finish set-up with zero total attack; the warning popup is shown
			// and the turn does not advance.
			if( GetTotalAttackPoints() <= 0 )		
			{ 
				_ShowWarningPopup();
				return;
			}
			
			// The HUD is reset and rebuilt after NextTurn so the text, colours and images read the
			// new player's turn and race.
			m_bIsPanelHiding = true;
			m_gameManager.NextTurn();
			_ResetVariables();
			_ClearAllRemoveButtons();			
			_UpdateUnitSelectElements();
			ShowUnitSelectionHUD();
			_HideDrawingTutObj();
			// Cleared so the drawing tutorial is shown again for the next player.
			m_bHasShownTutorial = false;
		}
		
		// SETUP PLAYER 2
		if( m_gameManager.GetTurnStatus() == GameManager.TurnStatus.PLAYER_2_SET_UP )
		{
			// Cant do anythign if didnt select units.
			if( UnitManager.Instance.Player2Types.Count > 0 )
			{ return;	}
			
			if( GetTotalAttackPoints() <= 0 )		
			{ 
				_ShowWarningPopup();
				return;
			}

			// The tutorial object is hidden and remove buttons cleared before NextTurn, while they
			// still belong to the player who is finishing.
			_HideDrawingTutObj();
			_ClearAllRemoveButtons();
			m_gameManager.NextTurn();
		}
		
		m_state = State.MOVETOPPANEL;
	}

	private void _InitializeTopObj()
	{
		if( m_unitSelectObj == null )
		{ return; }

		m_topHUDObj = m_unitSelectObj.transform.FindChild("Top");
	}
	
	private void _InitializeBotObj()
	{
		if( m_unitSelectObj == null )
		{ return; }
		
		m_botHUDObj = m_unitSelectObj.transform.FindChild("Bottom");

		if( m_botHUDObj != null )
		{			
			Vector2 pos = m_uiCamera.ViewportToWorldPoint(m_botHUDPos);
			m_botHUDObj.transform.position = pos;
		}		
	}

	private void _InitializeTopTextBar()
	{
		if( m_unitSelectObj == null )
		{ return; }
		
		m_topTextBarObj = m_unitSelectObj.transform.FindChild("TopBarHolder/TopBar");
		
		if( m_topTextBarObj != null )
		{			
			Vector2 pos = m_uiCamera.ViewportToWorldPoint(m_topTextBarPos);
			m_topTextBarObj.transform.parent.position = pos;

			m_topTextBarRenderer = m_topTextBarObj.GetComponent<SpriteRenderer>();

			// Initialize the text.
			m_topText = m_topTextBarObj.FindChild("Text").GetComponent<TextMesh>();

			if( m_topText != null )
			{
				// Sorting order 6 keeps the header text above the bar sprite and the other "Popup"
				// texts, which use 3 and 5.
				m_topText.renderer.sortingLayerName = "Popup";
				m_topText.renderer.sortingOrder = 6;
			}


			_UpdateTopTextBar();
			_UpdateTopText();
		}
	}

	private void _UpdateTopTextBar()
	{
		switch(_GetCurRace())
		{
		case QuestManager.RACE.WBC:			m_topTextBarRenderer.color = m_wbcColor;			break;
		case QuestManager.RACE.BAC:			m_topTextBarRenderer.color = m_bacteriaColor;		break;
		case QuestManager.RACE.VIR:			m_topTextBarRenderer.color = m_virusColor;			break;
		case QuestManager.RACE.PAR:			m_topTextBarRenderer.color = m_parasiteColor;		break;
		default:																													break;
		}
	}

	private void _UpdateTopText()
	{
		if( m_topText != null )
		{
			switch( m_gameManager.GetTurnStatus() )
			{
				case GameManager.TurnStatus.PLAYER_1_CHOOSING:
				case GameManager.TurnStatus.PLAYER_2_CHOOSING:
					// Only the CHOOSING and SET_UP states change the text; in other states, such
					// as the tutorial, it keeps its previous value.
					m_topText.text = "PLAYER " + m_gameManager.GetPlayerTurn() + " SELECT YOUR UNITS";
					break;
				case GameManager.TurnStatus.PLAYER_1_SET_UP:
				case GameManager.TurnStatus.PLAYER_2_SET_UP:
					m_topText.text = "PLAYER " + m_gameManager.GetPlayerTurn() + " THIS IS YOUR MAP. PLACE YOUR UNITS NOW";
					break;
			}
		}
	}

	private void _InitializeATPLeft()
	{
		if( m_unitSelectObj == null )
		{ return; }

		m_atpLeftObj = m_unitSelectObj.transform.FindChild("Top/ATPLeft/Text");

		if( m_atpLeftObj != null )
		{
			// The points left restart at MAX_ATP every time this is initialised.
			m_currentAtpLeft = MAX_ATP;
			m_atpLeftObj.renderer.sortingLayerName = "Popup";
			m_atpLeftObj.renderer.sortingOrder = 3;
			m_atpLeftText = m_atpLeftObj.GetComponent<TextMesh>();

			if( m_atpLeftText != null )
			{
				_UpdateATPLeft();
			}
		}
	}

	private void _UpdateATPLeft()
	{
		if( m_atpLeftText != null )
		{	
			// The format "0 0" puts a space between the last two digits, so 12 shows as "1 2" and
			// 5 as " 5".
			m_atpLeftText.text = m_currentAtpLeft.ToString("0 0");
		}
	}

	private void _LoadAllUnitImageSprites()
	{
		// Each array has the same length as its path table; a path that does not load leaves a
		// null sprite in its slot.
		m_basicImagesSprite = new Sprite[BASIC_IMAGES.Length];
		m_tankImagesSprite = new Sprite[TANK_IMAGES.Length];
		m_supportImagesSprite = new Sprite[SUPPORT_IMAGES.Length];
		m_scoutImagesSprite = new Sprite[SCOUT_IMAGES.Length];

		for( int i = 0; i < m_basicImagesSprite.Length; i++ )
		{
			m_basicImagesSprite[i] = Resources.Load<Sprite>(BASIC_IMAGES[i]);
		}

		for( int i = 0; i < m_tankImagesSprite.Length; i++ )
		{
			m_tankImagesSprite[i] = Resources.Load<Sprite>(TANK_IMAGES[i]);
		}

		for( int i = 0; i < m_supportImagesSprite.Length; i++ )
		{
			m_supportImagesSprite[i] = Resources.Load<Sprite>(SUPPORT_IMAGES[i]);
		}

		for( int i = 0; i < m_scoutImagesSprite.Length; i++ )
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
	
	private void _UpdateUnitImages()
	{
		if( m_gameManager.GetPlayerTurn() == 1 )
		{
			// The race value is cast to int and used as the index into each sprite table, so every
			// table must hold one entry per race, in the order of the race values.
			if( m_topBasicUnitImageRenderer != null )		{	m_topBasicUnitImageRenderer.sprite = m_basicImagesSprite[(int)m_questManager.P1Race];		}
			if( m_topTankUnitImageRenderer != null )		{	m_topTankUnitImageRenderer.sprite = m_tankImagesSprite[(int)m_questManager.P1Race];		}
			if( m_topSupportUnitImageRenderer != null )		{	m_topSupportUnitImageRenderer.sprite = m_supportImagesSprite[(int)m_questManager.P1Race];	}
			if( m_topScoutUnitImageRenderer != null )		{	m_topScoutUnitImageRenderer.sprite = m_scoutImagesSprite[(int)m_questManager.P1Race];		}
		}
		else if( m_gameManager.GetPlayerTurn() == 2 )
		{
			if( m_topBasicUnitImageRenderer != null )		{	m_topBasicUnitImageRenderer.sprite = m_basicImagesSprite[(int)m_questManager.P2Race];		}
			if( m_topTankUnitImageRenderer != null )		{	m_topTankUnitImageRenderer.sprite = m_tankImagesSprite[(int)m_questManager.P2Race];		}
			if( m_topSupportUnitImageRenderer != null )		{	m_topSupportUnitImageRenderer.sprite = m_supportImagesSprite[(int)m_questManager.P2Race];	}
			if( m_topScoutUnitImageRenderer != null )		{	m_topScoutUnitImageRenderer.sprite = m_scoutImagesSprite[(int)m_questManager.P2Race];		}
		}
	}

	private void _InitializeTopBasicUnitImage()
	{
		if( m_unitSelectObj == null )
		{ return; }

		m_topBasicUnitImageObj = m_unitSelectObj.transform.FindChild("Top/Basic/Image");

		if( m_topBasicUnitImageObj != null )
		{
			m_topBasicUnitImageRenderer = m_topBasicUnitImageObj.GetComponent<SpriteRenderer>();
		}
	}

	private void _InitializeTopTankUnitImage()
	{
		if( m_unitSelectObj == null )
		{ return; }
		
		m_topTankUnitImageObj = m_unitSelectObj.transform.FindChild("Top/Tank/Image");
		
		if( m_topTankUnitImageObj != null )
		{
			m_topTankUnitImageRenderer = m_topTankUnitImageObj.GetComponent<SpriteRenderer>();
		}
	}

	private void _InitializeTopSupportUnitImage()
	{
		if( m_unitSelectObj == null )
		{ return; }
		
		m_topSupportUnitImageObj = m_unitSelectObj.transform.FindChild("Top/Support/Image");
		
		if( m_topSupportUnitImageObj != null )
		{
			m_topSupportUnitImageRenderer = m_topSupportUnitImageObj.GetComponent<SpriteRenderer>();
		}
	}

	private void _InitializeTopScoutUnitImage()
	{
		if( m_unitSelectObj == null )
		{ return; }
		
		m_topScoutUnitImageObj = m_unitSelectObj.transform.FindChild("Top/Scout/Image");
		
		if( m_topScoutUnitImageObj != null )
		{
			m_topScoutUnitImageRenderer = m_topScoutUnitImageObj.GetComponent<SpriteRenderer>();
		}
	}

	private void _InitializeTopBar()
	{
		_InitializeTopBarBasicTexts();
		_InitializeTopBarTankTexts();
		_InitializeTopBarSupportTexts();
		_InitializeTopBarScoutTexts();
	}

	private void _InitializeTopBarBasicTexts()
	{
		if( m_unitSelectObj == null )
		{ return; }

		Transform bar = m_unitSelectObj.transform.FindChild("Top/Basic/Bar");

		if( bar != null )			
		{	
			m_topBarBasicRenderer = bar.GetComponent<SpriteRenderer>();				
			if( bar.FindChild("Text") != null )
			{
				bar.FindChild("Text").renderer.sortingLayerName = "Popup";
				bar.FindChild("Text").renderer.sortingOrder = 3;
			}
		}
	}
	
	private void _InitializeTopBarTankTexts()
	{
		if( m_unitSelectObj == null )
		{ return; }
		
		Transform bar = m_unitSelectObj.transform.FindChild("Top/Tank/Bar");

		if( bar != null )			
		{	
			m_topBarTankRenderer = bar.GetComponent<SpriteRenderer>();				
			if( bar.FindChild("Text") != null )
			{
				bar.FindChild("Text").renderer.sortingLayerName = "Popup";
				bar.FindChild("Text").renderer.sortingOrder = 3;
			}
		}
	}

	private void _InitializeTopBarSupportTexts()
	{
		if( m_unitSelectObj == null )
		{ return; }
		
		Transform bar = m_unitSelectObj.transform.FindChild("Top/Support/Bar");
		
		if( bar != null )			
		{	
			m_topBarSupportRenderer = bar.GetComponent<SpriteRenderer>();			
			if( bar.FindChild("Text") != null )
			{
				bar.FindChild("Text").renderer.sortingLayerName = "Popup";
				bar.FindChild("Text").renderer.sortingOrder = 3;
			}
		}
	}

	private void _InitializeTopBarScoutTexts()
	{
		if( m_unitSelectObj == null )
		{ return; }
		
		Transform bar = m_unitSelectObj.transform.FindChild("Top/Scout/Bar");

		if( bar != null )			
		{	
			m_topBarScoutRenderer = bar.GetComponent<SpriteRenderer>();				
			if( bar.FindChild("Text") != null )
			{
				bar.FindChild("Text").renderer.sortingLayerName = "Popup";
				bar.FindChild("Text").renderer.sortingOrder = 3;
			}
			// The bar colour is set here, after all four bar renderers have been found, so that
			// every bar gets it.
			_UpdateTopBarColor();	
		}
	}

	private void _UpdateTopBarColor()
	{
		// White is kept when the race matches none of the four cases.
		Color color = Color.white;

		switch(_GetCurRace())
		{
		case QuestManager.RACE.WBC:			color = m_wbcColor;			break;
		case QuestManager.RACE.BAC:			color = m_bacteriaColor;	break;
		case QuestManager.RACE.VIR:			color = m_virusColor;		break;
		case QuestManager.RACE.PAR:			color = m_parasiteColor;	break;
		default:														break;
		}

		if( m_topBarBasicRenderer != null )		{	m_topBarBasicRenderer.color = color;		}
		if( m_topBarTankRenderer != null )		{	m_topBarTankRenderer.color = color;			}
		if( m_topBarSupportRenderer != null )	{ 	m_topBarSupportRenderer.color = color;		}
		if( m_topBarScoutRenderer != null )		{	m_topBarScoutRenderer.color = color;		}
	}

	private void _InitializeTopAttackText()
	{
		if( m_unitSelectObj == null )
		{ return; }
		
		Transform basicTransform = m_unitSelectObj.transform.FindChild("Top/Basic/AttackFrame/Text");

		if( basicTransform != null )
		{
			basicTransform.renderer.sortingLayerName = "Popup";
			basicTransform.renderer.sortingOrder = 5;
			m_topAttackBasicText = basicTransform.GetComponent<TextMesh>();
		}

		Transform tankTransform = m_unitSelectObj.transform.FindChild("Top/Tank/AttackFrame/Text");

		if( tankTransform != null )
		{
			tankTransform.renderer.sortingLayerName = "Popup";
			tankTransform.renderer.sortingOrder = 5;
			m_topAttackTankText = tankTransform.GetComponent<TextMesh>();
		}

		Transform supTransform = m_unitSelectObj.transform.FindChild("Top/Support/AttackFrame/Text");

		if( supTransform != null )
		{
			supTransform.renderer.sortingLayerName = "Popup";
			supTransform.renderer.sortingOrder = 5;
			m_topAttackSupportText = supTransform.GetComponent<TextMesh>();
		}

		Transform scoutTransform = m_unitSelectObj.transform.FindChild("Top/Scout/AttackFrame/Text");
		
		if( scoutTransform != null )
		{
			scoutTransform.renderer.sortingLayerName = "Popup";
			scoutTransform.renderer.sortingOrder = 5;
			m_topAttackScoutText = scoutTransform.GetComponent<TextMesh>();
		}

		_UpdateTopAttackText();
	}

	private void _UpdateTopAttackText()
	{
		// Attacks is laid out in four entries per race, in the order basic, tank, support, scout.
		// VIR starts at 8, so its scout value is Attacks[11]; the array must hold at least 16
		// values.
		switch( _GetCurRace() )
		{
		case QuestManager.RACE.WBC :
			if( m_topAttackBasicText != null )			{	m_topAttackBasicText.text = m_unitParam.Attacks[0].ToString();		}
			if( m_topAttackTankText != null )			{	m_topAttackTankText.text = m_unitParam.Attacks[1].ToString();		}
			if( m_topAttackSupportText != null )		{	m_topAttackSupportText.text = m_unitParam.Attacks[2].ToString();	}
			if( m_topAttackScoutText != null )			{	m_topAttackScoutText.text = m_unitParam.Attacks[3].ToString();		}
			break;

		case QuestManager.RACE.BAC :
			if( m_topAttackBasicText != null )			{	m_topAttackBasicText.text = m_unitParam.Attacks[4].ToString();		}
			if( m_topAttackTankText != null )			{	m_topAttackTankText.text = m_unitParam.Attacks[5].ToString();		}
			if( m_topAttackSupportText != null )		{	m_topAttackSupportText.text = m_unitParam.Attacks[6].ToString();	}
			if( m_topAttackScoutText != null )			{	m_topAttackScoutText.text = m_unitParam.Attacks[7].ToString();		}
			break;
			
		case QuestManager.RACE.VIR :
			if( m_topAttackBasicText != null )			{	m_topAttackBasicText.text = m_unitParam.Attacks[8].ToString();		}
			if( m_topAttackTankText != null )			{	m_topAttackTankText.text = m_unitParam.Attacks[9].ToString();		}
			if( m_topAttackSupportText != null )		{	m_topAttackSupportText.text = m_unitParam.Attacks[10].ToString();	}
			if( m_topAttackScoutText != null )			{	m_topAttackScoutText.text = m_unitParam.Attacks[11].ToString();		}
			break;
			
		case QuestManager.RACE.PAR :
			if( m_topAttackBasicText != null )			{	m_topAttackBasicText.text = m_unitParam.Attacks[12].ToString();		}
			if( m_topAttackTankText != null )			{	m_topAttackTankText.text = m_unitParam.Attacks[13].ToString();		}
			if( m_topAttackSupportText != null )		{	m_topAttackSupportText.text = m_unitParam.Attacks[14].ToString();	}
			if( m_topAttackScoutText != null )			{	m_topAttackScoutText.text = m_unitParam.Attacks[15].ToString();		}
			break;
		}
	}

	private void _InitializeTopInfoButtons()
	{
		_InitializeBasicInfoButton();
		_InitializeTankInfoButton();
		_InitializeSupportInfoButton();
		_InitializeScoutInfoButton();
	}

	private void _InitializeBasicInfoButton()
	{
		if( m_unitSelectObj == null )
		{ return; }

		m_basicInfoButtonObj = m_unitSelectObj.transform.FindChild("Top/Basic/InfoButton");

		if( m_basicInfoButtonObj != null )
		{
			m_basicInfoButton = m_basicInfoButtonObj.gameObject.AddComponent<TapButton>();

			if( m_basicInfoButton != null )
			{
				m_basicInfoButton.Initialize();
				m_basicInfoButton.SetStartDelegate(_OnBasicInfoButtonTap);
				m_basicInfoButton.SetEndDelegate(_OnBasicInfoButtonTapEnd);
			}
		}
	}

	private void _OnBasicInfoButtonTap()
	{
		// Like the other buttons, info taps are ignored while a panel transition is running.
		if( m_basicInfoButton == null || m_state != State.ACTIVE )
		{ return; }
		
		_PlayButtonClickSound();
		
		m_basicInfoButton.OnPress();
	}
}
