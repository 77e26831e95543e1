/*
 * Drives pass-and-play stomach matches through the pause menu and checks what each control does:
 * the audio toggles, resume, surrender, restart, rematch and exit, and that pausing freezes board
 * taps and the match clock. Each test starts a match through _StartMatch, which leads into _SetUp.
 * _Confirm gives surrender and restart one shared route: pause, open the row, answer yes. Log is
 * scanned in two ways. Ads counts interstitial calls, and the count adds up over the whole test.
 * _AssertNoException looks for lines that start with an exception.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class PauseTest : GameTest
{
    /// <summary>
    /// Unity names instantiated copies with "(Clone)", so these prefixes only resolve while the
    /// pause or results overlay exists.
    /// </summary>
    private const string PAUSE = "HUDManager/Pause(Clone)/";
    private const string RESULTS = "HUDManager/Results(Clone)/";

    /// <summary>
    /// From the title to player 1's first turn of a pass-and-play stomach match, bacteria against
    /// virus.
    /// </summary>
    private void _StartMatch()
    {
        ToUnitSelection("PassPlayButton", "StomachButton", "BacteriaButton", "VirusButton");
        _SetUp();
    }

    /// <summary>
    /// Each player buys one basic unit and places it; the match starts.
    /// </summary>
    private static void _SetUp()
    {
        // Player 1 places its basic unit in one step, while player 2's basic unit is drawn across
        // three tiles (C4, C5, D4).
        BuyAndPlaceBasic("BoardManager/Player1Board/C4");
        Tap(SELECT_CONFIRM, 60);
        BuyAndConfirm("Basic");
        Draw("Unit1", "BoardManager/Player2Board/C4", "BoardManager/Player2Board/C5", "BoardManager/Player2Board/D4");
        Tap(SELECT_CONFIRM);
        TapToStart();
    }

    private static void _Pause()
    {
        Tap("HUDManager/HUD(Clone)/Right/pausebutton", 30);
    }

    /// <summary>
    /// Pauses, opens the pause menu row ROW (surrender or restart) and answers yes.
    /// </summary>
    private static void _Confirm(string row)
    {
        _Pause();
        // The row has to be opened before its "yes" child can be tapped.
        Tap(PAUSE + row, 30);
        Tap(PAUSE + row + "/yes", 120);
    }

    private int Ads
    {
        // The whole log is counted, so the number only grows within a test: the rematch makes it
        // 1, and the exit after the second match makes it 2.
        get { return Regex.Matches(Log, "Chartboost: show interstitial").Count; }
    }

    private void _AssertNoException()
    {
        // (?m) makes ^ match at every line start, so any log line that begins with "Exception: "
        // fails the test.
        Assert.DoesNotMatch("(?m)^Exception: ", Log);
    }

    [Fact]
    public void PausesMutesSurrendersShowsFinalMapsRematchesAndExits()
    {
        _StartMatch();
        _Pause();
        Tap(PAUSE + "bgm/circle");
        Tap(PAUSE + "sound/circle");
        // Each tapped circle ends at x = -0.5, and the mute flags and the sound manager's toggle
        // follow it.
        Assert.Equal(-0.5f, EngineHost.FindPath(PAUSE + "bgm/circle").transform.localPosition.x);
        Assert.Equal(-0.5f, EngineHost.FindPath(PAUSE + "sound/circle").transform.localPosition.x);
        Assert.True(DataManager.Instance.IsBGMMuted);
        Assert.True(DataManager.Instance.IsSFXMuted);
        Assert.False(Main.Instance.SoundManager.ToggleSounds);
        Tap(PAUSE + "resume/button");
        // Resume removes the whole pause overlay, so the path no longer resolves.
        Assert.Null(EngineHost.FindPath("HUDManager/Pause(Clone)"));

        _Confirm("surrender");
        Assert.Equal("Player 2 Victory", TextOf(RESULTS + "info/title/label"));
        Tap(RESULTS + "buttons/next", 120);
        Assert.True(HUDManager.Instance.IsResultMap);
        // The camera's x on the winner's map is the baseline. Dragging right from 500 to 1500 must
        // move the camera to a smaller x.
        float winnerMapX = Camera.main.transform.position.x;
        EngineHost.Drag("500,768", "1500,768");
        Frames(120);
        Assert.True(Camera.main.transform.position.x < winnerMapX);

        GameManager match = GameManager.Instance;
        Tap(RESULTS + "final/rematchHolder/rematch", 60);
        Assert.Equal(1, Ads);
        // A rematch replaces the GameManager rather than resetting it, and it returns to player
        // 1's unit choice.
        Assert.NotSame(match, GameManager.Instance);
        Assert.Equal(GameManager.TurnStatus.PLAYER_1_CHOOSING, GameManager.Instance.GetTurnStatus());

        // The rematch keeps the races and the map, so only the buying and placing has to be
        // repeated.
        _SetUp();
        _Confirm("surrender");
        Tap(RESULTS + "buttons/next", 60);
        Tap(RESULTS + "final/exitHolder/exit", 60);
        Assert.Equal(2, Ads);
        // Exit leads to the versus screen with both races still chosen.
        Assert.IsType<VersusScene>(SceneManager.Instance.CurrentScene);
        Assert.Equal("BACTERIA", TextOf("VersusScreen(Clone)/Player1Elements/RaceName/Text"));
        Assert.Equal("VIRUS", TextOf("VersusScreen(Clone)/Player2Elements/RaceName/Text"));
        _AssertNoException();
    }

    [Fact]
    public void ARowTappedWhileTheOtherStillSlidesOpenClosesTheOther()
    {
        _StartMatch();
        _Pause();
        // With a one-frame wait, surrender is still sliding open when restart is tapped, and its
        // highlight must be gone afterwards.
        Tap(PAUSE + "surrender", 1);
        Tap(PAUSE + "restart", 60);
        Assert.Null(EngineHost.FindPath(PAUSE + "surrender/highlightblack"));
        // "no" closes restart, and then the same race is run the other way round.
        Tap(PAUSE + "restart/no", 60);
        Tap(PAUSE + "restart", 1);
        Tap(PAUSE + "surrender", 60);
        Assert.Null(EngineHost.FindPath(PAUSE + "restart/highlightblack"));
        Tap(PAUSE + "surrender/yes", 120);
        Assert.Equal("Player 2 Victory", TextOf(RESULTS + "info/title/label"));
        _AssertNoException();
    }

    [Fact]
    public void PauseStopsBoardTapsAndTheClockUntilResume()
    {
        _StartMatch();
        // Index 0 is tile A0 of player 2's board.
        Tile tile = BoardManager.Instance.GetPlayer2Tile(0);
        _Pause();
        // The clock is read after pausing. A board tap and 30 more frames must leave it unchanged.
        float time = GameManager.Instance.TimeElapsed;
        Tap("BoardManager/Player2Board/A0", 30);
        Assert.False(tile.IsExplored);
        Assert.Equal(time, GameManager.Instance.TimeElapsed);

        Tap(PAUSE + "resume/button");
        Tap("BoardManager/Player2Board/A0", 30);
        Assert.True(tile.IsExplored);
        Assert.True(GameManager.Instance.TimeElapsed > time);
        _AssertNoException();
    }

    [Fact]
    public void SurrenderOnPlayer2sTurnMakesPlayer1TheWinner()
    {
        _StartMatch();
        // Two attacks, then end turn, the transition logo and the start tap hand the turn to
        // player 2.
        Tap("BoardManager/Player2Board/A0", 60);
        Tap("BoardManager/Player2Board/A1", 60);
        Tap("HUDManager/HUD(Clone)/RightBottom/EndTurnButton", 200);
        Tap("HUDManager/EndTurnTransition(Clone)/center/logo", 320);
        TapToStart();
        Assert.Equal(GameManager.TurnStatus.PLAYER_2_TURN, GameManager.Instance.GetTurnStatus());

        _Confirm("surrender");
        // Player 2 surrenders, so player 1 wins and the game enters the RESULTS state.
        Assert.Equal(1, HUDManager.Instance.WinningPlayer);
        Assert.Equal("Player 1 Victory", TextOf(RESULTS + "info/title/label"));
        Assert.Equal(GameManager.State.RESULTS, GameManager.Instance.GameState);
        _AssertNoException();
    }

    [Fact]
    public void RestartGoesBackToUnitBuyingWithTheSameRacesAndMap()
    {
        _StartMatch();
        GameManager match = GameManager.Instance;
        // Restart also shows an ad and builds a new GameManager with an empty player 1 army.
        _Confirm("restart");
        Assert.Equal(1, Ads);
        Assert.NotSame(match, GameManager.Instance);
        Assert.Equal(GameManager.TurnStatus.PLAYER_1_CHOOSING, GameManager.Instance.GetTurnStatus());
        Assert.Empty(UnitManager.Instance.Player1Units);
        // The map image and the basic unit's image show that the stomach map and bacteria for
        // player 1 carry over.
        Assert.Equal("Graphics/Menu/Body/Images/Stomach", EngineHost.FindPath(SELECT + "TopBarHolder/Map").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("Graphics/Menu/UnitSelectv2/Images/Bacteria/Listeria", EngineHost.FindPath(SELECT + "Top/Basic/Image").GetComponent<SpriteRenderer>().sprite.name);
        _AssertNoException();
    }
}
