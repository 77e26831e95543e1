/// <summary>
/// Runs one match: the set-up phases, the turns and the end. A plain object made by GameScene,
/// which calls Update every frame; the constructor sets Instance and Destroy clears it. It starts
/// at DEFAULT and the first NextTurn opens the set-up.
/// </summary>
public class GameManager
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
        PLAYER_1_TUTORIAL = PLAYER_1_CHOOSING,  // UnitSelectionManagerv2's name for player 1's choice
    }

    public enum ActiveMove
    {
        NO_MOVE = 0,
        ACTION,
        ATTACK = ACTION,        // input and tiles test ATTACK, the HUD and the board set ACTION
        SPECIAL,
    }

    public enum State
    {
        INACTIVE = 0,           // before the set-up
        RUNNING,                // set-up and play; board input is taken
        PAUSED,                 // pause screen up; no board input, the clock stops
        RESULTS,                // the match has ended
    }

    private static GameManager s_instance = null;

    private TurnStatus m_turnStatus = TurnStatus.DEFAULT;
    private ActiveMove m_activeMove = ActiveMove.NO_MOVE;
    private State m_gameState = State.INACTIVE;
    private int m_turnCount = 0;
    private float m_timeElapsed = 0f;

    public GameManager()
    {
        s_instance = this;
    }

    public static GameManager Instance { get { return s_instance; } }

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

    /// <summary>
    /// Once the match has ended no move is taken: taps on the results screen explore nothing.
    /// </summary>
    public void NotifyMove(ActiveMove move)
    {
        if (m_gameState != State.RESULTS)
        {
            m_activeMove = move;
        }
    }

    public void Update(float deltaTime)
    {
        if (BoardManager.Instance != null)              { BoardManager.Instance.FrameUpdate(deltaTime); }
        if (UnitSelectionManagerv2.Instance != null)    { UnitSelectionManagerv2.Instance.FrameUpdate(deltaTime); }
        if (HUDManager.Instance != null)                { HUDManager.Instance.FrameUpdate(deltaTime); }

        // Restart, rematch and exit on the HUD leave the match; nothing of it runs after that.
        if (s_instance != this)
        {
            return;
        }

        if (UnitPopupManager.Instance != null)          { UnitPopupManager.Instance._Update(deltaTime); }
        if (AIManager.Instance != null)                 { AIManager.Instance._Update(deltaTime); }

        if (m_gameState == State.RUNNING &&
            (m_turnStatus == TurnStatus.PLAYER_1_TURN || m_turnStatus == TurnStatus.PLAYER_2_TURN))
        {
            m_timeElapsed += deltaTime;
        }
    }

    /// <summary>
    /// DEFAULT → P1 choosing → P1 set-up → P2 choosing → P2 set-up → P1 turn ⇄ P2 turn. The unit
    /// selection screen advances its own HUD after each call, except for the placement layout.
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
                UnitSelectionManagerv2.Instance.ShowUnitPlacementHUD();
                break;
            case TurnStatus.PLAYER_1_SET_UP:
                m_turnStatus = TurnStatus.PLAYER_2_CHOOSING;
                if (QuestManager.Instance.Mode == QuestManager.MODE.SINGLE)
                {
                    // The computer takes no taps: its board is filled now, and the confirm that
                    // called this goes on from PLAYER_2_SET_UP to the match.
                    BoardFiller.Instance.SetUpAIBoard();
                    m_turnStatus = TurnStatus.PLAYER_2_SET_UP;
                }
                break;
            case TurnStatus.PLAYER_2_CHOOSING:
                m_turnStatus = TurnStatus.PLAYER_2_SET_UP;
                UnitSelectionManagerv2.Instance.ShowUnitPlacementHUD();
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
    /// The back button of the placement screen: SET_UP returns to the same player's CHOOSING.
    /// </summary>
    public void PrevTurn()
    {
        if (m_turnStatus == TurnStatus.PLAYER_1_SET_UP)
        {
            m_turnStatus = TurnStatus.PLAYER_1_CHOOSING;
        }
        else if (m_turnStatus == TurnStatus.PLAYER_2_SET_UP)
        {
            m_turnStatus = TurnStatus.PLAYER_2_CHOOSING;
        }
    }

    private void _StartMatch()
    {
        m_turnStatus = TurnStatus.PLAYER_1_TURN;
        m_turnCount = 1;
        m_activeMove = ActiveMove.ACTION;
        m_timeElapsed = 0f;

        UnitSelectionManagerv2.Instance.DestroyManager();
        HUDManager.Instance.Initialize();
        HUDManager.Instance.InitializeHUD();

        // The start triggers can end the match at once (a side without attack); the HUD is built
        // for the results by then, and the turn HUD is only shown if play goes on.
        UnitManager.Instance.NotifyGameStart();
        if (m_gameState == State.RUNNING)
        {
            // Player 1 must not see player 2's placement: fog as at every turn change.
            BoardManager.Instance.ImplementFogOfWar();
            HUDManager.Instance.SetPlayerHUD(true);
        }
    }

    private void _ChangeTurn()
    {
        int endingPlayer = GetPlayerTurn();
        UnitManager.Instance.NotifyEndTurn(endingPlayer);

        m_turnStatus = (endingPlayer == 1) ? TurnStatus.PLAYER_2_TURN : TurnStatus.PLAYER_1_TURN;
        m_turnCount++;
        m_activeMove = ActiveMove.ACTION;

        // Fog is drawn for the player now on turn, so the status changes first.
        BoardManager.Instance.ImplementFogOfWar();
        HUDManager.Instance.SetPlayerHUD(endingPlayer == 2);
    }

    /// <summary>
    /// Called on every death that leaves a side without attack, so one ending can call it more
    /// than once; the match ends and the results are shown the first time only.
    /// </summary>
    public void EndGameplay()
    {
        if (m_gameState == State.RESULTS)
        {
            return;
        }
        m_gameState = State.RESULTS;
        m_activeMove = ActiveMove.NO_MOVE;

        // Both are missing during the tutorial, where this instance only answers shared code.
        if (AIManager.Instance != null)     { AIManager.Instance.EndAITurn(); }
        if (HUDManager.Instance != null)    { HUDManager.Instance.NotifyResultScreen(); }
    }

    /// <summary>
    /// The HUD has already shown the results of the surrender; only the state follows.
    /// </summary>
    public void NotifySurrender()
    {
        m_gameState = State.RESULTS;
        m_activeMove = ActiveMove.NO_MOVE;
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
    /// Pause menu restart: the set-up again, with the races, mode and map QuestManager holds.
    /// </summary>
    public void RestartGame()
    {
        SceneManager.Instance.SetCurrentSceneChild(new GameScene());
    }

    /// <summary>
    /// Rematch from the results: a new match with the same races, mode and map.
    /// </summary>
    public void ResetGame()
    {
        SceneManager.Instance.SetCurrentSceneChild(new GameScene());
    }

    /// <summary>
    /// Exit from the results to the team screen, which keeps the races when it comes from here.
    /// </summary>
    public void EndGame()
    {
        SceneManager.Instance.SetCurrentSceneChild(new VersusScene());
    }
}
