/*
 * Builds and drives the top row of the unit-selection screen, with an info button and a get button
 * per unit type, and the bottom summary of bought units. A tap start only acts while m_state is
 * ACTIVE; it plays the click sound and calls TapButton.OnPress. The info tap ends set the state to
 * POPUP and open a popup for the chosen unit type. A get tap end reads the price from the button's
 * own TextMesh and spends it from m_currentAtpLeft. If the player can afford it, the matching unit
 * count goes up, the ATP, bottom-slot and total-attack displays refresh, and the unit is added to
 * the player. Sprite arrays are indexed by the current race cast to int, so they must be loaded
 * first, and the get-button texts must exist before any purchase parses them.
 */
using UnityEngine;

public partial class UnitSelectionManagerv2 : MonoBehaviour
{
	/// <summary>
	/// Setting POPUP first makes every tap-start handler in this class return early until the state
	/// is set back to ACTIVE. Only this info handler also refreshes the top attack text; the tank
	/// one does not.
	/// </summary>
	private void _OnBasicInfoButtonTapEnd()
	{
		m_state = State.POPUP;
		
		_UpdateUnitTypeText("BASIC");
		_UpdateTopAttackText();
		
		m_curUnitPopupSelected = CurUnitSelected.BASIC;
		
		// The PAR race gets the special-unit popup for this unit type; every other race gets the
		// normal popup.
		if(_GetCurRace() != QuestManager.RACE.PAR)
		{
			_ShowNormalPopup();
		}
		else
		{
			_ShowSpecialUnitPopup();
		}
		
	}

	/// <summary>
	/// The child path is relative to m_unitSelectObj. Each call adds another TapButton to the found
	/// object, so this runs once per screen object.
	/// </summary>
	private void _InitializeTankInfoButton()
	{
		if(m_unitSelectObj == null)
		{
			return;
		}
		
		m_tankInfoButtonObj = m_unitSelectObj.transform.FindChild("Top/Tank/InfoButton");
		if(m_tankInfoButtonObj != null)
		{
			// The start delegate gives press feedback, and the end delegate switches to the popup.
			m_tankInfoButton = m_tankInfoButtonObj.gameObject.AddComponent<TapButton>();
			if(m_tankInfoButton != null)
			{
				m_tankInfoButton.Initialize();
				m_tankInfoButton.SetStartDelegate(_OnTankInfoButtonTap);
				m_tankInfoButton.SetEndDelegate(_OnTankInfoButtonTapEnd);
			}
		}
	}
	
	/// <summary>
	/// The tap is ignored while a popup is open, because the state is then POPUP rather than
	/// ACTIVE.
	/// </summary>
	private void _OnTankInfoButtonTap()
	{
		if(m_tankInfoButton == null || m_state != State.ACTIVE)
		{
			return;
		}
		
		_PlayButtonClickSound();
		m_tankInfoButton.OnPress();
	}
	
	/// <summary>
	/// Follows the basic handler's PAR-versus-normal popup choice, but leaves the top attack text
	/// as it is.
	/// </summary>
	private void _OnTankInfoButtonTapEnd()
	{
		m_state = State.POPUP;
		
		_UpdateUnitTypeText("TANK");
		m_curUnitPopupSelected = CurUnitSelected.TANK;
		
		if(_GetCurRace() != QuestManager.RACE.PAR)
		{
			_ShowNormalPopup();
		}
		else
		{
			_ShowSpecialUnitPopup();
		}
	}

	private void _InitializeSupportInfoButton()
	{
		if(m_unitSelectObj == null)
		{
			return;
		}
		
		m_supportInfoButtonObj = m_unitSelectObj.transform.FindChild("Top/Support/InfoButton");
		if(m_supportInfoButtonObj != null)
		{
			m_supportInfoButton = m_supportInfoButtonObj.gameObject.AddComponent<TapButton>();
			if(m_supportInfoButton != null)
			{
				m_supportInfoButton.Initialize();
				m_supportInfoButton.SetStartDelegate(_OnSupportInfoButtonTap);
				m_supportInfoButton.SetEndDelegate(_OnSupportInfoButtonTapEnd);
			}
		}
	}
	
	private void _OnSupportInfoButtonTap()
	{
		if(m_supportInfoButton == null || m_state != State.ACTIVE)
		{
			return;
		}
		
		_PlayButtonClickSound();
		m_supportInfoButton.OnPress();
	}
	
