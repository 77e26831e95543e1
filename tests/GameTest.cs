using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game the way player/ does (first scene, frames, taps) with the data folder in a
/// temporary folder, and reads the same state.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string m_dataPath;
    protected readonly StringWriter m_log = new StringWriter();

    protected GameTest()
    {
        m_dataPath = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
        EngineHost.PersistentDataPath = m_dataPath;
        EngineHost.Log = m_log;
        Player.Program.BuildFirstScene();
    }

    /// <summary>
    /// Boots past the splash to the title screen.
    /// </summary>
    protected void Boot()
    {
        EngineHost.RunFrames(150);
    }

    /// <summary>
    /// Starts the game afresh on the same data folder, as a second run of the player would.
    /// </summary>
    protected void Restart()
    {
        Shutdown();
        Player.Program.BuildFirstScene();
    }

    protected static void Frames(int n)
    {
        EngineHost.RunFrames(n);
    }

    /// <summary>
    /// Taps TARGET and lets the game read the release (it reads input a frame late).
    /// </summary>
    protected static void Tap(string target, int frames = 2)
    {
        EngineHost.Tap(target);
        EngineHost.RunFrames(frames);
    }

    protected static T Current<T>() where T : Scene
    {
        return SceneManager.Instance.CurrentScene as T;
    }

    protected static string TextOf(string path)
    {
        return EngineHost.FindPath(path).GetComponent<TextMesh>().text;
    }

    protected string Log
    {
        get { return m_log.ToString(); }
    }

    private static void Shutdown()
    {
        if (SceneManager.Instance != null)
        {
            SceneManager.Instance.Dispose();
        }
        EngineHost.Reset();
    }

    public void Dispose()
    {
        Shutdown();
        EngineHost.Log = Console.Out;
        if (Directory.Exists(m_dataPath))
        {
            Directory.Delete(m_dataPath, true);
        }
    }
}
