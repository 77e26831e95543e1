/*
 * Drives the in-game HUD's timed overlays (end-turn, special move, sudden death), the camera pan
 * between the two player boards, and the HUD's life from building to the result screen.
 * FrameUpdate dispatches on m_state. In ACTIVE it calls _UpdateTransitions, which steps every
 * overlay once per frame, and _UpdateMoveCamera, which eases the main camera toward the board last
 * chosen by _NotifyMoveCamera. The end-turn overlay is a chain of flags: each element fades or
 * scales at 4 units per second and, once complete, raises the flag that starts the next element.
 * Its release path runs the chain backwards and hands over to the next-turn transition.
 * m_isTransition is shared by all overlays: showing one sets it and hiding one clears it.
 */
using UnityEngine;
using System.Collections.Generic;

//! HUD Manager object.
/*!
This object manages the mid-game interface, this includes score, current manipulation pieces and pause/end game screens.
*/
public partial class HUDManager : MonoBehaviour
{

#region transitions
	#region EndTurnTransition
	/// <summary>
	/// Each stage is tested in the same call, so a stage can start in the frame its predecessor
	/// finishes. Appear order is line, then title with attack label, then pass with pass label,
	/// then logo. At 4 units per second each stage takes a quarter second; at 60 fps the step is
	/// about 0.067, so the line fills in 15 frames.
	/// </summary>
	private void _UpdateEndTurnTransition(float deltaTime)
	{
		if (m_endTurnAppear)
		{
			//first display the line
			if (m_endLine.localScale.x < 1)
			{
				// Line width grows by 4 × deltaTime, clamped so the scale ends at exactly 1.
				float updateScale = 4f * deltaTime;
				Vector3 scale = m_endLine.localScale;
				scale.x += updateScale;

				if (scale.x > 1)
				{
					scale.x = 1;
				}
				m_endLine.localScale = scale;
			}
			else
			{
				// Raised on every frame once the line is full, so the title keeps fading in even
				// if the line is not touched again.
				m_endTextAppear = true;
			}

			//then display the text
            if (m_endTextAppear)
            {
				// Title and attack label share one alpha; the label copies the title's colour each
				// step, tint included.
				if (m_endTitle.color.a < 1)
				{
					float updateColour = 4f * deltaTime;
					Color colour = m_endTitle.color;
					colour.a += updateColour;

					if (colour.a > 1)
					{
						colour.a = 1;
					}
					m_endTitle.color = colour;
					m_endAtttackLabel.color = colour;

				}
				else 
				{
                    // The pass stage starts only after the title reaches full alpha.
                    m_endPassAppear = true;
				}
            }

            if (m_endPassAppear)
            {
	            if (m_endPass.color.a < 1)
	            {
		           float updateColour = 4f * deltaTime;
		           Color colour = m_endPass.color;
		           colour.a += updateColour;

		           if (colour.a > 1)
		           {
			            colour.a = 1;
		           }
		           m_endPass.color = colour;
		           m_endPassLabel.color = colour;

	            }
	            else
	            {
		            // The logo stage starts only after the pass sprite reaches full alpha.
		            m_endLogoAppear = true;
	            }

            }
			if (m_endLogoAppear)
			{
				if (m_endLogo.color.a < 1)
				{
					float updateColour = 4f * deltaTime;
					Color colour = m_endLogo.color;
					colour.a += updateColour;

					if (colour.a > 1)
					{
						colour.a = 1;
					}
					m_endLogo.color = colour;
				
					// The ghost copies the logo only while alpha is 0.5 or less, so it keeps the
					// last value at or under half. With a step of 0.067 it stops near 0.47.
					if(colour.a <= 0.5f)
					{
						m_endLogoGhost.color = colour;
					}
				}
                else
                {
                    // Held state: every appear flag is cleared and m_endTurnStay is set. The logo
                    // animations loop until the tap release stops them.
                    m_endTurnAppear = false;
                    m_endLineAppear = false;
                    m_endTextAppear = false;
                    m_endPassAppear = false;
                    m_endLogoAppear = false;
                    m_endTurnStay = true;
					// Sets the blink timer to BLINK_TIME for the held state.
					m_Textblink = BLINK_TIME;

					m_endLogo.transform.GetComponent<Animation>().Play();
					m_endLogoGhost.transform.GetComponent<Animation>().Play();
                }
			}
		}
		
        // Because of the !m_endTurnAppear test, a release during the fade-in is stored and the
        // fade-out waits until the appear chain completes.
        if (m_endTurnDisappear && !m_endTurnAppear)
		{
			m_endTurnStay = false;
			m_endPass.gameObject.SetActive(true);
			m_endPassLabel.gameObject.SetActive(true);
			
			// Fade-out runs in reverse order: logo, pass, title, then line. It reuses the appear
			// flags, which the held state left cleared.
			if (m_endLogo.color.a > 0)
			{
				float updateColour = 4f * deltaTime;
				Color colour = m_endLogo.color;
				colour.a -= updateColour;
				
				if (colour.a < 0)
				{
					colour.a = 0;
				}
				m_endLogo.color = colour;

				if(colour.a <= 0.5f)
				{
					m_endLogoGhost.color = colour;
				}
			}
            else
            {
                // In this direction m_endPassAppear means "fade the pass out". It is raised once
                // the logo reaches alpha 0.
                m_endPassAppear = true;
            }
			
            if (m_endPassAppear)
            {
	            if (m_endPass.color.a > 0)
	            {
		            float updateColour = 4f * deltaTime;
		            Color colour = m_endPass.color;
		            colour.a -= updateColour;

		            if (colour.a < 0)
		            {
			            colour.a = 0;
		            }
		            m_endPass.color = colour;
		            m_endPassLabel.color = colour;

	            }
	            else
	            {
		            // m_endTextAppear is reused here to start the title fade-out once the pass is
		            // transparent.
		            m_endTextAppear = true;
	            }

            }

            if (m_endTextAppear)
            {
				if (m_endTitle.color.a > 0)
				{
					float updateColour = 4f * deltaTime;
					Color colour = m_endTitle.color;
					colour.a -= updateColour;

					if (colour.a < 0)
					{
						colour.a = 0;
					}
					m_endTitle.color = colour;
					m_endAtttackLabel.color = colour;
				}
                else
                {
                    // m_endLineAppear starts the line shrink once the title is transparent.
                    m_endLineAppear = true;
                }
            }

			//then display the line
			if (m_endLineAppear)
			{
				if (m_endLine.localScale.x > 0)
				{
					float updateScale = 4f * deltaTime;
					Vector3 scale = m_endLine.localScale;
					scale.x -= updateScale;
					
					if (scale.x < 0)
					{
						scale.x = 0;
					}
					m_endLine.localScale = scale;
				}
				else
				{
					// Last step: clear the disappear flag first so this branch stops, deactivate
					// the overlay, then start the next-turn transition.
					m_endTurnDisappear = false;
					_HideEndTurnTransition();
					_ShowNextTurnTransition();
				}
			}


		}
	}
	