	/// <summary>
	/// The race is not checked here: this always opens the special popup, and the label text passed
	/// is "SPECIAL" rather than "SUPPORT".
	/// </summary>
	private void _OnSupportInfoButtonTapEnd()
	{
		m_state = State.POPUP;
		
		_UpdateUnitTypeText("SPECIAL");
		m_curUnitPopupSelected = CurUnitSelected.SUPPORT;
		_ShowSpecialPopup();
	}

	private void _InitializeScoutInfoButton()
	{
		if(m_unitSelectObj == null)
		{
			return;
		}
		
		m_scoutInfoButtonObj = m_unitSelectObj.transform.FindChild("Top/Scout/InfoButton");
		if(m_scoutInfoButtonObj != null)
		{
			m_scoutInfoButton = m_scoutInfoButtonObj.gameObject.AddComponent<TapButton>();
			if(m_scoutInfoButton != null)
			{
				m_scoutInfoButton.Initialize();
				m_scoutInfoButton.SetStartDelegate(_OnScoutInfoButtonTap);
				m_scoutInfoButton.SetEndDelegate(_OnScoutInfoButtonTapEnd);
			}
		}
	}
	
	private void _OnScoutInfoButtonTap()
	{
		if(m_scoutInfoButton == null || m_state != State.ACTIVE)
		{
			return;
		}
		
		_PlayButtonClickSound();
		m_scoutInfoButton.OnPress();
	}
	
	/// <summary>
	/// Always opens the scout popup, whatever the race.
	/// </summary>
	private void _OnScoutInfoButtonTapEnd()
	{
		m_state = State.POPUP;
		
		_UpdateUnitTypeText("SCOUT");
		
		m_curUnitPopupSelected = CurUnitSelected.SCOUT;
		_ShowScoutPopup();
	}

	/// <summary>
	/// Each array is sized from its path table, so entry i holds the sprite for path i.
	/// Resources.Load yields null for a path it cannot find, and that null later blanks the button
	/// sprite.
	/// </summary>
	private void _LoadAllTopButtonSprites()
	{
		m_topGetButtonNormalSprites = new Sprite[TOP_GET_BUTTON_NORMAL.Length];
		m_topGetButtonSelectSprites = new Sprite[TOP_GET_BUTTON_SELECT.Length];
		
		for(int i = 0; i < m_topGetButtonNormalSprites.Length; i++)
		{
			m_topGetButtonNormalSprites[i] = Resources.Load<Sprite>(TOP_GET_BUTTON_NORMAL[i]);
		}
		
		for(int i = 0; i < m_topGetButtonSelectSprites.Length; i++)
		{
			m_topGetButtonSelectSprites[i] = Resources.Load<Sprite>(TOP_GET_BUTTON_SELECT[i]);
		}
	}

	/// <summary>
	/// The sprites are loaded first because each get-button initializer assigns
	/// _GetCurButtonNormalSprite() straight away.
	/// </summary>
	private void _InitializeTopGetButton()
	{
		_LoadAllTopButtonSprites();
		_InitializeTopBasicGetButton();
		_InitializeTopTankGetButton();
		_InitializeTopSupportGetButton();
		_InitializeTopScoutGetButton();
	}

	/// <summary>
	/// The array index is the current race's enum value, so every race value must fall inside
	/// TOP_GET_BUTTON_NORMAL's length or this throws IndexOutOfRangeException. For example, a race
	/// whose int value is 2 picks element 2.
	/// </summary>
	private Sprite _GetCurButtonNormalSprite()
	{
		Sprite ret = null;

		ret = m_topGetButtonNormalSprites[(int)_GetCurRace()];

		return ret;
	}

	/// <summary>
	/// Same indexing rule as the normal sprite, using the select table.
	/// </summary>
	private Sprite _GetCurButtonSelectSprite()
	{
		Sprite ret = null;

		ret = m_topGetButtonSelectSprites[(int)_GetCurRace()];

		return ret;
	}

