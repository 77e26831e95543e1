using UnityEngine;

public partial class HUDManagerTutorial : MonoBehaviour
{
    /// <summary>
    /// Slides the main camera along x toward the map chosen by m_currentCamPos (1 = P1 position,
    /// anything else = P2) at m_shiftSpeed units per second; only x changes, y and z keep their
    /// current values.
    /// </summary>
    private void _UpdateMoveCamera(float deltaTime)
    {
        if (m_moveCamera)
        {
            if (m_currentCamPos == 1)
            {
                if (m_mainCamera.transform.position.x > m_P1Position.x)
                {
                    float shift = (m_shiftSpeed * deltaTime);
                    Vector3 vec = m_mainCamera.transform.position;
                    vec.x -= shift;
                    // Clamp so a large deltaTime cannot carry the camera past the target; the next
                    // frame then sees x equal to the target and stops.
                    if (vec.x < m_P1Position.x)
                    {
                        vec.x = m_P1Position.x;
                    }
                    m_mainCamera.transform.position = vec;
                }
                else
                {
                    // Arrival ends the slide; map buttons are refreshed only while ACTIVE so a
                    // pause or result screen is not overwritten.
                    m_moveCamera = false;
                    if (m_state == HUDManagerTutorial.State.ACTIVE)
                    {
                        UpdateMapButtonState();
                    }
                }
            }
            else
            {
                if (m_mainCamera.transform.position.x < m_P2Position.x)
                {
                    float shift = (m_shiftSpeed * deltaTime);
                    Vector3 vec = m_mainCamera.transform.position;
                    vec.x += shift;
                    // Same clamp as the P1 branch, mirrored for movement in +x.
                    if (vec.x > m_P2Position.x)
                    {
                        vec.x = m_P2Position.x;
                    }
                    m_mainCamera.transform.position = vec;
                }
                else
                {
                    m_moveCamera = false;
                    if (m_state == HUDManagerTutorial.State.ACTIVE)
                    {
                        UpdateMapButtonState();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Drops the references to every HUD button; the button objects themselves are not destroyed
    /// here.
    /// </summary>
    private void _Finalize()
    {
        if(m_pauseButton != null)
        {
            m_pauseButton = null;
        }

        if(m_endTurnButton != null)
        {
            m_endTurnButton = null;
        }

        if(m_bgmButton != null)
        {
            m_bgmButton = null;
        }

        if(m_fbButton != null)
        {
            m_fbButton = null;
        }

        if(m_nextButton != null)
        {
            m_nextButton = null;
        }

        if(m_p1MapButton != null)
        {
            m_p1MapButton = null;
        }

        if(m_p2MapButton != null)
        {
            m_p2MapButton = null;
        }

        if(m_rematchButton != null)
        {
            m_rematchButton = null;
        }

        if(m_restartButton != null)
        {
            m_restartButton = null;
        }

        if(m_restartNoButton != null)
        {
            m_restartNoButton = null;
        }

        if(m_restartYesButton != null)
        {
            m_restartYesButton = null;
        }

        if(m_resumeButton != null)
        {
            m_resumeButton = null;
        }

        if(m_sfxButton != null)
        {
            m_sfxButton = null;
        }

        if(m_specialButton != null)
        {
            m_specialButton = null;
        }

        if(m_startTransButton != null)
        {
            m_startTransButton = null;
        }

        if(m_surrenderButton != null)
        {
            m_surrenderButton = null;
        }

        if(m_surrenderNoButton != null)
        {
            m_surrenderNoButton = null;
        }

        if(m_surrenderYesButton != null)
        {
            m_surrenderYesButton = null;
        }
    }

    /// <summary>
    /// Each manager and camera is looked up only when still null, so calling this again keeps the
    /// existing references.
    /// </summary>
    public void Initialize()
    {
        if(m_dataManager == null)
        {
            m_dataManager = DataManager.Instance;
        }

        if(m_soundManager == null)
        {
            m_soundManager = Main.Instance.SoundManager;
        }

        if(m_uiManager == null)
        {
            m_uiManager = UIManager.Instance;
        }

        if(m_uiCamera == null)
        {
            m_uiCamera = GameObject.Find("UICamera").camera;
        }

        if (m_mainCamera == null)
        {
            m_mainCamera = GameObject.Find("Main Camera").camera;
            // Against the computer the view starts on P1 and a slide to P2 is requested; otherwise
            // it is taken to be on P2 already with no slide pending.
            if (QuestManager.Instance.Mode == QuestManager.MODE.COMPUTER)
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
        m_isTransition = false;
    }

    public void OnPause()
    {
        m_state = HUDManagerTutorial.State.PAUSED;
    }

    public void OnResults()
    {
        m_state = HUDManagerTutorial.State.RESULTS;
    }

    public void OnResume()
    {
        m_state = HUDManagerTutorial.State.ACTIVE;
    }

    /// <summary>
    /// Order matters: UpdateHUD runs before the state becomes RESULTS, because UpdateHUD returns
    /// early unless the state is ACTIVE.
    /// </summary>
    public void NotifyResultScreen()
    {
        UpdateHUD();
        m_state = HUDManagerTutorial.State.RESULTS;
        _HideEndTurnTransition();
        _HideNextTurnTransition();
        _HideSpecialTransition();
        _HideGlow();
        _DestroyHUD();
        DestroyPauseScreen();

        // Unit checking runs only in computer mode and only when the game did not end by
        // surrender.
        if (QuestManager.Instance != null && UnitManager.Instance != null && QuestManager.Instance.Mode == QuestManager.MODE.COMPUTER && m_bIsSurrendered == false)
        {  
            UnitManager.Instance.CheckUnits();
        }
        _InitializeResult();
    }

    /// <summary>
    /// Hides any ad before the HUD object is destroyed so it does not remain on screen.
    /// </summary>
    public void DestroyManager()
    {
        if (AdManager.Instance != null)
        {
            AdManager.Instance.HideAd();
        }
        _Finalize();
        if (this.gameObject != null)
        {
            GameObject.Destroy(this.gameObject);
        }
    }
    
    /// <summary>
    /// Remaining counts are totals minus actions used, e.g. 3 attacks with 1 used shows 2. The unit
    /// list shown is the opponent's.
    /// </summary>
    public void UpdateHUD()
    {
		if(UnitManager.Instance == null || GameManagerTutorial.Instance == null || m_state != State.ACTIVE)
		{
			//Can't do anything if there is no GameManager.
			return;
		}

		if(GameManagerTutorial.Instance.GetPlayerTurn() == 1)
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
    
    public void SetPlayerHUD(bool isPlayer1)
    {
        if(UnitManager.Instance == null)
        {
            return;
        }

        // Computer mode always shows the next-turn transition; pass-and-play shows the end-turn
        // transition only when m_initialShow is set.
        if (QuestManager.Instance.Mode == QuestManager.MODE.COMPUTER)
        {
            _ShowNextTurnTransition();
        }
        else if (QuestManager.Instance.Mode == QuestManager.MODE.PASSPLAY && m_initialShow)
        {
            _ShowEndTurnTransition();
        }

        if (isPlayer1 == true)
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

            // The camera is moved to the opponent's map, since that is where the current player
            // attacks: player 1 views map 2, player 2 views map 1.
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

            m_isP1MapShown = true;
            _NotifyMoveCamera(1);
      

        }
        UpdateMapButtonState();

        GenerateHexIndicators();
    }

    public void InitializeHUD()
    {
        _InitializeNextTurnTransition();
        _InitializeEndTurnTransition();
        _InitializeSpecialTransition();
        _InitializeSuddenDeathTransition();
        _InitializeStartTransition();

        m_isTransition = true;
        
        _InitializeHUD();

        // The camera is placed directly at the P2 position with no slide.
        if (m_mainCamera != null)
        {
            m_mainCamera.gameObject.transform.position = m_P2Position;
        }
    }

    /// <summary>
    /// Ignored unless the HUD is ACTIVE, so a turn cannot be ended from the pause or result
    /// screens.
    /// </summary>
    public void DoEndTurnSequence()
    {
        if(m_state != HUDManagerTutorial.State.ACTIVE || GameManagerTutorial.Instance == null)
        {
            return;
        }

        GameManagerTutorial.Instance.NextTurn();
        _CheckCameraPos();
    }

    public bool IsSurrendered
    {
        get { return m_bIsSurrendered; }
    }

    public bool IsResultMap
    {
        get { return m_isShowingMapResult; }
    }

    public void ShowRightMap()
    {
        _OnFinalMapP2ButtonTapEnd();
    }

    public void ShowLeftMap()
    {
        _OnFinalMapP1ButtonTapEnd();
    }

    private enum State
    {
        INACTIVE,
        ACTIVE,
        PAUSED,
        RESULTS
    }
}
