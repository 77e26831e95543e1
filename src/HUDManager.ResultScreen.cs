/*
 * Builds and runs the end-of-match result screen, along with the sound-effects mute toggle.
 * _InitializeResult loads the result prefab from Resources and instantiates it. It then looks up
 * its child objects, attaches TapButton components to the buttons, fills in the winner and loser
 * visuals through SetInfo, and plays the prefab's intro animation. The shared flag m_isTransition
 * blocks presses on the FB, Next and Rematch buttons. It is cleared either by _UpdateResultButtons
 * once the "ResultStart" clip stops, or by a second tap on the transition button. m_winningPlayer,
 * set in SetInfo, decides which side gets the winner title, hex and mini-hex animation, and which
 * final map view Next opens.
 */
using UnityEngine;

public partial class HUDManager : MonoBehaviour {
	/// <summary>
	/// Flips the mute flag, applies it to the sound manager, updates the button's colour, collider
	/// centre and icon, and stores the result. Without a data manager it returns before flipping,
	/// so the flag, the sound and the visuals all stay as they were.
	/// </summary>
	private void _OnSFXTapEnd()
	{
		if(m_dataManager == null)
			return;
		
		m_bIsSFXMuted = !m_bIsSFXMuted;
		m_soundManager.ToggleSound(!m_bIsSFXMuted);

		if(!m_bIsSFXMuted)
		{
			m_sfxButtonRenderer.color = m_onSfxColor;
			m_sfxButtonCollider.center = m_sfxColliderOnPos;
			m_sfxIconRenderer.sprite = m_sfxOnSprite;
			// The click plays only when unmuting, after ToggleSound has turned sound back on;
			// muting is silent.
			_PlayButtonClickSound();
		}
		else	
		{
			m_sfxButtonRenderer.color = m_offSfxColor;
			m_sfxButtonCollider.center = m_sfxColliderOffPos;
			m_sfxIconRenderer.sprite = m_sfxOffSprite;
		}

		// Every toggle is written to the data manager and saved straight away, not only when the
		// screen closes.
		m_dataManager.IsSFXMuted = m_bIsSFXMuted;
		m_dataManager.Save();
	}

