/*
 * Drives the end-of-match results screen of the tutorial HUD. The initializers find the children
 * of m_resultObj, attach a TapButton to each clickable sprite and register press and release
 * delegates, and _UpdateResultButtons ticks those buttons every frame. A press handler swaps the
 * sprite to its selected version. The matching release handler restores the default sprite and
 * runs the action: a Facebook post, switching to the final map view, a rematch, leaving the game,
 * or showing one player's map. Every handler does nothing unless m_state is State.RESULTS. Some
 * handlers also ignore input while m_isTransition is set, so taps are blocked until the opening
 * animation has finished.
 */
using UnityEngine;

public partial class HUDManagerTutorial : MonoBehaviour
{
	#region Results and Finish
	//------------------------------------------------------------------------------
	// FINISH AND RESULTS

	///
	/// INITIALIZERS
	/// 

	private void _InitializeAnchorObjects()
	{
		// Looks up the four empty anchor transforms under the result object by their path
		// constants. _InitializeFinalButtons and _InitializeFinalMapButtons read these anchors'
		// positions, so this method has to run before either of them.
		m_resultAnchorTop = m_resultObj.transform.FindChild(TOP_ANCHOR_RESULT_PATH);
		m_resultAnchorBottom = m_resultObj.transform.FindChild(BOTTOM_ANCHOR_RESULT_PATH);
		m_resultAnchorRight = m_resultObj.transform.FindChild(RIGHT_ANCHOR_RESULT_PATH);
		m_resultAnchorLeft = m_resultObj.transform.FindChild(LEFT_ANCHOR_RESULT_PATH);
		
		// ViewportToWorldPoint takes x and y as fractions of the camera view (0 to 1) and z as a
		// distance in front of the camera, here 10. So (0.5, 0) is the bottom-centre point and (1,
		// 0.5) is the right-centre point. The top anchor uses m_currentResolutionHeight as its y
		// fraction instead of a fixed 1.
		m_resultAnchorTop.localPosition = m_uiCamera.ViewportToWorldPoint(new Vector3(0.5f, m_currentResolutionHeight, 10f));
		m_resultAnchorLeft.localPosition = m_uiCamera.ViewportToWorldPoint(new Vector3(0f, 0.5f, 10f));
		m_resultAnchorRight.localPosition = m_uiCamera.ViewportToWorldPoint(new Vector3(1f, 0.5f, 10f));
		m_resultAnchorBottom.localPosition = m_uiCamera.ViewportToWorldPoint(new Vector3(0.5f, 0f, 10f));
	}
	
