using System;

/// <summary>
/// Holds the current scene, drives it every frame and switches scenes at once: OnExit on the old
/// scene, then Initialize on the new one. A switch made inside a scene's Update is done at once as
/// well; the new scene gets its first Update in the next frame.
/// </summary>
public class SceneManager : IDisposable
{
    private static SceneManager s_instance = null;

    private Scene m_currentScene;
    private Scene m_prevScene;

    public static SceneManager Instance
    {
        get
        {
            return s_instance;
        }
    }

    /// <summary>
    /// Only the first call creates the manager.
    /// </summary>
    public static void CreateInstance()
    {
        if(s_instance == null)
        {
            s_instance = new SceneManager();
        }
    }

    public Scene CurrentScene
    {
        get
        {
            return m_currentScene;
        }
    }

    /// <summary>
    /// The scene left by the last SetCurrentSceneChild, e.g. the map screen when the team screen is
    /// opened again from it.
    /// </summary>
    public Scene PrevScene
    {
        get
        {
            return m_prevScene;
        }
    }

    public void Update(float deltaTime)
    {
        if(m_currentScene != null)
        {
            m_currentScene.Update(deltaTime);
        }
    }

    public void SetCurrentSceneChild(Scene scene)
    {
        if(m_currentScene != null)
        {
            m_prevScene = m_currentScene;
        }
        _SwitchScene(scene);
    }

    /// <summary>
    /// Like SetCurrentSceneChild, but the replaced scene (the splash) is not kept as PrevScene.
    /// </summary>
    public void ReplaceCurrentScene(Scene scene)
    {
        _SwitchScene(scene);
    }

    /// <summary>
    /// The new scene is current before its Initialize runs, so a switch made from inside that
    /// Initialize wins.
    /// </summary>
    private void _SwitchScene(Scene scene)
    {
        Scene oldScene = m_currentScene;
        m_currentScene = scene;
        if(oldScene != null)
        {
            oldScene.OnExit();
        }
        if(scene != null)
        {
            scene.Initialize();
        }
    }

    public void Dispose()
    {
        _SwitchScene(null);
        m_prevScene = null;
        s_instance = null;
    }
}
