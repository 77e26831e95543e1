using UnityEngine;

/// <summary>
/// Mode select screen: single player against the AI or pass-and-play, each opening the team
/// selection screen; the tutorial button starts the full tutorial; back returns to the title.
/// </summary>
public class ModeSelectScene : Scene
{
    private const string MODE_SELECT_SCREEN_PATH = "Graphics/Menu/ModeSelect/ModeSelectScreen";
    private const string SINGLE_BUTTON_PATH = "SingleButton";
    private const string PASS_PLAY_BUTTON_PATH = "PassPlayButton";
    private const string TUTORIAL_BUTTON_PATH = "TutorialButton";
    private const string BACK_BUTTON_PATH = "BackButton";

    private GameObject m_modeSelectObj;

    public override void Initialize()
    {
        base.Initialize();
        m_modeSelectObj = Instantiate(Resources.Load<GameObject>(MODE_SELECT_SCREEN_PATH)) as GameObject;
        Transform root = m_modeSelectObj.transform;
        _AddTapButton(root, SINGLE_BUTTON_PATH, delegate
        {
            _OpenVersusScene(QuestManager.MODE.SINGLE);
        });
        _AddTapButton(root, PASS_PLAY_BUTTON_PATH, delegate
        {
            _OpenVersusScene(QuestManager.MODE.PASSPLAY);
        });
        _AddTapButton(root, TUTORIAL_BUTTON_PATH, delegate
        {
            Main.Instance.TutorialManager.StartFullTutorial();
        });
        _AddTapButton(root, BACK_BUTTON_PATH, delegate
        {
            SceneManager.Instance.SetCurrentSceneChild(new TitleScene());
        });
    }

    public override void OnExit()
    {
        base.OnExit();
        ResourceLib.SafeDestroy(ref m_modeSelectObj);
    }

    /// <summary>
    /// The mode is set first: the team screen reads it when it initializes.
    /// </summary>
    private void _OpenVersusScene(QuestManager.MODE mode)
    {
        QuestManager.Instance.SetMode(mode);
        SceneManager.Instance.SetCurrentSceneChild(new VersusScene());
    }
}
