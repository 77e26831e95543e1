/*
 * Builds and drives the tutorial HUD's pause-menu restart confirmation, the BGM and SFX slide
 * toggles, and the end-of-game result screen. _InitializeRestart looks up restart objects under
 * m_pauseObj and attaches TapButton handlers. Tapping restart sets m_isrestartOpen, and
 * _UpdateRestartBlackHighlight then widens the black highlight step by step until the yes/no
 * choice is shown; No sets m_isrestartClose, which shrinks it back. The BGM and SFX toggles read
 * their mute flags from m_dataManager, flip them on tap end, update their visuals and save. The
 * result screen is instantiated from a prefab, filled by SetInfo from the winner and each player's
 * race, and switched as a whole by the show and hide methods.
 */
using UnityEngine;

public partial class HUDManagerTutorial : MonoBehaviour
{
	//-------------------------------------------------------------------------
	// Surrender //
	//-------------------------------------------------------------------------
	private void ShowSurrenderOption()
	{
		// If any surrender element is missing, nothing changes. Otherwise the label turns white,
		// the yes/no buttons become visible and tappable, and the icon switches to the active
		// sprite.
		if( m_surrenderText == null || m_surrenderYesButtonObj == null || m_surrenderNoButtonObj == null || m_surrenderIcon == null )
			return;

		m_surrenderText.color = Color.white;
		m_surrenderYesButtonObj.GetComponent<BoxCollider2D>().enabled = true;
		m_surrenderYesButtonObj.gameObject.SetActive(true);
		m_surrenderNoButtonObj.GetComponent<BoxCollider2D>().enabled = true;
		m_surrenderNoButtonObj.gameObject.SetActive(true);
		m_surrenderIcon.sprite = m_surrenderActive;
	}

	private void HideSurrenderOption()
	{
		// Puts the black highlight back at m_initialPos, hides both highlights and re-enables the
		// surrender button's collider so the option can be opened again.
		if( m_surrenderButtonObj == null || m_surrenderBlackHiglight == null || m_surrenderRedHiglight == null )
			return;

		m_surrenderBlackHiglight.transform.localPosition = m_initialPos;
		m_surrenderBlackHiglight.SetActive(false);
		m_surrenderRedHiglight.SetActive(false);
		m_surrenderButtonObj.GetComponent<BoxCollider2D>().enabled = true;
	}

