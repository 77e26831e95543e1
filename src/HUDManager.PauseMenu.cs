/*
 * Runs the pause menu of the HUD: a resume button, surrender and restart buttons that each open a
 * yes/no confirm, and sliding BGM and SFX toggles. The _Initialize methods find children of
 * m_pauseObj by path and attach TapButton or SlideButton components with start and end delegates.
 * Start delegates mostly play a click and call OnPress, and end delegates do the action. A confirm
 * opens when its open flag is set: each call of its _Update...BlackHighlight method grows a black
 * bar until it is full, and then the yes/no buttons appear. The bar only moves while that method
 * is called with the frame's delta time, and almost every handler does nothing unless m_state is
 * PAUSED.
 */
#region Using Statements
using UnityEngine;
#endregion

public partial class HUDManager : MonoBehaviour
{
	#region Pause Button Override
	/// <summary>
	/// End handler of the resume button; it leaves the paused state and tears down the pause
	/// screen.
	/// </summary>
	private void _OnResumeButtonTapEnd()
	{
		// Ignores the tap if the button was never set up or the menu is no longer paused.
		if(m_resumeButton == null || m_state != State.PAUSED)
		{
			return;
		}

		// GameManager is told to resume only when an instance exists; the HUD still unpauses
		// without one.
		if(GameManager.Instance != null)
		{
			GameManager.Instance.OnResume();
		}

		_ResumeInactiveChangeSprite();
		// Once m_state is ACTIVE, every PAUSED guard in this class rejects further taps, so the
		// other pause widgets stop reacting before the screen is destroyed.
		m_state = State.ACTIVE;
		DestroyPauseScreen();
	}

	/// <summary>
	/// Shows the selected resume sprite; does nothing if that sprite or the renderer is null.
	/// </summary>
	private void _ResumeActiveChangeSprite()
	{
		if (m_resumeSelected != null && m_resumeButtonRenderer != null) {
			m_resumeButtonRenderer.sprite = m_resumeSelected;
		}
	}

	/// <summary>
	/// Restores the default resume sprite, with the same null rule as the selected variant.
	/// </summary>
	private void _ResumeInactiveChangeSprite()
	{
		if (m_resumeDefault != null && m_resumeButtonRenderer != null) {
			m_resumeButtonRenderer.sprite = m_resumeDefault;
		}
	}
	#endregion

