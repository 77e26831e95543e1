/*
 * Instantiates the level select prefab and wires each map button to store its map in QuestManager
 * and switch to a new GameScene. The back button switches to a new VersusScene. OnExit destroys
 * the prefab instance.
 */
using UnityEngine;

/// <summary>
/// Level select screen: one button per map, in QuestManager.MAP order, stores the map and starts
/// the match; back returns to the team selection screen. No map is locked.
/// </summary>
public class MapSelectionScene : Scene
{
    private const string LEVEL_SELECT_SCREEN_PATH = "Graphics/Menu/Body/LevelSelectScreen";
    private const string THROAT_BUTTON_PATH = "ThroatButton";
    private const string STOMACH_BUTTON_PATH = "StomachButton";
    private const string BRAIN_BUTTON_PATH = "BrainButton";
    private const string HEART_BUTTON_PATH = "HeartButton";
    private const string LUNGS_BUTTON_PATH = "LungsButton";
    private const string BACK_BUTTON_PATH = "BackButton";

    /// <summary>
    /// Entry i selects (QuestManager.MAP)i, so this order must follow the enum: the third entry,
    /// BRAIN_BUTTON_PATH, selects (QuestManager.MAP)2.
    /// </summary>
    private static readonly string[] MAP_BUTTON_PATHS =
    {
        THROAT_BUTTON_PATH, STOMACH_BUTTON_PATH, BRAIN_BUTTON_PATH, HEART_BUTTON_PATH, LUNGS_BUTTON_PATH
    };

    private GameObject m_levelSelectObj;

    public override void Initialize()
    {
        base.Initialize();
        m_levelSelectObj = Instantiate(Resources.Load<GameObject>(LEVEL_SELECT_SCREEN_PATH)) as GameObject;
        Transform root = m_levelSelectObj.transform;
        for(int i = 0; i < MAP_BUTTON_PATHS.Length; i++)
        {
            // Copied into a local made fresh each iteration so each delegate captures its own map;
            // capturing i would give every button its final value.
            QuestManager.MAP map = (QuestManager.MAP)i;
            _AddTapButton(root, MAP_BUTTON_PATHS[i], delegate
            {
                // Set before the switch because SceneManager initializes GameScene at once, and
                // its boards are built for the map QuestManager holds.
                QuestManager.Instance.SetMap(map);
                SceneManager.Instance.SetCurrentSceneChild(new GameScene());
            });
        }
        _AddTapButton(root, BACK_BUTTON_PATH, delegate
        {
            SceneManager.Instance.SetCurrentSceneChild(new VersusScene());
        });
    }

    public override void OnExit()
    {
        base.OnExit();
        ResourceLib.SafeDestroy(ref m_levelSelectObj);
    }
}