	//-------------------------------------------------------------------------
	// Restart //
	//-------------------------------------------------------------------------
	private void _InitializeRestart()
	{
		// Every lookup is a path relative to m_pauseObj. When this finishes, yes/no are hidden
		// with their colliders off, the icon shows the inactive sprite and both animation flags
		// are cleared.
		if( m_pauseObj != null )
		{
			m_restartRedHiglight = m_pauseObj.transform.FindChild("restart/highlightred").gameObject;

			if( m_restartRedHiglight != null )
			{
				m_restartRedHiglight.SetActive(false);
			}

			m_restartBlackHiglight = m_pauseObj.transform.FindChild("restart/highlightblack").gameObject;

			if( m_restartBlackHiglight != null )
			{
				// The black highlight starts from m_initialPos and m_initialSize;
				// _UpdateRestartBlackHighlight later changes only scale.x and position.x from
				// these values.
				m_restartBlackHiglight.transform.localPosition = m_initialPos;
				m_restartBlackHiglight.transform.localScale = m_initialSize;
				m_restartBlackHiglight.SetActive(false);
				m_isrestartOpen = false;
				m_isrestartClose = false;
			}

			Transform labelTransform = m_pauseObj.transform.FindChild("restart/label");

			if( labelTransform != null )
			{
				labelTransform.renderer.sortingLayerName = "UI";
				// The second assignment overwrites the first, so the label renders in the Popup
				// layer at order 10.
				labelTransform.renderer.sortingLayerName = "Popup";
				labelTransform.renderer.sortingOrder = 10;
				m_restartText = labelTransform.GetComponent<TextMesh>();

				if( m_restartText != null )
				{
					m_restartText.color = Color.black;
				}
			}

			Transform iconTransform = m_pauseObj.transform.FindChild("restart/icon");

			if( iconTransform != null )
			{
				// Both sprites are loaded here; the icon shows the inactive one until
				// ShowRestartOption swaps it.
				m_restartActive = Resources.Load<Sprite>(RESTART_ACTIVE_PATH);
				m_restartInactive = Resources.Load<Sprite>(RESTART_INACTIVE_PATH);
				m_restartIcon = iconTransform.GetComponent<SpriteRenderer>();

				if( m_restartIcon != null )
				{
					m_restartIcon.sprite = m_restartInactive;
				}
			}

			m_restartYesButtonObj = m_pauseObj.transform.FindChild("restart/yes");

			if( m_restartYesButtonObj != null )
			{
				m_restartYesButton = m_restartYesButtonObj.gameObject.AddComponent<TapButton>();

				if( m_restartYesButton != null )
				{
					m_restartYesButton.Initialize();
					m_restartYesButton.SetStartDelegate( new TapButton.TapDelegate( _OnYesRestartButtonTap ) );
					m_restartYesButton.SetEndDelegate( new TapButton.TapDelegate( _OnYesRestartButtonTapEnd ) );
				}

				// Yes stays hidden and untappable until the open animation finishes and
				// ShowRestartOption turns it back on.
				m_restartYesButtonObj.GetComponent<BoxCollider2D>().enabled = false;
				m_restartYesButtonObj.gameObject.SetActive(false);
			}

			m_restartNoButtonObj = m_pauseObj.transform.FindChild("restart/no");

			if( m_restartNoButtonObj != null )
			{
				m_restartNoButton = m_restartNoButtonObj.gameObject.AddComponent<TapButton>();

				if( m_restartNoButton != null )
				{
					m_restartNoButton.Initialize();
					m_restartNoButton.SetStartDelegate( new TapButton.TapDelegate( _OnNoRestartButtonTap ) );
					m_restartNoButton.SetEndDelegate( new TapButton.TapDelegate( _OnNoRestartButtonTapEnd ) );
				}

				m_restartNoButtonObj.GetComponent<BoxCollider2D>().enabled = false;
				m_restartNoButtonObj.gameObject.SetActive(false);
			}

			m_restartButtonObj = m_pauseObj.transform.FindChild(RESTART_PATH);

			if( m_restartButtonObj != null )
			{
				// The restart button gets a new 4.25 by 1.0 collider. _OnRestartButtonTapEnd
				// disables it while the confirmation is open, and HideRestartOption enables it
				// again.
				m_restartButtonObj.gameObject.AddComponent<BoxCollider2D>();
				m_restartButtonObj.GetComponent<BoxCollider2D>().size = new Vector2(4.25f, 1.0f);
				m_restartButton = m_restartButtonObj.gameObject.AddComponent<TapButton>();

				if( m_restartButton != null )
				{
					m_restartButton.Initialize();
					m_restartButton.SetStartDelegate( new TapButton.TapDelegate( _OnRestartButtonTap ) );
					m_restartButton.SetEndDelegate( new TapButton.TapDelegate( _OnRestartButtonTapEnd ) );
				}
			}
		}
	}

	/// <summary>
	/// Tap-start handlers only show the press. The action happens on tap end, and both steps are
	/// ignored unless the game is PAUSED.
	/// </summary>
	private void _OnYesRestartButtonTap()
	{
		if( m_restartYesButton == null || m_state != State.PAUSED )
			return;

		m_restartYesButton.OnPress();
	}

	private void _OnYesRestartButtonTapEnd()
	{
		if( m_restartYesButton == null || m_state != State.PAUSED )
			return;

		// Confirming restarts the tutorial game, plays the final click sound and switches the BGM
		// to the MainMenu track.
		GameManagerTutorial.Instance.RestartGame();
		_PlayButtonClickSoundFinal();
		m_soundManager.PlayBGM( GameSoundManager.GameSoundName.MainMenu, 0.0f, true );
	}