	#region Surrender Button
	/// <summary>
	/// Builds the surrender confirm under m_pauseObj. It hides both highlights, resets the black
	/// bar and sets the label to black and the icon to inactive. The yes/no buttons are wired and
	/// hidden, and the main surrender button gets its collider and TapButton. It does nothing if
	/// m_pauseObj is null.
	/// </summary>
	private void _InitializeSurrender()
	{
		if(m_pauseObj != null)
		{
			//Highlight
			m_surrenderRedHiglight = m_pauseObj.transform.FindChild("surrender/highlightred").gameObject;
			if(m_surrenderRedHiglight != null)
			{
				m_surrenderRedHiglight.SetActive(false);
			}

			m_surrenderBlackHiglight = m_pauseObj.transform.FindChild("surrender/highlightblack").gameObject;
			if(m_surrenderBlackHiglight != null)
			{
				// The black bar starts at m_initialPos and m_initialSize with both animation flags
				// cleared, so _UpdateSurrenderBlackHighlight leaves it alone until the main button
				// is tapped.
				m_surrenderBlackHiglight.transform.localPosition = m_initialPos;
				m_surrenderBlackHiglight.transform.localScale = m_initialSize;
				m_surrenderBlackHiglight.SetActive(false);
				m_isSurrenderOpen = false;
				m_isSurrenderClose = false;
			}

			Transform surrenderLabelTransform = m_pauseObj.transform.FindChild("surrender/label");
			if(surrenderLabelTransform != null)
			{
				surrenderLabelTransform.renderer.sortingLayerName = "UI";
				surrenderLabelTransform.renderer.sortingLayerName = "Popup";
				surrenderLabelTransform.renderer.sortingOrder = 10;
				// The label starts black; ShowSurrenderOption turns it white and
				// _CloseSurrenderSequence turns it black again.
				m_surrenderText = surrenderLabelTransform.GetComponent<TextMesh>();
				if(m_surrenderText != null)
				{
					m_surrenderText.color = Color.black;
				}
			}

			Transform iconTransform = m_pauseObj.transform.FindChild("surrender/icon");
			if(iconTransform != null)
			{
				// Both icon sprites are loaded once here so the show and close steps can swap them
				// without loading again.
				m_surrenderActive = Resources.Load<Sprite>(SURRENDER_ACTIVE_PATH);
				m_surrenderInactive = Resources.Load<Sprite>(SURRENDER_INACTIVE_PATH);
				m_surrenderIcon = iconTransform.GetComponent<SpriteRenderer>();
				if(m_surrenderIcon != null)
				{
					m_surrenderIcon.sprite = m_surrenderInactive;
				}
			}

			m_surrenderYesButtonObj = m_pauseObj.transform.FindChild("surrender/yes");
			if(m_surrenderYesButtonObj != null)
			{
				// Tap start plays the final click and presses the button; tap end commits the
				// surrender.
				m_surrenderYesButton = m_surrenderYesButtonObj.gameObject.AddComponent<TapButton>();
				if(m_surrenderYesButton != null)
				{
					m_surrenderYesButton.Initialize();
					m_surrenderYesButton.SetStartDelegate(_OnYesSurrenderButtonTap);
					m_surrenderYesButton.SetEndDelegate(_OnYesSurrenderButtonTapEnd);
				}

				// Yes stays unclickable and invisible until ShowSurrenderOption enables its
				// collider and activates it.
				m_surrenderYesButtonObj.GetComponent<BoxCollider2D>().enabled = false;
				m_surrenderYesButtonObj.gameObject.SetActive(false);
			}

			m_surrenderNoButtonObj = m_pauseObj.transform.FindChild("surrender/no");
			if(m_surrenderNoButtonObj != null)
			{
				m_surrenderNoButton = m_surrenderNoButtonObj.gameObject.AddComponent<TapButton>();
				if(m_surrenderNoButton != null)
				{
					m_surrenderNoButton.Initialize();
					m_surrenderNoButton.SetStartDelegate(_OnNoSurrenderButtonTap);
					m_surrenderNoButton.SetEndDelegate(_OnNoSurrenderButtonTapEnd);
				}

				m_surrenderNoButtonObj.GetComponent<BoxCollider2D>().enabled = false;
				m_surrenderNoButtonObj.gameObject.SetActive(false);
			}

			m_surrenderButtonObj = m_pauseObj.transform.FindChild(SURRENDER_PATH);
			if(m_surrenderButtonObj != null)
			{
				// The main button gets a new 4.25 by 1 collider as its hit area; later steps
				// disable it while the confirm is open and enable it again when it closes.
				m_surrenderButtonObj.gameObject.AddComponent<BoxCollider2D>();
				m_surrenderButtonObj.GetComponent<BoxCollider2D>().size = new Vector2(4.25f, 1f);
				m_surrenderButton = m_surrenderButtonObj.gameObject.AddComponent<TapButton>();
				if(m_surrenderButton != null)
				{
					m_surrenderButton.Initialize();
					m_surrenderButton.SetStartDelegate(_OnSurrenderButtonTap);
					m_surrenderButton.SetEndDelegate(_OnSurrenderButtonTapEnd);
				}
			}
		}
	}

	/// <summary>
	/// Start of a yes tap: plays the final click sound rather than the normal one.
	/// </summary>
	private void _OnYesSurrenderButtonTap()
	{
		if(m_surrenderYesButton == null || m_state != State.PAUSED)
		{
			return;
		}

		_PlayButtonClickSoundFinal();
		m_surrenderYesButton.OnPress();
	}
	
	/// <summary>
	/// Confirms the surrender: sets m_bIsSurrendered, plays the Victory sound and calls
	/// NotifyResultScreen.
	/// </summary>
	private void _OnYesSurrenderButtonTapEnd()
	{
		if(m_surrenderYesButton == null || m_state != State.PAUSED)
		{
			return;
		}
		m_bIsSurrendered = true;
		
		Main.Instance.SoundManager.PlaySoundOnce(GameSoundManager.GameSoundName.Victory, 0);
		
		NotifyResultScreen();
	}

	private void _OnNoSurrenderButtonTap()
	{
		if(m_surrenderNoButton == null || m_state != State.PAUSED)
		{
			return;
		}

		_PlayButtonClickSound();
		m_surrenderNoButton.OnPress();
	}

