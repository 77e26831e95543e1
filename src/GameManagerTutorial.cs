/// <summary>
/// GameManager's twin for the tutorial match, made by GameSceneTutorial, which calls Update every
/// frame. The Tutorial may also jump the status with SetTurn. It starts at DEFAULT and the first
/// NextTurn opens the set-up.
/// </summary>
public class GameManagerTutorial
{
    public enum TurnStatus
    {
        DEFAULT = 0,            // before the set-up; treated as player 1
        STARTING,               // board input ignored
        PLAYER_1_CHOOSING,
        PLAYER_1_SET_UP,
        PLAYER_2_CHOOSING,
        PLAYER_2_SET_UP,
        PLAYER_1_TURN,
        PLAYER_2_TURN,
        SET_RACE = DEFAULT,                     // the names the tutorial classes use
        NOT_SET_UP = STARTING,
        READY = PLAYER_1_CHOOSING,
    }

    public enum ActiveMove
    {
        NO_MOVE = 0,
        ACTION,
        ATTACK = ACTION,        // input tests ATTACK, the HUD and the board set ACTION
        SPECIAL,
    }

    public enum State
    {
        INACTIVE = 0,           // before the set-up
        RUNNING,                // set-up and play; board input is taken
        PAUSED,                 // pause screen up; no board input, the clock stops
    }

    private static GameManagerTutorial s_instance = null;

    private TurnStatus m_turnStatus = TurnStatus.DEFAULT;
    private ActiveMove m_activeMove = ActiveMove.NO_MOVE;
    private State m_gameState = State.INACTIVE;
    private int m_turnCount = 0;
    private float m_timeElapsed = 0f;

    public GameManagerTutorial()
    {
        s_instance = this;
    }

    public static GameManagerTutorial Instance { get { return s_instance; } }

    public void Destroy()
    {
        s_instance = null;
    }

    public TurnStatus GetTurnStatus()
    {
        return m_turnStatus;
    }

    /// <summary>
    /// The player of the current phase: 2 while player 2 chooses, sets up or plays, else 1.
    /// </summary>
    public int GetPlayerTurn()
    {
        switch (m_turnStatus)
        {
            case TurnStatus.PLAYER_2_CHOOSING:
            case TurnStatus.PLAYER_2_SET_UP:
            case TurnStatus.PLAYER_2_TURN:
                return 2;
            default:
                return 1;
        }
    }

    public ActiveMove CurrentActiveMove { get { return m_activeMove; } }
    public int TurnCount { get { return m_turnCount; } }
    public float TimeElapsed { get { return m_timeElapsed; } }
    public State GameState { get { return m_gameState; } }

    public void NotifyMove(ActiveMove move)
    {
        m_activeMove = move;
    }

    /// <summary>
    /// Used by the short tutorials to fill both boards under the right set-up status.
    /// </summary>
    public void SetTurn(TurnStatus status)
    {
        m_turnStatus = status;
    }

    public void Update(float deltaTime)
    {
        if (BoardManagerTutorial.Instance != null)      { BoardManagerTutorial.Instance.FrameUpdate(deltaTime); }
        if (UnitSelectManagerTutorial.Instance != null) { UnitSelectManagerTutorial.Instance.FrameUpdate(deltaTime); }
        if (HUDManagerTutorial.Instance != null)        { HUDManagerTutorial.Instance.FrameUpdate(deltaTime); }

        // Restart, rematch and exit on the HUD leave the match; nothing of it runs after that.
        if (s_instance != this)
        {
            return;
        }

        if (UnitPopupManager.Instance != null)          { UnitPopupManager.Instance._Update(deltaTime); }

        if (m_gameState == State.RUNNING &&
            (m_turnStatus == TurnStatus.PLAYER_1_TURN || m_turnStatus == TurnStatus.PLAYER_2_TURN))
        {
            m_timeElapsed += deltaTime;
        }
    }