	private void _OnNoRestartButtonTap()
	{
		if( m_restartNoButton == null || m_state != State.PAUSED )
			return;

		// Unlike Yes, which plays its sound on tap end, No plays the normal click sound when the
		// press starts.
		_PlayButtonClickSound();
		m_restartNoButton.OnPress();
	}

	private void _OnNoRestartButtonTapEnd()
	{
		// The guard also checks the fields _CloseRestartSequence uses, because that method
		// dereferences them without checking.
		if( m_restartNoButton == null || m_state != State.PAUSED ||
		    m_restartText == null || m_restartYesButtonObj == null || m_restartNoButtonObj == null || m_restartIcon == null )
			return;

		// The yes/no choice disappears at once, and the close flag then lets the highlight shrink
		// until HideRestartOption resets everything.
		_CloseRestartSequence();
		m_isrestartClose = true;
	}

	private void _OnRestartButtonTap()
	{
		if( m_restartButton == null || m_state != State.PAUSED )
			return;

		_PlayButtonClickSound();
		m_restartButton.OnPress();
	}

	private void _OnRestartButtonTapEnd()
	{
		if( m_restartButton == null || m_restartButtonObj == null || m_state != State.PAUSED ||
		    m_restartBlackHiglight == null || m_restartRedHiglight == null )
			return;

		// Disabling the collider stops a second tap while the confirmation opens. Setting
		// m_isrestartOpen starts the highlight growing.
		m_restartButtonObj.GetComponent<BoxCollider2D>().enabled = false;
		m_restartBlackHiglight.SetActive(true);
		m_restartRedHiglight.SetActive(true);
		m_isrestartOpen = true;
		// Sets the surrender close flag and calls _CloseSurrenderSequence, the same pair of steps
		// the restart No button uses for restart.
		m_isSurrenderClose = true;
		_CloseSurrenderSequence();
	}

	/// <summary>
	/// Performs no null checks, so callers must guard the text, both yes/no objects and the icon
	/// first.
	/// </summary>
	private void _CloseRestartSequence()
	{
		m_restartText.color = Color.black;
		m_restartYesButtonObj.GetComponent<BoxCollider2D>().enabled = false;
		m_restartYesButtonObj.gameObject.SetActive(false);
		m_restartNoButtonObj.GetComponent<BoxCollider2D>().enabled = false;
		m_restartNoButtonObj.gameObject.SetActive(false);
		m_restartIcon.sprite = m_restartInactive;
	}

	/// <summary>
	/// Open and close are handled one after the other in the same call. Example: with
	/// m_highlightSpeed 2 and deltaTime 0.1, step is 0.2, so scale.x goes 0.5 to 0.7 when opening,
	/// and is clamped at 1.0 or 0.0.
	/// </summary>
	private void _UpdateRestartBlackHighlight( float deltaTime )
	{
		if( m_restartBlackHiglight == null )
			return;

		if( m_isrestartOpen )
		{
			// Reaching full width does not show the choice in the same call; the next call takes
			// the else branch, shows the options and clears the flag.
			if( m_restartBlackHiglight.transform.localScale.x < 1.0f )
			{
				float step = m_highlightSpeed * deltaTime;
				Vector3 scale = m_restartBlackHiglight.transform.localScale;
				scale.x += step;

				if( scale.x > 1.0f )
				{
					scale.x = 1.0f;
				}

				m_restartBlackHiglight.transform.localScale = scale;

				Vector3 position = m_restartBlackHiglight.transform.localPosition;
				// Position moves with the width: scale 0.7 gives x = 0.3 × m_initialPos.x, scale 1
				// gives 0 and scale 0 gives m_initialPos.x.
				position.x = m_initialPos.x * ( 1.0f - scale.x );
				m_restartBlackHiglight.transform.localPosition = position;
			}
			else
			{
				ShowRestartOption();
				m_isrestartOpen = false;
			}
		}

		if( m_isrestartClose )
		{
			// Shrinks by the same step and clamps at zero. On the call after it reaches zero,
			// HideRestartOption restores the position and the flag is cleared, leaving scale.x at
			// 0 for the next opening.
			if( m_restartBlackHiglight.transform.localScale.x > 0.0f )
			{
				float step = m_highlightSpeed * deltaTime;
				Vector3 scale = m_restartBlackHiglight.transform.localScale;
				scale.x -= step;

				if( scale.x < 0.0f )
				{
					scale.x = 0.0f;
				}

				m_restartBlackHiglight.transform.localScale = scale;

				Vector3 position = m_restartBlackHiglight.transform.localPosition;
				position.x = m_initialPos.x * ( 1.0f - scale.x );
				m_restartBlackHiglight.transform.localPosition = position;
			}
			else
			{
				HideRestartOption();
				m_isrestartClose = false;
			}
		}
	}