	/// <summary>
	/// All four widgets are checked because _CloseSurrenderSequence uses them without checking for
	/// null.
	/// </summary>
	private void _OnNoSurrenderButtonTapEnd()
	{
		if(m_surrenderNoButton == null || m_state != State.PAUSED || 
			m_surrenderText == null || m_surrenderYesButtonObj == null || 
			m_surrenderNoButtonObj == null || m_surrenderIcon == null)
		{
			return;
		}

		// The yes/no buttons vanish at once; the close flag then lets the update shrink the bar
		// over the next frames and finally call HideSurrenderOption.
		_CloseSurrenderSequence();
		m_isSurrenderClose = true;
	}

	private void _OnSurrenderButtonTap()
	{
		if(m_surrenderButton == null || m_state != State.PAUSED)
		{
			return;
		}

		_PlayButtonClickSound();
		m_surrenderButton.OnPress();
	}

	/// <summary>
	/// Opens the surrender confirm and closes the restart one, so at most one confirm is shown at a
	/// time.
	/// </summary>
	private void _OnSurrenderButtonTapEnd()
	{
		if(m_surrenderButton == null || m_surrenderButtonObj == null || m_state != State.PAUSED || m_surrenderBlackHiglight == null || m_surrenderRedHiglight == null)
		{
			return;
		}

		// The main button's collider is disabled so it can't be tapped again while the confirm is
		// open; HideSurrenderOption enables it again.
		m_surrenderButtonObj.GetComponent<BoxCollider2D>().enabled = false;
		m_surrenderBlackHiglight.SetActive(true);
		m_surrenderRedHiglight.SetActive(true);
		m_isSurrenderOpen = true;

		//do restart close
		m_isrestartOpen = false;
		// The restart yes/no buttons are hidden at once, while its black bar shrinks over later
		// frames. _CloseRestartSequence assumes _InitializeRestart found all its widgets.
		m_isrestartClose = true;
		_CloseRestartSequence();
	}

	/// <summary>
	/// Reverses ShowSurrenderOption at once: black label, hidden and unclickable yes/no, inactive
	/// icon. The bar and the main collider are left to the close animation.
	/// </summary>
	private void _CloseSurrenderSequence()
	{
		m_surrenderText.color = Color.black;
		m_surrenderYesButtonObj.GetComponent<BoxCollider2D>().enabled = false;
		m_surrenderYesButtonObj.gameObject.SetActive(false);
		m_surrenderNoButtonObj.GetComponent<BoxCollider2D>().enabled = false;
		m_surrenderNoButtonObj.gameObject.SetActive(false);
		m_surrenderIcon.sprite = m_surrenderInactive;
	}

	/// <summary>
	/// Animates the surrender bar's x scale toward 1 when opening or toward 0 when closing, moving
	/// at m_highlightSpeed units per second. For example, at speed 2 and deltaTime 0.1 the step is
	/// 0.2, so a scale of 0.9 becomes 1.1 and is clamped to 1.
	/// </summary>
	private void _UpdateSurrenderBlackHighlight(float deltaTime)
	{
		if(m_surrenderBlackHiglight == null)
		{
			return;
		}

		if(m_isSurrenderOpen)
		{
			// The scale reaches 1 on one call, and only the next call takes the else branch, so
			// the options appear one frame after the bar is full.
			if(m_surrenderBlackHiglight.transform.localScale.x < 1f)
			{
				float delta = m_highlightSpeed * deltaTime;
				Vector3 temp = m_surrenderBlackHiglight.transform.localScale;
				temp.x += delta;
				if(temp.x > 1f)
				{
					temp.x = 1f;
				}
				m_surrenderBlackHiglight.transform.localScale = temp;

				Vector3 temp2 = m_surrenderBlackHiglight.transform.localPosition;
				// Position x goes in a straight line from m_initialPos.x at scale 0 to 0 at scale
				// 1; with m_initialPos.x = -2 and scale 0.5 it is -1.
				temp2.x = m_initialPos.x * (1f - temp.x);
				m_surrenderBlackHiglight.transform.localPosition = temp2;
			}
			else
			{
				ShowSurrenderOption();
				m_isSurrenderOpen = false;
			}
		}

		// Closing is checked after opening, so when both flags are set in one frame both steps run
		// on the same call.
		if(m_isSurrenderClose)
		{
			if(m_surrenderBlackHiglight.transform.localScale.x > 0f)
			{
				float delta = m_highlightSpeed * deltaTime;
				Vector3 temp = m_surrenderBlackHiglight.transform.localScale;
				temp.x -= delta;
				if(temp.x < 0f)
				{
					temp.x = 0f;
				}
				m_surrenderBlackHiglight.transform.localScale = temp;
				
				Vector3 temp2 = m_surrenderBlackHiglight.transform.localPosition;
				temp2.x = m_initialPos.x * (1f - temp.x);
				m_surrenderBlackHiglight.transform.localPosition = temp2;
			}
			else
			{
				// Only at scale 0 are the highlights hidden and the main button made clickable
				// again.
				HideSurrenderOption();
				m_isSurrenderClose = false;
			}
		}
	}

