using UnityEngine;

/// <summary>
/// Title screen: shows the title prefab and plays the menu music. Start opens the mode select
/// screen; the three info buttons start the short tutorials on placement (0), attacks (1) and
/// scouts (2), which come back here when they end.
/// </summary>
public class TitleScene : Scene
{
    private const string TITLE_SCREEN_PATH = "Graphics/Menu/TitleScreen/TitleScreen";
    private const string START_BUTTON_PATH = "StartButton";
    private const string PLACEMENT_INFO_BUTTON_PATH = "PlacementInfoButton";
    private const string ATTACK_INFO_BUTTON_PATH = "AttackInfoButton";
    private const string SCOUT_INFO_BUTTON_PATH = "ScoutInfoButton";

    private GameObject m_titleScreenObj;

    public override void Initialize()
    {
        base.Initialize();
        m_titleScreenObj = Instantiate(Resources.Load<GameObject>(TITLE_SCREEN_PATH)) as GameObject;
        Transform root = m_titleScreenObj.transform;
        _AddTapButton(root, START_BUTTON_PATH, delegate
        {
            SceneManager.Instance.SetCurrentSceneChild(new ModeSelectScene());
        });
        _AddTapButton(root, PLACEMENT_INFO_BUTTON_PATH, delegate
        {
            Main.Instance.TutorialManager.StartInfoTutorial(0);
        });
        _AddTapButton(root, ATTACK_INFO_BUTTON_PATH, delegate
        {
            Main.Instance.TutorialManager.StartInfoTutorial(1);
        });
        _AddTapButton(root, SCOUT_INFO_BUTTON_PATH, delegate
        {
            Main.Instance.TutorialManager.StartInfoTutorial(2);
        });
        Main.Instance.SoundManager.PlayBGM(GameSoundManager.GameSoundName.MainMenu, 0f, true);
    }

    public override void OnExit()
    {
        base.OnExit();
        ResourceLib.SafeDestroy(ref m_titleScreenObj);
    }
}
