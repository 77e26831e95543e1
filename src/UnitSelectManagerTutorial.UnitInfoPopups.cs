/*
 * Builds and runs the info popups of the tutorial's unit select screen, and the remove buttons
 * placed over summoned units. Each of the four popups (normal, scout, special, special unit) goes
 * through the same cycle. Its initializer finds child transforms under m_unitSelectObj and
 * attaches a TapButton to its close button. Its show method fills in race-specific colors, sprites
 * and text before activating it. A close tap is accepted only while m_state is POPUP and starts
 * the button's press event. When that event ends, the tutorial text is re-enabled and the hide
 * method sets m_state back to ACTIVE. Remove buttons are spawned one per unit and mapped to that
 * unit's root, so tapping one returns the unit to the player's counts and destroys both the unit
 * and the button.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public partial class UnitSelectManagerTutorial : MonoBehaviour {
	
	//Callbacks for closing the mini popups in bottom view
	private void _OnWarningCloseButtonTapEnd() {
		_HideWarningPopup();
	}
	
	/// <summary>
	/// Must run before _ShowNormalPopup or _HideNormalPopup can do anything, because both do
	/// nothing while m_normalPopup is null. If m_unitSelectObj is null, nothing is cached at all.
	/// </summary>
	private void _InitializeNormalPopup() {
		if( m_unitSelectObj == null ) { return; }
		
		m_normalPopup = m_unitSelectObj.transform.FindChild( NORMAL_POPUP_PATH );
		if( m_normalPopup != null ) {
			m_normalCloseButtonObj = m_normalPopup.FindChild( "CloseButton" );
			if( m_normalCloseButtonObj != null ) {
				// AddComponent adds a new TapButton on every call, so running this initializer
				// again would put a second TapButton on the same close button object.
				m_normalClosebutton = m_normalCloseButtonObj.gameObject.AddComponent<TapButton>();
				if( m_normalClosebutton != null ) {
					m_normalClosebutton.Initialize();
					// The start delegate runs on the tap and calls OnPress. The end delegate runs
					// once the press event finishes and closes the popup.
					m_normalClosebutton.SetStartDelegate( _OnNormalCloseButtonTap );
					m_normalClosebutton.SetEndDelegate( _OnNormalCloseButtonTapEnd );
				}
			}
			
			// These renderers are found by fixed child paths here and are only recolored or
			// re-sprited later by _UpdateNormalPopup.
			m_normalColorBarRenderer = m_normalPopup.FindChild( "BG/Petri_bar_changecolorpls" ).GetComponent<SpriteRenderer>();
			m_normalRaceImage = m_normalPopup.FindChild( "RaceImage" ).GetComponent<SpriteRenderer>();
		}
	}
	
	/// <summary>
	/// Tints the color bar for the current race. A race outside the four cases leaves the previous
	/// color.
	/// </summary>
	private void _UpdateNormalPopup() {
		switch( _GetCurRace() ) {
		case QuestManager.RACE.WBC:
			if( m_normalColorBarRenderer != null ) { m_normalColorBarRenderer.color = m_wbcColor; }
			break;
		case QuestManager.RACE.BAC:
			if( m_normalColorBarRenderer != null ) { m_normalColorBarRenderer.color = m_bacteriaColor; }
			break;
		case QuestManager.RACE.VIR:
			if( m_normalColorBarRenderer != null ) { m_normalColorBarRenderer.color = m_virusColor; }
			break;
		case QuestManager.RACE.PAR:
			if( m_normalColorBarRenderer != null ) { m_normalColorBarRenderer.color = m_parasiteColor; }
			break;
		}
		
		if( m_normalRaceImage != null ) {
			// The race's enum value is used directly as the array index, so the sprite arrays must
			// be ordered like QuestManager.RACE; for example, the race whose value is 2 takes
			// element 2. Selections other than BASIC or TANK keep whatever sprite was set last.
			if( m_curUnitPopupSelected == CurUnitSelected.BASIC ) { m_normalRaceImage.sprite = m_basicImagesSprite[(int)_GetCurRace()]; }
			else if( m_curUnitPopupSelected == CurUnitSelected.TANK ) { m_normalRaceImage.sprite = m_tankImagesSprite[(int)_GetCurRace()]; }
		}
	}
	
	private void _ShowNormalPopup() {
		if( m_normalPopup != null ) { 
			// Content is updated before SetActive, so the popup appears already tinted and with
			// the right sprites for the current race and unit.
			_UpdateNormalPopup();
			_UpdateHexImage();
			
			m_normalPopup.gameObject.SetActive( true );
			_ShowUnitTypeText();
			_ShowUnitAttackText();
			_ShowUnitNameText();
		}
	}
	
	/// <summary>
	/// The unit texts and hex images are hidden before the popup itself is deactivated.
	/// </summary>
	private void _HideNormalPopup() {
		if( m_normalPopup != null ) {
			_HideUnitTypeText();
			_HideUnitNameText();
			_HideUnitAttackText();
			_HideAllHex();
			m_normalPopup.gameObject.SetActive( false );
		}
		// Set outside the null check, so closing always leaves the POPUP state even when the popup
		// was never found.
		m_state = State.ACTIVE;
	}
	
	//called when player taps on close button
	private void _OnNormalCloseButtonTap() {
		// Taps are ignored unless a popup is open, so extra taps after the popup has started
		// closing do nothing.
		if( m_normalClosebutton == null ||
		    m_state != State.POPUP ) { return; }
		
		_PlayButtonClickSound();
		// Starts the button's press event; its end delegate, _OnNormalCloseButtonTapEnd, does the
		// actual closing.
		m_normalClosebutton.OnPress();
	}
	
	//called when close button finished it's press event
	private void _OnNormalCloseButtonTapEnd() {
		// Tutorial text is turned back on before the popup is hidden, pairing with the open path
		// that switches it off.
		Tutorial.Instance.ToggleText( true );
		_HideNormalPopup();
	}
	
	private void _InitializeScoutPopup() {
		if( m_unitSelectObj == null ) { return; }
		
		// All four races' scout sprites are loaded up front, so switching race later needs no
		// further loads. Resources.Load returns null for a missing path, which leaves that
		// renderer blank.
		m_wbcScoutActionImageSprite = Resources.Load<Sprite>( WBC_SCOUT_ACTION_IMAGE );
		m_bacScoutActionImageSprite = Resources.Load<Sprite>( BAC_SCOUT_ACTION_IMAGE );
		m_virScoutActionImageSprite = Resources.Load<Sprite>( VIR_SCOUT_ACTION_IMAGE );
		m_parScoutActionImageSprite = Resources.Load<Sprite>( PAR_SCOUT_ACTION_IMAGE );
		
		m_wbcScoutActionSprite = Resources.Load<Sprite>( WBC_SCOUT_ACTION );
		m_bacScoutActionSprite = Resources.Load<Sprite>( BAC_SCOUT_ACTION );
		m_virScoutActionSprite = Resources.Load<Sprite>( VIR_SCOUT_ACTION );
		m_parScoutActionSprite = Resources.Load<Sprite>( PAR_SCOUT_ACTION );
		
		m_scoutPopup = m_unitSelectObj.transform.FindChild( SCOUT_POPUP );
		if( m_scoutPopup != null ) {
			m_scoutCloseButtonObj = m_scoutPopup.FindChild( "CloseButton" );
			if( m_scoutCloseButtonObj != null ) {
				m_scoutCloseButton = m_scoutCloseButtonObj.gameObject.AddComponent<TapButton>();
				if( m_scoutCloseButton != null ) {
					m_scoutCloseButton.Initialize();
					m_scoutCloseButton.SetStartDelegate( _OnScoutCloseButtonTap );
					m_scoutCloseButton.SetEndDelegate( _OnScoutCloseButtonTapEnd );
				}
			}
			m_scoutColorBarRenderer = m_scoutPopup.FindChild( "BG/Petri_bar_changecolorpls" ).GetComponent<SpriteRenderer>();
			m_scoutRaceImage = m_scoutPopup.FindChild( "RaceImage" ).GetComponent<SpriteRenderer>();
			m_scoutActionImageRenderer = m_scoutPopup.FindChild( "ActionIconImage" ).GetComponent<SpriteRenderer>();
			m_scoutActionRenderer = m_scoutPopup.FindChild( "ActionImage" ).GetComponent<SpriteRenderer>();
			// TextMesh has no sorting settings of its own, so the layer and order are set on its
			// renderer to draw it within the "Popup" layer.
			m_scoutEffectText = m_scoutPopup.FindChild( "EffectText" ).GetComponent<TextMesh>();
			if( m_scoutEffectText != null ) { 
				m_scoutEffectText.renderer.sortingLayerName = "Popup";
				m_scoutEffectText.renderer.sortingOrder = 14;
			}
		}
	}
	
	/// <summary>
	/// Picks the scout effect text constant for the current race. A race outside the four cases
	/// keeps the old text.
	/// </summary>
	private void _UpdateScoutEffectText() {
		switch( _GetCurRace() ) {
		case QuestManager.RACE.WBC:
			if( m_scoutEffectText != null ) { m_scoutEffectText.text = WBC_SCOUT_EFFECT_TEXT; }
			break;
		case QuestManager.RACE.BAC:
			if( m_scoutEffectText != null ) { m_scoutEffectText.text = BAC_SCOUT_EFFECT_TEXT; }
			break;
		case QuestManager.RACE.VIR:
			if( m_scoutEffectText != null ) { m_scoutEffectText.text = VIR_SCOUT_EFFECT_TEXT; }
			break;
		case QuestManager.RACE.PAR:
			if( m_scoutEffectText != null ) { m_scoutEffectText.text = PAR_SCOUT_EFFECT_TEXT; }
			break;
		}
	}
	
	/// <summary>
	/// Each race sets the bar color, the action icon and the action sprite together. Unlike the
	/// normal popup, the race image is taken from m_scoutImagesSprite whatever unit is selected.
	/// </summary>
	private void _UpdateScoutPopup(){
		switch( _GetCurRace() ) {
		case QuestManager.RACE.WBC:
			if( m_scoutColorBarRenderer != null ) { m_scoutColorBarRenderer.color = m_wbcColor; }
			if( m_scoutActionImageRenderer != null ) { m_scoutActionImageRenderer.sprite = m_wbcScoutActionImageSprite; }
			if( m_scoutActionRenderer != null ) { m_scoutActionRenderer.sprite = m_wbcScoutActionSprite; }
			break;
		case QuestManager.RACE.BAC:
			if( m_scoutColorBarRenderer != null ) { m_scoutColorBarRenderer.color = m_bacteriaColor; }
			if( m_scoutActionImageRenderer != null ) { m_scoutActionImageRenderer.sprite = m_bacScoutActionImageSprite; }
			if( m_scoutActionRenderer != null ) { m_scoutActionRenderer.sprite = m_bacScoutActionSprite; }
			break;
		case QuestManager.RACE.VIR:
			if( m_scoutColorBarRenderer != null ) { m_scoutColorBarRenderer.color = m_virusColor; }
			if( m_scoutActionImageRenderer != null ) { m_scoutActionImageRenderer.sprite = m_virScoutActionImageSprite; }
			if( m_scoutActionRenderer != null ) { m_scoutActionRenderer.sprite = m_virScoutActionSprite; }
			break;
		case QuestManager.RACE.PAR:
			if( m_scoutColorBarRenderer != null ) { m_scoutColorBarRenderer.color = m_parasiteColor; }
			if( m_scoutActionImageRenderer != null ) { m_scoutActionImageRenderer.sprite = m_parScoutActionImageSprite; }
			if( m_scoutActionRenderer != null ) { m_scoutActionRenderer.sprite = m_parScoutActionSprite; }
			break;
		}
		
		if( m_scoutRaceImage != null ) { m_scoutRaceImage.sprite = m_scoutImagesSprite[(int)_GetCurRace()]; }
		
		// The effect text is refreshed last through its own helper.
		_UpdateScoutEffectText();
	}
	
	private void _ShowScoutPopup() {
		if( m_scoutPopup != null ) {
			// Same show order as the normal popup: fill content, refresh hex images, activate,
			// then show the texts.
			_UpdateScoutPopup();
			_UpdateHexImage();
			
			m_scoutPopup.gameObject.SetActive( true );
			_ShowUnitTypeText();
			_ShowUnitAttackText();
			_ShowUnitNameText();
		}
	}
	
	private void _HideScoutPopup() {
		if( m_scoutPopup != null ) {
			_HideUnitTypeText();
			_HideUnitNameText();
			_HideUnitAttackText();
			_HideAllHex();
			m_scoutPopup.gameObject.SetActive( false );
		}
		m_state = State.ACTIVE;
	}
	
	//called when player taps on close button
	private void _OnScoutCloseButtonTap() {
		if( m_scoutCloseButton == null ||
		    m_state != State.POPUP ) { return; }
		
		_PlayButtonClickSound();
		m_scoutCloseButton.OnPress();
	}
	
	//called when close button finished it's press event
	private void _OnScoutCloseButtonTapEnd() {
		Tutorial.Instance.ToggleText( true );
		// Closing runs through _HideScoutPopup, which also returns m_state to ACTIVE.
		_HideScoutPopup();
	}
	
	private void _InitializeSpecialPopup() {
		if( m_unitSelectObj == null ) { return; }
		
		// Only WBC and BAC have a special action icon. The VIR and PAR cases in
		// _UpdateSpecialPopup clear the icon instead.
		m_wbcSpecialActionImageSprite = Resources.Load<Sprite>( WBC_SPECIAL_ACTION_IMAGE );
		m_bacSpecialActionImageSprite = Resources.Load<Sprite>( BAC_SPECIAL_ACTION_IMAGE );
		
		// These two label sprites are shared across races: area effect for WBC and BAC, unit
		// effect for VIR and PAR.
		m_unitEffectTextImageSprite = Resources.Load<Sprite>( UNIT_EFFECT_TEXT_IMAGE );
		m_areaEffectTextImageSprite = Resources.Load<Sprite>( AREA_EFFECT_TEXT_IMAGE );
		
		m_specialPopup = m_unitSelectObj.transform.FindChild( SPECIAL_POPUP );
		if( m_specialPopup != null ) {
			m_specialCloseButtonObj = m_specialPopup.FindChild( "CloseButton" );
			if( m_specialCloseButtonObj != null ) {
				m_specialCloseButton = m_specialCloseButtonObj.gameObject.AddComponent<TapButton>();
				if( m_specialCloseButton != null ) {
					m_specialCloseButton.Initialize();
					m_specialCloseButton.SetStartDelegate( _OnSpecialCloseButtonTap );
					m_specialCloseButton.SetEndDelegate( _OnSpecialCloseButtonTapEnd );
				}
			}
			m_specialColorBarRenderer = m_specialPopup.FindChild( "BG/Petri_bar_changecolorpls" ).GetComponent<SpriteRenderer>();
			m_specialRaceImage = m_specialPopup.FindChild( "RaceImage" ).GetComponent<SpriteRenderer>();
			m_specialActionImageRenderer = m_specialPopup.FindChild( "ActionIconImage" ).GetComponent<SpriteRenderer>();
			m_specialActionRenderer = m_specialPopup.FindChild( "ActionImage" ).GetComponent<SpriteRenderer>();
			m_effectText = m_specialPopup.FindChild( "EffectText" ).GetComponent<TextMesh>();
			if( m_effectText != null ) { 
				m_effectText.renderer.sortingLayerName = "Popup";
				m_effectText.renderer.sortingOrder = 14;
			}
		}
	}
	
	private void _UpdateEffectText() {
		switch( _GetCurRace() ) {
		case QuestManager.RACE.WBC:
			if( m_effectText != null ) { m_effectText.text = WBC_SPECIAL_EFFECT_TEXT; }
			break;
		case QuestManager.RACE.BAC:
			if( m_effectText != null ) { m_effectText.text = BAC_SPECIAL_EFFECT_TEXT; }
			break;
		case QuestManager.RACE.VIR:
			if( m_effectText != null ) { m_effectText.text = VIR_SPECIAL_EFFECT_TEXT; }
			break;
		case QuestManager.RACE.PAR:
			if( m_effectText != null ) { m_effectText.text = PAR_SPECIAL_EFFECT_TEXT; }
			break;
		}
	}
	
	/// <summary>
	/// The race image comes from m_supportImagesSprite, indexed by the race's enum value as in the
	/// other popups.
	/// </summary>
	private void _UpdateSpecialPopup(){
		switch( _GetCurRace() ) {
		case QuestManager.RACE.WBC:
			if( m_specialColorBarRenderer != null ) { m_specialColorBarRenderer.color = m_wbcColor; }
			if( m_specialActionImageRenderer != null ) { m_specialActionImageRenderer.sprite = m_wbcSpecialActionImageSprite; }
			if( m_specialActionRenderer != null ) { m_specialActionRenderer.sprite = m_areaEffectTextImageSprite; }
			break;
		case QuestManager.RACE.BAC:
			if( m_specialColorBarRenderer != null ) { m_specialColorBarRenderer.color = m_bacteriaColor; }
			if( m_specialActionImageRenderer != null ) { m_specialActionImageRenderer.sprite = m_bacSpecialActionImageSprite; }
			if( m_specialActionRenderer != null ) { m_specialActionRenderer.sprite = m_areaEffectTextImageSprite; }
			break;
		case QuestManager.RACE.VIR:
			if( m_specialColorBarRenderer != null ) { m_specialColorBarRenderer.color = m_virusColor; }
			// A null sprite leaves the icon renderer showing nothing for this race.
			if( m_specialActionImageRenderer != null ) { m_specialActionImageRenderer.sprite = null; }
			if( m_specialActionRenderer != null ) { m_specialActionRenderer.sprite = m_unitEffectTextImageSprite; }
			break;
		case QuestManager.RACE.PAR:
			if( m_specialColorBarRenderer != null ) { m_specialColorBarRenderer.color = m_parasiteColor; }
			if( m_specialActionImageRenderer != null ) { m_specialActionImageRenderer.sprite = null; }
			if( m_specialActionRenderer != null ) { m_specialActionRenderer.sprite = m_unitEffectTextImageSprite; }
			break;
		}
		
		// This index assumes the same RACE ordering as the other sprite arrays.
		if( m_specialRaceImage != null ) { m_specialRaceImage.sprite = m_supportImagesSprite[(int)_GetCurRace()]; }
		
		_UpdateEffectText();
	}
	
	private void _ShowSpecialPopup() {
		if( m_specialPopup != null ) {
			_UpdateSpecialPopup();
			_UpdateHexImage();
			
			// The special popup is activated only after its content and hex images are set.
			m_specialPopup.gameObject.SetActive( true );
			_ShowUnitTypeText();
			_ShowUnitAttackText();
			_ShowUnitNameText();
		}
	}
	
	private void _HideSpecialPopup() {
		if( m_specialPopup != null ) {
			_HideUnitTypeText();
			_HideUnitNameText();
			_HideUnitAttackText();
			_HideAllHex();
			m_specialPopup.gameObject.SetActive( false );
		}
		m_state = State.ACTIVE;
	}
	
	//called when player taps on close button
	private void _OnSpecialCloseButtonTap() {
		if( m_specialCloseButton == null ||
		    m_state != State.POPUP ) { return; }
		
		_PlayButtonClickSound();
		m_specialCloseButton.OnPress();
	}
	
	//called when close button finished it's press event
	private void _OnSpecialCloseButtonTapEnd() {
		Tutorial.Instance.ToggleText( true );
		_HideSpecialPopup();
	}
	
	/// <summary>
	/// Loads no sprites of its own; _UpdateSpecialUnitPopup reuses the basic and tank image arrays.
	/// </summary>
	private void _InitializeSpecialUnitPopup() {
		if( m_unitSelectObj == null ) { return; }
		
		m_specialUnitPopup = m_unitSelectObj.transform.FindChild( SPECIAL_UNIT_POPUP );
		if( m_specialUnitPopup != null ) {
			m_specialUnitCloseButtonObj = m_specialUnitPopup.FindChild( "CloseButton" );
			if( m_specialUnitCloseButtonObj != null ) {
				m_specialUnitCloseButton = m_specialUnitCloseButtonObj.gameObject.AddComponent<TapButton>();
				if( m_specialUnitCloseButton != null ) {
					m_specialUnitCloseButton.Initialize();
					m_specialUnitCloseButton.SetStartDelegate( _OnSpecialUnitCloseButtonTap );
					m_specialUnitCloseButton.SetEndDelegate( _OnSpecialUnitCloseButtonTapEnd );
				}
			}
			m_specialUnitColorBarRenderer = m_specialUnitPopup.FindChild( "BG/Petri_bar_changecolorpls" ).GetComponent<SpriteRenderer>();
			m_specialUnitRaceImage = m_specialUnitPopup.FindChild( "RaceImage" ).GetComponent<SpriteRenderer>();
			m_specialUnitEffectText = m_specialUnitPopup.FindChild( "EffectText" ).GetComponent<TextMesh>();
			if( m_specialUnitEffectText != null ) { 
				m_specialUnitEffectText.renderer.sortingLayerName = "Popup";
				m_specialUnitEffectText.renderer.sortingOrder = 14;
			}
		}
	}
	
	/// <summary>
	/// Only PAR gets text, chosen by the selected unit: BASIC or TANK each have a constant, and
	/// anything else gets empty text. Every other race also clears the text, so text left over from
	/// an earlier PAR view never remains.
	/// </summary>
	private void _UpdateSpecialUnitEffectText() {
		switch( _GetCurRace() ) {
		case QuestManager.RACE.PAR:
			if( m_curUnitPopupSelected == CurUnitSelected.BASIC ) {
				if( m_specialUnitEffectText != null ) { m_specialUnitEffectText.text = PAR_BASIC_SPECIAL_EFFECT_TEXT; }
			}
			else if( m_curUnitPopupSelected == CurUnitSelected.TANK ) {
				if( m_specialUnitEffectText != null ) { m_specialUnitEffectText.text = PAR_TANK_SPECIAL_EFFECT_TEXT; }
			}
			else {
				if( m_specialUnitEffectText != null ) { m_specialUnitEffectText.text = string.Empty; }
			}
			break;
		default:
			if( m_specialUnitEffectText != null ) { m_specialUnitEffectText.text = string.Empty; }
			break;
		}
	}
	
	/// <summary>
	/// The bar is tinted per race. The race image changes only for BASIC or TANK selections; other
	/// selections keep the previous sprite.
	/// </summary>
	private void _UpdateSpecialUnitPopup(){
		switch( _GetCurRace() ) {
		case QuestManager.RACE.WBC:
			if( m_specialUnitColorBarRenderer != null ) { m_specialUnitColorBarRenderer.color = m_wbcColor; }
			break;
		case QuestManager.RACE.BAC:
			if( m_specialUnitColorBarRenderer != null ) { m_specialUnitColorBarRenderer.color = m_bacteriaColor; }
			break;
		case QuestManager.RACE.VIR:
			if( m_specialUnitColorBarRenderer != null ) { m_specialUnitColorBarRenderer.color = m_virusColor; }
			break;
		case QuestManager.RACE.PAR:
			if( m_specialUnitColorBarRenderer != null ) { m_specialUnitColorBarRenderer.color = m_parasiteColor; }
			break;
		}
		
		if( m_specialUnitRaceImage != null ) {
			if( m_curUnitPopupSelected == CurUnitSelected.BASIC ) { m_specialUnitRaceImage.sprite = m_basicImagesSprite[(int)_GetCurRace()]; }
			else if( m_curUnitPopupSelected == CurUnitSelected.TANK ) { m_specialUnitRaceImage.sprite = m_tankImagesSprite[(int)_GetCurRace()]; }
		}
		
		_UpdateSpecialUnitEffectText();
	}
	
	private void _ShowSpecialUnitPopup() {
		if( m_specialUnitPopup != null ) {
			// Fills content first so the popup never shows the previous race's values when
			// activated.
			_UpdateSpecialUnitPopup();
			_UpdateHexImage();
			
			m_specialUnitPopup.gameObject.SetActive( true );
			_ShowUnitTypeText();
			_ShowUnitAttackText();
			_ShowUnitNameText();
		}
	}
	
	private void _HideSpecialUnitPopup() {
		if( m_specialUnitPopup != null ) {
			_HideUnitTypeText();
			_HideUnitNameText();
			_HideUnitAttackText();
			_HideAllHex();
			m_specialUnitPopup.gameObject.SetActive( false );
		}
		// Like the other hide methods, this returns to ACTIVE even if the popup is null.
		m_state = State.ACTIVE;
	}
	
	//called when player taps on close button
	private void _OnSpecialUnitCloseButtonTap() {
		if( m_specialUnitCloseButton == null ||
		    m_state != State.POPUP ) { return; }
		
		_PlayButtonClickSound();
		m_specialUnitCloseButton.OnPress();
	}
	
	//called when close button finished it's press event
	private void _OnSpecialUnitCloseButtonTapEnd() {
		Tutorial.Instance.ToggleText( true );
		_HideSpecialUnitPopup();
	}
	
	/// <summary>
	/// Loads the prefab only once; later calls reuse the cached one. It must run before
	/// SetTapButtonList, which instantiates it.
	/// </summary>
	private void _InitializeRemoveTapButton() {
		if( m_removeButtonPrefab == null ) { 
			m_removeButtonPrefab = Resources.Load( REMOVE_BUTTON_PATH ) as GameObject; 
		}
	}
	
	/// <summary>
	/// Called once per placed unit. The unit's world position is turned into a screen point by the
	/// main camera, then back into a world point by the UI camera. The screen point's z is the
	/// distance from the main camera, and ScreenToWorldPoint treats it as the distance from the UI
	/// camera. m_removeButtonOffset is added after that conversion, so it is in UI world units.
	/// </summary>
	public void SetTapButtonList( GameObject unitRoot, GameObject unit ) {
		GameObject removeButtonObj = Instantiate( m_removeButtonPrefab ) as GameObject;
		if( removeButtonObj != null ) {
			Vector3 pos = m_mainCamera.WorldToScreenPoint( unit.transform.position );
			Vector3 removeButtonPos = m_uiCamera.ScreenToWorldPoint( pos );
			removeButtonPos += m_removeButtonOffset;
			removeButtonObj.transform.position = removeButtonPos;
			TapButton removeButton = removeButtonObj.gameObject.AddComponent<TapButton>();
			if( removeButton != null ) {
				removeButton.Initialize();
				removeButton.SetStartDelegate( _OnRemoveButtonListTap );
				removeButton.SetEndDelegate( _OnRemoveButtonListTapEnd );
				
				// The list drives the per-frame updates. The dictionary maps each button to its
				// unit root so a tap can find the unit to remove.
				m_removeButtonList.Add( removeButton );
			}
			m_removeButtonDictionary.Add( removeButton, unitRoot );
		}
	}
	
	/// <summary>
	/// Each registered button is advanced by the frame's delta time; a button removed from the list
	/// is no longer updated.
	/// </summary>
	private void _UpdateTapButtonList( float deltaTime ) {
		//Need to go through each enabled tap button and update them
		for( int i = 0; i < m_removeButtonList.Count; i++ ) {
			m_removeButtonList[i].UpdateButton( deltaTime );
		}
	}
	
	private void _OnRemoveButtonListTap() {
		// m_curPressedButton is read right after this call and is shared with
		// _OnRemoveButtonListTapEnd, which acts on whatever it holds when the press ends.
		_SetCurPressedButton();
		_PlayButtonClickSound();
		
		if( m_curPressedButton != null ) {
			TapButton removeTapButton = m_curPressedButton.GetComponent<TapButton>();
			if( removeTapButton != null ) { removeTapButton.OnPress(); } 
		}
	}
	
	/// <summary>
	/// Order matters. The unit is returned to the counts while it still exists, because
	/// _ReturnSummonedUnits reads its name and Unitbase. The button is then taken out of the
	/// dictionary and list before it is destroyed, so _UpdateTapButtonList stops updating it.
	/// </summary>
	private void _OnRemoveButtonListTapEnd() {
		TapButton removeTapButton = m_curPressedButton.GetComponent<TapButton>();
		if( removeTapButton != null ) {
			GameObject tappedUnit = m_removeButtonDictionary[removeTapButton];
			// Increments the matching unit count and hands the unit back before the unit object is
			// destroyed.
			_ReturnSummonedUnits( tappedUnit );
			if( m_removeButtonDictionary.ContainsKey( removeTapButton ) ) {
				m_removeButtonDictionary.Remove( removeTapButton );
			}
			Destroy( tappedUnit );
			
			TapButton button = removeTapButton;
			if( m_removeButtonList.Contains( button ) ) {	
				m_removeButtonList.Remove( button );
			}
			Destroy( removeTapButton.gameObject );
			removeTapButton = null;
			
			// The bottom bar and attack totals are refreshed once the unit and its button are
			// gone.
			_UpdateBottomConfirmUnit();
			_UpdateTotalAttackPoints();
		}
	}
	
	/// <summary>
	/// The object's name is split on spaces and tabs, and the first token picks the category. For
	/// example, "VIR_ROTAV 2" gives "VIR_ROTAV", which adds one to m_tankUnitCount and selects
	/// TANK. An unrecognized first token changes no count and leaves NONE, but the UI is still
	/// refreshed.
	/// </summary>
	private void _ReturnSummonedUnits( GameObject gameObject ) {
		string[] names = gameObject.name.Split( new char[] { ' ', '\t' } );
		CurUnitSelected unitSelect = CurUnitSelected.NONE;
		switch( names[0] ) {
		case "WBC_TCELL":
		case "BAC_LISTE":
		case "VIR_PARVO":
		case "PAR_PLASM":
			m_basicUnitCount++;
			unitSelect = CurUnitSelected.BASIC;
			break;
		case "WBC_MACRO":
		case "BAC_LEGIO":
		case "VIR_ROTAV":
		case "PAR_AFTRY":
			m_tankUnitCount++;
			unitSelect = CurUnitSelected.TANK;
			break;
		case "WBC_NETRO":
		case "BAC_STAUR":
		case "VIR_PICOR":
		case "PAR_AMOEB":
			m_supportUnitCount++;
			unitSelect = CurUnitSelected.SUPPORT;
			break;
		case "WBC_BCELL":
		case "BAC_STPYO":
		case "VIR_RUBIV":
		case "PAR_TRICH":
			m_scoutUnitCount++;
			unitSelect = CurUnitSelected.SCOUT;
			break;
		}
		
		_UpdateBottomUnitCount();
		_UpdateBottomUnits();
		_UpdateTotalAttackPoints();
		_UpdateBottomUnitImage();
		
		// GetComponentInChildren checks the object itself and then its children. The unit is
		// returned to the player only if a Unitbase is found, passing the category chosen above.
		Unitbase unitBase = gameObject.GetComponentInChildren<Unitbase>();
		if( unitBase != null ) { _ReturnUnitToPlayer( unitSelect, unitBase ); }
	}
	
	/// <summary>
	/// Refreshes every part of the unit select screen in one pass: the top bar, the unit images,
	/// the get button, the bottom units and counts, the totals and the highlight.
	/// </summary>
	private void _UpdateUnitSelectElements() {
		_UpdateATPLeft();
		_UpdateTopAttackText();
		_UpdateTopBarColor();
		_UpdateUnitImages();
		_UpdateGetButtonSprite();
		_UpdateGetButtonText();
		_UpdateBottomUnits();
		_UpdateBottomUnitImage();
		_UpdateBottomUnitCount();
		_UpdateTotalAttackPoints();
		_UpdateBottomUnitHighlight();
		_UpdateTopTextBar();
		_UpdateTopText();
	}
}