    /// <summary>
    /// DEFAULT → P1 choosing → P1 set-up → P2 set-up → P1 turn ⇄ P2 turn. The tutorial is always
    /// played against the computer (the Tutorial resets QuestManager to single player), so player 2
    /// never chooses: its board is filled for it.
    /// </summary>
    public void NextTurn()
    {
        switch (m_turnStatus)
        {
            case TurnStatus.DEFAULT:
                m_turnStatus = TurnStatus.PLAYER_1_CHOOSING;
                m_gameState = State.RUNNING;
                break;
            case TurnStatus.PLAYER_1_CHOOSING:
                m_turnStatus = TurnStatus.PLAYER_1_SET_UP;
                UnitSelectManagerTutorial.Instance.ShowUnitPlacementHUD();
                break;
            case TurnStatus.PLAYER_1_SET_UP:
                // The board is filled under player 2's status, so its units are player 2's. The
                // confirm that called this goes on from PLAYER_2_SET_UP to the match.
                m_turnStatus = TurnStatus.PLAYER_2_SET_UP;
                BoardFiller.Instance.SetUpAIBoard();
                break;
            case TurnStatus.PLAYER_2_SET_UP:
                _StartMatch();
                break;
            case TurnStatus.PLAYER_1_TURN:
            case TurnStatus.PLAYER_2_TURN:
                _ChangeTurn();
                break;
        }
    }

    /// <summary>
    /// The back button of the placement screen: player 1's set-up returns to its choosing.
    /// </summary>
    public void PrevTurn()
    {
        if (m_turnStatus == TurnStatus.PLAYER_1_SET_UP)
        {
            m_turnStatus = TurnStatus.PLAYER_1_CHOOSING;
        }
    }

    private void _StartMatch()
    {
        m_turnStatus = TurnStatus.PLAYER_1_TURN;
        m_turnCount = 1;
        m_activeMove = ActiveMove.ACTION;
        m_timeElapsed = 0f;

        UnitSelectManagerTutorial.Instance.DestroyManager();
        HUDManagerTutorial.Instance.Initialize();
        HUDManagerTutorial.Instance.InitializeHUD();
        UnitManager.Instance.NotifyGameStart();
        HUDManagerTutorial.Instance.SetPlayerHUD(true);
    }

    private void _ChangeTurn()
    {
        int endingPlayer = GetPlayerTurn();
        UnitManager.Instance.NotifyEndTurn(endingPlayer);

        m_turnStatus = (endingPlayer == 1) ? TurnStatus.PLAYER_2_TURN : TurnStatus.PLAYER_1_TURN;
        m_turnCount++;
        m_activeMove = ActiveMove.ACTION;

        // Fog is drawn for the player now on turn, so the status changes first.
        BoardManagerTutorial.Instance.ImplementFogOfWar();
        HUDManagerTutorial.Instance.SetPlayerHUD(endingPlayer == 2);
    }

    public void OnPause()
    {
        m_gameState = State.PAUSED;
    }

    public void OnResume()
    {
        m_gameState = State.RUNNING;
    }

    /// <summary>
    /// The tutorial match, unfinished, is dropped: back to the state before the set-up.
    /// EndTutorial calls it before it returns to the title.
    /// </summary>
    public void ResetMiddleGame()
    {
        m_turnStatus = TurnStatus.DEFAULT;
        m_activeMove = ActiveMove.NO_MOVE;
        m_gameState = State.INACTIVE;
        m_turnCount = 0;
        m_timeElapsed = 0f;
    }

    /// <summary>
    /// The tutorial game starts again as a real match, without the guide: the same teams, map and
    /// mode the Tutorial set (WBC against BAC on the throat, against the computer).
    /// </summary>
    public void RestartGame()
    {
        SceneManager.Instance.SetCurrentSceneChild(new GameScene());
    }

    /// <summary>
    /// Rematch from the results ("Prepare Gameplay"): a real match with the same set-up.
    /// </summary>
    public void ResetGame()
    {
        SceneManager.Instance.SetCurrentSceneChild(new GameScene());
    }

    /// <summary>
    /// Exit from the results ("Prepare Main Menu"): back to the title.
    /// </summary>
    public void EndGame()
    {
        SceneManager.Instance.SetCurrentSceneChild(new TitleScene());
    }
}