	/// <summary>
	/// Deactivates the overlay and disables the logo collider so it takes no taps while hidden.
	/// m_isTransition is cleared only when the logo object exists.
	/// </summary>
	private void _HideEndTurnTransition()
	{
		if (m_endTrans != null)
		{
			m_endTrans.SetActive(false);
			m_endTurnAppear = false;
			if (m_EndLogoObj != null)
			{
				m_EndLogoObj.transform.GetComponent<BoxCollider2D>().enabled = false;
				m_isTransition = false;
			}
		}
	}
	
	/// <summary>
	/// Values are reset before the overlay is activated, so the first drawn frame already shows
	/// zero alpha and an empty line.
	/// </summary>
	private void _ShowEndTurnTransition()
	{
		if (m_endTrans != null)
		{
			ResetEndTurnValues();
			m_endTrans.SetActive(true);
			m_endTurnAppear = true;
			m_isTransition = true;
			if (m_EndLogoObj != null)
			{
				m_EndLogoObj.transform.GetComponent<BoxCollider2D>().enabled = true;
				m_isTransition = true;
			}
		}
	}
	
	/// <summary>
	/// Puts the end-turn overlay back at its start. The attack label and logo show the player not
	/// on turn, and the pass label shows the turn number. For example, on player 1's turn the
	/// attack label reads "2", the pass label "1", and the logo is P2Race's. Without a GameManager
	/// it returns at once and nothing is reset.
	/// </summary>
	private void ResetEndTurnValues()
	{
		if(GameManager.Instance == null)
		{
			return;
		}
		//set the attack label
		if (m_endAtttackLabel != null)
		{
			if (GameManager.Instance.GetPlayerTurn() == 1)
			{
				m_endAtttackLabel.text = "2";
			}
			else
			{
				m_endAtttackLabel.text = "1";			
			}
			
			Color endColour = m_endAtttackLabel.color;
			endColour.a = 0;
			m_endAtttackLabel.color = endColour;
		}
		if (m_endPassLabel != null)
		{
			// "{0:0}" prints the turn number with no decimals, e.g. 2 becomes "2".
			m_endPassLabel.text = string.Format("{0:0}", GameManager.Instance.GetPlayerTurn());
			
			Color endColour = m_endPassLabel.color;
			endColour.a = 0;
			m_endPassLabel.color = endColour;
		}

		//Re-initialize all values
		if (m_endLine != null)
		{
			// X scale 0 is the start point the line grows from.
			m_endLine.localScale =  new Vector3(0, 1, 1);
		}
		if (m_EndLogoObj != null)
		{
			m_EndLogoObj.localScale = Vector3.one;
		}
		if (m_endLogo != null)
		{
			if (GameManager.Instance.GetPlayerTurn() == 1)
			{
				m_endLogo.sprite = GetTransitionLogo(QuestManager.Instance.P2Race);
			}
			else
			{
				m_endLogo.sprite = GetTransitionLogo(QuestManager.Instance.P1Race);
			}
			
			Color logoColour = m_endLogo.color;
			logoColour.a = 0;
			m_endLogo.color = logoColour;
		}
		if (m_endLogoGhost != null)
		{
			if (GameManager.Instance.GetPlayerTurn() == 1)
			{
				m_endLogoGhost.sprite = GetTransitionLogo(QuestManager.Instance.P2Race);
			}
			else
			{
				m_endLogoGhost.sprite = GetTransitionLogo(QuestManager.Instance.P1Race);
			}
			
			Color logoColour = m_endLogoGhost.color;
			logoColour.a = 0;
			m_endLogoGhost.color = logoColour;
		}
		if (m_endTitle != null)
		{
			Color titleColour = m_endTitle.color;
			titleColour.a = 0;
			m_endTitle.color = titleColour;
		}
        if (m_endPass != null)
        {
	        Color titleColour = m_endPass.color;
	        titleColour.a = 0;
	        m_endPass.color = titleColour;
        }
        // The background is set opaque while every other element starts transparent, so it is
        // visible as soon as the overlay is active.
        if (m_endBg != null)
        {
            Color colour = m_endBg.color;
            colour.a = 1f;
            m_endBg.color = colour;
        }
		
		// Clears every stage flag, including the held state, so _UpdateEndTurnTransition starts
		// the chain from the line.
		m_endTurnAppear = false;
		m_endLineAppear = false;
		m_endTextAppear = false;
        m_endPassAppear = false;
        m_endLogoAppear = false;
        m_endTurnDisappear = false;
        m_endTurnStay = false;
	}
	#endregion
	