	private void ShowRestartOption()
	{
		// Mirrors _CloseRestartSequence: white label, tappable yes/no and the active icon sprite.
		if( m_restartText == null || m_restartYesButtonObj == null || m_restartNoButtonObj == null || m_restartIcon == null )
			return;

		m_restartText.color = Color.white;
		m_restartYesButtonObj.GetComponent<BoxCollider2D>().enabled = true;
		m_restartYesButtonObj.gameObject.SetActive(true);
		m_restartNoButtonObj.GetComponent<BoxCollider2D>().enabled = true;
		m_restartNoButtonObj.gameObject.SetActive(true);
		m_restartIcon.sprite = m_restartActive;
	}

	private void HideRestartOption()
	{
		// Resets the highlight position, hides both highlights and makes the restart button
		// tappable again; scale is left as the animation left it.
		if( m_restartButtonObj == null || m_restartBlackHiglight == null || m_restartRedHiglight == null )
			return;

		m_restartBlackHiglight.transform.localPosition = m_initialPos;
		m_restartBlackHiglight.SetActive(false);
		m_restartRedHiglight.SetActive(false);
		m_restartButtonObj.GetComponent<BoxCollider2D>().enabled = true;
	}

	//-------------------------------------------------------------------------
	// BGM //
	//-------------------------------------------------------------------------
	private void _InitializeBGMButton()
	{
		// The saved mute flag decides the starting state: when muted, the knob sits at BGM_OFF_POS
		// with the off colour, off collider centre and off icon, and otherwise it uses the on
		// values.
		if( m_pauseObj == null )
			return;

		m_bgmOnSprite = Resources.Load<Sprite>(BGM_ON_SPRITE);
		m_bgmOffSprite = Resources.Load<Sprite>(BGM_OFF_SPRITE);

		m_bgmButtonObj = m_pauseObj.transform.FindChild(BGM_PATH);

		if( m_bgmButtonObj != null )
		{
			m_bgmButtonRenderer = m_bgmButtonObj.GetComponent<SpriteRenderer>();
			m_bgmIconRenderer = m_pauseObj.transform.FindChild("bgm/icon").GetComponent<SpriteRenderer>();
			m_bgmCollider = m_bgmButtonObj.GetComponent<BoxCollider2D>();
			m_bgmButton = m_bgmButtonObj.gameObject.AddComponent<SlideButton>();

			m_bIsBGMMuted = m_dataManager.IsBGMMuted;

			if( m_bIsBGMMuted )
			{
				m_bgmButtonObj.localPosition = BGM_OFF_POS;
				m_bgmButtonRenderer.color = m_offBgmColor;
				m_bgmCollider.center = m_bgmOffColliderPos;
				m_bgmIconRenderer.sprite = m_bgmOffSprite;
			}
			else
			{
				m_bgmButtonObj.localPosition = BGM_ON_POS;
				m_bgmButtonRenderer.color = m_onBgmColor;
				m_bgmCollider.center = m_bgmOnColliderPos;
				m_bgmIconRenderer.sprite = m_bgmOnSprite;
			}

			if( m_bgmButton != null )
			{
				m_bgmButton.Initialize();
				// Gives the slide button both end positions before its start and end delegates are
				// registered.
				m_bgmButton.InitializePos( BGM_ON_POS, BGM_OFF_POS );
				m_bgmButton.SetStartDelegate( new SlideButton.TapDelegate( _OnBGMTap ) );
				m_bgmButton.SetEndDelegate( new SlideButton.TapDelegate( _OnBGMTapEnd ) );
			}
		}
	}

