/*
 * Runs four information popups on the unit selection screen (normal, scout, special and special
 * unit) and the remove buttons placed over chosen units. Each initializer finds the popup's child
 * transforms under m_unitSelectObj, caches their renderers, loads sprites with Resources.Load, and
 * adds a TapButton to the close button with start and end delegates. Showing a popup refreshes its
 * contents from _GetCurRace and m_curUnitPopupSelected, updates the hex images, activates it and
 * then shows the shared unit texts. A close tap counts only while m_state is POPUP, and hiding
 * sets m_state back to ACTIVE. Remove buttons are mapped to their unit roots in
 * m_removeButtonDictionary, and tapping one returns the unit, destroys both objects and refreshes
 * the totals.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class UnitSelectionManagerv2 : MonoBehaviour {
	/* NORMAL POPUP */

	private void _UpdateNormalPopup() {
		// The bar tint comes from the current race. A race outside these four cases leaves the
		// tint that the previous popup set.
		switch(_GetCurRace()) {
			case QuestManager.RACE.WBC:
				if(m_normalColorBarRenderer != null) {
					m_normalColorBarRenderer.color = m_wbcColor;
				}
				break;
			case QuestManager.RACE.BAC:
				if(m_normalColorBarRenderer != null) {
					m_normalColorBarRenderer.color = m_bacteriaColor;
				}
				break;
			case QuestManager.RACE.VIR:
				if(m_normalColorBarRenderer != null) {
					m_normalColorBarRenderer.color = m_virusColor;
				}
				break;
			case QuestManager.RACE.PAR:
				if(m_normalColorBarRenderer != null) {
					m_normalColorBarRenderer.color = m_parasiteColor;
				}
				break;
			default:
				break;
		}
		// The sprite arrays are indexed by the race enum's integer value, so each array needs one
		// entry per race, in enum order. Only BASIC and TANK change the sprite; any other
		// selection keeps the last one shown.
		if(m_normalRaceImage != null) {
			if(m_curUnitPopupSelected == CurUnitSelected.BASIC) {
				m_normalRaceImage.sprite = m_basicImagesSprite[(int)_GetCurRace()];
			} else if(m_curUnitPopupSelected == CurUnitSelected.TANK) {
				m_normalRaceImage.sprite = m_tankImagesSprite[(int)_GetCurRace()];
			}
		}
	}

	/// <summary>
	/// The contents are refreshed before SetActive, so the popup appears already filled in. If the
	/// popup transform was never found, the whole sequence is skipped.
	/// </summary>
	private void _ShowNormalPopup() {
		if(m_normalPopup != null) {
			_UpdateNormalPopup();
			_UpdateHexImage();
			m_normalPopup.gameObject.SetActive(true);
			_ShowUnitTypeText();
			_ShowUnitAttackText();
			_ShowUnitNameText();
		}
	}

	/// <summary>
	/// m_state becomes ACTIVE even when m_normalPopup is null, so the screen always leaves popup
	/// state here.
	/// </summary>
	private void _HideNormalPopup() {
		if(m_normalPopup != null) {
			_HideUnitTypeText();
			_HideUnitNameText();
			_HideUnitAttackText();
			_HideAllHex();
			m_normalPopup.gameObject.SetActive(false);
		}
		m_state = State.ACTIVE;
	}

	/// <summary>
	/// This runs when a close tap starts. Taps outside POPUP state are ignored, so a tap on a popup
	/// that is already closing does nothing. The hide itself happens in _OnNormalCloseButtonTapEnd.
	/// </summary>
	private void _OnNormalCloseButtonTap() {
		if(m_normalClosebutton == null || m_state != State.POPUP) {
			return;
		}

		_PlayButtonClickSound();
		m_normalClosebutton.OnPress();
	}

	/// <summary>
	/// This runs when the close tap ends and does the actual hide.
	/// </summary>
	private void _OnNormalCloseButtonTapEnd() {
		_HideNormalPopup();
	}
	/* END OF NORMAL POPUP */

	/* SCOUT POPUP */
	private void _InitializeScoutPopup() {
		// Without the selection root none of the lookups can run, so every scout field stays unset
		// and the null checks in the update methods skip them.
		if(m_unitSelectObj == null) {
			return;
		}

		// Each race gets two scout sprites, an action icon image and an action image. They are
		// loaded once here and swapped in by _UpdateScoutPopup.
		m_wbcScoutActionImageSprite = Resources.Load<Sprite>(WBC_SCOUT_ACTION_IMAGE);
		m_bacScoutActionImageSprite = Resources.Load<Sprite>(BAC_SCOUT_ACTION_IMAGE);
		m_virScoutActionImageSprite = Resources.Load<Sprite>(VIR_SCOUT_ACTION_IMAGE);
		m_parScoutActionImageSprite = Resources.Load<Sprite>(PAR_SCOUT_ACTION_IMAGE);

		m_wbcScoutActionSprite = Resources.Load<Sprite>(WBC_SCOUT_ACTION);
		m_bacScoutActionSprite = Resources.Load<Sprite>(BAC_SCOUT_ACTION);
		m_virScoutActionSprite = Resources.Load<Sprite>(VIR_SCOUT_ACTION);
		m_parScoutActionSprite = Resources.Load<Sprite>(PAR_SCOUT_ACTION);

		m_scoutPopup = m_unitSelectObj.transform.FindChild(SCOUT_POPUP);

		if(m_scoutPopup != null) {
			m_scoutCloseButtonObj = m_scoutPopup.FindChild("CloseButton");
			if(m_scoutCloseButtonObj != null) {
				// AddComponent attaches a new TapButton on every call, so this initializer is
				// meant to run once per popup.
				m_scoutCloseButton = m_scoutCloseButtonObj.gameObject.AddComponent<TapButton>();
				if(m_scoutCloseButton != null) {
					m_scoutCloseButton.Initialize();
					m_scoutCloseButton.SetStartDelegate(_OnScoutCloseButtonTap);
					m_scoutCloseButton.SetEndDelegate(_OnScoutCloseButtonTapEnd);
				}
			}

			// These children must exist under the popup, because the result of FindChild is used
			// without a null check. The later null checks only cover a child that exists but lacks
			// the component.
			m_scoutColorBarRenderer = m_scoutPopup.FindChild("BG/Petri_bar_changecolorpls").GetComponent<SpriteRenderer>();
			m_scoutRaceImage = m_scoutPopup.FindChild("RaceImage").GetComponent<SpriteRenderer>();
			m_scoutActionImageRenderer = m_scoutPopup.FindChild("ActionIconImage").GetComponent<SpriteRenderer>();
			m_scoutActionRenderer = m_scoutPopup.FindChild("ActionImage").GetComponent<SpriteRenderer>();
			m_scoutEffectText = m_scoutPopup.FindChild("EffectText").GetComponent<TextMesh>();

			// TextMesh has no sorting fields of its own, so the layer and order are set through
			// its renderer. Order 14 decides how the text stacks against other renderers on the
			// Popup layer.
			if(m_scoutEffectText != null) {
				m_scoutEffectText.renderer.sortingLayerName = "Popup";
				m_scoutEffectText.renderer.sortingOrder = 14;
			}
		}
	}

	/// <summary>
	/// Picks the effect text by race. An unmatched race keeps the previous text.
	/// </summary>
	private void _UpdateScoutEffectText() {
		switch(_GetCurRace()) {
			case QuestManager.RACE.WBC:
				if(m_scoutEffectText != null) {
					m_scoutEffectText.text = WBC_SCOUT_EFFECT_TEXT;
				}
				break;
			case QuestManager.RACE.BAC:
				if(m_scoutEffectText != null) {
					m_scoutEffectText.text = BAC_SCOUT_EFFECT_TEXT;
				}
				break;
			case QuestManager.RACE.VIR:
				if(m_scoutEffectText != null) {
					m_scoutEffectText.text = VIR_SCOUT_EFFECT_TEXT;
				}
				break;
			case QuestManager.RACE.PAR:
				if(m_scoutEffectText != null) {
					m_scoutEffectText.text = PAR_SCOUT_EFFECT_TEXT;
				}
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// For each race this sets three things together: the bar tint, the action icon sprite and the
	/// action sprite. The default case changes none of them.
	/// </summary>
	private void _UpdateScoutPopup() {
		switch(_GetCurRace()) {
			case QuestManager.RACE.WBC:
				if(m_scoutColorBarRenderer != null) {
					m_scoutColorBarRenderer.color = m_wbcColor;
				}
				if(m_scoutActionImageRenderer != null) {
					m_scoutActionImageRenderer.sprite = m_wbcScoutActionImageSprite;
				}
				if(m_scoutActionRenderer != null) {
					m_scoutActionRenderer.sprite = m_wbcScoutActionSprite;
				}
				break;
			case QuestManager.RACE.BAC:
				if(m_scoutColorBarRenderer != null) {
					m_scoutColorBarRenderer.color = m_bacteriaColor;
				}
				if(m_scoutActionImageRenderer != null) {
					m_scoutActionImageRenderer.sprite = m_bacScoutActionImageSprite;
				}
				if(m_scoutActionRenderer != null) {
					m_scoutActionRenderer.sprite = m_bacScoutActionSprite;
				}
				break;
			case QuestManager.RACE.VIR:
				if(m_scoutColorBarRenderer != null) {
					m_scoutColorBarRenderer.color = m_virusColor;
				}
				if(m_scoutActionImageRenderer != null) {
					m_scoutActionImageRenderer.sprite = m_virScoutActionImageSprite;
				}
				if(m_scoutActionRenderer != null) {
					m_scoutActionRenderer.sprite = m_virScoutActionSprite;
				}
				break;
			case QuestManager.RACE.PAR:
				if(m_scoutColorBarRenderer != null) {
					m_scoutColorBarRenderer.color = m_parasiteColor;
				}
				if(m_scoutActionImageRenderer != null) {
					m_scoutActionImageRenderer.sprite = m_parScoutActionImageSprite;
				}
				if(m_scoutActionRenderer != null) {
					m_scoutActionRenderer.sprite = m_parScoutActionSprite;
				}
				break;
			default:
				break;
		}
		// Unlike the normal popup, the scout race image does not depend on m_curUnitPopupSelected;
		// it always comes from m_scoutImagesSprite at the race index.
		if(m_scoutRaceImage != null) {
			m_scoutRaceImage.sprite = m_scoutImagesSprite[(int)_GetCurRace()];
		}
		// The effect text is refreshed last, so a single call updates the whole popup.
		_UpdateScoutEffectText();
	}

	/// <summary>
	/// Uses the same refresh, hex, activate and text sequence as the normal popup.
	/// </summary>
	private void _ShowScoutPopup() {
		if(m_scoutPopup != null) {
			_UpdateScoutPopup();
			_UpdateHexImage();
			m_scoutPopup.gameObject.SetActive(true);
			_ShowUnitTypeText();
			_ShowUnitAttackText();
			_ShowUnitNameText();
		}
	}

	/// <summary>
	/// Resets m_state to ACTIVE whether or not the popup was found.
	/// </summary>
	private void _HideScoutPopup() {
		if(m_scoutPopup != null) {
			_HideUnitTypeText();
			_HideUnitNameText();
			_HideUnitAttackText();
			_HideAllHex();
			m_scoutPopup.gameObject.SetActive(false);
		}
		m_state = State.ACTIVE;
	}

	/// <summary>
	/// Uses the same POPUP-state guard as the other close buttons; the hide runs from
	/// _OnScoutCloseButtonTapEnd.
	/// </summary>
	private void _OnScoutCloseButtonTap() {
		if(m_scoutCloseButton == null || m_state != State.POPUP) {
			return;
		}

		_PlayButtonClickSound();
		m_scoutCloseButton.OnPress();
	}
	
	private void _OnScoutCloseButtonTapEnd() {
		_HideScoutPopup();
	}
	/* END OF SCOUT POPUP */

	/* SUPPORT POPUP */
	private void _InitializeSpecialPopup() {
		// Only WBC and BAC get a special action icon. The unit effect and area effect label
		// sprites are shared by all races.
		if(m_unitSelectObj == null) {
			return;
		}

		m_wbcSpecialActionImageSprite = Resources.Load<Sprite>(WBC_SPECIAL_ACTION_IMAGE);
		m_bacSpecialActionImageSprite = Resources.Load<Sprite>(BAC_SPECIAL_ACTION_IMAGE);
		m_unitEffectTextImageSprite = Resources.Load<Sprite>(UNIT_EFFECT_TEXT_IMAGE);
		m_areaEffectTextImageSprite = Resources.Load<Sprite>(AREA_EFFECT_TEXT_IMAGE);

		m_specialPopup = m_unitSelectObj.transform.FindChild(SPECIAL_POPUP);

		if(m_specialPopup != null) {
			m_specialCloseButtonObj = m_specialPopup.FindChild("CloseButton");
			if(m_specialCloseButtonObj != null) {
				m_specialCloseButton = m_specialCloseButtonObj.gameObject.AddComponent<TapButton>();
				if(m_specialCloseButton != null) {
					m_specialCloseButton.Initialize();
					m_specialCloseButton.SetStartDelegate(_OnSpecialCloseButtonTap);
					m_specialCloseButton.SetEndDelegate(_OnSpecialCloseButtonTapEnd);
				}
			}

			m_specialColorBarRenderer = m_specialPopup.FindChild("BG/Petri_bar_changecolorpls").GetComponent<SpriteRenderer>();
			m_specialRaceImage = m_specialPopup.FindChild("RaceImage").GetComponent<SpriteRenderer>();
			m_specialActionImageRenderer = m_specialPopup.FindChild("ActionIconImage").GetComponent<SpriteRenderer>();
			m_specialActionRenderer = m_specialPopup.FindChild("ActionImage").GetComponent<SpriteRenderer>();
			m_effectText = m_specialPopup.FindChild("EffectText").GetComponent<TextMesh>();

			if(m_effectText != null) {
				m_effectText.renderer.sortingLayerName = "Popup";
				m_effectText.renderer.sortingOrder = 14;
			}
		}
	}

	/// <summary>
	/// Picks the special effect text by race. An unmatched race keeps the previous text.
	/// </summary>
	private void _UpdateEffectText() {
		switch(_GetCurRace()) {
			case QuestManager.RACE.WBC:
				if(m_effectText != null) {
					m_effectText.text = WBC_SPECIAL_EFFECT_TEXT;
				}
				break;
			case QuestManager.RACE.BAC:
				if(m_effectText != null) {
					m_effectText.text = BAC_SPECIAL_EFFECT_TEXT;
				}
				break;
			case QuestManager.RACE.VIR:
				if(m_effectText != null) {
					m_effectText.text = VIR_SPECIAL_EFFECT_TEXT;
				}
				break;
			case QuestManager.RACE.PAR:
				if(m_effectText != null) {
					m_effectText.text = PAR_SPECIAL_EFFECT_TEXT;
				}
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// WBC and BAC show their icon with the area effect label. VIR and PAR clear the icon to null,
	/// which draws nothing, and show the unit effect label. For example, VIR gets m_virusColor, no
	/// icon, m_unitEffectTextImageSprite and m_supportImagesSprite[(int)VIR].
	/// </summary>
	private void _UpdateSpecialPopup() {
		switch(_GetCurRace()) {
			case QuestManager.RACE.WBC:
				if(m_specialColorBarRenderer != null) {
					m_specialColorBarRenderer.color = m_wbcColor;
				}
				if(m_specialActionImageRenderer != null) {
					m_specialActionImageRenderer.sprite = m_wbcSpecialActionImageSprite;
				}
				if(m_specialActionRenderer != null) {
					m_specialActionRenderer.sprite = m_areaEffectTextImageSprite;
				}
				break;
			case QuestManager.RACE.BAC:
				if(m_specialColorBarRenderer != null) {
					m_specialColorBarRenderer.color = m_bacteriaColor;
				}
				if(m_specialActionImageRenderer != null) {
					m_specialActionImageRenderer.sprite = m_bacSpecialActionImageSprite;
				}
				if(m_specialActionRenderer != null) {
					m_specialActionRenderer.sprite = m_areaEffectTextImageSprite;
				}
				break;
			case QuestManager.RACE.VIR:
				if(m_specialColorBarRenderer != null) {
					m_specialColorBarRenderer.color = m_virusColor;
				}
				if(m_specialActionImageRenderer != null) {
					m_specialActionImageRenderer.sprite = null;
				}
				if(m_specialActionRenderer != null) {
					m_specialActionRenderer.sprite = m_unitEffectTextImageSprite;
				}
				break;
			case QuestManager.RACE.PAR:
				if(m_specialColorBarRenderer != null) {
					m_specialColorBarRenderer.color = m_parasiteColor;
				}
				if(m_specialActionImageRenderer != null) {
					m_specialActionImageRenderer.sprite = null;
				}
				if(m_specialActionRenderer != null) {
					m_specialActionRenderer.sprite = m_unitEffectTextImageSprite;
				}
				break;
			default:
				break;
		}
		// The race image always comes from m_supportImagesSprite at the race's integer index,
		// whatever the current selection.
		if(m_specialRaceImage != null) {
			m_specialRaceImage.sprite = m_supportImagesSprite[(int)_GetCurRace()];
		}
		_UpdateEffectText();
	}

	/// <summary>
	/// Uses the same order as the other popups: refresh, hex images, activate, then the shared
	/// texts.
	/// </summary>
	private void _ShowSpecialPopup() {
		if(m_specialPopup != null) {
			_UpdateSpecialPopup();
			_UpdateHexImage();
			m_specialPopup.gameObject.SetActive(true);
			_ShowUnitTypeText();
			_ShowUnitAttackText();
			_ShowUnitNameText();
		}
	}

	/// <summary>
	/// Clears the shared texts and hex images before deactivating, then leaves POPUP state.
	/// </summary>
	private void _HideSpecialPopup() {
		if(m_specialPopup != null) {
			_HideUnitTypeText();
			_HideUnitNameText();
			_HideUnitAttackText();
			_HideAllHex();
			m_specialPopup.gameObject.SetActive(false);
		}
		m_state = State.ACTIVE;
	}

	/// <summary>
	/// Close taps are ignored unless a popup is open; hiding waits for the end delegate.
	/// </summary>
	private void _OnSpecialCloseButtonTap() {
		if(m_specialCloseButton == null || m_state != State.POPUP) {
			return;
		}

		_PlayButtonClickSound();
		m_specialCloseButton.OnPress();
	}
	
	/// <summary>
	/// This runs when the close tap ends and hides the special popup.
	/// </summary>
	private void _OnSpecialCloseButtonTapEnd() {
		_HideSpecialPopup();
	}
	/* END OF SUPPORT POPUP */

	/* UNIQUE UNIT POPUP */
	private void _InitializeSpecialUnitPopup() {
		// This popup has no action sprites. It caches only the color bar, the race image and the
		// effect text.
		if(m_unitSelectObj == null) {
			return;
		}

		// The close button is wired the same way as in the other popups, with a start delegate for
		// feedback and an end delegate for hiding.
		m_specialUnitPopup = m_unitSelectObj.transform.FindChild(SPECIAL_UNIT_POPUP);
		
		if(m_specialUnitPopup != null) {
			m_specialUnitCloseButtonObj = m_specialUnitPopup.FindChild("CloseButton");
			if(m_specialUnitCloseButtonObj != null) {
				m_specialUnitCloseButton = m_specialUnitCloseButtonObj.gameObject.AddComponent<TapButton>();
				if(m_specialUnitCloseButton != null) {
					m_specialUnitCloseButton.Initialize();
					m_specialUnitCloseButton.SetStartDelegate(_OnSpecialUnitCloseButtonTap);
					m_specialUnitCloseButton.SetEndDelegate(_OnSpecialUnitCloseButtonTapEnd);
				}
			}
			
			m_specialUnitColorBarRenderer = m_specialUnitPopup.FindChild("BG/Petri_bar_changecolorpls").GetComponent<SpriteRenderer>();
			m_specialUnitRaceImage = m_specialUnitPopup.FindChild("RaceImage").GetComponent<SpriteRenderer>();
			m_specialUnitEffectText = m_specialUnitPopup.FindChild("EffectText").GetComponent<TextMesh>();
			
			if(m_specialUnitEffectText != null) {
				m_specialUnitEffectText.renderer.sortingLayerName = "Popup";
				m_specialUnitEffectText.renderer.sortingOrder = 14;
			}
		}
	}

	/// <summary>
	/// Only PAR has text here, and only for BASIC or TANK. Every other race or selection sets the
	/// text to string.Empty, so no text from an earlier popup stays visible.
	/// </summary>
	private void _UpdateSpecialUnitEffectText() {
		switch(_GetCurRace()) {
			case QuestManager.RACE.PAR:
			if(m_curUnitPopupSelected == CurUnitSelected.BASIC) {
				if(m_specialUnitEffectText != null) {
					m_specialUnitEffectText.text = PAR_BASIC_SPECIAL_EFFECT_TEXT;
				}
			} else if(m_curUnitPopupSelected == CurUnitSelected.TANK) {
				if(m_specialUnitEffectText != null) {
					m_specialUnitEffectText.text = PAR_TANK_SPECIAL_EFFECT_TEXT;
				}
			} else {
				if(m_specialUnitEffectText != null) {
					m_specialUnitEffectText.text = string.Empty;
				}
			}
			break;
			default:
				if(m_specialUnitEffectText != null) {
					m_specialUnitEffectText.text = string.Empty;
				}
				break;
		}
	}

	/// <summary>
	/// The tint comes from the race. An unmatched race keeps the previous tint.
	/// </summary>
	private void _UpdateSpecialUnitPopup() {
		switch(_GetCurRace()) {
			case QuestManager.RACE.WBC:
				if(m_specialUnitColorBarRenderer != null) {
					m_specialUnitColorBarRenderer.color = m_wbcColor;
				}
				break;
			case QuestManager.RACE.BAC:
				if(m_specialUnitColorBarRenderer != null) {
					m_specialUnitColorBarRenderer.color = m_bacteriaColor;
				}
				break;
			case QuestManager.RACE.VIR:
				if(m_specialUnitColorBarRenderer != null) {
					m_specialUnitColorBarRenderer.color = m_virusColor;
				}
				break;
			case QuestManager.RACE.PAR:
				if(m_specialUnitColorBarRenderer != null) {
					m_specialUnitColorBarRenderer.color = m_parasiteColor;
				}
				break;
			default:
				break;
		}
		// Works like the normal popup: the basic or tank sprite array is indexed by race, and any
		// other selection leaves the sprite unchanged.
		if(m_specialUnitRaceImage != null) {
			if(m_curUnitPopupSelected == CurUnitSelected.BASIC) {
				m_specialUnitRaceImage.sprite = m_basicImagesSprite[(int)_GetCurRace()];
			} else if(m_curUnitPopupSelected == CurUnitSelected.TANK) {
				m_specialUnitRaceImage.sprite = m_tankImagesSprite[(int)_GetCurRace()];
			}
		}
		_UpdateSpecialUnitEffectText();
	}
	
	/// <summary>
	/// Refreshes the contents, which include the effect text, before the popup becomes visible.
	/// </summary>
	private void _ShowSpecialUnitPopup() {
		if(m_specialUnitPopup != null) {
			_UpdateSpecialUnitPopup();
			_UpdateHexImage();
			m_specialUnitPopup.gameObject.SetActive(true);
			_ShowUnitTypeText();
			_ShowUnitAttackText();
			_ShowUnitNameText();
		}
	}
	
	/// <summary>
	/// Sets m_state back to ACTIVE even when the popup transform is missing.
	/// </summary>
	private void _HideSpecialUnitPopup() {
		if(m_specialUnitPopup != null) {
			_HideUnitTypeText();
			_HideUnitNameText();
			_HideUnitAttackText();
			_HideAllHex();
			m_specialUnitPopup.gameObject.SetActive(false);
		}
		m_state = State.ACTIVE;
	}
	
	/// <summary>
	/// Acts only in POPUP state and passes the press to the close button; hiding happens when the
	/// tap ends.
	/// </summary>
	private void _OnSpecialUnitCloseButtonTap() {
		if(m_specialUnitCloseButton == null || m_state != State.POPUP) {
			return;
		}
		
		_PlayButtonClickSound();
		m_specialUnitCloseButton.OnPress();
	}
	
	private void _OnSpecialUnitCloseButtonTapEnd() {
		_HideSpecialUnitPopup();
	}
	/* END OF SPECIAL UNIT POPUP */

	/* REMOVE TAP BUTTON */
	private void _InitializeRemoveTapButton() {
		// The prefab is loaded only the first time; later calls keep the cached prefab.
		if(m_removeButtonPrefab == null) {
			m_removeButtonPrefab = Resources.Load(REMOVE_BUTTON_PATH) as GameObject;
		}
	}

	/// <summary>
	/// Creates one remove button for a placed unit. The unit's world position is projected to
	/// screen space with the main camera and then back into the UI camera's world space. The depth
	/// from the main camera is reused as the UI depth, and m_removeButtonOffset is added so the
	/// button sits beside the unit on screen.
	/// </summary>
	public void SetTapButtonList(GameObject unitRoot, GameObject unit) {
		GameObject removeButtonObj = Instantiate(m_removeButtonPrefab) as GameObject;
		if(removeButtonObj != null) {
			Vector3 screenPos = m_mainCamera.WorldToScreenPoint(unit.transform.position);
			Vector3 worldPos = m_uiCamera.ScreenToWorldPoint(screenPos);
			worldPos += m_removeButtonOffset;
			removeButtonObj.transform.position = worldPos;
			TapButton tButt = removeButtonObj.gameObject.AddComponent<TapButton>();
			if(tButt != null) {
				tButt.Initialize();
				tButt.SetStartDelegate(_OnRemoveButtonListTap);
				tButt.SetEndDelegate(_OnRemoveButtonListTapEnd);
				m_removeButtonList.Add(tButt);
			}
			// The button is the key that leads back to the unit root when it is tapped; each
			// button can be added only once, because Dictionary.Add throws on a duplicate key.
			m_removeButtonDictionary.Add(tButt, unitRoot);
		}
	}

	/// <summary>
	/// Each remove button's UpdateButton gets the frame delta from this loop.
	/// </summary>
	private void _UpdateTapButtonList(float deltaTime) {
		for(int i = 0; i < m_removeButtonList.Count; i++) {
			m_removeButtonList[i].UpdateButton(deltaTime);
		}
	}

	/// <summary>
	/// All remove buttons share this delegate, so _SetCurPressedButton first works out which button
	/// was tapped and stores it in m_curPressedButton.
	/// </summary>
	private void _OnRemoveButtonListTap() {
		_SetCurPressedButton();
		_PlayButtonClickSound();
		if(m_curPressedButton != null) {
			TapButton tButton = m_curPressedButton.GetComponent<TapButton>();
			if(tButton != null) {
				tButton.OnPress();
			}
		}
	}
	
	/// <summary>
	/// The order matters. _ReturnSummonedUnits reads unitRoot's name and children, so it runs
	/// before Destroy. The list entry is removed so _UpdateTapButtonList stops updating a button
	/// that is being destroyed.
	/// </summary>
	private void _OnRemoveButtonListTapEnd() {
		TapButton tButton = m_curPressedButton.GetComponent<TapButton>();
		if(tButton != null) {
			GameObject unitRoot = m_removeButtonDictionary[tButton];

			_ReturnSummonedUnits(unitRoot);

			if(m_removeButtonDictionary.ContainsKey(tButton)) {
				m_removeButtonDictionary.Remove(tButton);
			}
			Destroy(unitRoot);

			TapButton tb = tButton;
			if(m_removeButtonList.Contains(tb)) {
				m_removeButtonList.Remove(tb);
			}
			Destroy(tButton.gameObject);
			tButton = null;
			// The bottom bar and the total points are refreshed once the unit and its button are
			// gone.
			_UpdateBottomConfirmUnit();
			_UpdateTotalAttackPoints();
		}
	}

	/// <summary>
	/// The unit kind is taken from the first word of the root's name, split on spaces and tabs. For
	/// example, "BAC_LEGIO x" gives words[0] "BAC_LEGIO", so the tank count goes up by one and the
	/// type is TANK. A name that matches no case changes no count and leaves the type as NONE.
	/// </summary>
	private void _ReturnSummonedUnits(GameObject gameObject) {
		char[] delimiterChars = {' ', '\t'};
		string[] words = gameObject.name.Split(delimiterChars);
		CurUnitSelected unitType = CurUnitSelected.NONE;
		switch(words[0]) {
			case "WBC_TCELL":
			case "BAC_LISTE":
			case "VIR_PARVO":
			case "PAR_PLASM":
				m_basicUnitCount++;
				unitType = CurUnitSelected.BASIC;
				break;
			case "WBC_MACRO":
			case "BAC_LEGIO":
			case "VIR_ROTAV":
			case "PAR_AFTRY":
				m_tankUnitCount++;
				unitType = CurUnitSelected.TANK;
				break;
			case "WBC_NETRO":
			case "BAC_STAUR":
			case "VIR_PICOR":
			case "PAR_AMOEB":
				m_supportUnitCount++;
				unitType = CurUnitSelected.SUPPORT;
				break;
			case "WBC_BCELL":
			case "BAC_STPYO":
			case "VIR_RUBIV":
			case "PAR_TRICH":
				m_scoutUnitCount++;
				unitType = CurUnitSelected.SCOUT;
				break;
		}

		// The counts have changed, so the bottom bar's counts, units, images and the total points
		// are redrawn.
		_UpdateBottomUnitCount();
		_UpdateBottomUnits();
		_UpdateTotalAttackPoints();
		_UpdateBottomUnitImage();
		
		// Unitbase is searched on the root and its children. When one is found, it goes back to
		// the player under the type found above.
		Unitbase unit = gameObject.GetComponentInChildren<Unitbase>();
		if(unit != null) {
			_ReturnUnitToPlayer(unitType, unit);
		}
	}
	/* END OF REMOVE TAP BUTTON */

	private void _UpdateUnitSelectElements() {
		// Redraws the whole selection screen for the current race and selection. The remove path
		// calls only the bottom-bar and total-point subset of these methods.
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

	/// <summary>
	/// One highlight sprite per race is shared by all four bottom slots. An unmatched race sets
	/// null, which clears every highlight.
	/// </summary>
	private void _UpdateBottomUnitHighlight() {
		Sprite spriteColor = null;
		switch(_GetCurRace()) {
			case QuestManager.RACE.WBC:
				spriteColor = m_wbcHighlightSprite;
				break;
			case QuestManager.RACE.BAC:
				spriteColor = m_bacHighlightSprite;
				break;
			case QuestManager.RACE.VIR:
				spriteColor = m_virHighlightSprite;
				break;
			case QuestManager.RACE.PAR:
				spriteColor = m_parHighlightSprite;
				break;
			default:
				break;
		}
		if(m_bottomBasicHighlightRenderer != null) {
			m_bottomBasicHighlightRenderer.sprite = spriteColor;
		}
		if(m_bottomTankHighlightRenderer != null) {
			m_bottomTankHighlightRenderer.sprite = spriteColor;
		}
		if(m_bottomSupportHighlightRenderer != null) {
			m_bottomSupportHighlightRenderer.sprite = spriteColor;
		}
		if(m_bottomScoutHighlightRenderer != null) {
			m_bottomScoutHighlightRenderer.sprite = spriteColor;
		}
	}
}