	/// <summary>
	/// Re-applies the current race's normal sprite to all four get buttons, for use after the race
	/// changes. Missing renderers are skipped.
	/// </summary>
	private void _UpdateGetButtonSprite()
	{
		if(m_topBasicGetButtonRenderer != null)
		{
			m_topBasicGetButtonRenderer.sprite = _GetCurButtonNormalSprite();
		}
		
		if(m_topTankGetButtonRenderer != null)
		{
			m_topTankGetButtonRenderer.sprite = _GetCurButtonNormalSprite();
		}
		
		if(m_topSupportGetButtonRenderer != null)
		{
			m_topSupportGetButtonRenderer.sprite = _GetCurButtonNormalSprite();
		}
		
		if(m_topScoutGetButtonRenderer != null)
		{
			m_topScoutGetButtonRenderer.sprite = _GetCurButtonNormalSprite();
		}
	}

	/// <summary>
	/// A missing SpriteRenderer only skips the sprite; the TapButton is still added, so the button
	/// stays tappable.
	/// </summary>
	private void _InitializeTopBasicGetButton()
	{
		if(m_unitSelectObj == null)
		{
			return;
		}
		
		m_topBasicGetButtonObj = m_unitSelectObj.transform.FindChild("Top/Basic/GetButton");
		if(m_topBasicGetButtonObj != null)
		{
			m_topBasicGetButtonRenderer = m_topBasicGetButtonObj.GetComponent<SpriteRenderer>();
			
			if(m_topBasicGetButtonRenderer != null)
			{
				m_topBasicGetButtonRenderer.sprite = _GetCurButtonNormalSprite();
			}
			
			m_topBasicGetButton = m_topBasicGetButtonObj.gameObject.AddComponent<TapButton>();
			if(m_topBasicGetButton != null)
			{
				m_topBasicGetButton.Initialize();
				m_topBasicGetButton.SetStartDelegate(_OnTopBasicGetButtonTap);
				m_topBasicGetButton.SetEndDelegate(_OnTopBasicGetButtonTapEnd);
			}
		}
	}

	/// <summary>
	/// Swaps in the pressed sprite as feedback; the matching tap end restores the normal sprite.
	/// </summary>
	private void _OnTopBasicGetButtonTap()
	{
		if(m_topBasicGetButton == null || m_state != State.ACTIVE)
		{
			return;
		}
		
		_PlayButtonClickSound();
		
		if(m_topBasicGetButtonRenderer != null)
		{
			m_topBasicGetButtonRenderer.sprite = _GetCurButtonSelectSprite();
		}

		m_topBasicGetButton.OnPress();
	}

	/// <summary>
	/// The normal sprite is restored before the price check, so the button resets even when the
	/// purchase is refused. This handler does not check m_state itself.
	/// </summary>
	private void _OnTopBasicGetButtonTapEnd()
	{
		if(m_topBasicGetButtonRenderer != null)
		{
			m_topBasicGetButtonRenderer.sprite = _GetCurButtonNormalSprite();
		}

		// The price is whatever _UpdateGetButtonText wrote. m_topBasicGetButtonText must already
		// be set by _InitializeTopGetButtonText, and int.Parse throws if the text is not an
		// integer.
		int price = int.Parse(m_topBasicGetButtonText.text);

		// Example: with 10 ATP and a price of 3, ATP becomes 7 and the count goes up by one. With
		// 2 ATP and a price of 3, the method returns and nothing else changes.
		if(m_currentAtpLeft >= price)
		{
			m_currentAtpLeft -= price;
		}
		else
		{
			return;
		}

		_UpdateATPLeft();
		
		// The count is raised before _UpdateBottomUnits, so a first purchase makes the bottom slot
		// visible in the same call.
		m_basicUnitCount ++;
		
		_UpdateBottomUnits();
		_UpdateBottomUnitCount();
		_UpdateBottomUnitAttack();
		_UpdateTotalAttackPoints();

		// The player gets the unit only after every display has been refreshed.
		_AddUnitToPlayer(CurUnitSelected.BASIC);
	}
	

	/// <summary>
	/// Same setup as the basic get button, for the Tank path.
	/// </summary>
	private void _InitializeTopTankGetButton()
	{
		if(m_unitSelectObj == null)
		{
			return;
		}
		
		m_topTankGetButtonObj = m_unitSelectObj.transform.FindChild("Top/Tank/GetButton");
		if(m_topTankGetButtonObj != null)
		{
			m_topTankGetButtonRenderer = m_topTankGetButtonObj.GetComponent<SpriteRenderer>();
			
			if(m_topTankGetButtonRenderer != null)
			{
				m_topTankGetButtonRenderer.sprite = _GetCurButtonNormalSprite();
			}
			
			m_topTankGetButton = m_topTankGetButtonObj.gameObject.AddComponent<TapButton>();
			if(m_topTankGetButton != null)
			{
				m_topTankGetButton.Initialize();
				m_topTankGetButton.SetStartDelegate(_OnTopTankGetButtonTap);
				m_topTankGetButton.SetEndDelegate(_OnTopTankGetButtonTapEnd);
			}
		}
	}
	