	/// <summary>
	/// Called when the bar is full: white label, yes/no visible and clickable, active icon.
	/// </summary>
	private void ShowSurrenderOption()
	{
		if(m_surrenderText == null || m_surrenderYesButtonObj == null || m_surrenderNoButtonObj == null || m_surrenderIcon == null)
		{
			return;
		}

		m_surrenderText.color = Color.white;
		m_surrenderYesButtonObj.GetComponent<BoxCollider2D>().enabled = true;
		m_surrenderYesButtonObj.gameObject.SetActive(true);
		m_surrenderNoButtonObj.GetComponent<BoxCollider2D>().enabled = true;
		m_surrenderNoButtonObj.gameObject.SetActive(true);
		m_surrenderIcon.sprite = m_surrenderActive;
	}

	/// <summary>
	/// Resets only the bar's position; its scale is already 0 from the close animation, which is
	/// what the next open starts from.
	/// </summary>
	private void HideSurrenderOption()
	{
		if(m_surrenderButtonObj == null || m_surrenderBlackHiglight == null || m_surrenderRedHiglight == null)
		{
			return;
		}

		m_surrenderBlackHiglight.transform.localPosition = m_initialPos;
		m_surrenderBlackHiglight.SetActive(false);
		m_surrenderRedHiglight.SetActive(false);
		m_surrenderButtonObj.GetComponent<BoxCollider2D>().enabled = true;
	}
	#endregion

	#region Restart Button
	/// <summary>
	/// Builds the restart confirm in the same way as _InitializeSurrender, using the restart/ child
	/// paths and the restart sprites and fields.
	/// </summary>
	private void _InitializeRestart()
	{
		if(m_pauseObj != null)
		{
			//Highlight
			m_restartRedHiglight = m_pauseObj.transform.FindChild("restart/highlightred").gameObject;
			if(m_restartRedHiglight != null)
			{
				m_restartRedHiglight.SetActive(false);
			}
			
			m_restartBlackHiglight = m_pauseObj.transform.FindChild("restart/highlightblack").gameObject;
			if(m_restartBlackHiglight != null)
			{
				m_restartBlackHiglight.transform.localPosition = m_initialPos;
				m_restartBlackHiglight.transform.localScale = m_initialSize;
				m_restartBlackHiglight.SetActive(false);
				m_isrestartOpen = false;
				m_isrestartClose = false;
			}
			
			Transform restartLabelTransform = m_pauseObj.transform.FindChild("restart/label");
			if(restartLabelTransform != null)
			{
				restartLabelTransform.renderer.sortingLayerName = "UI";
				restartLabelTransform.renderer.sortingLayerName = "Popup";
				restartLabelTransform.renderer.sortingOrder = 10;
				m_restartText = restartLabelTransform.GetComponent<TextMesh>();
				if(m_restartText != null)
				{
					m_restartText.color = Color.black;
				}
			}
			
			Transform iconTransform = m_pauseObj.transform.FindChild("restart/icon");
			if(iconTransform != null)
			{
				m_restartActive = Resources.Load<Sprite>(RESTART_ACTIVE_PATH);
				m_restartInactive = Resources.Load<Sprite>(RESTART_INACTIVE_PATH);
				m_restartIcon = iconTransform.GetComponent<SpriteRenderer>();
				if(m_restartIcon != null)
				{
					m_restartIcon.sprite = m_restartInactive;
				}
			}
			
			m_restartYesButtonObj = m_pauseObj.transform.FindChild("restart/yes");
			if(m_restartYesButtonObj != null)
			{
				m_restartYesButton = m_restartYesButtonObj.gameObject.AddComponent<TapButton>();
				if(m_restartYesButton != null)
				{
					m_restartYesButton.Initialize();
					m_restartYesButton.SetStartDelegate(_OnYesRestartButtonTap);
					m_restartYesButton.SetEndDelegate(_OnYesRestartButtonTapEnd);
				}
				
				m_restartYesButtonObj.GetComponent<BoxCollider2D>().enabled = false;
				m_restartYesButtonObj.gameObject.SetActive(false);
			}
			
			m_restartNoButtonObj = m_pauseObj.transform.FindChild("restart/no");
			if(m_restartNoButtonObj != null)
			{
				m_restartNoButton = m_restartNoButtonObj.gameObject.AddComponent<TapButton>();
				if(m_restartNoButton != null)
				{
					m_restartNoButton.Initialize();
					m_restartNoButton.SetStartDelegate(_OnNoRestartButtonTap);
					m_restartNoButton.SetEndDelegate(_OnNoRestartButtonTapEnd);
				}
				
				m_restartNoButtonObj.GetComponent<BoxCollider2D>().enabled = false;
				m_restartNoButtonObj.gameObject.SetActive(false);
			}
			
			m_restartButtonObj = m_pauseObj.transform.FindChild(RESTART_PATH);
			if(m_restartButtonObj != null)
			{
				m_restartButtonObj.gameObject.AddComponent<BoxCollider2D>();
				m_restartButtonObj.GetComponent<BoxCollider2D>().size = new Vector2(4.25f, 1f);
				m_restartButton = m_restartButtonObj.gameObject.AddComponent<TapButton>();
				if(m_restartButton != null)
				{
					m_restartButton.Initialize();
					m_restartButton.SetStartDelegate(_OnRestartButtonTap);
					m_restartButton.SetEndDelegate(_OnRestartButtonTapEnd);
				}
			}
		}
	}
	