	private void _OnBGMTap()
	{
		// The click sound and press feedback happen only while paused.
		if( m_bgmButton == null || m_state != State.PAUSED )
			return;

		_PlayButtonClickSound();
		m_bgmButton.OnPress();
	}

	private void _OnBGMTapEnd()
	{
		// Flips the cached flag and passes its inverse to ToggleBGMOnOff. Example: muted true
		// becomes false, so ToggleBGMOnOff(true) is called and the on colour, collider centre and
		// sprite are applied. The knob's position is not changed here.
		m_bIsBGMMuted = !m_bIsBGMMuted;
		m_soundManager.ToggleBGMOnOff( !m_bIsBGMMuted );

		if( !m_bIsBGMMuted )
		{
			m_bgmButtonRenderer.color = m_onBgmColor;
			m_bgmCollider.center = m_bgmOnColliderPos;
			m_bgmIconRenderer.sprite = m_bgmOnSprite;
		}
		else
		{
			m_bgmButtonRenderer.color = m_offBgmColor;
			m_bgmCollider.center = m_bgmOffColliderPos;
			m_bgmIconRenderer.sprite = m_bgmOffSprite;
		}

		// Saves the new mute state right away so it is read back by _InitializeBGMButton later.
		m_dataManager.IsBGMMuted = m_bIsBGMMuted;
		m_dataManager.Save();
	}

	//-------------------------------------------------------------------------
	// SFX //
	//-------------------------------------------------------------------------
	private void _InitializeSFXButton()
	{
		// Follows the same steps as the BGM setup, using the SFX paths, positions, colours,
		// collider centres and the saved IsSFXMuted flag.
		if( m_pauseObj == null )
			return;

		m_sfxOnSprite = Resources.Load<Sprite>(SFX_ON_SPRITE);
		m_sfxOffSprite = Resources.Load<Sprite>(SFX_OFF_SPRITE);

		m_sfxButtonObj = m_pauseObj.transform.FindChild(PAUSE_SFX_PATH);

		if( m_sfxButtonObj != null )
		{
			m_sfxButtonRenderer = m_sfxButtonObj.GetComponent<SpriteRenderer>();
			m_sfxIconRenderer = m_pauseObj.transform.FindChild("sound/icon").GetComponent<SpriteRenderer>();
			m_sfxButtonCollider = m_sfxButtonObj.GetComponent<BoxCollider2D>();
			m_sfxButton = m_sfxButtonObj.gameObject.AddComponent<SlideButton>();

			m_bIsSFXMuted = m_dataManager.IsSFXMuted;

			if( m_bIsSFXMuted )
			{
				m_sfxButtonObj.localPosition = SFX_OFF_POS;
				m_sfxButtonRenderer.color = m_offSfxColor;
				m_sfxButtonCollider.center = m_sfxColliderOffPos;
				m_sfxIconRenderer.sprite = m_sfxOffSprite;
			}
			else
			{
				m_sfxButtonObj.localPosition = SFX_ON_POS;
				m_sfxButtonRenderer.color = m_onSfxColor;
				m_sfxButtonCollider.center = m_sfxColliderOnPos;
				m_sfxIconRenderer.sprite = m_sfxOnSprite;
			}

			if( m_sfxButton != null )
			{
				m_sfxButton.Initialize();
				m_sfxButton.InitializePos( SFX_ON_POS, SFX_OFF_POS );
				m_sfxButton.SetStartDelegate( new SlideButton.TapDelegate( _OnSFXTap ) );
				m_sfxButton.SetEndDelegate( new SlideButton.TapDelegate( _OnSFXTapEnd ) );
			}
		}
	}

	private void _OnSFXTap()
	{
		if( m_sfxButton == null )
			return;

		// When not paused, a tap does not press the button; it plays the disabled-click sound
		// instead.
		if( m_state == State.PAUSED )
		{
			m_sfxButton.OnPress();
		}
		else
		{
			_PlayButtonDisabledClickSound();
		}
	}