	/// <summary>
	/// The pressed-sprite feedback matches the basic get button.
	/// </summary>
	private void _OnTopTankGetButtonTap()
	{
		if(m_topTankGetButton == null || m_state != State.ACTIVE)
		{
			return;
		}
		
		_PlayButtonClickSound();
		
		if(m_topTankGetButtonRenderer != null)
		{
			m_topTankGetButtonRenderer.sprite = _GetCurButtonSelectSprite();
		}
		
		m_topTankGetButton.OnPress();
	}
	
	/// <summary>
	/// Same purchase flow as the basic button, using the tank price text and m_tankUnitCount.
	/// </summary>
	private void _OnTopTankGetButtonTapEnd()
	{
		if(m_topTankGetButtonRenderer != null)
		{
			m_topTankGetButtonRenderer.sprite = _GetCurButtonNormalSprite();
		}
		
		int price = int.Parse(m_topTankGetButtonText.text);
		
		if(m_currentAtpLeft >= price)
		{
			m_currentAtpLeft -= price;
		}
		else
		{
			return;
		}
		
		_UpdateATPLeft();

		m_tankUnitCount ++;
		
		_UpdateBottomUnits();
		_UpdateBottomUnitCount();
		_UpdateBottomUnitAttack();
		_UpdateTotalAttackPoints();

		_AddUnitToPlayer(CurUnitSelected.TANK);
	}
	

	/// <summary>
	/// Same setup as the basic get button, for the Support path.
	/// </summary>
	private void _InitializeTopSupportGetButton()
	{
		if(m_unitSelectObj == null)
		{
			return;
		}
		
		m_topSupportGetButtonObj = m_unitSelectObj.transform.FindChild("Top/Support/GetButton");
		if(m_topSupportGetButtonObj != null)
		{
			m_topSupportGetButtonRenderer = m_topSupportGetButtonObj.GetComponent<SpriteRenderer>();
			
			if(m_topSupportGetButtonRenderer != null)
			{
				m_topSupportGetButtonRenderer.sprite = _GetCurButtonNormalSprite();
			}
			
			m_topSupportGetButton = m_topSupportGetButtonObj.gameObject.AddComponent<TapButton>();
			if(m_topSupportGetButton != null)
			{
				m_topSupportGetButton.Initialize();
				m_topSupportGetButton.SetStartDelegate(_OnTopSupportGetButtonTap);
				m_topSupportGetButton.SetEndDelegate(_OnTopSupportGetButtonTapEnd);
			}
		}
	}
	
	private void _OnTopSupportGetButtonTap()
	{
		if(m_topSupportGetButton == null || m_state != State.ACTIVE)
		{
			return;
		}
		
		_PlayButtonClickSound();
		
		if(m_topSupportGetButtonRenderer != null)
		{
			m_topSupportGetButtonRenderer.sprite = _GetCurButtonSelectSprite();
		}
		
		m_topSupportGetButton.OnPress();
	}
	
	/// <summary>
	/// Same purchase flow, charging the support price and adding a SUPPORT unit.
	/// </summary>
	private void _OnTopSupportGetButtonTapEnd()
	{
		if(m_topSupportGetButtonRenderer != null)
		{
			m_topSupportGetButtonRenderer.sprite = _GetCurButtonNormalSprite();
		}
		
		int price = int.Parse(m_topSupportGetButtonText.text);
		
		if(m_currentAtpLeft >= price)
		{
			m_currentAtpLeft -= price;
		}
		else
		{
			return;
		}
		
		_UpdateATPLeft();

		m_supportUnitCount ++;

		_UpdateBottomUnits();
		_UpdateBottomUnitCount();
		_UpdateBottomUnitAttack();
		_UpdateTotalAttackPoints();

		_AddUnitToPlayer(CurUnitSelected.SUPPORT);

	}