	/// <summary>
	/// Start of a restart yes tap: presses the button with no sound; the final click plays in the
	/// end handler after the restart.
	/// </summary>
	private void _OnYesRestartButtonTap()
	{
		if(m_restartYesButton == null || m_state != State.PAUSED)
		{
			return;
		}
		
		m_restartYesButton.OnPress();
	}
	
	/// <summary>
	/// Confirms the restart: asks AdManager for an ad if one exists, restarts through GameManager,
	/// then plays the final click and starts the MainMenu music.
	/// </summary>
	private void _OnYesRestartButtonTapEnd()
	{
		if(m_restartYesButton == null || m_state != State.PAUSED)
		{
			return;
		}

		if(AdManager.Instance != null)
		{
			AdManager.Instance.GenerateAd();
		}
		
		GameManager.Instance.RestartGame();
		_PlayButtonClickSoundFinal();
		m_soundManager.PlayBGM(GameSoundManager.GameSoundName.MainMenu, 0, true);
	}
	
	private void _OnNoRestartButtonTap()
	{
		if(m_restartNoButton == null || m_state != State.PAUSED)
		{
			return;
		}
		
		_PlayButtonClickSound();
		m_restartNoButton.OnPress();
	}
	
	/// <summary>
	/// Closes the restart confirm in the same way as the surrender No handler; all four widgets
	/// must exist because _CloseRestartSequence doesn't check them.
	/// </summary>
	private void _OnNoRestartButtonTapEnd()
	{
		if(m_restartNoButton == null || m_state != State.PAUSED || 
		   m_restartText == null || m_restartYesButtonObj == null || 
		   m_restartNoButtonObj == null || m_restartIcon == null)
		{
			return;
		}
		
		_CloseRestartSequence();
		m_isrestartClose = true;
	}
	
	private void _OnRestartButtonTap()
	{
		if(m_restartButton == null || m_state != State.PAUSED)
		{
			return;
		}
		
		_PlayButtonClickSound();
		m_restartButton.OnPress();
	}
	