	private void _OnSFXTapEnd()
	{
		if( m_dataManager == null )
			return;

		// ToggleSound gets the inverse of the new mute flag. The click sound plays only on the
		// unmute branch, after sound has been switched on, and muting plays none.
		m_bIsSFXMuted = !m_bIsSFXMuted;
		m_soundManager.ToggleSound( !m_bIsSFXMuted );

		if( !m_bIsSFXMuted )
		{
			m_sfxButtonRenderer.color = m_onSfxColor;
			m_sfxButtonCollider.center = m_sfxColliderOnPos;
			m_sfxIconRenderer.sprite = m_sfxOnSprite;
			_PlayButtonClickSound();
		}
		else
		{
			m_sfxButtonRenderer.color = m_offSfxColor;
			m_sfxButtonCollider.center = m_sfxColliderOffPos;
			m_sfxIconRenderer.sprite = m_sfxOffSprite;
		}

		// Saves the SFX mute state at once, like the BGM toggle.
		m_dataManager.IsSFXMuted = m_bIsSFXMuted;
		m_dataManager.Save();
	}

	//-------------------------------------------------------------------------
	// Result //
	//-------------------------------------------------------------------------
	private void _InitializeResult()
	{
		// If the prefab fails to load or instantiate, the screen is not built and no flags change.
		GameObject resultPrefab = Resources.Load(MAIN_RESULT_PATH) as GameObject;

		if( resultPrefab != null )
		{
			m_resultObj = Instantiate(resultPrefab) as GameObject;

			if( m_resultObj != null )
			{
				if( Main.Instance.CameraAspectRatio >= 1.59f )
				{
					Vector2 scale = m_resultObj.transform.localScale;
					m_resultObj.transform.localScale = scale;
				}

				// The sub-initializers run before SetInfo, which writes the title, logos, hexes
				// and status into the result objects.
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

				// m_AnimationResultStarted stays false unless the instantiated object has an
				// Animation component to play.
				m_isTransition = true;
				m_AnimationResultStarted = false;
				m_isShowingMapResult = false;

				SetInfo();

				// The result object is parented under this HUD object only after it has been
				// filled.
				m_resultObj.transform.parent = gameObject.transform;

				if( m_resultObj.transform.GetComponent<Animation>() != null )
				{
					m_resultObj.transform.GetComponent<Animation>().Play();
					m_AnimationResultStarted = true;
				}
			}
		}
	}

	private void DestroyResultScreen()
	{
		// Clearing the field after Destroy makes repeated calls do nothing and lets a later
		// _InitializeResult create a fresh screen.
		if( m_resultObj != null )
		{
			Destroy( m_resultObj );
			m_resultObj = null;
		}
	}

