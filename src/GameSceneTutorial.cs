using UnityEngine;

/// <summary>
/// The tutorial match. Every manager exists as soon as Initialize returns, because the Tutorial
/// uses them on the next line; GameManagerTutorial drives them every frame.
/// </summary>
public class GameSceneTutorial : Scene
{
    private GameManagerTutorial m_gameManager;
    private GameManager m_idleGameManager;
    private BoardManagerTutorial m_boardManager;
    private UnitManager m_unitManager;
    private UnitSelectManagerTutorial m_unitSelectManager;
    private HUDManagerTutorial m_hudManager;
    private UnitPopupManager m_unitPopupManager;
    private BoardFiller m_boardFiller;

    public override void Initialize()
    {
        base.Initialize();
        m_gameManager = new GameManagerTutorial();

        // Tile and UnitManager, shared with the real match, ask GameManager.Instance even here
        // (the move of a found tile, EndGameplay). This one is never started nor driven: it stays
        // before the set-up with no move, and an EndGameplay only marks it ended.
        m_idleGameManager = new GameManager();

        // Initialize makes the InputManagerTutorial and both boards.
        m_boardManager = new GameObject("BoardManagerTutorial").AddComponent<BoardManagerTutorial>();
        m_boardManager.Initialize();

        m_unitManager = UnitManager.Instance;
        if (m_unitManager == null)
        {
            m_unitManager = new GameObject("UnitManager").AddComponent<UnitManager>();
        }
        m_unitManager.Initialize();

        // The set-up starts before the selection HUD is built, so that reads player 1 choosing.
        m_gameManager.NextTurn();
        m_unitSelectManager = new GameObject("UnitSelectManagerTutorial").AddComponent<UnitSelectManagerTutorial>();
        m_unitSelectManager.Initialize();
        m_unitSelectManager.ShowUnitSelectionHUD();

        m_hudManager = new GameObject("HUDManagerTutorial").AddComponent<HUDManagerTutorial>();
        m_unitPopupManager = new GameObject("UnitPopupManager").AddComponent<UnitPopupManager>();
        m_unitPopupManager.Initialize();
        m_boardFiller = new GameObject("BoardFiller").AddComponent<BoardFiller>();
    }

    public override void Update(float deltaTime)
    {
        m_gameManager.Update(deltaTime);
    }

    public override void OnExit()
    {
        base.OnExit();
        // The selection screen is gone from the match start on.
        if (m_unitSelectManager != null)
        {
            m_unitSelectManager.DestroyManager();
        }
        Object.Destroy(m_boardFiller.gameObject);
        m_unitPopupManager.DestroyManager();
        m_hudManager.DestroyManager();
        m_boardManager.DestroyManager();
        m_unitManager.DestroyManager();
        m_idleGameManager.Destroy();
        m_gameManager.Destroy();
    }
}
