/*
 * Drives the tutorial HUD's life cycle and its top bar. Initialize fetches the managers and
 * cameras, and InitializeHUD builds the transitions and the HUD prefab. After that, the game calls
 * SetPlayerHUD at each turn change and UpdateHUD after actions; both refresh the action counts,
 * unit list, indicator colours and hex counters from UnitManager. FrameUpdate dispatches on
 * m_state, so play updates run only while ACTIVE and pause updates only while PAUSED.
 * NotifyResultScreen tears the play HUD down and switches to results, and DestroyManager hides the
 * ad, drops the button references and destroys the object.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class HUDManagerTutorial : MonoBehaviour
{
    /// <summary>
    /// Pans the main camera along x toward the side picked by m_currentCamPos. Position 1 moves
    /// left to m_P1Position.x, and any other value moves right to m_P2Position.x, at m_shiftSpeed
    /// units per second. Each step is clamped so it never overshoots: at x = 0.3 with a target of 0
    /// and a shift of 0.5, the camera lands on 0, not -0.2. The next frame then finds the camera no
    /// longer past the target and ends the pan.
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
                    if (vec.x < m_P1Position.x)
                    {
                        vec.x = m_P1Position.x;
                    }
                    m_mainCamera.transform.position = vec;
                }
                else
                {
                    // Arrival clears m_moveCamera. The map buttons are refreshed only while
                    // ACTIVE, so a pan that finishes during RESULTS leaves them as they were.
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
    /// Clears this component's reference to each listed button. The button objects themselves are
    /// not destroyed by this method.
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
    /// Each manager and camera reference is filled only while it is still null, so a repeat call
    /// keeps the earlier values. The cameras are looked up by GameObject name, so the scene must
    /// hold objects named "UICamera" and "Main Camera".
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
            // The camera start position is chosen only on the first lookup. In single-player the
            // camera is marked as at position 1 and a pan to 2 is requested; otherwise it is
            // marked as already at 2 and no pan runs.
            if (QuestManager.Instance.Mode == QuestManager.MODE.SINGLE)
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
        // The flag starts false here; InitializeHUD sets it to true once the transitions are
        // built.
        m_isTransition = false;
    }

    /// <summary>
    /// OnPause, OnResults and OnResume only change the state; FrameUpdate then routes each frame to
    /// the matching branch.
    /// </summary>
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

    public void NotifyResultScreen()
    {
        // UpdateHUD runs first because it returns early in any state but ACTIVE. Switching to
        // RESULTS next stops the play updates before the transitions, glow, HUD and pause screen
        // are removed.
        UpdateHUD();
        m_state = HUDManagerTutorial.State.RESULTS;
        _HideEndTurnTransition();
        _HideNextTurnTransition();
        _HideSpecialTransition();
        _HideGlow();
        _DestroyHUD();
        DestroyPauseScreen();

        // In single-player, unless the player surrendered, UnitManager checks the units before the
        // result screen is built.
        if (QuestManager.Instance != null && UnitManager.Instance != null && QuestManager.Instance.Mode == QuestManager.MODE.SINGLE && m_bIsSurrendered == false)
        {  
            UnitManager.Instance.CheckUnits();
        }
        _InitializeResult();
    }

    /// <summary>
    /// Hides any ad, clears the button references and destroys this object. Destroying the object
    /// runs OnDestroy, which clears Instance.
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
    /// Refreshes the counters mid-turn. Remaining actions are the player's total minus the ones
    /// used, so 3 attacks with 1 used shows 2. The unit list is refreshed with the other player's
    /// number: 2 on player 1's turn, 1 otherwise.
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
    
    /// <summary>
    /// Resets the HUD for a new turn. The counters show the full allowance, with nothing subtracted
    /// for used moves. The unit list, map flag and camera target all point at the other player's
    /// side: on player 1's turn, list 2 is shown and the camera pans to position 2. Single-player
    /// always shows the next-turn transition; pass-and-play shows the end-turn transition only
    /// while m_initialShow is set.
    /// </summary>
    public void SetPlayerHUD(bool isPlayer1)
    {
        if(UnitManager.Instance == null)
        {
            return;
        }

        if (QuestManager.Instance.Mode == QuestManager.MODE.SINGLE)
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
        // Map buttons and hex counters are refreshed once, after either branch has set the new
        // turn's values.
        UpdateMapButtonState();

        GenerateHexIndicators();
    }

    /// <summary>
    /// Every transition is built before the HUD itself. The main camera is then set straight to
    /// m_P2Position, so the first view is position 2 with no pan.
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

    public void DoEndTurnSequence()
    {
        // Ignored unless the HUD is ACTIVE and a game manager exists. _CheckCameraPos runs only
        // after NextTurn has advanced the turn.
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

    /// <summary>
    /// ShowRightMap and ShowLeftMap are public entry points that reuse the final-map button
    /// handlers: right runs the P2 handler and left the P1 handler.
    /// </summary>
    public void ShowRightMap()
    {
        _OnFinalMapP2ButtonTapEnd();
    }

    public void ShowLeftMap()
    {
        _OnFinalMapP1ButtonTapEnd();
    }

    public static HUDManagerTutorial Instance
    {
        get { return s_instance; }
    }
    /// <summary>
    /// Awake publishes this component as Instance and OnDestroy clears it. If a second component
    /// wakes, it replaces the first.
    /// </summary>
    private void Awake() { s_instance = this; }
    private void OnDestroy() { s_instance = null; }

    /// <summary>
    /// Called by the tutorial game every frame. In play: the HUD buttons, the end-turn button's
    /// visibility, the unit panel, the attack panel, the special toggle, the transitions and the
    /// camera pan. Paused: the pause-menu buttons and the surrender/restart highlights. Results:
    /// the result buttons and the camera pan between the final maps.
    /// </summary>
    public void FrameUpdate(float deltaTime)
    {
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
                // The result buttons update only once the result object exists, but the camera pan
                // keeps running either way. INACTIVE reaches the default case and updates nothing.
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
            // Diagonal in inches, from each side in pixels divided by the dots per inch. For
            // example, 1200 by 1920 pixels at 320 dpi is 3.75 by 6 inches, a diagonal of about
            // 7.1, which counts as a tablet.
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
        // If the prefab fails to load, no bars, top bar or hex lists are made, but the glow is
        // still built.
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
                // The top bar is centred horizontally at the viewport height below the banner, 10
                // units in front of the UI camera. For example, a 50 dp banner at 320 dpi takes
                // 100 pixels, so on a 1920-pixel-high screen the height is 1820/1920, about 0.95.
                Vector2 topPos = m_uiCamera.ViewportToWorldPoint(new Vector3(0.5f, m_currentResolutionHeight, 10f));
                m_topBarObj.position = topPos;

                // These FindChild results are used without null checks, so the prefab must contain
                // each of these child paths.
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

                // The turn title, turn text and both player titles are put on the "UI" sorting
                // layer at order 2, so they draw above lower orders on that layer.
                foreach (Transform text in new Transform[] { m_topBarObj.FindChild(TURN_TITLE_PATH), m_turnText.transform, m_player1TitleObj, m_player2TitleObj })
                {
                    text.renderer.sortingLayerName = "UI";
                    text.renderer.sortingOrder = 2;
                }

                // The hex lists are created only here. Until they exist, GenerateHexIndicators
                // returns without doing anything.
                m_hexCountPrefab = Resources.Load(HEX_COUNT_PATH) as GameObject;
                m_leftHexList = new List<GameObject>();
                m_rightHexList = new List<GameObject>();
            }

            // With the HUD parented under this object, destroying this object also destroys the
            // HUD.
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
        if (m_HUDObj != null)
        {
            Destroy(m_HUDObj);
            // Fields are nulled after destruction, so a second call does nothing.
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
        // Before the top bar is built the indicator renderers are null, and the call changes
        // nothing.
        if (m_indicatorbarP1HUDRenderer == null || m_indicatorbarP2HUDRenderer == null || QuestManager.Instance == null)
        {
            return;
        }

        // Passing DEFAULT for the player not on turn gives grey through GetRaceColor's default
        // case.
        m_indicatorbarP1HUDRenderer.color = GetRaceColor(player == 1 ? QuestManager.Instance.P1Race : QuestManager.RACE.DEFAULT);
        m_indicatorbarP2HUDRenderer.color = GetRaceColor(player == 2 ? QuestManager.Instance.P2Race : QuestManager.RACE.DEFAULT);
    }

    /// <summary>
    /// The turn indicator takes the race colour of the player on turn.
    /// </summary>
    private void SetTurnColour()
    {
        if (m_turnRenderer == null || GameManagerTutorial.Instance == null || QuestManager.Instance == null)
        {
            return;
        }

        if (GameManagerTutorial.Instance.GetPlayerTurn() == 1)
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
        if (m_turnText == null || GameManagerTutorial.Instance == null || QuestManager.Instance == null)
        {
            return;
        }

        if (GameManagerTutorial.Instance.GetPlayerTurn() == 1)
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

        for (int player = 1; player <= 2; ++player)
        {
            List<GameObject> hexList = (player == 1) ? m_leftHexList : m_rightHexList;
            // Old hexes are destroyed and the list cleared on every call, so repeated updates
            // never pile up counters.
            foreach (GameObject hex in hexList)
            {
                Destroy(hex);
            }
            hexList.Clear();

            int unitCount = (player == 1) ? UnitManager.Instance.Player1Units.Count : UnitManager.Instance.Player2Units.Count;
            // The alive count is all units minus the dead ones, and the first aliveCount hexes get
            // the race colour. For example, 5 units with 2 dead gives hexes 0 to 2 in colour and 3
            // to 4 in grey.
            int aliveCount = unitCount - ((player == 1) ? UnitManager.Instance.Player1Dead.Count : UnitManager.Instance.Player2Dead.Count);
            Color raceColor = GetRaceColor((player == 1) ? QuestManager.Instance.P1Race : QuestManager.Instance.P2Race);

            for (int i = 0; i < unitCount; ++i)
            {
                string holderPath;
                // Indexes below HEX_ROW_SIZE go into the first row's holder and later ones into
                // the second. The modulo restarts the x offset for each row: with a row size of 4,
                // unit 5 sits at 1 × HEX_SPACING in the second row.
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
        // Each channel is averaged with 1: a channel of 0 becomes 0.5 and 0.6 becomes 0.8. Alpha
        // is forced to 1.
        return new Color((c.r + 1f) / 2f, (c.g + 1f) / 2f, (c.b + 1f) / 2f, 1f);
    }

    private void _PlayButtonClickSound()
    {
        // Uses the sound manager cached by Initialize, so it needs Initialize to have run first.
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

    /// <summary>
    /// Unit roles in the order of the per-race sprite arrays and frame keys.
    /// </summary>
    private enum UNIT_TYPE
    {
        BASIC,
        TANK,
        SPECIAL,
        SCOUT,
        /// <summary>
        /// NUM_UNIT_TYPE is not a role; it counts the roles above it.
        /// </summary>
        NUM_UNIT_TYPE
    }

    private enum State
    {
        /// <summary>
        /// INACTIVE matches no case in FrameUpdate, so nothing updates while the HUD is in it.
        /// </summary>
        INACTIVE,
        ACTIVE,
        PAUSED,
        RESULTS
    }
}