	/// <summary>
	/// Called once per frame with the frame's delta time. Each TapButton that was created gets
	/// ticked, and buttons whose initializer never ran are skipped because they are null.
	/// </summary>
	private void _UpdateResultButtons(float deltaTime)
	{
		if (m_fbButton != null) {
			m_fbButton.UpdateButton(deltaTime);
		}
		if (m_nextButton != null) {
			m_nextButton.UpdateButton(deltaTime);
		}
		if (m_rematchButton != null) {
			m_rematchButton.UpdateButton(deltaTime);
		}
		
		if (m_finalMapButtonP1 != null) {
			m_finalMapButtonP1.UpdateButton(deltaTime);
		}
		if (m_finalMapButtonP2 != null) {
			m_finalMapButtonP2.UpdateButton(deltaTime);
		}
		if (m_finalRematchButton != null) {
			m_finalRematchButton.UpdateButton(deltaTime);
		}
		if (m_finalExitButton != null) {
			m_finalExitButton.UpdateButton(deltaTime);
		}
		
		if (m_resultTransButton != null) {
			m_resultTransButton.UpdateButton(deltaTime);
		}

		// Ends the intro transition once the opening clip is over. IsPlaying("ResultStart") is
		// false both after the clip finishes and before it has started. Checking
		// m_AnimationResultStarted as well prevents the transition from ending early in that
		// second case.
		if (m_resultObj.transform.GetComponent<Animation>() != null) {
			if (!m_resultObj.transform.GetComponent<Animation>().IsPlaying("ResultStart")) {
				// Clearing m_isTransition here means this block runs only once per transition, and
				// it also unblocks the FB, Next and Rematch press handlers. This branch expects
				// m_resultTransButton to exist, because its collider is read without a null check.
				if (m_AnimationResultStarted && m_isTransition) {
					m_isTransition = false;
					// With the full-screen transition button's collider turned off, taps reach the
					// result buttons beneath it.
					m_resultTransButton.transform.GetComponent<BoxCollider2D>().enabled = false;
					// Plays the small hex animation on the winner's side: holderLeft for player 1,
					// holderRight for player 2. For any other m_winningPlayer value, neither
					// animation plays.
					if (m_winningPlayer == 1) {
						m_resultObj.transform.FindChild("info/infoBox/holderLeft/miniHex").GetComponent<Animation>().Play();
					} else if (m_winningPlayer == 2) {
						m_resultObj.transform.FindChild("info/infoBox/holderRight/miniHex").GetComponent<Animation>().Play();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Attaches the tap-to-skip button that covers the result screen during the intro. It also
	/// resets m_doubleTap so the two-release count starts again.
	/// </summary>
	private void _InitializeResultTransButtons()
	{
		if (m_resultObj == null) {
			return;
		}
		m_resultTransButton = m_resultObj.transform.FindChild("button").gameObject.AddComponent<TapButton>();
		if (m_resultTransButton != null) {
			m_resultTransButton.Initialize();
			m_resultTransButton.SetStartDelegate(_OnResultTransButtonTap);
			m_resultTransButton.SetEndDelegate(_OnResultTransButtonTapEnd);
			m_doubleTap = false;
		}
	}
	
	/// <summary>
	/// The press itself only forwards to the button. It does not check m_isTransition, because this
	/// button exists to be tapped while the transition is running.
	/// </summary>
	private void _OnResultTransButtonTap()
	{
		if (m_resultTransButton == null || m_state != State.RESULTS) {
			return;
		}
		m_resultTransButton.OnPress();
	}

	/// <summary>
	/// Two releases are needed to skip the intro. The first release only sets m_doubleTap. The
	/// second plays "ResultEnd" and does the same end-of-transition steps as _UpdateResultButtons:
	/// it clears the flag, disables the collider and plays the winner's mini hex.
	/// </summary>
	private void _OnResultTransButtonTapEnd()
	{
		if (m_resultTransButton == null || m_state != State.RESULTS) {
			return;
		}
		if (m_doubleTap) {
			m_resultObj.transform.GetComponent<Animation>().Play("ResultEnd");
			m_isTransition = false;
			m_resultTransButton.transform.GetComponent<BoxCollider2D>().enabled = false;
			if (m_winningPlayer == 1) {
				m_resultObj.transform.FindChild("info/infoBox/holderLeft/miniHex").GetComponent<Animation>().Play();
			} else if (m_winningPlayer == 2) {
				m_resultObj.transform.FindChild("info/infoBox/holderRight/miniHex").GetComponent<Animation>().Play();
			}
		} else {
			m_doubleTap = true;
		}
	}
	
	//------------------------------------------------------------------------------
	///
	/// RESULT FB BUTTON
	/// 

	private void _InitializeFBButton()
	{
		// Resources.Load returns null when no asset exists at the path. The sprite-swap helpers
		// check for null, so a missing sprite leaves the current one in place.
		m_fbSelected = Resources.Load<Sprite>(FB_BUTTON_ACTIVE_PATH);
		m_fbDefault = Resources.Load<Sprite>(FB_BUTTON_INACTIVE_PATH);
		
		if (m_resultObj != null) {
			m_fbButtonObj = m_resultObj.transform.FindChild(FB_BUTTON_PATH);
			if (m_fbButtonObj != null) {
				m_fbButton = m_fbButtonObj.gameObject.AddComponent<TapButton>();
				m_fbButtonRenderer = m_fbButtonObj.GetComponent<SpriteRenderer>();
				if (m_fbButton != null) {
					m_fbButton.Initialize();
					m_fbButton.SetStartDelegate(_OnFBButtonTap);
					m_fbButton.SetEndDelegate(_OnFBButtonTapEnd);
				}
			}
		}
	}

	/// <summary>
	/// Presses are ignored while the intro transition is running. On a valid press, the click sound
	/// plays and the button shows its selected sprite.
	/// </summary>
	private void _OnFBButtonTap()
	{
		if (m_fbButton == null || m_state != State.RESULTS || m_isTransition) {
			return;
		}
		_PlayButtonClickSound();
		
		m_fbButton.OnPress();

		_FBActiveChangeSprite();
	}

	/// <summary>
	/// The release does not check m_isTransition, so a press that started before the transition can
	/// still post. The call passes both players' races and the quest mode, then puts the default
	/// sprite back.
	/// </summary>
	private void _OnFBButtonTapEnd()
	{
		if (m_fbButton == null || m_state != State.RESULTS) {
			return;
		}
		
		FacebookManager.Instance.Post(QuestManager.Instance.P1Race, QuestManager.Instance.P2Race, QuestManager.Instance.Mode);

		_FBInactiveChangeSprite();
	}

	private void _FBActiveChangeSprite()
	{
		if (m_fbSelected != null && m_fbButtonRenderer != null) {
			m_fbButtonRenderer.sprite = m_fbSelected;
		}
	}

	private void _FBInactiveChangeSprite()
	{
		if (m_fbDefault != null && m_fbButtonRenderer != null) {
			m_fbButtonRenderer.sprite = m_fbDefault;
		}
	}

	
	//------------------------------------------------------------------------------
	///
	/// RESULT NEXT BUTTON
	/// 

	private void _InitializeNextButton()
	{
		m_nextSelected = Resources.Load<Sprite>(NEXT_BUTTON_ACTIVE_PATH);
		m_nextDefault = Resources.Load<Sprite>(NEXT_BUTTON_INACTIVE_PATH);

		if (m_resultObj != null) {
			m_nextButtonObj = m_resultObj.transform.FindChild(NEXT_BUTTON_PATH);
			// Caches the groups of the first result page (buttons, info, overlay) that
			// _NextButtonFunctionality hides, along with the overlay background variants.
			m_buttonsGameObj = m_resultObj.transform.FindChild(MAIN_BUTTONS_PATH).gameObject;
			m_infoGameObj = m_resultObj.transform.FindChild(MAIN_INFO_PATH).gameObject;
			m_overlayGameObj = m_resultObj.transform.FindChild(MAIN_OVERLAY_PATH).gameObject;
			m_overlayBGGameObj = m_resultObj.transform.FindChild(OVERLAY_BG_PATH).gameObject;
			m_overlayBlackGameObj = m_resultObj.transform.FindChild(OVERLAY_BLACK_PATH).gameObject;
			m_overlayWhiteGameObj = m_resultObj.transform.FindChild(OVERLAY_WHITE_PATH).gameObject;

			if (m_nextButtonObj != null) {
				m_nextButton = m_nextButtonObj.gameObject.AddComponent<TapButton>();
				m_nextButtonRenderer = m_nextButtonObj.GetComponent<SpriteRenderer>();
				if (m_nextButton != null) {
					m_nextButton.Initialize();
					m_nextButton.SetStartDelegate(_OnNextButtonTap);
					m_nextButton.SetEndDelegate(_OnNextButtonTapEnd);
				}
			}
		}
	}

	/// <summary>
	/// Same pattern as the FB button: the press is blocked during the transition, then the click
	/// sound plays and the selected sprite is shown.
	/// </summary>
	private void _OnNextButtonTap()
	{
		if (m_nextButton == null || m_state != State.RESULTS || m_isTransition) {
			return;
		}
		_PlayButtonClickSound();
		
		m_nextButton.OnPress();
		
		_NextActiveChangeSprite();
	}
	
	/// <summary>
	/// Restores the sprite before switching pages, so the Next button is left in its default look
	/// after it is hidden.
	/// </summary>
	private void _OnNextButtonTapEnd()
	{
		if (m_nextButton == null || m_state != State.RESULTS) {
			return;
		}
		
		_NextInactiveChangeSprite();
		
		_NextButtonFunctionality();
	}
	
	private void _NextActiveChangeSprite()
	{
		if (m_nextSelected != null && m_nextButtonRenderer != null) {
			m_nextButtonRenderer.sprite = m_nextSelected;
		} 
	}
	
	private void _NextInactiveChangeSprite()
	{		
		if (m_nextDefault != null && m_nextButtonRenderer != null) {
			m_nextButtonRenderer.sprite = m_nextDefault;
		}
	}
	
	/// <summary>
	/// Changes the results screen from the summary page to the final map view. It needs both final
	/// map buttons from _InitializeFinalMapButtons. It also uses the final label, exit, rematch and
	/// hex renderers from _InitializeFinalButtons without checking them, so that initializer must
	/// have run first.
	/// </summary>
	private void _NextButtonFunctionality()
	{
		if (m_buttonsGameObj == null || m_overlayGameObj == null || m_infoGameObj == null) {
			return;
		}
		if (m_finalMapButtonP1Obj == null || m_finalMapButtonP2Obj == null) {
			return;
		}

		m_overlayGameObj.SetActive(false);
		m_buttonsGameObj.SetActive(false);
		m_infoGameObj.SetActive(false);
		
		m_finalLabelObj.gameObject.SetActive(true);
		m_finalExitButtonObj.gameObject.SetActive(true);
		m_finalRematchButtonObj.gameObject.SetActive(true);
		// The first map shown is always the winner's, so the label always starts as the winner
		// sprite.
		m_finalLabelRenderer.sprite = m_finalLabelWinner;

		// Picks the hex and logo sprites from the winning player's race. For example, if player 2
		// wins as VIR, both renderers get the vir sprites. If the race is not one of the four
		// cases, or m_winningPlayer is neither 1 nor 2, the renderers keep whatever sprites they
		// already had.
		if (m_winningPlayer == 1) {
			switch (QuestManager.Instance.P1Race) {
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
			}
		}
		 else if (m_winningPlayer == 2) {
			switch (QuestManager.Instance.P2Race) {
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
			}
		}
		// Shows the winner's map and makes visible only the button for the other player's map, so
		// one tap switches views. If m_winningPlayer is 2, m_isP1MapShown becomes false and only
		// the P1 button is visible. _CheckCameraPos is called right after the flag is set so that
		// it uses the new value.
		if (m_winningPlayer == 1) {
			m_isP1MapShown = true;
			_CheckCameraPos();
			
			m_finalMapButtonP2Obj.gameObject.SetActive(true);
			m_finalMapButtonP1Obj.gameObject.SetActive(false);
		}
		else if (m_winningPlayer == 2) {
			m_isP1MapShown = false;
			_CheckCameraPos();
			
			m_finalMapButtonP1Obj.gameObject.SetActive(true);
			m_finalMapButtonP2Obj.gameObject.SetActive(false);
		}
		
		// This flag is set even when m_winningPlayer matched neither branch.
		m_isShowingMapResult = true;
	}

	
	//------------------------------------------------------------------------------
	///
	/// RESULT REMATCH BUTTON
	/// 

	private void _InitializeRematchButton()
	{
		m_rematchSelected = Resources.Load<Sprite>(REMATCH_BUTTON_ACTIVE_PATH);
		m_rematchDefault = Resources.Load<Sprite>(REMATCH_BUTTON_INACTIVE_PATH);
		
		if (m_resultObj != null) {
			m_rematchButtonObj = m_resultObj.transform.FindChild(REMATCH_BUTTON_PATH);
			if (m_rematchButtonObj != null) {
				m_rematchButton = m_rematchButtonObj.gameObject.AddComponent<TapButton>();
				m_rematchButtonRenderer = m_rematchButtonObj.GetComponent<SpriteRenderer>();
				if (m_rematchButton != null) {
					m_rematchButton.Initialize();
					m_rematchButton.SetStartDelegate(_OnRematchButtonTap);
					m_rematchButton.SetEndDelegate(_OnRematchButtonTapEnd);
				}
			}
		}
	}

	/// <summary>
	/// No click sound plays on press. For rematch, the sound plays on release, after the game is
	/// reset.
	/// </summary>
	private void _OnRematchButtonTap()
	{
		if (m_rematchButton == null || m_state != State.RESULTS || m_isTransition) {
			return;
		}
		
		m_rematchButton.OnPress();
		
		_RematchActiveChangeSprite();
	}

	/// <summary>
	/// On release, the button sprite is restored. Then the tutorial game is reset, the final click
	/// sound plays, and the background music switches to the MainMenu track.
	/// </summary>
	private void _OnRematchButtonTapEnd()
	{
		if (m_rematchButton == null || m_state != State.RESULTS) {
			return;
		}
		
		_RematchInactiveChangeSprite();
		
		/**
		 * Prepare Gameplay
		 * */
		GameManagerTutorial.Instance.ResetGame();
		
		_PlayButtonClickSoundFinal();
		
		m_soundManager.PlayBGM(GameSoundManager.GameSoundName.MainMenu, 0f, true);
	}
	
	private void _RematchActiveChangeSprite()
	{
		if (m_rematchSelected != null && m_rematchButtonRenderer != null) {
			m_rematchButtonRenderer.sprite = m_rematchSelected;
		}
	}

	private void _RematchInactiveChangeSprite()
	{
		if (m_rematchDefault != null && m_rematchButtonRenderer != null) {
			m_rematchButtonRenderer.sprite = m_rematchDefault;
		}
	}

	
	//------------------------------------------------------------------------------
	///
	/// RESULT FINAL BUTTONS
	/// 

	private void _InitializeFinalButtons()
	{
		if (m_resultObj == null) {
			return;
		}

		// Loads both label sprites. _OnFinalMapP1ButtonTapEnd switches between the winner and
		// loser labels depending on whose map is shown.
		m_finalLabelWinner = Resources.Load<Sprite>(FINAL_LABEL_WINNER_PATH);
		m_finalLabelLoser = Resources.Load<Sprite>(FINAL_LABEL_LOSER_PATH);
		m_finalRematchDefault = Resources.Load<Sprite>(FINAL_REMATCH_BUTTON_INACTIVE_PATH);
		m_finalRematchSelected = Resources.Load<Sprite>(FINAL_REMATCH_BUTTON_ACTIVE_PATH);
		m_finalExitDefault = Resources.Load<Sprite>(FINAL_EXIT_BUTTON_INACTIVE_PATH);
		m_finalExitSelected = Resources.Load<Sprite>(FINAL_EXIT_BUTTON_ACTIVE_PATH);
		
		m_finalRematchButtonObj = m_resultObj.transform.FindChild(FINAL_MAP_REMATCH_PATH);
		m_finalExitButtonObj = m_resultObj.transform.FindChild(FINAL_MAP_EXIT_PATH);
		m_finalLabelObj = m_resultObj.transform.FindChild(FINAL_MAP_LABEL_PATH);
		m_finalHexObj = m_resultObj.transform.FindChild(FINAL_MAP_HEX_PATH);
		m_finalHexLogoObj = m_resultObj.transform.FindChild(FINAL_MAP_HEXLOGO_PATH);
		
		/**
		 * Change stuffs layer
		 * */
		m_finalRematchButtonObj.renderer.sortingLayerName = "Popup";
		m_finalRematchButtonObj.renderer.sortingOrder = 11;
		
		m_finalExitButtonObj.renderer.sortingLayerName = "Popup";
		m_finalExitButtonObj.renderer.sortingOrder = 11;
		
		m_finalLabelObj.renderer.sortingLayerName = "Popup";
		m_finalLabelObj.renderer.sortingOrder = 11;
		
		m_finalHexObj.renderer.sortingLayerName = "Popup";
		m_finalHexObj.renderer.sortingOrder = 11;
		
		m_finalHexLogoObj.renderer.sortingLayerName = "Popup";
		m_finalHexLogoObj.renderer.sortingOrder = 12;
		
		if (m_finalRematchButtonObj != null) {
			m_finalRematchHolderObj = m_finalRematchButtonObj.parent;
			m_finalRematchButtonRenderer = m_finalRematchButtonObj.GetComponent<SpriteRenderer>();
			m_finalRematchButton = m_finalRematchButtonObj.gameObject.AddComponent<TapButton>();
			if (m_finalRematchButton != null) {
				m_finalRematchButton.Initialize();
				m_finalRematchButton.SetStartDelegate(_OnFinalRematchButtonTap);
				m_finalRematchButton.SetEndDelegate(_OnFinalRematchButtonTapEnd);
			}

			// Moves the rematch holder to the bottom-left corner: x and z come from the left
			// anchor, y from the bottom anchor. The exit holder gets the same treatment at the
			// bottom-right. The holder is moved rather than the button, so the button keeps its
			// offset inside the holder.
			m_finalRematchHolderObj.position = new Vector3(m_resultAnchorLeft.position.x, m_resultAnchorBottom.position.y, m_resultAnchorLeft.position.z);
		}
		
		if (m_finalExitButtonObj != null) {
			m_finalExitHolderObj = m_finalExitButtonObj.parent;
			m_finalExitButtonRenderer = m_finalExitButtonObj.GetComponent<SpriteRenderer>();
			m_finalExitButton = m_finalExitButtonObj.gameObject.AddComponent<TapButton>();
			if (m_finalExitButton != null) {
				m_finalExitButton.Initialize();
				m_finalExitButton.SetStartDelegate(_OnFinalExitButtonTap);
				m_finalExitButton.SetEndDelegate(_OnFinalExitButtonTapEnd);
			}
			
			m_finalExitHolderObj.position = new Vector3(m_resultAnchorRight.position.x, m_resultAnchorBottom.position.y, m_resultAnchorRight.position.z);
		}
		
		if (m_finalLabelObj != null) {
			m_finalLabelHolderObj = m_finalLabelObj.parent;
			m_finalLabelRenderer = m_finalLabelObj.GetComponent<SpriteRenderer>();

			// The label holder goes to the top-centre anchor.
			m_finalLabelHolderObj.position = m_resultAnchorTop.position;
		}
		
		if (m_finalHexObj != null) {
			m_finalHexRenderer = m_finalHexObj.GetComponent<SpriteRenderer>();
		}
		
		if (m_finalHexLogoObj != null) {
			m_finalHexLogoRenderer = m_finalHexLogoObj.GetComponent<SpriteRenderer>();
		}
	}

	/// <summary>
	/// Unlike the first-page buttons, the final-view buttons do not check m_isTransition.
	/// </summary>
	private void _OnFinalRematchButtonTap()
	{
		if (m_finalRematchButton == null || m_state != State.RESULTS) {
			return;
		}
		
		m_finalRematchButton.OnPress();

		_FinalRematchActiveChangeSprite();
	}

	/// <summary>
	/// Does the same reset, sound and music sequence as the first-page Rematch release.
	/// </summary>
	private void _OnFinalRematchButtonTapEnd()
	{
		if (m_finalRematchButton == null || m_state != State.RESULTS) {
			return;
		}
		
		_FinalRematchInactiveChangeSprite();//change to inactive color
		
		/**
		 * Prepare Gameplay
		 * */
		GameManagerTutorial.Instance.ResetGame();
		
		_PlayButtonClickSoundFinal();

		m_soundManager.PlayBGM(GameSoundManager.GameSoundName.MainMenu, 0f, true);
	}
	
	/// <summary>
	/// The early return happens only when both the sprite and the renderer are null. If just one of
	/// them is null, execution still reaches the assignment.
	/// </summary>
	private void _FinalRematchActiveChangeSprite()
	{
		if (m_finalRematchSelected == null && m_finalRematchButtonRenderer == null) {
			return;
		}
		
		m_finalRematchButtonRenderer.sprite = m_finalRematchSelected;
	}
	
	private void _FinalRematchInactiveChangeSprite()
	{
		if (m_finalRematchDefault == null && m_finalRematchButtonRenderer == null) {
			return;
		}

		m_finalRematchButtonRenderer.sprite = m_finalRematchDefault;
	}

	private void _OnFinalExitButtonTap()
	{
		if (m_finalExitButton == null || m_state != State.RESULTS) {
			return;
		}
		
		m_finalExitButton.OnPress();
		
		_FinalExitActiveChangeSprite();
	}
	
	/// <summary>
	/// Restores the sprite, hands control to GameManagerTutorial.EndGame, and then plays the final
	/// click sound.
	/// </summary>
	private void _OnFinalExitButtonTapEnd()
	{
		if (m_finalExitButton == null || m_state != State.RESULTS) {
			return;
		}
		
		_FinalExitInactiveChangeSprite();
		
		/**
		 * Prepare Main Menu
		 * */
		GameManagerTutorial.Instance.EndGame();
		
		_PlayButtonClickSoundFinal();
	}
	
	private void _FinalExitActiveChangeSprite()
	{
		if (m_finalExitSelected == null && m_finalExitButtonRenderer == null) {
			return;
		}
		
		m_finalExitButtonRenderer.sprite = m_finalExitSelected;
	}
	
	private void _FinalExitInactiveChangeSprite()
	{
		if (m_finalExitDefault == null && m_finalExitButtonRenderer == null) {
			return;
		}

		m_finalExitButtonRenderer.sprite = m_finalExitDefault;
	}

	/// <summary>
	/// Caches the two per-player map holders and their toggle buttons, and puts the buttons on the
	/// Popup layer at the same order as the other final-view buttons.
	/// </summary>
	private void _InitializeFinalMapButtons()
	{
		if (m_resultObj != null) {
			m_finalMapHolderP1Obj = m_resultObj.transform.FindChild(FINAL_MAP_P1_HOLDER_PATH);
			m_finalMapHolderP2Obj = m_resultObj.transform.FindChild(FINAL_MAP_P2_HOLDER_PATH);
			
			m_finalMapButtonP1Obj = m_resultObj.transform.FindChild(FINAL_MAP_P1_BUTTON_PATH);
			m_finalMapButtonP2Obj = m_resultObj.transform.FindChild(FINAL_MAP_P2_BUTTON_PATH);

			m_finalMapButtonP1Obj.renderer.sortingLayerName = "Popup";
			m_finalMapButtonP1Obj.renderer.sortingOrder = 11;
			
			m_finalMapButtonP2Obj.renderer.sortingLayerName = "Popup";
			m_finalMapButtonP2Obj.renderer.sortingOrder = 11;
			
			if (m_finalMapButtonP1Obj != null) {
				m_finalMapButtonP1 = m_finalMapButtonP1Obj.gameObject.AddComponent<TapButton>();
				m_finalMapButtonP1Renderer = m_finalMapButtonP1Obj.GetComponent<SpriteRenderer>();
				if (m_finalMapButtonP1 != null) {
					m_finalMapButtonP1.Initialize();
					m_finalMapButtonP1.SetStartDelegate(_OnFinalMapP1ButtonTap);
					m_finalMapButtonP1.SetEndDelegate(_OnFinalMapP1ButtonTapEnd);
				}
			}
			if (m_finalMapButtonP2Obj != null) {
				m_finalMapButtonP2 = m_finalMapButtonP2Obj.gameObject.AddComponent<TapButton>();
				m_finalMapButtonP2Renderer = m_finalMapButtonP2Obj.GetComponent<SpriteRenderer>();
				if (m_finalMapButtonP2 != null) {
					m_finalMapButtonP2.Initialize();
					m_finalMapButtonP2.SetStartDelegate(_OnFinalMapP2ButtonTap);
					m_finalMapButtonP2.SetEndDelegate(_OnFinalMapP2ButtonTapEnd);
				}
			}
		}

		// The P1 holder goes to the left anchor and the P2 holder to the right anchor. This needs
		// _InitializeAnchorObjects to have run before this method.
		m_finalMapHolderP1Obj.position = m_resultAnchorLeft.position;
		m_finalMapHolderP2Obj.position = m_resultAnchorRight.position;
	}
	
	private void _OnFinalMapP1ButtonTap()
	{
		if (m_finalMapButtonP1 == null || m_state != State.RESULTS) {
			return;
		}
		_PlayButtonClickSound();
		
		m_finalMapButtonP1.OnPress();
	}
	
	/// <summary>
	/// Switches the final view to player 1's map. The label and hex depend on whether player 1 won.
	/// The logo always shows player 1's race.
	/// </summary>
	private void _OnFinalMapP1ButtonTapEnd()
	{
		if (m_finalMapButtonP1 == null || m_state != State.RESULTS) {
			return;
		}
		
		// Any value other than 1, including a player 2 win, gets the loser label and the shared
		// lose hex sprite.
		if (m_winningPlayer == 1) {
			m_finalLabelRenderer.sprite = m_finalLabelWinner;
			switch (QuestManager.Instance.P1Race) {
			case QuestManager.RACE.WBC:
				m_finalHexRenderer.sprite = m_wbcResultsHexSprite;
				break;
			case QuestManager.RACE.BAC:
				m_finalHexRenderer.sprite = m_bacResultsHexSprite;
				break;
			case QuestManager.RACE.VIR:
				m_finalHexRenderer.sprite = m_virResultsHexSprite;
				break;
			case QuestManager.RACE.PAR:
				m_finalHexRenderer.sprite = m_parResultsHexSprite;
				break;
			}
		}
		else {
			m_finalLabelRenderer.sprite = m_finalLabelLoser;
			m_finalHexRenderer.sprite = m_loseResultsHexSprite;
		}
		
		
		switch (QuestManager.Instance.P1Race) {
		case QuestManager.RACE.WBC:
			m_finalHexLogoRenderer.sprite = m_wbcResultsLogoSprite;
			break;
		case QuestManager.RACE.BAC:
			m_finalHexLogoRenderer.sprite = m_bacResultsLogoSprite;
			break;
		case QuestManager.RACE.VIR:
			m_finalHexLogoRenderer.sprite = m_virResultsLogoSprite;
			break;
		case QuestManager.RACE.PAR:
			m_finalHexLogoRenderer.sprite = m_parResultsLogoSprite;
			break;
		}
		
		// The flag is set before _CheckCameraPos reads it. Then the buttons are swapped so only
		// the P2 map button is visible.
		m_isP1MapShown = true;
		_CheckCameraPos();

		m_finalMapButtonP2Obj.gameObject.SetActive(true);
		m_finalMapButtonP1Obj.gameObject.SetActive(false);
	}

	/// <summary>
	/// Same pattern as the P1 map press: it is allowed during the transition, plays the click
	/// sound, and forwards the press to the button.
	/// </summary>
	private void _OnFinalMapP2ButtonTap()
	{
		if (m_finalMapButtonP2 == null || m_state != State.RESULTS) {
			return;
		}
		_PlayButtonClickSound();
		
		m_finalMapButtonP2.OnPress();
	}
	#endregion
}
