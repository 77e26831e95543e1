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
    protected const string SELECT = "UnitSelectionManagerv2/UnitSelectv2(Clone)/";
    protected const string SELECT_CONFIRM = SELECT + "CheckButtonHolder/CheckButton";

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

    /// <summary>
    /// Boots, then taps start and the mode button; the team screen's cover fades for 0.5 s.
    /// </summary>
    protected void ToTeamScreen(string modeButton)
    {
        Boot();
        Tap("TitleScreen(Clone)/StartButton", 60);
        Tap("ModeSelectScreen(Clone)/" + modeButton, 60);
    }

    /// <summary>
    /// Taps from the title through the team screen (picking the race buttons given, then readying
    /// player 1, and player 2 in pass-and-play) and the map screen to player 1 choosing units.
    /// </summary>
    protected void ToUnitSelection(string modeButton, string mapButton = "ThroatButton", string p1RaceButton = null, string p2RaceButton = null)
    {
        ToTeamScreen(modeButton);
        if (p1RaceButton != null)
        {
            Tap("VersusScreen(Clone)/Player1Elements/RaceSelect/" + p1RaceButton, 30);
        }
        if (p2RaceButton != null)
        {
            Tap("VersusScreen(Clone)/Player2Elements/RaceSelect/" + p2RaceButton, 30);
        }
        Tap("VersusScreen(Clone)/Player1Elements/ConfirmButton", 60);
        if (modeButton == "PassPlayButton")
        {
            Tap("VersusScreen(Clone)/Player2Elements/ConfirmButton", 60);
        }
        Tap("LevelSelectScreen(Clone)/" + mapButton, 60);
    }

    /// <summary>
    /// Taps the get buttons of the roles (Basic, Tank, Support, Scout).
    /// </summary>
    protected static void Buy(params string[] roles)
    {
        foreach (string role in roles)
        {
            Tap(SELECT + "Top/" + role + "/GetButton", 60);
        }
    }

    /// <summary>
    /// Buys, confirms and closes the drawing tip.
    /// </summary>
    protected static void BuyAndConfirm(params string[] roles)
    {
        Buy(roles);
        Tap(SELECT_CONFIRM, 120);
        Tap(SELECT + "DrawingTutHolder/DrawingTut/CloseButton", 60);
    }

    /// <summary>
    /// Picks the bought unit of a bottom slot (Unit1..Unit4) and drags over the tiles.
    /// </summary>
    protected static void Draw(string slot, params string[] tiles)
    {
        Tap(SELECT + "Bottom/UnitHolder/" + slot + "/ConfirmButton", 10);
        EngineHost.Drag(tiles);
        Frames(2);
    }

    /// <summary>
    /// Buys one basic unit per tile, confirms, closes the drawing tip, picks the basic units and
    /// taps them onto the tiles (full paths); the board is not confirmed.
    /// </summary>
    protected static void BuyAndPlaceBasic(params string[] tiles)
    {
        BuyAndConfirm(Array.ConvertAll(tiles, tile => "Basic"));
        Tap(SELECT + "Bottom/UnitHolder/Unit1/ConfirmButton", 60);
        foreach (string tile in tiles)
        {
            Tap(tile, 60);
        }
    }

    /// <summary>
    /// The match opens with the turn banner, then a panel the player taps to start.
    /// </summary>
    protected static void TapToStart(string hudManager = "HUDManager")
    {
        Frames(240);
        Tap(hudManager + "/startTransition(Clone)/bg", 120);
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