	#region endtrans button functions
	/// <summary>
	/// Adds a TapButton to the logo object: the start delegate runs on press and the end delegate
	/// on release. Returns without a button when the logo object is missing; the button update and
	/// tap handlers then do nothing.
	/// </summary>
	private void _InitializeEndTransButtons()
	{
		if (m_EndLogoObj == null)
		{
			return;
		}
		
		if (m_EndLogoObj != null)
		{
			m_endTransButton = m_EndLogoObj.gameObject.AddComponent<TapButton>();
			if (m_endTransButton != null)
			{
				m_endTransButton.Initialize();
				m_endTransButton.SetStartDelegate(_OnEndTransButtonTap);
				m_endTransButton.SetEndDelegate(_OnEndTransButtonTapEnd);
			}
		}
	}
	/// <summary>
	/// Press feedback (click sound and pressed look) happens only while the HUD is ACTIVE.
	/// </summary>
	private void _OnEndTransButtonTap()
	{
		if (m_endTransButton == null || m_state != State.ACTIVE)
		{
			return;
		}
		
		_PlayButtonClickSound();
		m_endTransButton.OnPress();
	}
	/// <summary>
	/// Release starts the fade-out and stops the looping logo animations. It is ignored outside
	/// ACTIVE, e.g. while paused.
	/// </summary>
	private void _OnEndTransButtonTapEnd()
	{	
		if (m_endTransButton == null || m_state != State.ACTIVE)
		{
			return;
		}
		
		m_endTurnDisappear = true;
        m_endLogo.transform.GetComponent<Animation>().Stop();
        m_endLogoGhost.transform.GetComponent<Animation>().Stop();
	}
	#endregion

	#region special transition
	/// <summary>
	/// Loads the four race sprites for the banner and instantiates the special-move prefab under
	/// this object. The prefab starts hidden, with its tap button wired.
	/// </summary>
	private void _InitializeSpecialTransition()
	{
		m_wbcSpecialSprite = UnityEngine.Resources.Load<UnityEngine.Sprite>(WBC_SPECIAL_SPRITE);
		m_bacSpecialSprite = UnityEngine.Resources.Load<UnityEngine.Sprite>(BAC_SPECIAL_SPRITE);
		m_virSpecialSprite = UnityEngine.Resources.Load<UnityEngine.Sprite>(VIR_SPECIAL_SPRITE);
		m_parSpecialSprite = UnityEngine.Resources.Load<UnityEngine.Sprite>(PAR_SPECIAL_SPRITE);
		
		GameObject spcTransBase = UnityEngine.Resources.Load(SPECIAL_TRANSITION_PATH) as GameObject;
		m_specialTrans = Instantiate(spcTransBase) as GameObject;
		if (m_specialTrans != null)
		{
			m_specialTrans.transform.parent = gameObject.transform;
			_InitializeSpecialTransButtons();
			_HideSpecialTransition();
		}
	}
	
	/// <summary>
	/// Stops the animation before deactivating, so a later show plays it from the start.
	/// </summary>
	private void _HideSpecialTransition()
	{
		if (m_specialTrans != null)
		{
			m_specialTrans.transform.GetComponent<Animation>().Stop();
			m_specialTrans.SetActive(false);
			m_isTransition = false;
		}
	}
	
	/// <summary>
	/// Swaps the "top" child's sprite to the race's banner. Any other race value leaves the
	/// previous sprite. The animation is started only when not already playing, so a repeat call
	/// does not restart it.
	/// </summary>
	private void _ShowSpecialTransition(QuestManager.RACE r)
	{
		if (m_specialTrans != null)
		{
            SpriteRenderer top = m_specialTrans.transform.FindChild("top").GetComponent<SpriteRenderer>();
			switch(r)
            {
                case QuestManager.RACE.WBC:
                top.sprite = m_wbcSpecialSprite;
                break;
                case QuestManager.RACE.BAC:
                top.sprite = m_bacSpecialSprite;
                break;
                case QuestManager.RACE.VIR:
                top.sprite = m_virSpecialSprite;
                break;
                case QuestManager.RACE.PAR:
                top.sprite = m_parSpecialSprite;
                break;
                default:
                break;
            }
			m_specialTrans.SetActive(true);
			if (!m_specialTrans.transform.GetComponent<Animation>().isPlaying)
			{
				m_specialTrans.transform.GetComponent<Animation>().Play();
			}			
			m_isTransition = true;
		}
	}
	
	/// <summary>
	/// Hides the overlay on the first frame its animation is no longer playing; a show with no
	/// animation running is thus hidden on the next update.
	/// </summary>
	private void _UpdateSpecialTransition(float deltaTime)
	{
		if (m_specialTrans != null && m_specialTrans.activeSelf)
		{
			if (!m_specialTrans.transform.GetComponent<Animation>().isPlaying)
			{
				_HideSpecialTransition();
			}
		}
	}
	
	/// <summary>
	/// Wires the special overlay's TapButton; without the overlay object no button is created and
	/// its update is skipped.
	/// </summary>
	private void _InitializeSpecialTransButtons()
	{
		if (m_specialTrans == null)
		{
			return;
		}
			
		m_specialTransButton = m_specialTrans.AddComponent<TapButton>();
		if (m_specialTransButton != null)
		{
			m_specialTransButton.Initialize();
			m_specialTransButton.SetStartDelegate(_OnSpecialTransButtonTap);
			m_specialTransButton.SetEndDelegate(_OnSpecialTransButtonTapEnd);
		}
	}
	
	private void _OnSpecialTransButtonTap()
	{
		if (m_specialTransButton == null || m_state != State.ACTIVE)
		{
			return;
		}
		
		_PlayButtonClickSound();
		m_specialTransButton.OnPress();
	}
	
	/// <summary>
	/// Releasing the tap hides the overlay at once, cutting the animation short, but only while
	/// ACTIVE.
	/// </summary>
	private void _OnSpecialTransButtonTapEnd()
	{	
		if (m_specialTransButton == null || m_state != State.ACTIVE)
		{
			return;
		}
		_HideSpecialTransition();
	}
	#endregion