	/// <summary>
	/// Same setup as the basic get button, for the Scout path.
	/// </summary>
	private void _InitializeTopScoutGetButton()
	{
		if(m_unitSelectObj == null)
		{
			return;
		}
		
		m_topScoutGetButtonObj = m_unitSelectObj.transform.FindChild("Top/Scout/GetButton");
		if(m_topScoutGetButtonObj != null)
		{
			m_topScoutGetButtonRenderer = m_topScoutGetButtonObj.GetComponent<SpriteRenderer>();
			
			if(m_topScoutGetButtonRenderer != null)
			{
				m_topScoutGetButtonRenderer.sprite = _GetCurButtonNormalSprite();
			}
			
			m_topScoutGetButton = m_topScoutGetButtonObj.gameObject.AddComponent<TapButton>();
			if(m_topScoutGetButton != null)
			{
				m_topScoutGetButton.Initialize();
				m_topScoutGetButton.SetStartDelegate(_OnTopScoutGetButtonTap);
				m_topScoutGetButton.SetEndDelegate(_OnTopScoutGetButtonTapEnd);
			}
		}
	}
	
	private void _OnTopScoutGetButtonTap()
	{
		if(m_topScoutGetButton == null || m_state != State.ACTIVE)
		{
			return;
		}
		
		_PlayButtonClickSound();
		
		if(m_topScoutGetButtonRenderer != null)
		{
			m_topScoutGetButtonRenderer.sprite = _GetCurButtonSelectSprite();
		}
		
		m_topScoutGetButton.OnPress();
	}
	
	/// <summary>
	/// Same purchase flow, charging the scout price and adding a SCOUT unit.
	/// </summary>
	private void _OnTopScoutGetButtonTapEnd()
	{
		if(m_topScoutGetButtonRenderer != null)
		{
			m_topScoutGetButtonRenderer.sprite = _GetCurButtonNormalSprite();
		}
		
		int price = int.Parse(m_topScoutGetButtonText.text);
		
		if(m_currentAtpLeft >= price)
		{
			m_currentAtpLeft -= price;
		}
		else
		{
			return;
		}
		
		_UpdateATPLeft();
		
		m_scoutUnitCount ++;
		
		_UpdateBottomUnits();
		_UpdateBottomUnitCount();
		_UpdateBottomUnitAttack();
		_UpdateTotalAttackPoints();

		_AddUnitToPlayer(CurUnitSelected.SCOUT);

	}

	/// <summary>
	/// Each found text is put on the "Popup" sorting layer at order 4. Transform.renderer must
	/// return a Renderer here, or the assignment throws.
	/// </summary>
	private void _InitializeTopGetButtonText()
	{
		if(m_unitSelectObj == null)
		{
			return;
		}
		
		Transform topBasicGetButtonTextTransform = m_unitSelectObj.transform.FindChild("Top/Basic/GetButton/Text");
		if(topBasicGetButtonTextTransform != null)
		{
			topBasicGetButtonTextTransform.renderer.sortingLayerName = "Popup";
			topBasicGetButtonTextTransform.renderer.sortingOrder = 4;
			m_topBasicGetButtonText = topBasicGetButtonTextTransform.GetComponent<TextMesh>();
		}

		Transform topTankGetButtonTextTransform = m_unitSelectObj.transform.FindChild("Top/Tank/GetButton/Text");
		if(topTankGetButtonTextTransform != null)
		{
			topTankGetButtonTextTransform.renderer.sortingLayerName = "Popup";
			topTankGetButtonTextTransform.renderer.sortingOrder = 4;
			m_topTankGetButtonText = topTankGetButtonTextTransform.GetComponent<TextMesh>();
		}

		Transform topSupportGetButtonTextTransform = m_unitSelectObj.transform.FindChild("Top/Support/GetButton/Text");
		if(topSupportGetButtonTextTransform != null)
		{
			topSupportGetButtonTextTransform.renderer.sortingLayerName = "Popup";
			topSupportGetButtonTextTransform.renderer.sortingOrder = 4;
			m_topSupportGetButtonText = topSupportGetButtonTextTransform.GetComponent<TextMesh>();
		}

		Transform topScoutGetButtonTextTransform = m_unitSelectObj.transform.FindChild("Top/Scout/GetButton/Text");
		if(topScoutGetButtonTextTransform != null)
		{
			topScoutGetButtonTextTransform.renderer.sortingLayerName = "Popup";
			topScoutGetButtonTextTransform.renderer.sortingOrder = 4;
			m_topScoutGetButtonText = topScoutGetButtonTextTransform.GetComponent<TextMesh>();
		}

		// Prices are filled in at once, so the texts are parseable before any purchase.
		_UpdateGetButtonText();
	}

