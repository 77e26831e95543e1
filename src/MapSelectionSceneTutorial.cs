using UnityEngine;

/// <summary>
/// The level select screen shown during the full tutorial. The map is already the throat, so it
/// has no buttons; the Tutorial moves on to the tutorial game scene by itself.
/// </summary>
public class MapSelectionSceneTutorial : Scene
{
    private const string LEVEL_SELECT_SCREEN_PATH = "Graphics/Menu/Body/LevelSelectScreen";

    private GameObject m_levelSelectObj;

    public override void Initialize()
    {
        base.Initialize();
        m_levelSelectObj = Instantiate(Resources.Load<GameObject>(LEVEL_SELECT_SCREEN_PATH)) as GameObject;
    }

    public override void OnExit()
    {
        base.OnExit();
        ResourceLib.SafeDestroy(ref m_levelSelectObj);
    }
}