	/// <summary>
	/// Opens the restart confirm, disables its main collider, and closes the surrender confirm so
	/// only one is shown at a time.
	/// </summary>
	private void _OnRestartButtonTapEnd()
	{
		if(m_restartButton == null || m_restartButtonObj == null || m_state != State.PAUSED || m_restartBlackHiglight == null || m_restartRedHiglight == null)
		{
			return;
		}
		
		m_restartButtonObj.GetComponent<BoxCollider2D>().enabled = false;
		m_restartBlackHiglight.SetActive(true);
		m_restartRedHiglight.SetActive(true);
		m_isrestartOpen = true;

		//do surrender close
		m_isSurrenderOpen = false;
		// The surrender yes/no buttons are hidden at once; its bar shrinks on later calls of
		// _UpdateSurrenderBlackHighlight.
		m_isSurrenderClose = true;
		_CloseSurrenderSequence();
	}
	
	/// <summary>
	/// Hides the restart yes/no at once and resets the label colour and icon; the bar and main
	/// collider are left to the close animation.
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
	/// Same animation as _UpdateSurrenderBlackHighlight, applied to the restart bar and its open
	/// and close flags.
	/// </summary>
	private void _UpdateRestartBlackHighlight(float deltaTime)
	{
		if(m_restartBlackHiglight == null)
		{
			return;
		}
		
		if(m_isrestartOpen)
		{
			if(m_restartBlackHiglight.transform.localScale.x < 1f)
			{
				float delta = m_highlightSpeed * deltaTime;
				Vector3 temp = m_restartBlackHiglight.transform.localScale;
				temp.x += delta;
				if(temp.x > 1f)
				{
					temp.x = 1f;
				}
				m_restartBlackHiglight.transform.localScale = temp;
				
				Vector3 temp2 = m_restartBlackHiglight.transform.localPosition;
				temp2.x = m_initialPos.x * (1f - temp.x);
				m_restartBlackHiglight.transform.localPosition = temp2;
			}
			else
			{
				ShowRestartOption();
				m_isrestartOpen = false;
			}
		}
		
		if(m_isrestartClose)
		{
			if(m_restartBlackHiglight.transform.localScale.x > 0f)
			{
				float delta = m_highlightSpeed * deltaTime;
				Vector3 temp = m_restartBlackHiglight.transform.localScale;
				temp.x -= delta;
				if(temp.x < 0f)
				{
					temp.x = 0f;
				}
				m_restartBlackHiglight.transform.localScale = temp;
				
				Vector3 temp2 = m_restartBlackHiglight.transform.localPosition;
				temp2.x = m_initialPos.x * (1f - temp.x);
				m_restartBlackHiglight.transform.localPosition = temp2;
			}
			else
			{
				HideRestartOption();
				m_isrestartClose = false;
			}
		}
	}
	
	/// <summary>
	/// Reveals the restart yes/no buttons, whitens the label and shows the active icon once the bar
	/// is full.
	/// </summary>
	private void ShowRestartOption()
	{
		if(m_restartText == null || m_restartYesButtonObj == null || m_restartNoButtonObj == null || m_restartIcon == null)
		{
			return;
		}
		
		m_restartText.color = Color.white;
		m_restartYesButtonObj.GetComponent<BoxCollider2D>().enabled = true;
		m_restartYesButtonObj.gameObject.SetActive(true);
		m_restartNoButtonObj.GetComponent<BoxCollider2D>().enabled = true;
		m_restartNoButtonObj.gameObject.SetActive(true);
		m_restartIcon.sprite = m_restartActive;
	}
	
	/// <summary>
	/// Once the restart bar has shrunk to 0, resets its position, hides both highlights and makes
	/// the main restart button clickable again.
	/// </summary>
	private void HideRestartOption()
	{
		if(m_restartButtonObj == null || m_restartBlackHiglight == null || m_restartRedHiglight == null)
		{
			return;
		}
		
		m_restartBlackHiglight.transform.localPosition = m_initialPos;
		m_restartBlackHiglight.SetActive(false);
		m_restartRedHiglight.SetActive(false);
		m_restartButtonObj.GetComponent<BoxCollider2D>().enabled = true;
	}
	#endregion