	/// <summary>
	/// If the prefab fails to load or instantiate, nothing else runs and m_resultObj keeps whatever
	/// value it had. The _Initialize* calls all search children of m_resultObj, so they must follow
	/// the instantiation.
	/// </summary>
	void _InitializeResult()
	{
		GameObject mainResultPrefab;
		
		mainResultPrefab = Resources.Load(MAIN_RESULT_PATH) as GameObject;

		if(mainResultPrefab != null)
		{
			m_resultObj = Instantiate(mainResultPrefab) as GameObject;

			if(m_resultObj != null)
			{
				// The scale is written back through a Vector2, which keeps x and y and sets z to
				// 0, for aspect ratios of 1.59 and above.
				if(Main.Instance.CameraAspectRatio >= 1.59f)
				{
					Vector2 resultObjLocalScale = m_resultObj.transform.localScale;
					
					m_resultObj.transform.localScale = resultObjLocalScale;
				}

				_InitializeAnchorObjects();
				_InitializeFBButton();
				_InitializeNextButton();
				_InitializeRematchButton();

				_InitializeTurnsTakenText();
				_InitializeCompletionTimeText();
				_InitializeStatus();
				_InitializeRemainUnitText();
				_InitializeTitleText();
				_InitializePlayerLabelText();
				_InitializeRaceResultsHex();
				_InitializeRaceResultsLogo();
				_InitializeFinalButtons();
				_InitializeFinalMapButtons();
				_InitializeResultTransButtons();
				
				// m_isTransition starts true, so FB, Next and Rematch presses are ignored while
				// the intro plays. m_AnimationResultStarted stays false until the intro is
				// actually started below.
				m_isTransition = true;
				m_AnimationResultStarted = false;
				m_isShowingMapResult = false;
				
				// SetInfo runs after the initializers, so it writes into the freshly instantiated
				// result object rather than an older one.
				SetInfo();

				// Parenting happens after all setup, so the result object hangs under this HUD
				// object.
				m_resultObj.transform.parent = gameObject.transform;

				// m_AnimationResultStarted becomes true only when an Animation component exists.
				// That flag is one of the conditions _UpdateResultButtons needs before it ends the
				// transition.
				if(m_resultObj.transform.GetComponent<Animation>() != null)
				{
					m_resultObj.transform.GetComponent<Animation>().Play();
					m_AnimationResultStarted = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Clearing the field lets later null checks on m_resultObj see that no result screen exists.
	/// </summary>
	void DestroyResultScreen()
	{
		if(m_resultObj != null)
		{
			Destroy(m_resultObj);
			m_resultObj = null;
		}
	}
	
	/// <summary>
	/// Works out the winner and sets the title, race logos, race hexes and status colour for both
	/// sides.
	/// </summary>
	public void SetInfo()
	{
		SetRemainingUnitText();

		// A surrender overrides the unit manager's winner: the player whose turn it is loses. For
		// example, a surrender on turn 1 makes player 2 the winner. A turn value other than 1 or 2
		// keeps the unit manager's winner.
		m_winningPlayer = UnitManager.Instance.Winner;

		if(m_bIsSurrendered)
		{
			//if current player surrendered declare other player the winner
			if(GameManager.Instance.GetPlayerTurn() == 1)
				m_winningPlayer = 2;
			else if(GameManager.Instance.GetPlayerTurn() == 2)
				m_winningPlayer = 1;
			
			// NotifySurrender is sent each time SetInfo runs while m_bIsSurrendered is set.
			GameManager.Instance.NotifySurrender();
		}
		
		// The winner's side gets a title, a logo and a race hex indexed 0 to 3 for WBC, BAC, VIR
		// and PAR. The loser's side gets only its logo and hex index 4. Example: P2 wins as VIR
		// against P1 as BAC. This gives SetTitleText(2,2), right logo 2, right hex 2, left logo 1,
		// left hex 4 and SetStatusColor(2). A winner value other than 1 or 2 changes none of
		// these.
		if(m_winningPlayer == 1)
		{
			switch(QuestManager.Instance.P1Race)
			{
			case QuestManager.RACE.WBC:
				SetTitleText(1,0);
				SetRaceResultLogo(ref m_raceResultsLogoRendererLeft,0); 
				SetRaceHex(ref m_raceResultsHexRendererLeft,0); 
				break;
			case QuestManager.RACE.BAC:
				SetTitleText(1,1);
				SetRaceResultLogo(ref m_raceResultsLogoRendererLeft,1); 
				SetRaceHex(ref m_raceResultsHexRendererLeft,1); 
				break;
			case QuestManager.RACE.VIR: 
				SetTitleText(1,2);
				SetRaceResultLogo(ref m_raceResultsLogoRendererLeft,2); 
				SetRaceHex(ref m_raceResultsHexRendererLeft,2); 
				break;
			case QuestManager.RACE.PAR:
				SetTitleText(1,3);
				SetRaceResultLogo(ref m_raceResultsLogoRendererLeft,3); 
				SetRaceHex(ref m_raceResultsHexRendererLeft,3); 
				break;
			default:
				break;
			}

			// This loser switch has no default, so a race outside the four leaves the right logo
			// as it was, while the right hex is still set to 4.
			switch(QuestManager.Instance.P2Race)
			{
			case QuestManager.RACE.WBC:
				SetRaceResultLogo(ref m_raceResultsLogoRendererRight,0);
				break;
			case QuestManager.RACE.BAC:
				SetRaceResultLogo(ref m_raceResultsLogoRendererRight,1);
				break;
			case QuestManager.RACE.VIR:
				SetRaceResultLogo(ref m_raceResultsLogoRendererRight,2);
				break;
			case QuestManager.RACE.PAR:
				SetRaceResultLogo(ref m_raceResultsLogoRendererRight,3);
				break;
			}

			SetRaceHex(ref m_raceResultsHexRendererRight,4);
			SetStatusColor(1);
		}
		else if(m_winningPlayer == 2)
		{
			switch(QuestManager.Instance.P2Race)
			{
			case QuestManager.RACE.WBC:
				SetTitleText(2,0);
				SetRaceResultLogo(ref m_raceResultsLogoRendererRight,0);
				SetRaceHex(ref m_raceResultsHexRendererRight,0);
				break;
			case QuestManager.RACE.BAC:
				SetTitleText(2,1);
				SetRaceResultLogo(ref m_raceResultsLogoRendererRight,1);
				SetRaceHex(ref m_raceResultsHexRendererRight,1); 
				break;
			case QuestManager.RACE.VIR:
				SetTitleText(2,2);
				SetRaceResultLogo(ref m_raceResultsLogoRendererRight,2);
				SetRaceHex(ref m_raceResultsHexRendererRight,2); 
				break;
			case QuestManager.RACE.PAR:
				SetTitleText(2,3);
				SetRaceResultLogo(ref m_raceResultsLogoRendererRight,3);
				SetRaceHex(ref m_raceResultsHexRendererRight,3); 
				break;
			default:
				break;
			}

			// Mirrors the player 1 branch with the sides swapped: the loser on the left gets its
			// race logo and hex 4.
			switch(QuestManager.Instance.P1Race)
			{
			case QuestManager.RACE.WBC:
				SetRaceResultLogo(ref m_raceResultsLogoRendererLeft,0);
				break;
			case QuestManager.RACE.BAC:
				SetRaceResultLogo(ref m_raceResultsLogoRendererLeft,1);
				break;
			case QuestManager.RACE.VIR:
				SetRaceResultLogo(ref m_raceResultsLogoRendererLeft,2);
				break;
			case QuestManager.RACE.PAR:
				SetRaceResultLogo(ref m_raceResultsLogoRendererLeft,3);
				break;
			}

			SetRaceHex(ref m_raceResultsHexRendererLeft,4);
			SetStatusColor(2);
		}
	}
	
	/// <summary>
	/// Turns on the same set of objects that _HideResultsComplete turns off, so a new result
	/// element has to be added to both lists. The container objects and the final map buttons are
	/// not touched here.
	/// </summary>
	private void _ShowResultsComplete()
	{
		m_finalMapHolderP1Obj.gameObject.SetActive(true);
		m_finalMapHolderP2Obj.gameObject.SetActive(true);
		m_titleObj.gameObject.SetActive(true);
		m_playerLabelObj.gameObject.SetActive(true);
		m_statusObj.gameObject.SetActive(true);
		m_remainTextLeft.gameObject.SetActive(true);
		m_remainTextRight.gameObject.SetActive(true);
		m_completionTimeObj.gameObject.SetActive(true);
		m_turnsTakenObj.gameObject.SetActive(true);
		m_raceResultsHexRendererLeft.gameObject.SetActive(true);
		m_raceResultsHexRendererRight.gameObject.SetActive(true);
		m_raceResultsLogoRendererLeft.gameObject.SetActive(true);
		m_raceResultsLogoRendererRight.gameObject.SetActive(true);
		m_finalRematchButtonObj.gameObject.SetActive(true);
		m_finalExitButtonObj.gameObject.SetActive(true);
		m_finalLabelObj.gameObject.SetActive(true);
		m_finalHexObj.gameObject.SetActive(true);
		m_finalHexLogoObj.gameObject.SetActive(true);
		m_fbButtonObj.gameObject.SetActive(true);
		m_rematchButtonObj.gameObject.SetActive(true);
		m_nextButtonObj.gameObject.SetActive(true);
		
		m_overlayBGGameObj.SetActive(true);
		m_overlayBlackGameObj.SetActive(true);
		m_overlayWhiteGameObj.SetActive(true);

		m_remainLabelLeft.gameObject.SetActive(true);
		m_remainLabelRight.gameObject.SetActive(true);
		m_remainLine.gameObject.SetActive(true);
	}

	/// <summary>
	/// Exact counterpart of _ShowResultsComplete; keep the two lists matched.
	/// </summary>
	private void _HideResultsComplete()
	{
		m_finalMapHolderP1Obj.gameObject.SetActive(false);
		m_finalMapHolderP2Obj.gameObject.SetActive(false);
		m_titleObj.gameObject.SetActive(false);
		m_playerLabelObj.gameObject.SetActive(false);
		m_statusObj.gameObject.SetActive(false);
		m_remainTextLeft.gameObject.SetActive(false);
		m_remainTextRight.gameObject.SetActive(false);
		m_completionTimeObj.gameObject.SetActive(false);
		m_turnsTakenObj.gameObject.SetActive(false);
		m_raceResultsHexRendererLeft.gameObject.SetActive(false);
		m_raceResultsHexRendererRight.gameObject.SetActive(false);
		m_raceResultsLogoRendererLeft.gameObject.SetActive(false);
		m_raceResultsLogoRendererRight.gameObject.SetActive(false);
		m_finalRematchButtonObj.gameObject.SetActive(false);
		m_finalExitButtonObj.gameObject.SetActive(false);
		m_finalLabelObj.gameObject.SetActive(false);
		m_finalHexObj.gameObject.SetActive(false);
		m_finalHexLogoObj.gameObject.SetActive(false);
		m_fbButtonObj.gameObject.SetActive(false);
		m_rematchButtonObj.gameObject.SetActive(false);
		m_nextButtonObj.gameObject.SetActive(false);
		
		m_overlayBGGameObj.SetActive(false);
		m_overlayBlackGameObj.SetActive(false);
		m_overlayWhiteGameObj.SetActive(false);
		
		m_remainLabelLeft.gameObject.SetActive(false);
		m_remainLabelRight.gameObject.SetActive(false);
		m_remainLine.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Finds the four anchor children and places each on a screen edge by converting viewport
	/// points through the UI camera at depth 10. For example, (0, 0.5) is the middle of the left
	/// edge. The top anchor takes m_currentResolutionHeight as its viewport y, while the other
	/// three use fixed values of 0, 0.5 or 1.
	/// </summary>
	private void _InitializeAnchorObjects()
	{
		m_resultAnchorTop = m_resultObj.transform.FindChild(TOP_ANCHOR_RESULT_PATH);
		m_resultAnchorBottom = m_resultObj.transform.FindChild(BOTTOM_ANCHOR_RESULT_PATH);
		m_resultAnchorRight = m_resultObj.transform.FindChild(RIGHT_ANCHOR_RESULT_PATH); 
		m_resultAnchorLeft = m_resultObj.transform.FindChild(LEFT_ANCHOR_RESULT_PATH);
		
		m_resultAnchorTop.localPosition = m_uiCamera.ViewportToWorldPoint(new Vector3(0.5f, m_currentResolutionHeight, 10)); //assuming z value is 10
		m_resultAnchorLeft.localPosition = m_uiCamera.ViewportToWorldPoint(new Vector3(0.0f, 0.5f, 10)); //assuming z value is 10
		m_resultAnchorRight.localPosition = m_uiCamera.ViewportToWorldPoint(new Vector3(1.0f, 0.5f, 10)); //assuming z value is 10
		m_resultAnchorBottom.localPosition = m_uiCamera.ViewportToWorldPoint(new Vector3(0.5f, 0.0f, 10)); //assuming z value is 10
	}
	
	
	/// <summary>
	/// Ticks every result button that exists with the given time step, then checks whether the
	/// intro has finished.
	/// </summary>
	private void _UpdateResultButtons(float deltaTime)
	{
		if(m_fbButton != null)
			m_fbButton.UpdateButton(deltaTime);
		
		if(m_nextButton != null)
			m_nextButton.UpdateButton(deltaTime);
		
		if(m_rematchButton != null)
			m_rematchButton.UpdateButton(deltaTime);
		
		if(m_finalMapButtonP1 != null)
			m_finalMapButtonP1.UpdateButton(deltaTime);
		
		if(m_finalMapButtonP2 != null)
			m_finalMapButtonP2.UpdateButton(deltaTime);
		
		if(m_finalRematchButton != null)
			m_finalRematchButton.UpdateButton(deltaTime);
		
		if(m_finalExitButton != null)
			m_finalExitButton.UpdateButton(deltaTime);
		
		if(m_resultTransButton != null)
			m_resultTransButton.UpdateButton(deltaTime);

		// Passes only when the Animation component exists, "ResultStart" is no longer playing, the
		// intro was started and the transition is still active. Clearing m_isTransition inside
		// makes this block run once per result screen.
		if(m_resultObj.transform.GetComponent<Animation>() != null  && !m_resultObj.transform.GetComponent<Animation>().IsPlaying("ResultStart") && m_AnimationResultStarted && m_isTransition)
		{
			m_isTransition = false;
			
			// Disabling the transition button's collider stops any later tap on it.
			m_resultTransButton.transform.GetComponent<BoxCollider2D>().enabled = false;

			// Only the winner's mini hex animates; a winner value other than 1 or 2 animates
			// neither.
			if(m_winningPlayer == 1)//player 1
			{
				m_resultObj.transform.FindChild("info/infoBox/holderLeft/miniHex").GetComponent<Animation>().Play();
			}
			else if(m_winningPlayer == 2) //player 2
			{
				m_resultObj.transform.FindChild("info/infoBox/holderRight/miniHex").GetComponent<Animation>().Play();
			}
		}
	}
	
	/// <summary>
	/// Attaches a TapButton to the child named "button". Resetting m_doubleTap means the first
	/// release on a new screen only arms the skip.
	/// </summary>
	private void _InitializeResultTransButtons()
	{
		if(m_resultObj == null)
			return;

		m_resultTransButton = m_resultObj.transform.FindChild("button").gameObject.AddComponent<TapButton>();
		
		if(m_resultTransButton != null)
		{
			m_resultTransButton.Initialize();
			m_resultTransButton.SetStartDelegate(_OnResultTransButtonTap);
			m_resultTransButton.SetEndDelegate(_OnResultTransButtonTapEnd);
			m_doubleTap = false;
		}
	}
	
	/// <summary>
	/// Unlike the other start handlers, this one does not check m_isTransition, so it responds
	/// during the intro.
	/// </summary>
	void _OnResultTransButtonTap()
	{
		if(m_resultTransButton == null || m_state != State.RESULTS)
			return;
		
		m_resultTransButton.OnPress();
	}
	
	
	/// <summary>
	/// Skips the intro in two taps. The first release only sets m_doubleTap. The second plays
	/// "ResultEnd", ends the transition, disables the collider and plays the winner's mini hex, the
	/// same steps _UpdateResultButtons takes when the intro ends on its own. m_doubleTap is not
	/// reset here.
	/// </summary>
	void _OnResultTransButtonTapEnd()
	{
		if(m_resultTransButton == null || m_state != State.RESULTS)
			return;
		
		if(m_doubleTap)
		{
			m_resultObj.transform.GetComponent<Animation>().Play ("ResultEnd");
			
			m_isTransition = false;
			
			m_resultTransButton.transform.GetComponent<BoxCollider2D>().enabled = false;
			
			if(m_winningPlayer == 1) //player 1
			{
				m_resultObj.transform.FindChild("info/infoBox/holderLeft/miniHex").GetComponent<Animation>().Play();
			}
			else if(m_winningPlayer == 2) //player 2
			{
				m_resultObj.transform.FindChild("info/infoBox/holderRight/miniHex").GetComponent<Animation>().Play();
			}
		}
		else
			m_doubleTap = true;
	}

	
	/// <summary>
	/// The sprites load even when m_resultObj is null; the button is only wired up when both the
	/// result object and its child exist.
	/// </summary>
	private void _InitializeFBButton()
	{
		m_fbSelected = Resources.Load<Sprite>(FB_BUTTON_ACTIVE_PATH);
		m_fbDefault = Resources.Load<Sprite>(FB_BUTTON_INACTIVE_PATH);
		
		if(m_resultObj != null)
		{
			m_fbButtonObj = m_resultObj.transform.FindChild(FB_BUTTON_PATH);
			
			if(m_fbButtonObj != null)
			{
				m_fbButton = m_fbButtonObj.gameObject.AddComponent<TapButton>();
				m_fbButtonRenderer = m_fbButtonObj.GetComponent<SpriteRenderer>();
				
				if(m_fbButton != null)
				{
					m_fbButton.Initialize();
					m_fbButton.SetStartDelegate(_OnFBButtonTap);
					m_fbButton.SetEndDelegate(_OnFBButtonTapEnd);
				}
			}
		}
	}
	
	/// <summary>
	/// A press does nothing during the transition. Otherwise it plays the click, marks the button
	/// pressed and swaps in the selected sprite.
	/// </summary>
	private void _OnFBButtonTap()
	{
		if(m_fbButton == null || m_state != State.RESULTS || m_isTransition)
			return;
		 
		_PlayButtonClickSound();
		m_fbButton.OnPress();
		_FBActiveChangeSprite();
	}
	
	/// <summary>
	/// The release handler checks only the button and the state, not m_isTransition.
	/// </summary>
	private void _OnFBButtonTapEnd()
	{
		if(m_fbButton == null || m_state != State.RESULTS)
			return;

		// Posts both players' races and the game mode through the FacebookManager singleton, then
		// restores the default sprite.
		FacebookManager.Instance.Post(QuestManager.Instance.P1Race, QuestManager.Instance.P2Race, QuestManager.Instance.Mode);
		_FBInactiveChangeSprite();
	}

	private void _FBActiveChangeSprite()
	{
		if(m_fbSelected != null && m_fbButtonRenderer != null)
			m_fbButtonRenderer.sprite = m_fbSelected;
	}
	
	private void _FBInactiveChangeSprite()
	{
		if(m_fbDefault != null && m_fbButtonRenderer != null)
			m_fbButtonRenderer.sprite = m_fbDefault;
	}


	/// <summary>
	/// Besides wiring the Next button, this caches the buttons, info and overlay containers and the
	/// three overlay layers. _NextButtonFunctionality and the show and hide methods use these.
	/// </summary>
	private void _InitializeNextButton()
	{
		m_nextSelected = Resources.Load<Sprite>(NEXT_BUTTON_ACTIVE_PATH);
		m_nextDefault = Resources.Load<Sprite>(NEXT_BUTTON_INACTIVE_PATH);
		
		if(m_resultObj != null)
		{
			m_nextButtonObj = m_resultObj.transform.FindChild(NEXT_BUTTON_PATH);
			m_buttonsGameObj = m_resultObj.transform.FindChild(MAIN_BUTTONS_PATH).gameObject;
			m_infoGameObj = m_resultObj.transform.FindChild(MAIN_INFO_PATH).gameObject;
			m_overlayGameObj = m_resultObj.transform.FindChild(MAIN_OVERLAY_PATH).gameObject;
			m_overlayBGGameObj = m_resultObj.transform.FindChild(OVERLAY_BG_PATH).gameObject;
			m_overlayBlackGameObj = m_resultObj.transform.FindChild(OVERLAY_BLACK_PATH).gameObject;
			m_overlayWhiteGameObj = m_resultObj.transform.FindChild(OVERLAY_WHITE_PATH).gameObject;
			
			if(m_nextButtonObj != null)
			{
				m_nextButton = m_nextButtonObj.gameObject.AddComponent<TapButton>();
				m_nextButtonRenderer = m_nextButtonObj.GetComponent<SpriteRenderer>();
				
				if(m_nextButton != null)
				{
					m_nextButton.Initialize();
					m_nextButton.SetStartDelegate(_OnNextButtonTap);
					m_nextButton.SetEndDelegate(_OnNextButtonTapEnd);
				}
			}
		}
	}
	
	private void _OnNextButtonTap()
	{
		if(m_nextButton == null || m_state != State.RESULTS || m_isTransition)
			return;
		
		_PlayButtonClickSound();
		m_nextButton.OnPress();
		_NextActiveChangeSprite();
	}
	
	/// <summary>
	/// Restores the default sprite before switching the view.
	/// </summary>
	private void _OnNextButtonTapEnd()
	{
		if(m_nextButton == null || m_state != State.RESULTS)
			return;
		
		_NextInactiveChangeSprite();
		_NextButtonFunctionality();
	}
	
	private void _NextActiveChangeSprite()
	{
		if(m_nextSelected != null && m_nextButtonRenderer != null)
			m_nextButtonRenderer.sprite = m_nextSelected;
	}
	
	private void _NextInactiveChangeSprite()
	{
		if(m_nextDefault != null && m_nextButtonRenderer != null)
			m_nextButtonRenderer.sprite = m_nextDefault;
	}
	
	/// <summary>
	/// Switches from the info panel to the final map view. If any container or map button object is
	/// missing, it returns without changing anything.
	/// </summary>
	private void _NextButtonFunctionality()
	{
		if(m_buttonsGameObj == null || m_overlayGameObj == null || m_infoGameObj == null)
			return;

		if(m_finalMapButtonP1Obj == null || m_finalMapButtonP2Obj == null)
			return;
		 
		m_overlayGameObj.SetActive(false);
		m_buttonsGameObj.SetActive(false);
		m_infoGameObj.SetActive(false);
		m_finalLabelObj.gameObject.SetActive(true);
		m_finalExitButtonObj.gameObject.SetActive(true);
		m_finalRematchButtonObj.gameObject.SetActive(true);
		
		// The final label always uses the winner sprite, whichever player won.
		m_finalLabelRenderer.sprite = m_finalLabelWinner;
		
		// Picks the final hex and logo sprites from the winner's race. Example: winner 2 playing
		// BAC gets m_bacResultsHexSprite and m_bacResultsLogoSprite.
		if(m_winningPlayer == 1)
		{
			switch(QuestManager.Instance.P1Race)
			{
			case QuestManager.RACE.WBC:
				m_finalHexRenderer.sprite = m_wbcResultsHexSprite;
				m_finalHexLogoRenderer.sprite = m_wbcResultsLogoSprite;
				break;
			case QuestManager.RACE.BAC:
				m_finalHexRenderer.sprite = m_bacResultsHexSprite;
				m_finalHexLogoRenderer.sprite = m_bacResultsLogoSprite;
				break;
			case QuestManager.RACE.VIR: 
				m_finalHexRenderer.sprite = m_virResultsHexSprite;
				m_finalHexLogoRenderer.sprite = m_virResultsLogoSprite;
				break;
			case QuestManager.RACE.PAR:
				m_finalHexRenderer.sprite = m_parResultsHexSprite;
				m_finalHexLogoRenderer.sprite = m_parResultsLogoSprite;
				break;
			default:
				break;
			}
		}
		else if(m_winningPlayer == 2)
		{
			switch(QuestManager.Instance.P2Race)
			{
			case QuestManager.RACE.WBC:
				m_finalHexRenderer.sprite = m_wbcResultsHexSprite;
				m_finalHexLogoRenderer.sprite = m_wbcResultsLogoSprite;
				break;
			case QuestManager.RACE.BAC:
				m_finalHexRenderer.sprite = m_bacResultsHexSprite;
				m_finalHexLogoRenderer.sprite = m_bacResultsLogoSprite;
				break;
			case QuestManager.RACE.VIR:
				m_finalHexRenderer.sprite = m_virResultsHexSprite;
				m_finalHexLogoRenderer.sprite = m_virResultsLogoSprite;
				break;
			case QuestManager.RACE.PAR:
				m_finalHexRenderer.sprite = m_parResultsHexSprite;
				m_finalHexLogoRenderer.sprite = m_parResultsLogoSprite;
				break;
			default:
				break;
			}
		}
		
		// The winner's own map is shown first, and the button offered is the one for the other
		// player's map. With winner 1, m_isP1MapShown is true and only the P2 map button is
		// active. _CheckCameraPos is called after the flag is set.
		if(m_winningPlayer == 1)
		{
			m_isP1MapShown = true;

			_CheckCameraPos();
			m_finalMapButtonP2Obj.gameObject.SetActive(true);
			m_finalMapButtonP1Obj.gameObject.SetActive(false);
		}
		else if(m_winningPlayer == 2)
		{
			m_isP1MapShown = false;

			_CheckCameraPos();
			m_finalMapButtonP1Obj.gameObject.SetActive(true);
			m_finalMapButtonP2Obj.gameObject.SetActive(false);
		}
		
		// Set even when the winner is neither 1 nor 2.
		m_isShowingMapResult = true;
	}
	
	
	
	/// <summary>
	/// Set up the same way as the FB and Next buttons, with its own active and inactive sprites.
	/// </summary>
	private void _InitializeRematchButton()
	{
		m_rematchSelected = Resources.Load<Sprite>(REMATCH_BUTTON_ACTIVE_PATH);
		m_rematchDefault = Resources.Load<Sprite>(REMATCH_BUTTON_INACTIVE_PATH);
		
		if(m_resultObj != null)
		{
			m_rematchButtonObj = m_resultObj.transform.FindChild(REMATCH_BUTTON_PATH);
			
			if(m_rematchButtonObj != null)
			{
				m_rematchButton = m_rematchButtonObj.gameObject.AddComponent<TapButton>();
				m_rematchButtonRenderer = m_rematchButtonObj.GetComponent<SpriteRenderer>();
				
				if(m_rematchButton != null)
				{
					m_rematchButton.Initialize();
					m_rematchButton.SetStartDelegate(_OnRematchButtonTap);
					m_rematchButton.SetEndDelegate(_OnRematchButtonTapEnd);
				}
			}
		}
	}
	
	/// <summary>
	/// Unlike FB and Next, a press plays no click sound; the sound comes on release.
	/// </summary>
	private void _OnRematchButtonTap()
	{
		if(m_rematchButton == null || m_state != State.RESULTS || m_isTransition)
			return;
		
		m_rematchButton.OnPress();
		_RematchActiveChangeSprite();
	}
	
	/// <summary>
	/// On release, an ad is requested if AdManager exists, the sprite is restored and the game is
	/// reset. After that the final click sound and the main menu music play.
	/// </summary>
	private void _OnRematchButtonTapEnd()
	{
		if(m_rematchButton == null || m_state != State.RESULTS)
			return;

		if(AdManager.Instance != null)
			AdManager.Instance.GenerateAd();
		
		_RematchInactiveChangeSprite();
		GameManager.Instance.ResetGame();

		_PlayButtonClickSoundFinal();
		m_soundManager.PlayBGM(GameSoundManager.GameSoundName.MainMenu,0.0f,true);
	}
	
	private void _RematchActiveChangeSprite()
	{
		if(m_rematchSelected != null && m_rematchButtonRenderer != null)
			m_rematchButtonRenderer.sprite = m_rematchSelected;
	}
	
	private void _RematchInactiveChangeSprite()
	{
		if(m_rematchDefault != null && m_rematchButtonRenderer != null)
			m_rematchButtonRenderer.sprite = m_rematchDefault;
	}

}