	#region SuddenDeathTransition
	/// <summary>
	/// Same pattern as the special overlay, without a tap button. Both players' "seen" flags are
	/// reset only when the prefab instance exists.
	/// </summary>
	private void _InitializeSuddenDeathTransition()
	{
		GameObject sdTransBase = UnityEngine.Resources.Load(SD_TRANSITION_PATH) as GameObject;
		m_suddenDeathTrans = Instantiate(sdTransBase) as GameObject;
		if (m_suddenDeathTrans != null)
		{
			m_suddenDeathTrans.transform.parent = gameObject.transform;
			_HideSuddenDeathTransition();
			m_p1SeenSuddenDeath = false;
			m_p2SeenSuddenDeath = false;
		}
	}
	
	private void _HideSuddenDeathTransition()
	{
		if (m_suddenDeathTrans != null)
		{
			m_suddenDeathTrans.transform.GetComponent<Animation>().Stop();
			m_suddenDeathTrans.SetActive(false);
			m_isTransition = false;
		}
	}

	/// <summary>
	/// Repeat calls while playing leave the animation running; m_isTransition is set either way.
	/// </summary>
	private void _ShowSuddenDeathTransition()
	{
		if (m_suddenDeathTrans != null)
		{
			m_suddenDeathTrans.SetActive(true);
			if (!m_suddenDeathTrans.transform.GetComponent<Animation>().isPlaying)
			{
				m_suddenDeathTrans.transform.GetComponent<Animation>().Play();
			}
			
			m_isTransition = true;
		}
	}	

	/// <summary>
	/// Hides itself on the first frame its animation has ended, as the special overlay does.
	/// </summary>
	private void _UpdateSuddenDeathTransition(float deltaTime)
	{
		if (m_suddenDeathTrans != null && m_suddenDeathTrans.activeSelf)
		{
			if (!m_suddenDeathTrans.transform.GetComponent<Animation>().isPlaying)
			{
				_HideSuddenDeathTransition();
			}
		}
	}
	#endregion

	/// <summary>
	/// Steps every overlay in a fixed order (start, next turn, end turn, special, sudden death),
	/// each tap button right after its overlay. Runs only from the ACTIVE branch of FrameUpdate.
	/// </summary>
	private void _UpdateTransitions(float deltaTime)
	{
        //start transition
		_UpdateStartTransition(deltaTime);
        if (m_startTransButton != null)
			m_startTransButton.UpdateButton(deltaTime);

		//next turn transition
		_UpdateNextTurnTransition(deltaTime);
		
		//end turn transition
		_UpdateEndTurnTransition(deltaTime);
		if (m_endTransButton != null)
			m_endTransButton.UpdateButton(deltaTime);
			
		//special transition
		_UpdateSpecialTransition(deltaTime);
		if (m_specialTransButton != null)
			m_specialTransButton.UpdateButton(deltaTime);

		//sudden death transition
		_UpdateSuddenDeathTransition(deltaTime);
	}
#endregion

    /// <summary>
    /// Pans to board 1 when m_isP1MapShown is set and to board 2 otherwise; it only requests the
    /// pan, which _UpdateMoveCamera carries out.
    /// </summary>
    private void _CheckCameraPos()
	{
		if(GameManager.Instance == null)
		{
			return;
		}
		
		if(m_isP1MapShown)
		{
			_NotifyMoveCamera(1);
		}
		else
		{
			_NotifyMoveCamera(2);
		}
	}
	
	/// <summary>
	/// m_currentCamPos holds the pan target, not where the camera is now; asking for the current
	/// target again does nothing.
	/// </summary>
	private void _NotifyMoveCamera(int playerBoard)
	{
		//if player is different from current board fire up animation to scroll it across
		if(playerBoard != m_currentCamPos)
		{
			m_moveCamera = true;
			m_currentCamPos = playerBoard;
		}
	}
	