	/// <summary>
	/// Weight holds four prices per race in the order basic, tank, support, scout: WBC uses 0 to 3,
	/// BAC 4 to 7, VIR 8 to 11 and PAR 12 to 15. For example, the BAC tank price is Weight[5].
	/// </summary>
	private void _UpdateGetButtonText()
	{
		switch(_GetCurRace())
		{
		case QuestManager.RACE.WBC:
		{
			if(m_topBasicGetButtonText != null)
			{
				m_topBasicGetButtonText.text = m_unitParam.Weight[0].ToString();
			}
			
			if(m_topTankGetButtonText != null)
			{
				m_topTankGetButtonText.text = m_unitParam.Weight[1].ToString();
			}
			
			if(m_topSupportGetButtonText != null)
			{
				m_topSupportGetButtonText.text = m_unitParam.Weight[2].ToString();
			}
			
			if(m_topScoutGetButtonText != null)
			{
				m_topScoutGetButtonText.text = m_unitParam.Weight[3].ToString();
			}
		}
		break;
		case QuestManager.RACE.BAC:
		{
			if(m_topBasicGetButtonText != null)
			{
				m_topBasicGetButtonText.text = m_unitParam.Weight[4].ToString();
			}
			
			if(m_topTankGetButtonText != null)
			{
				m_topTankGetButtonText.text = m_unitParam.Weight[5].ToString();
			}
			
			if(m_topSupportGetButtonText != null)
			{
				m_topSupportGetButtonText.text = m_unitParam.Weight[6].ToString();
			}
			
			if(m_topScoutGetButtonText != null)
			{
				m_topScoutGetButtonText.text = m_unitParam.Weight[7].ToString();
			}
		}
		break;
		case QuestManager.RACE.VIR:
		{
			if(m_topBasicGetButtonText != null)
			{
				m_topBasicGetButtonText.text = m_unitParam.Weight[8].ToString();
			}
			
			if(m_topTankGetButtonText != null)
			{
				m_topTankGetButtonText.text = m_unitParam.Weight[9].ToString();
			}
			
			if(m_topSupportGetButtonText != null)
			{
				m_topSupportGetButtonText.text = m_unitParam.Weight[10].ToString();
			}
			
			if(m_topScoutGetButtonText != null)
			{
				m_topScoutGetButtonText.text = m_unitParam.Weight[11].ToString();
			}
		}
		break;
		case QuestManager.RACE.PAR:
		{	
			if(m_topBasicGetButtonText != null)
			{
				m_topBasicGetButtonText.text = m_unitParam.Weight[12].ToString();
			}
			
			if(m_topTankGetButtonText != null)
			{
				m_topTankGetButtonText.text = m_unitParam.Weight[13].ToString();
			}
			
			if(m_topSupportGetButtonText != null)
			{
				m_topSupportGetButtonText.text = m_unitParam.Weight[14].ToString();
			}
			
			if(m_topScoutGetButtonText != null)
			{
				m_topScoutGetButtonText.text = m_unitParam.Weight[15].ToString();
			}
		}
		break;
		// For any other race the texts keep their previous values.
		default:
			break;
		}
	}

	/// <summary>
	/// Order 5 puts the total one step above the get-button texts on the same "Popup" layer.
	/// </summary>
	private void _InitializeTotalAttackPoints()
	{
		if(m_unitSelectObj == null)
		{
			return;
		}
		
		Transform totalAttackTransform = m_unitSelectObj.transform.FindChild("Bottom/TotalAttack");
		if(totalAttackTransform != null)
		{
			totalAttackTransform.renderer.sortingLayerName = "Popup";
			totalAttackTransform.renderer.sortingOrder = 5;
			m_totalAttackPoints = totalAttackTransform.GetComponent<TextMesh>();
		}
	}

	private void _UpdateTotalAttackPoints()
	{
		if(m_totalAttackPoints != null)
		{
			m_totalAttackPoints.text = "Total Attack Points: " + GetTotalAttackPoints().ToString();
		}
	}

