using UnityEngine;

/// <summary>
/// The match: makes GameManager and the match's managers for the races, mode and map QuestManager
/// holds, drives them every frame through GameManager.Update and destroys them on exit.
/// </summary>
public class GameScene : Scene
{
    private GameManager m_gameManager;
    private UnitManager m_unitManager;
    private BoardManager m_boardManager;
    private HUDManager m_hudManager;
    private UnitPopupManager m_unitPopupManager;
    private BoardFiller m_boardFiller;
    private UnitSelectionManagerv2 m_unitSelectionManager;
    private AIManager m_aiManager;

    public override void Initialize()
    {
        base.Initialize();
        m_gameManager = new GameManager();

        // On a restart or rematch the last match's objects are destroyed at the end of this frame,
        // and their OnDestroy clears the singletons; the managers are made once those are gone.
        if (BoardFiller.Instance == null)
        {
            _CreateManagers();
        }
    }

    private void _CreateManagers()
    {
        m_unitManager = UnitManager.Instance;
        if (m_unitManager == null)
        {
            m_unitManager = new GameObject("UnitManager").AddComponent<UnitManager>();
        }
        m_unitManager.Initialize();

        // Initialize makes the InputManager and both boards for QuestManager.Map.
        m_boardManager = new GameObject("BoardManager").AddComponent<BoardManager>();
        m_boardManager.Initialize();

        // InputManager reads both from the set-up on; the HUD is initialized at the match start.
        m_hudManager = new GameObject("HUDManager").AddComponent<HUDManager>();
        m_unitPopupManager = new GameObject("UnitPopupManager").AddComponent<UnitPopupManager>();
        m_unitPopupManager.Initialize();

        m_boardFiller = new GameObject("BoardFiller").AddComponent<BoardFiller>();

        // The set-up starts before the selection HUD is built, so that reads player 1 choosing.
        m_gameManager.NextTurn();
        m_unitSelectionManager = new GameObject("UnitSelectionManagerv2").AddComponent<UnitSelectionManagerv2>();
        m_unitSelectionManager.Initialize();
        m_unitSelectionManager.ShowUnitSelectionHUD();

        // Added after the boards exist: its Awake reads them.
        if (QuestManager.Instance.Mode == QuestManager.MODE.SINGLE)
        {
            m_aiManager = new GameObject("AIManager").AddComponent<AIManager>();
        }
    }

    public override void Update(float deltaTime)
    {
        if (m_boardManager == null)
        {
            if (BoardFiller.Instance != null)
            {
                return;
            }
            _CreateManagers();
        }
        m_gameManager.Update(deltaTime);
    }

    public override void OnExit()
    {
        base.OnExit();
        // Any of them may be missing: made late, or (the selection screen) gone at the match start.
        if (m_aiManager != null)            { Object.Destroy(m_aiManager.gameObject); }
        if (m_unitSelectionManager != null) { m_unitSelectionManager.DestroyManager(); }
        if (m_boardFiller != null)          { Object.Destroy(m_boardFiller.gameObject); }
        if (m_unitPopupManager != null)     { m_unitPopupManager.DestroyManager(); }
        if (m_hudManager != null)           { m_hudManager.DestroyManager(); }
        if (m_boardManager != null)         { m_boardManager.DestroyManager(); }
        if (m_unitManager != null)          { m_unitManager.DestroyManager(); }
        m_gameManager.Destroy();
    }
}