	#region BGM Button
	/// <summary>
	/// Sets up the BGM toggle from the saved mute flag: knob position, colour, collider centre and
	/// icon all take the on or off variant. A SlideButton then gets both end positions and the tap
	/// delegates.
	/// </summary>
	private void _InitializeBGMButton()
	{
		if(m_pauseObj == null)
		{
			return;
		}

		m_bgmOnSprite = Resources.Load<Sprite>(BGM_ON_SPRITE);
		m_bgmOffSprite = Resources.Load<Sprite>(BGM_OFF_SPRITE);
		
		m_bgmButtonObj = m_pauseObj.transform.FindChild(BGM_PATH);
		if(m_bgmButtonObj != null)
		{
			m_bgmButtonRenderer = m_bgmButtonObj.GetComponent<SpriteRenderer>();
			m_bgmIconRenderer = m_pauseObj.transform.FindChild("bgm/icon").GetComponent<SpriteRenderer>();
			m_bgmCollider = m_bgmButtonObj.GetComponent<BoxCollider2D>();
			m_bgmButton = m_bgmButtonObj.gameObject.AddComponent<SlideButton>();

			// The saved value is copied into m_bIsBGMMuted, which the tap end handler flips from
			// then on.
			m_bIsBGMMuted = m_dataManager.IsBGMMuted;
			if(m_bIsBGMMuted)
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

			// InitializePos gets the on position first and the off position second, the same order
			// as the ON and OFF constants.
			if(m_bgmButton != null)
			{
				m_bgmButton.Initialize();
				m_bgmButton.InitializePos(BGM_ON_POS, BGM_OFF_POS);
				m_bgmButton.SetStartDelegate(_OnBGMTap);
				m_bgmButton.SetEndDelegate(_OnBGMTapEnd);
			}
		}
	}
	
	private void _OnBGMTap()
	{
		if(m_bgmButton == null || m_state != State.PAUSED)
		{
			return;
		}

		_PlayButtonClickSound();
		m_bgmButton.OnPress();
	}
	
	/// <summary>
	/// Flips the BGM flag, passes the new on state to the sound manager, updates colour, collider
	/// centre and icon to match, and saves the flag. The knob position is not set here.
	/// </summary>
	private void _OnBGMTapEnd()
	{
		m_bIsBGMMuted = !m_bIsBGMMuted;
		// ToggleBGMOnOff receives the opposite of the mute flag, so true means music on.
		m_soundManager.ToggleBGMOnOff(!m_bIsBGMMuted);

		if(!m_bIsBGMMuted)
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
		
		// Writing the flag back and saving it means the next _InitializeBGMButton starts the
		// toggle in the same state.
		m_dataManager.IsBGMMuted = m_bIsBGMMuted;
		m_dataManager.Save();
	}
	#endregion

	#region SFX Button
	/// <summary>
	/// Sets up the SFX toggle in the same way as the BGM one, using the sound/ child paths, the SFX
	/// positions and colours, and the saved IsSFXMuted flag.
	/// </summary>
	private void _InitializeSFXButton()
	{
		if(m_pauseObj == null)
		{
			return;
		}
		
		m_sfxOnSprite = Resources.Load<Sprite>(SFX_ON_SPRITE);
		m_sfxOffSprite = Resources.Load<Sprite>(SFX_OFF_SPRITE);
		
		m_sfxButtonObj = m_pauseObj.transform.FindChild(PAUSE_SFX_PATH);
		if(m_sfxButtonObj != null)
		{
			m_sfxButtonRenderer = m_sfxButtonObj.GetComponent<SpriteRenderer>();
			m_sfxIconRenderer = m_pauseObj.transform.FindChild("sound/icon").GetComponent<SpriteRenderer>();
			m_sfxButtonCollider = m_sfxButtonObj.GetComponent<BoxCollider2D>();
			m_sfxButton = m_sfxButtonObj.gameObject.AddComponent<SlideButton>();
			
			m_bIsSFXMuted = m_dataManager.IsSFXMuted;
			if(m_bIsSFXMuted)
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
			
			if(m_sfxButton != null)
			{
				m_sfxButton.Initialize();
				m_sfxButton.InitializePos(SFX_ON_POS, SFX_OFF_POS);
				m_sfxButton.SetStartDelegate(_OnSFXTap);
				m_sfxButton.SetEndDelegate(_OnSFXTapEnd);
			}
		}
	}
	
	/// <summary>
	/// Outside the paused state the SFX toggle isn't pressed and the disabled click sound plays
	/// instead, unlike the other handlers, which just return.
	/// </summary>
	private void _OnSFXTap()
	{
		if(m_sfxButton == null)
		{
			return;
		}
		
		if(m_state == State.PAUSED) {
			m_sfxButton.OnPress();
		} else {
			_PlayButtonDisabledClickSound();
		}
	}
	#endregion
}