	/// <summary>
	/// Starts from UnitManager's winner. After a surrender, the winner is the player whose turn it
	/// is not: turn 1 gives 2, turn 2 gives 1, and any other turn keeps UnitManager's value.
	/// </summary>
	public void SetInfo()
	{
		SetRemainingUnitText();

		m_winningPlayer = UnitManager.Instance.Winner;

		if( m_bIsSurrendered )
		{
			if( GameManagerTutorial.Instance.GetPlayerTurn() == 1 )
			{
				m_winningPlayer = 2;
			}
			else if( GameManagerTutorial.Instance.GetPlayerTurn() == 2 )
			{
				m_winningPlayer = 1;
			}
		}

		// Race indices are WBC 0, BAC 1, VIR 2 and PAR 3. The winner gets the title, logo and hex
		// for its race; the loser gets only its race logo and hex index 4. A winner other than 1
		// or 2 sets only the remaining-unit text.
		if( m_winningPlayer == 1 )
		{
			switch( QuestManager.Instance.P1Race )
			{
				case QuestManager.RACE.WBC:
					SetTitleText( 1, 0 );
					SetRaceResultLogo( ref m_raceResultsLogoRendererLeft, 0 );
					SetRaceHex( ref m_raceResultsHexRendererLeft, 0 );
					break;
				case QuestManager.RACE.BAC:
					SetTitleText( 1, 1 );
					SetRaceResultLogo( ref m_raceResultsLogoRendererLeft, 1 );
					SetRaceHex( ref m_raceResultsHexRendererLeft, 1 );
					break;
				case QuestManager.RACE.VIR:
					SetTitleText( 1, 2 );
					SetRaceResultLogo( ref m_raceResultsLogoRendererLeft, 2 );
					SetRaceHex( ref m_raceResultsHexRendererLeft, 2 );
					break;
				case QuestManager.RACE.PAR:
					SetTitleText( 1, 3 );
					SetRaceResultLogo( ref m_raceResultsLogoRendererLeft, 3 );
					SetRaceHex( ref m_raceResultsHexRendererLeft, 3 );
					break;
				default:
					break;
			}

			// The losing side receives no title; an unlisted race leaves its logo unchanged.
			switch( QuestManager.Instance.P2Race )
			{
				case QuestManager.RACE.WBC:
					SetRaceResultLogo( ref m_raceResultsLogoRendererRight, 0 );
					break;
				case QuestManager.RACE.BAC:
					SetRaceResultLogo( ref m_raceResultsLogoRendererRight, 1 );
					break;
				case QuestManager.RACE.VIR:
					SetRaceResultLogo( ref m_raceResultsLogoRendererRight, 2 );
					break;
				case QuestManager.RACE.PAR:
					SetRaceResultLogo( ref m_raceResultsLogoRendererRight, 3 );
					break;
			}

			// The loser's hex always uses index 4, whatever its race.
			SetRaceHex( ref m_raceResultsHexRendererRight, 4 );
			SetStatusColor( 1 );
		}
		else if( m_winningPlayer == 2 )
		{
			// Player 2 wins: the same steps as the player 1 branch, with right and left swapped.
			switch( QuestManager.Instance.P2Race )
			{
				case QuestManager.RACE.WBC:
					SetTitleText( 2, 0 );
					SetRaceResultLogo( ref m_raceResultsLogoRendererRight, 0 );
					SetRaceHex( ref m_raceResultsHexRendererRight, 0 );
					break;
				case QuestManager.RACE.BAC:
					SetTitleText( 2, 1 );
					SetRaceResultLogo( ref m_raceResultsLogoRendererRight, 1 );
					SetRaceHex( ref m_raceResultsHexRendererRight, 1 );
					break;
				case QuestManager.RACE.VIR:
					SetTitleText( 2, 2 );
					SetRaceResultLogo( ref m_raceResultsLogoRendererRight, 2 );
					SetRaceHex( ref m_raceResultsHexRendererRight, 2 );
					break;
				case QuestManager.RACE.PAR:
					SetTitleText( 2, 3 );
					SetRaceResultLogo( ref m_raceResultsLogoRendererRight, 3 );
					SetRaceHex( ref m_raceResultsHexRendererRight, 3 );
					break;
				default:
					break;
			}

			switch( QuestManager.Instance.P1Race )
			{
				case QuestManager.RACE.WBC:
					SetRaceResultLogo( ref m_raceResultsLogoRendererLeft, 0 );
					break;
				case QuestManager.RACE.BAC:
					SetRaceResultLogo( ref m_raceResultsLogoRendererLeft, 1 );
					break;
				case QuestManager.RACE.VIR:
					SetRaceResultLogo( ref m_raceResultsLogoRendererLeft, 2 );
					break;
				case QuestManager.RACE.PAR:
					SetRaceResultLogo( ref m_raceResultsLogoRendererLeft, 3 );
					break;
				default:
					break;
			}

			SetRaceHex( ref m_raceResultsHexRendererLeft, 4 );
			SetStatusColor( 2 );
		}
	}

	private void _ShowResultsComplete()
	{
		// Every field is used without a null check, so all result objects must exist before this
		// runs.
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

	private void _HideResultsComplete()
	{
		// Hides exactly the same set of objects that _ShowResultsComplete shows.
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
}