	/// <summary>
	/// Moves only the camera's x, at m_shiftSpeed units per second, toward m_P1Position.x (board 1,
	/// leftward) or m_P2Position.x (board 2, rightward), clamped so it stops exactly there. For
	/// example, a speed of 20 at 0.05 s per frame moves 1 unit per frame.
	/// </summary>
	private void _UpdateMoveCamera(float deltaTime)
	{
		//update camera animation
		if(m_moveCamera)
		{
			//if right board fade left
			if(m_currentCamPos == 1)
			{
				// If the camera is already at or left of board 1's x, no move is made and the pan
				// ends on this frame.
				if(m_mainCamera.transform.position.x > m_P1Position.x)
				{
					float updateX = m_shiftSpeed * deltaTime;
					Vector3 newPos = m_mainCamera.transform.position;
					newPos.x -= updateX;
					if(newPos.x < m_P1Position.x)
					{
						newPos.x = m_P1Position.x;
					}
					m_mainCamera.transform.position = newPos;
				}
				else
				{
					m_moveCamera = false;
					// The map buttons are refreshed when the pan ends, but only while ACTIVE; a
					// pan in RESULTS leaves them alone.
					if(m_state == State.ACTIVE)
					{
						UpdateMapButtonState();
					}
				}
			}
			else
			{
				if(m_mainCamera.transform.position.x < m_P2Position.x)
				{
					float updateX = m_shiftSpeed * deltaTime;
					Vector3 newPos = m_mainCamera.transform.position;
					newPos.x += updateX;
					if(newPos.x > m_P2Position.x)
					{
						newPos.x = m_P2Position.x;
					}
					m_mainCamera.transform.position = newPos;
				}
				else
				{
					m_moveCamera = false;
					if(m_state == State.ACTIVE)
					{
						UpdateMapButtonState();
					}
				}
			}
		}
	}
	/// <summary>
	/// Drops the references to the button components; the objects themselves go with this
	/// GameObject's destruction.
	/// </summary>
	private void _Finalize()
	{
		m_pauseButton = null;
		m_endTurnButton = null;
		m_bgmButton = null;
		m_fbButton = null;
		m_nextButton = null;
		m_p1MapButton = null;
		m_p2MapButton = null;
		m_rematchButton = null;
		m_restartButton = null;
		m_restartNoButton = null;
		m_restartYesButton = null;
		m_resumeButton = null;
		m_sfxButton = null;
		m_specialButton = null;
		m_startTransButton = null;
		m_surrenderButton = null;
		m_surrenderNoButton = null;
		m_surrenderYesButton = null;
	}
    /// <summary>
    /// Each manager or camera reference is looked up only when unset, so repeat calls keep existing
    /// ones. The cameras are found by object name. Camera placement runs only on the lookup: single
    /// mode marks board 1 and asks for board 2, starting a pan; other modes mark board 2 with no
    /// pan.
    /// </summary>
    public void Initialize()
    {
	    if (m_dataManager == null)
	    {
			m_dataManager = DataManager.Instance;
	    }
	    if (m_soundManager == null)
	    {
		    m_soundManager = Main.Instance.SoundManager;
	    }
	    if (m_uiManager == null)
	    {
		    m_uiManager = UIManager.Instance;
	    }
	    if (m_uiCamera == null)
		{
			m_uiCamera = GameObject.Find("UICamera").camera;			
		}
		if(m_mainCamera == null)
		{
			m_mainCamera = GameObject.Find("Main Camera").camera;
			//set the initial camera position
			//check for pass and play or vs mode
			if(QuestManager.Instance.Mode == QuestManager.MODE.SINGLE)
			{
				m_currentCamPos = 1;
				_NotifyMoveCamera(2);
			}		
			else
			{
				m_currentCamPos = 2;
				m_moveCamera = false;
			}
		}
        InitializeTransitionLogo();

	  	//set initial values
		m_isTransition = false;
    }
    /// <summary>
    /// FrameUpdate picks its work from m_state, so pausing stops the in-game updates and runs the
    /// pause buttons instead.
    /// </summary>
    public void OnPause()
    {
        m_state = State.PAUSED;
    }
    public void OnResults()
    {
        m_state = State.RESULTS;
    }
    public void OnResume()
    {
        m_state = State.ACTIVE;
    }
    /// <summary>
    /// UpdateHUD runs first because it returns unless the state is ACTIVE. The state then becomes
    /// RESULTS, the overlays, glow, HUD and pause screen are removed, and the fog is lifted. The
    /// unit check runs only in single mode when nobody surrendered.
    /// </summary>
    public void NotifyResultScreen()
    {
        UpdateHUD();
        m_state = State.RESULTS;
        _HideEndTurnTransition();
        _HideNextTurnTransition();
        _HideSpecialTransition();
	    _HideGlow();
        _DestroyHUD();
        DestroyPauseScreen();
        if (BoardManager.Instance != null)
        {
            BoardManager.Instance.RemoveFogOfWar();
        }
		//if in VS Mode check if player is out of units
		if(QuestManager.Instance != null && UnitManager.Instance != null)
		{
			if(QuestManager.Instance.Mode == QuestManager.MODE.SINGLE && !m_bIsSurrendered)
			{
				UnitManager.Instance.CheckUnits();
			}
		}
		
        // Music stops before the result screen is built.
        Main.Instance.SoundManager.StopBGM();
        _InitializeResult();
    }
    /// <summary>
    /// Hides the ad, drops button references, then destroys this object; OnDestroy then clears the
    /// singleton.
    /// </summary>
    public void DestroyManager()
    {
        if (AdManager.Instance != null)
        {
            AdManager.Instance.HideAd();
        }
        _Finalize();
        if (gameObject != null)
        {
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// Each counter shows what is left this turn: allowed minus used. For example, 3 attacks with 1
    /// used shows 2. The unit list refreshed is player 2's on player 1's turn and player 1's on
    /// player 2's.
    /// </summary>
    public void UpdateHUD()
    {
        if (UnitManager.Instance == null || GameManager.Instance == null || m_state != State.ACTIVE)
        {
            return;
        }

        if (GameManager.Instance.GetPlayerTurn() == 1)
        {
            SetActionsCurrentText(UnitManager.Instance.GetP1Attacks - UnitManager.Instance.Player1CurrentAttacks);
            SetSpecialCurrentText(UnitManager.Instance.GetP1Scouts - UnitManager.Instance.Player1CurrentScouts);
            UpdateUnitList(2);
        }
        else
        {
            SetActionsCurrentText(UnitManager.Instance.GetP2Attacks - UnitManager.Instance.Player2CurrentAttacks);
            SetSpecialCurrentText(UnitManager.Instance.GetP2Scouts - UnitManager.Instance.Player2CurrentScouts);
            UpdateUnitList(1); 
        }

        GenerateHexIndicators();
    }
    /// <summary>
    /// Sets the HUD for the player now on turn, with full attack and special counts. Single mode
    /// always shows the next-turn transition. Pass-and-play shows the end-turn overlay only when
    /// m_initialShow is set.
    /// </summary>
    public void SetPlayerHUD(bool isPlayer1)
    {
		
        if (UnitManager.Instance == null || QuestManager.Instance == null)
        {
            return;
        }
		
		if(QuestManager.Instance.Mode == QuestManager.MODE.SINGLE)
		{
            _ShowNextTurnTransition();
		}
		else if(QuestManager.Instance.Mode == QuestManager.MODE.PASSPLAY)
		{
			if( m_initialShow )
			{
				_ShowEndTurnTransition();
			}
		}

        if (isPlayer1)
        {
            SetActivePlayer(1);
            SetActionsCurrentText(UnitManager.Instance.GetP1Attacks);
            SetAttackBG(QuestManager.Instance.P1Race);
            SetSpecialCurrentText(UnitManager.Instance.GetP1Scouts);
			SetTurnColour();
			SetTurnText();
            SetSpecialSetUp();
            SetActiveUnitList(2);
            UpdateUnitList(2);
			
			//show pause screen menu
			if(QuestManager.Instance.Mode == QuestManager.MODE.SINGLE && !m_pauseButton.gameObject.activeSelf)
			{
				m_pauseButton.gameObject.SetActive(true);
			}
			// Player 1's turn pans to board 2 and player 2's to board 1; m_isP1MapShown keeps that
			// choice for _CheckCameraPos.
			m_isP1MapShown = false;
			_NotifyMoveCamera(2);
        }
        else
        {
            SetActivePlayer(2);
            SetActionsCurrentText(UnitManager.Instance.GetP2Attacks);
            SetAttackBG(QuestManager.Instance.P2Race);
            SetSpecialCurrentText(UnitManager.Instance.GetP2Scouts);
			SetTurnColour();
			SetTurnText();
            SetSpecialSetUp();
            SetActiveUnitList(1);
            UpdateUnitList(1);
			//hide pause screen menu
			if(QuestManager.Instance.Mode == QuestManager.MODE.SINGLE && m_pauseButton.gameObject.activeSelf)
			{
				m_pauseButton.gameObject.SetActive(false);
			}
			m_isP1MapShown = true;
			_NotifyMoveCamera(1);
        }

        // The special panel starts each turn hidden: every renderer's alpha is 0 and
        // m_isSpecialAppearing is false, so the toggle fades it in from nothing.
        if (m_specialInfoButton != null && m_specialButton != null)
        {
        	m_isSpecialAppearing = false;
            m_specialInfoButton.gameObject.SetActive(false);
            m_specialButton.gameObject.SetActive(false);
            if (m_specialXText != null)
            {
                Color color = m_specialXText.color;
                color.a = 0;
                m_specialXText.color = color;
            }
            if (m_specialCurrentText != null)
            {
                Color color = m_specialCurrentText.color;
                color.a = 0;
                m_specialCurrentText.color = color;
            }
            if (m_SpecialTextRenderer != null)
            {
                Color color = m_SpecialTextRenderer.color;
                color.a = 0;
                m_SpecialTextRenderer.color = color;
            }
            if (m_SpecialImageRenderer != null)
            {
                Color color = m_SpecialImageRenderer.color;
                color.a = 0;
                m_SpecialImageRenderer.color = color;
            }
            if (m_specialColourRenderer != null)
            {
                Color color = m_specialColourRenderer.color;
                color.a = 0;
                m_specialColourRenderer.color = color;
            }
            if (m_specialInfoButtonObj != null)
            {
                SpriteRenderer specialInfoBtn = m_specialInfoButtonObj.GetComponent<SpriteRenderer>();
                Color specialInfoColor = specialInfoBtn.color;
                specialInfoColor.a = 0;
                specialInfoBtn.color = specialInfoColor;
            }
        }
        UpdateMapButtonState();
        GenerateHexIndicators();
    }
    /// <summary>
    /// Overlays are built before the HUD itself. m_isTransition starts true, and the camera jumps
    /// straight to board 2 with no pan.
    /// </summary>
    public void InitializeHUD()
    {
        _InitializeNextTurnTransition();
        _InitializeEndTurnTransition();
        _InitializeSpecialTransition();
        _InitializeSuddenDeathTransition();
        _InitializeStartTransition();

        m_isTransition = true;

        _InitializeHUD();
        if (m_mainCamera != null)
        {
	        m_mainCamera.gameObject.transform.position = m_P2Position;
        }
    }
    /// <summary>
    /// Ignored unless ACTIVE. The camera check runs after NextTurn, so it reads m_isP1MapShown as
    /// NextTurn left it.
    /// </summary>
    public void DoEndTurnSequence()
    {
        if (m_state != State.ACTIVE || GameManager.Instance == null)
        {
            return;
        }
		
        GameManager.Instance.NextTurn();
		_CheckCameraPos();
    }
    public bool IsSurrendered
    {
        get
        {
            return m_bIsSurrendered;
        }
    }
	public bool IsResultMap
	{
		get
		{
			return m_isShowingMapResult;
		}
	}
	public void ShowRightMap()
	{
		_OnFinalMapP2ButtonTapEnd();
	}
	public void ShowLeftMap()
	{
		_OnFinalMapP1ButtonTapEnd();
	}
    /// <summary>
    /// Singleton: each Awake replaces the instance and OnDestroy sets it to null, so the most
    /// recent HUDManager to wake is the one returned.
    /// </summary>
    public static HUDManager Instance
    {
        get { return s_instance; }
    }
    private void Awake() { s_instance = this; }
    private void OnDestroy() { s_instance = null; }

    /// <summary>
    /// Called by the game every frame. In play: the HUD buttons, the end-turn button's visibility,
    /// the unit panel, the attack panel, the special toggle, the transitions and the camera pan.
    /// Paused: the pause-menu buttons and the surrender/restart highlights. Results: the result
    /// buttons and the camera pan between the final maps.
    /// </summary>
    public void FrameUpdate(float deltaTime)
    {
        // INACTIVE does nothing. In RESULTS the camera pan keeps running so the final maps can be
        // switched.
        switch (m_state)
        {
            case State.ACTIVE:
                _UpdateButtons(deltaTime);
                _UpdateVisibleButtons(deltaTime);
                _UpdateUnitPanel(deltaTime);
                _UpdateAttackBG(deltaTime);
                _UpdateActiveToggleButton(deltaTime);
                _UpdateTransitions(deltaTime);
                _UpdateMoveCamera(deltaTime);
                break;
            case State.PAUSED:
                _UpdatePauseButtons(deltaTime);
                _UpdateSurrenderBlackHighlight(deltaTime);
                _UpdateRestartBlackHighlight(deltaTime);
                break;
            case State.RESULTS:
                // Result buttons update only once the result object exists.
                if (m_resultObj != null)
                {
                    _UpdateResultButtons(deltaTime);
                }
                _UpdateMoveCamera(deltaTime);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Builds the HUD prefab under this object: the bars, whose top edge sits below the ad banner,
    /// the top bar with both players and the turn indicator, and the glow, which makes the HUD
    /// ACTIVE.
    /// </summary>
    private void _InitializeHUD()
    {
        // The banner height in dp: a phone's by default; on Android and iOS a screen diagonal of
        // 6 to 8 inches is a tablet and one over 8 inches a big tablet (iOS has one tablet size).
        bool isIOS = Application.platform == RuntimePlatform.IPhonePlayer;
        m_heightToUse = isIOS ? IOS_MOBILE_AD_HEIGHT : ANDROID_MOBILE_AD_HEIGHT;
        if (isIOS || Application.platform == RuntimePlatform.Android)
        {
            // The diagonal in inches is pixels over dpi for each side. For example, 1080 × 1920 at
            // 480 dpi gives 2.25 × 4 inches, a 4.59 inch diagonal, so the phone height is kept.
            float diagonal = Mathf.Sqrt(Mathf.Pow(Screen.width / Screen.dpi, 2) + Mathf.Pow(Screen.height / Screen.dpi, 2));
            if (diagonal > 8)
            {
                m_heightToUse = isIOS ? IOS_TABLET_AD_HEIGHT : ANDROID_BIGTABLET_AD_HEIGHT;
            }
            else if (diagonal >= 6)
            {
                m_heightToUse = isIOS ? IOS_TABLET_AD_HEIGHT : ANDROID_TABLET_AD_HEIGHT;
            }
        }
        // dp to pixels at the 160 dpi baseline, as a viewport height.
        m_currentResolutionHeight = (Screen.height - m_heightToUse * (Screen.dpi / 160)) / Screen.height;

        GameObject hudPrefab = Resources.Load(HUD_PATH) as GameObject;
        if (hudPrefab != null)
        {
            m_HUDObj = Instantiate(hudPrefab) as GameObject;

            // The left bar first: the right bar's map buttons look into it.
            _InitializeLeftBar();
            _InitializeRightBar();
            _InitializeBottomBar();
            _InitializeRightBottomBar();

            m_topBarObj = m_HUDObj.transform.FindChild("Top");
            if (m_topBarObj != null)
            {
                // Storing the world point in a Vector2 drops its z, so the bar's world z becomes
                // 0.
                Vector2 topPos = m_uiCamera.ViewportToWorldPoint(new Vector3(0.5f, m_currentResolutionHeight, 10f));
                m_topBarObj.position = topPos;

                m_turnRenderer = m_topBarObj.FindChild(TURN_COLOUR_PATH).GetComponent<SpriteRenderer>();
                m_turnText = m_topBarObj.FindChild(TURN_TEXT_PATH).GetComponent<TextMesh>();

                // Each player's title sits on its indicator bar.
                m_player1TitleObj = m_topBarObj.FindChild(PLAYER_1_TITLE_PATH);
                m_player1TitleText = m_player1TitleObj.GetComponent<TextMesh>();
                m_player1TitleText.text = "P1";
                m_indicatorbarP1HUDRenderer = m_player1TitleObj.parent.GetComponent<SpriteRenderer>();
                m_player2TitleObj = m_topBarObj.FindChild(PLAYER_2_TITLE_PATH);
                m_player2TitleText = m_player2TitleObj.GetComponent<TextMesh>();
                m_player2TitleText.text = (QuestManager.Instance.Mode == QuestManager.MODE.SINGLE) ? "AI" : "P2";
                m_indicatorbarP2HUDRenderer = m_player2TitleObj.parent.GetComponent<SpriteRenderer>();

                // The turn title, turn text and both player titles go on the "UI" sorting layer at
                // order 2.
                foreach (Transform text in new Transform[] { m_topBarObj.FindChild(TURN_TITLE_PATH), m_turnText.transform, m_player1TitleObj, m_player2TitleObj })
                {
                    text.renderer.sortingLayerName = "UI";
                    text.renderer.sortingOrder = 2;
                }

                // The hex lists exist only after this point; GenerateHexIndicators returns early
                // until then.
                m_hexCountPrefab = Resources.Load(HEX_COUNT_PATH) as GameObject;
                m_leftHexList = new List<GameObject>();
                m_rightHexList = new List<GameObject>();
            }

            m_HUDObj.transform.parent = gameObject.transform;
        }

        _InitializeGlow();
    }

    /// <summary>
    /// Removes what _InitializeHUD built: the HUD object with its bars, buttons and counters, and
    /// the glow.
    /// </summary>
    private void _DestroyHUD()
    {
        // References are nulled as well so later null checks see the HUD as gone; Destroy itself
        // takes effect at the end of the frame.
        if (m_HUDObj != null)
        {
            Destroy(m_HUDObj);
            m_HUDObj = null;
        }
        if (m_glowObj != null)
        {
            Destroy(m_glowObj);
            m_glowObj = null;
        }
    }

    /// <summary>
    /// The indicator bar of the player on turn takes that player's race colour; the other one is
    /// grey.
    /// </summary>
    private void SetActivePlayer(int player)
    {
        if (m_indicatorbarP1HUDRenderer == null || m_indicatorbarP2HUDRenderer == null || QuestManager.Instance == null)
        {
            return;
        }

        // The player not on turn gets DEFAULT, which GetRaceColor turns into grey.
        m_indicatorbarP1HUDRenderer.color = GetRaceColor(player == 1 ? QuestManager.Instance.P1Race : QuestManager.RACE.DEFAULT);
        m_indicatorbarP2HUDRenderer.color = GetRaceColor(player == 2 ? QuestManager.Instance.P2Race : QuestManager.RACE.DEFAULT);
    }

    /// <summary>
    /// The turn indicator takes the race colour of the player on turn.
    /// </summary>
    private void SetTurnColour()
    {
        if (m_turnRenderer == null || GameManager.Instance == null || QuestManager.Instance == null)
        {
            return;
        }

        if (GameManager.Instance.GetPlayerTurn() == 1)
        {
            m_turnRenderer.color = GetRaceColor(QuestManager.Instance.P1Race);
        }
        else
        {
            m_turnRenderer.color = GetRaceColor(QuestManager.Instance.P2Race);
        }
    }

    /// <summary>
    /// The turn indicator names the player on turn; player 2 is "AI" in single-player mode.
    /// </summary>
    private void SetTurnText()
    {
        if (m_turnText == null || GameManager.Instance == null || QuestManager.Instance == null)
        {
            return;
        }

        if (GameManager.Instance.GetPlayerTurn() == 1)
        {
            m_turnText.text = "Player 1";
        }
        else if (QuestManager.Instance.Mode == QuestManager.MODE.SINGLE)
        {
            m_turnText.text = "AI";
        }
        else
        {
            m_turnText.text = "Player 2";
        }
    }

    /// <summary>
    /// Rebuilds the hex counters of both players in the top bar, player 1 left and player 2 right:
    /// one hex per unit, in the race colour while the unit lives and grey once it is dead.
    /// </summary>
    private void GenerateHexIndicators()
    {
        if (m_leftHexList == null || m_rightHexList == null || UnitManager.Instance == null || QuestManager.Instance == null)
        {
            return;
        }

        // Hexes are fully rebuilt on each call, not updated. Dead units are counted, not matched:
        // with 6 units and 2 dead, the first 4 hexes are coloured and the last 2 grey.
        for (int player = 1; player <= 2; ++player)
        {
            List<GameObject> hexList = (player == 1) ? m_leftHexList : m_rightHexList;
            foreach (GameObject hex in hexList)
            {
                // Destroy is deferred, so the list is cleared here rather than waiting for the
                // objects to vanish.
                Destroy(hex);
            }
            hexList.Clear();

            int unitCount = (player == 1) ? UnitManager.Instance.Player1Units.Count : UnitManager.Instance.Player2Units.Count;
            int aliveCount = unitCount - ((player == 1) ? UnitManager.Instance.Player1Dead.Count : UnitManager.Instance.Player2Dead.Count);
            Color raceColor = GetRaceColor((player == 1) ? QuestManager.Instance.P1Race : QuestManager.Instance.P2Race);

            for (int i = 0; i < unitCount; ++i)
            {
                string holderPath;
                // The first HEX_ROW_SIZE hexes fill the first row and the rest the second. x
                // restarts per row: if the row size were 5, hex 7 would sit in the second row at 2
                // × HEX_SPACING.
                if (i < HEX_ROW_SIZE)
                {
                    holderPath = (player == 1) ? HEX_LEFT_PATH : HEX_RIGHT_PATH;
                }
                else
                {
                    holderPath = (player == 1) ? HEX_LEFT_PATH_2 : HEX_RIGHT_PATH_2;
                }

                GameObject hex = Instantiate(m_hexCountPrefab) as GameObject;
                hex.transform.parent = m_topBarObj.FindChild(holderPath);
                hex.transform.localPosition = new Vector3((i % HEX_ROW_SIZE) * HEX_SPACING, 0f, 0f);
                hex.GetComponent<SpriteRenderer>().color = (i < aliveCount) ? raceColor : m_greyStatusColor;
                hexList.Add(hex);
            }
        }
    }

    /// <summary>
    /// A race's colour; any other value (DEFAULT) gives the grey of a spent or inactive item.
    /// </summary>
    private Color GetRaceColor(QuestManager.RACE r)
    {
        switch (r)
        {
            case QuestManager.RACE.WBC:
                return m_greenStatusColor;
            case QuestManager.RACE.BAC:
                return m_redStatusColor;
            case QuestManager.RACE.VIR:
                return m_purpleStatusColor;
            case QuestManager.RACE.PAR:
                return m_orangeStatusColor;
            default:
                return m_greyStatusColor;
        }
    }

    /// <summary>
    /// The special button's colour while the special move is on: the race colour, halfway to
    /// white.
    /// </summary>
    private Color GetSpecialColor(QuestManager.RACE r)
    {
        Color c = GetRaceColor(r);
        // Each channel is averaged with 1; for example (0.2, 0.8, 0.4) becomes (0.6, 0.9, 0.7), at
        // full alpha.
        return new Color((c.r + 1f) / 2f, (c.g + 1f) / 2f, (c.b + 1f) / 2f, 1f);
    }

    private void _PlayButtonClickSound()
    {
        // m_soundManager is filled in by Initialize, which must run before any click is played.
        m_soundManager.PlaySoundOnce(GameSoundManager.GameSoundName.ButtonClick);
    }

    /// <summary>
    /// The click of a button that closes the screen (surrender, restart, rematch, exit); the same
    /// click sound.
    /// </summary>
    private void _PlayButtonClickSoundFinal()
    {
        _PlayButtonClickSound();
    }

    private void _PlayButtonDisabledClickSound()
    {
        m_soundManager.PlaySoundOnce(GameSoundManager.GameSoundName.ButtonClickDisabled);
    }

    private enum State
    {
        INACTIVE = 0,           // Initial state
        ACTIVE,                 //! HUD is active while in game
        PAUSED,                 //! HUD is active while pause screen is up
        RESULTS,                //! HUD is inactive state while result screen is up. 
    }

    public int WinningPlayer
    {
        get
        {
            return m_winningPlayer;
        }
    }
}
