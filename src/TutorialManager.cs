using UnityEngine;

/// <summary>
/// Starts the tutorials: the full one over the team selection screen, and the short info ones
/// (0 placement, 1 attacks, 2 scouts), which return to the title screen when they end.
/// </summary>
public class TutorialManager : MonoBehaviour
{
    private const string TUTORIAL_NAME = "Tutorial";

    private DataManager m_dataManager;
    private QuestManager m_questManager;
    private SceneManager m_sceneManager;

    /// <summary>
    /// Main creates this after the data, quest and scene managers.
    /// </summary>
    public void Initialize()
    {
        m_dataManager = DataManager.Instance;
        m_questManager = QuestManager.Instance;
        m_sceneManager = SceneManager.Instance;
    }

    /// <summary>
    /// The first texts are about choosing a team, so the team screen opens under them, built for
    /// the tutorial's set-up (single player, WBC against BAC). EndTutorial then starts a real match
    /// with that set-up, or opens the mode select screen if the tutorial match was not reached.
    /// </summary>
    public void StartFullTutorial()
    {
        m_dataManager.IsFromInfoTutorial = false;
        m_questManager.Reset();
        m_sceneManager.SetCurrentSceneChild(new VersusScene());
        _CreateTutorial();
    }

    public void StartInfoTutorial(int type)
    {
        m_dataManager.IsFromInfoTutorial = true;
        _CreateTutorial();
        Tutorial.Instance.PartialTutorial(type);
    }

    /// <summary>
    /// Tutorial sets its Instance in Awake, which AddComponent runs at once. It runs its steps from
    /// its own Update.
    /// </summary>
    private void _CreateTutorial()
    {
        if(Tutorial.Instance == null)
        {
            new GameObject(TUTORIAL_NAME).AddComponent<Tutorial>();
        }
    }
}