	/// <summary>
	/// Each unit type's attack is parsed from its top attack text and multiplied by its count, then
	/// the current player's bonus from UnitManager is added. Example: basic attack 3 times 2 units
	/// gives 6, tank 5 times 1 gives 5, the others 0, so 11 plus a bonus of 4 gives 15.
	/// </summary>
	private int GetTotalAttackPoints()
	{
		int basicUnitTotalAttack = int.Parse(m_topAttackBasicText.text) * m_basicUnitCount;
		int tankUnitTotalAttack = int.Parse(m_topAttackTankText.text) * m_tankUnitCount;
		int supportUnitTotalAttack = int.Parse(m_topAttackSupportText.text) * m_supportUnitCount;
		int scoutUnitTotalAttack = int.Parse(m_topAttackScoutText.text) * m_scoutUnitCount;
		int allUnitTotalAttack = basicUnitTotalAttack + tankUnitTotalAttack + supportUnitTotalAttack + scoutUnitTotalAttack;
		
		int bonusAttack = 0;
		// Any turn value other than 1 takes the P2 bonus.
		if(m_gameManager.GetPlayerTurn() == 1)
		{
			bonusAttack = UnitManager.Instance.GetP1Attacks;
		}
		else
		{
			bonusAttack = UnitManager.Instance.GetP2Attacks;
		}
		
		int totalAttackPoints = allUnitTotalAttack + bonusAttack;
		
		return totalAttackPoints;
	}

	/// <summary>
	/// The small images must be loaded before _UpdateBottomUnitImage indexes them. The four slot
	/// initializers run in between.
	/// </summary>
	private void _InitializeBottomUnits()
	{
		_LoadAllSmallUnitImages();
		_InitializeBottomBasic();
		_InitializeBottomTank();
		_InitializeBottomSupport();
		_InitializeBottomScout();
		_UpdateBottomUnitImage();
	}
	
	/// <summary>
	/// Each of the four arrays is indexed later by a race's int value, so each path table needs one
	/// entry per race value that is used.
	/// </summary>
	private void _LoadAllSmallUnitImages()
	{
		m_basicSmallImagesSprite = new Sprite[BASIC_SMALL_IMAGES.Length];
		m_tankSmallImagesSprite = new Sprite[TANK_SMALL_IMAGES.Length];
		m_supportSmallImagesSprite = new Sprite[SUPPORT_SMALL_IMAGES.Length];
		m_scoutSmallImagesSprite = new Sprite[SCOUT_SMALL_IMAGES.Length];
		
		for(int i = 0; i < m_basicSmallImagesSprite.Length; i++)
		{
			m_basicSmallImagesSprite[i] = Resources.Load<Sprite>(BASIC_SMALL_IMAGES[i]);
		}
		
		for(int i = 0; i < m_tankSmallImagesSprite.Length; i++)
		{
			m_tankSmallImagesSprite[i] = Resources.Load<Sprite>(TANK_SMALL_IMAGES[i]);
		}
		
		for(int i = 0; i < m_supportSmallImagesSprite.Length; i++)
		{
			m_supportSmallImagesSprite[i] = Resources.Load<Sprite>(SUPPORT_SMALL_IMAGES[i]);
		}
		
		for(int i = 0; i < m_scoutSmallImagesSprite.Length; i++)
		{
			m_scoutSmallImagesSprite[i] = Resources.Load<Sprite>(SCOUT_SMALL_IMAGES[i]);
		}
	}

	/// <summary>
	/// A slot with a count above zero shows its unit object and hides its placeholder box; a count
	/// of zero does the reverse. These objects are not null-checked, so the bottom initializers
	/// must have set them.
	/// </summary>
	private void _UpdateBottomUnits()
	{
		if(m_basicUnitCount > 0)
		{
			m_bottomBasicObj.gameObject.SetActive(true);
			m_bottomBasicBox.gameObject.SetActive(false);
		}
		else
		{
			m_bottomBasicObj.gameObject.SetActive(false);
			m_bottomBasicBox.gameObject.SetActive(true);
		}
		
		if(m_tankUnitCount > 0)
		{
			m_bottomTankObj.gameObject.SetActive(true);
			m_bottomTankBox.gameObject.SetActive(false);
		}
		else
		{
			m_bottomTankObj.gameObject.SetActive(false);
			m_bottomTankBox.gameObject.SetActive(true);
		}
		
		if(m_supportUnitCount > 0)
		{
			m_bottomSupportObj.gameObject.SetActive(true);
			m_bottomSupportBox.gameObject.SetActive(false);
		}
		else
		{
			m_bottomSupportObj.gameObject.SetActive(false);
			m_bottomSupportBox.gameObject.SetActive(true);
		}
		
		if(m_scoutUnitCount > 0)
		{
			m_bottomScoutObj.gameObject.SetActive(true);
			m_bottomScoutBox.gameObject.SetActive(false);
		}
		else
		{
			m_bottomScoutObj.gameObject.SetActive(false);
			m_bottomScoutBox.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// The race is taken directly from QuestManager's P1Race or P2Race for the current turn. A turn
	/// value other than 1 or 2 leaves all four sprites unchanged.
	/// </summary>
	private void _UpdateBottomUnitImage()
	{
		if(m_gameManager.GetPlayerTurn() == 1)
		{
			if(m_bottomBasicImageRenderer != null)
			{
				m_bottomBasicImageRenderer.sprite = m_basicSmallImagesSprite[(int)m_questManager.P1Race];
			}
			
			if(m_bottomTankImageRenderer != null)
			{
				m_bottomTankImageRenderer.sprite = m_tankSmallImagesSprite[(int)m_questManager.P1Race];
			}
			
			if(m_bottomSupportImageRenderer != null)
			{
				m_bottomSupportImageRenderer.sprite = m_supportSmallImagesSprite[(int)m_questManager.P1Race];
			}
			
			if(m_bottomScoutImageRenderer != null)
			{
				m_bottomScoutImageRenderer.sprite = m_scoutSmallImagesSprite[(int)m_questManager.P1Race];
			}
		}
		else if(m_gameManager.GetPlayerTurn() == 2)
		{
			if(m_bottomBasicImageRenderer != null)
			{
				m_bottomBasicImageRenderer.sprite = m_basicSmallImagesSprite[(int)m_questManager.P2Race];
			}
			
			if(m_bottomTankImageRenderer != null)
			{
				m_bottomTankImageRenderer.sprite = m_tankSmallImagesSprite[(int)m_questManager.P2Race];
			}
			
			if(m_bottomSupportImageRenderer != null)
			{
				m_bottomSupportImageRenderer.sprite = m_supportSmallImagesSprite[(int)m_questManager.P2Race];
			}
			
			if(m_bottomScoutImageRenderer != null)
			{
				m_bottomScoutImageRenderer.sprite = m_scoutSmallImagesSprite[(int)m_questManager.P2Race];
			}
		}
	}

	/// <summary>
	/// Mirrors the four per-type counts into the bottom quantity labels. A missing label is
	/// skipped.
	/// </summary>
	private void _UpdateBottomUnitCount()
	{
		if(m_bottomBasicQtyText != null)
		{
			m_bottomBasicQtyText.text = m_basicUnitCount.ToString();
		}
		
		if(m_bottomTankQtyText != null)
		{
			m_bottomTankQtyText.text = m_tankUnitCount.ToString();
		}
		
		if(m_bottomSupportQtyText != null)
		{
			m_bottomSupportQtyText.text = m_supportUnitCount.ToString();
		}
		
		if(m_bottomScoutQtyText != null)
		{
			m_bottomScoutQtyText.text = m_scoutUnitCount.ToString();
		}
	}

	/// <summary>
	/// The int.Parse round trip copies each top attack value as a plain integer. For example, " 07"
	/// becomes "7". It throws if a top attack text is not a number.
	/// </summary>
	private void _UpdateBottomUnitAttack()
	{
		if(m_bottomBasicAttackText != null)
		{
			m_bottomBasicAttackText.text = int.Parse(m_topAttackBasicText.text).ToString();
		}
		
		if(m_bottomTankAttackText != null)
		{
			m_bottomTankAttackText.text = int.Parse(m_topAttackTankText.text).ToString();
		}
		
		if(m_bottomSupportAttackText != null)
		{
			m_bottomSupportAttackText.text = int.Parse(m_topAttackSupportText.text).ToString();
		}
		
		if(m_bottomScoutAttackText != null)
		{
			m_bottomScoutAttackText.text = int.Parse(m_topAttackScoutText.text).ToString();
		}
	}

}
