/*
 * Walks the guided tutorial and the three info tutorials from the title, checking the guide's
 * popup text at each step, the scene reached, and where finishing or exiting leads. Next advances
 * the guide by tapping its popup, and Text reads its current label. AssertBackAtTitle checks that
 * both tutorial singletons have been cleared. The tutorial uses its own select, board and HUD
 * managers, which is why its paths differ from the match tests.
 */
using UnityEngine;
using Xunit;

public class TutorialTest : GameTest
{
    private const string EXIT = "ExitHolder(Clone)/EXIT_TUT";
    private const string SELECT_TUTORIAL = "UnitSelectManagerTutorial/UnitSelectv2(Clone)/";
    private const string UNITS = SELECT_TUTORIAL + "Bottom/UnitHolder/";
    private const string P1 = "BoardManagerTutorial/Player1Board/";
    private const string P2 = "BoardManagerTutorial/Player2Board/";

    private static string Text
    {
        get { return TextOf("ImmTut_POPUP_NEW(Clone)/TextMesh(Clone)"); }
    }

    /// <summary>
    /// Taps the guide's popup; a tap only counts 0.5 s after the last step change.
    /// </summary>
    private static void Next(int times = 1)
    {
        for (int i = 0; i < times; i++)
        {
            Tap("ImmTut_POPUP_NEW(Clone)", 40);
        }
    }

    private void FromTitle(string infoButton)
    {
        Boot();
        // Boots and then opens an info tutorial from its title-screen button.
        Tap("TitleScreen(Clone)/" + infoButton, 60);
    }

    private void AssertBackAtTitle()
    {
        Assert.IsType<TitleScene>(SceneManager.Instance.CurrentScene);
        Assert.Null(Tutorial.Instance);
        Assert.Null(GameManagerTutorial.Instance);
        Assert.DoesNotContain("Exception", Log);
    }

    [Fact]
    public void FullTutorialLeadsFromModeSelectOverTheTeamAndMapScreensIntoTheGuidedMatch()
    {
        ToTeamScreen("TutorialButton");
        Assert.IsType<VersusScene>(SceneManager.Instance.CurrentScene);
        Assert.StartsWith("Welcome", Text);

        Next();
        Assert.StartsWith("Here is where you can select your team", Text);

        // The second step moves on from the team screen to map selection, and the next step opens
        // the throat match.
        Next();
        Assert.IsType<MapSelectionSceneTutorial>(SceneManager.Instance.CurrentScene);
        Assert.NotNull(EngineHost.FindPath("LevelSelectScreen(Clone)"));
        Assert.StartsWith("You can also select a map", Text);

        Next();
        Assert.IsType<GameSceneTutorial>(SceneManager.Instance.CurrentScene);
        Assert.Equal(QuestManager.MAP.THROAT, QuestManager.Instance.Map);
        Assert.Equal(GameManagerTutorial.TurnStatus.PLAYER_1_CHOOSING, GameManagerTutorial.Instance.GetTurnStatus());
        Assert.StartsWith("It's time to choose", Text);

        Next(3);
        // Buys one of each role, so Unit1 to Unit4 are basic, tank, support and scout.
        foreach (string role in new[] { "Basic", "Tank", "Support", "Scout" })
        {
            Tap(SELECT_TUTORIAL + "Top/" + role + "/GetButton", 40);
        }
        Next();
        Assert.StartsWith("Once you have \n one of each unit", Text);
        Tap(SELECT_TUTORIAL + "CheckButtonHolder/CheckButton", 120);
        Tap("ImmTut_UnitPlacement(Clone)", 40);
        // Basic and support take one tap each, the scout is dragged as a two-tile line, and the
        // tank as a triangle.
        Tap(UNITS + "Unit1/ConfirmButton", 5);
        Tap(P1 + "C3", 40);
        Tap(UNITS + "Unit3/ConfirmButton", 5);
        Tap(P1 + "F2", 40);
        Tap(UNITS + "Unit4/ConfirmButton", 5);
        EngineHost.Drag(P1 + "C5", P1 + "C6");
        Frames(40);
        Tap(UNITS + "Unit2/ConfirmButton", 5);
        EngineHost.Drag(P1 + "D6", P1 + "C7", P1 + "D7");
        Frames(40);
        Tap(SELECT_TUTORIAL + "CheckButtonHolder/CheckButton", 200);

        // The computer's board is its own, and the confirm opens the guided match.
        Assert.Equal(4, UnitManager.Instance.Player1Units.Count);
        // The computer's side has six units of its own, against player 1's four.
        Assert.Equal(6, UnitManager.Instance.Player2Units.Count);
        Assert.Equal(GameManagerTutorial.TurnStatus.PLAYER_1_TURN, GameManagerTutorial.Instance.GetTurnStatus());
        TapToStart("HUDManagerTutorial");
        Assert.StartsWith("You can attack tiles continuously", Text);

        // The guided match to its end: two hits on E4, a miss on E5, the scout move on C3.
        Next();
        Tap(P2 + "E4", 120);
        Next();
        Tap(P2 + "E4", 120);
        Next();
        Tap(P2 + "E5", 120);
        Next(2);
        Tap("HUDManagerTutorial/HUD(Clone)/Left/specialbutton", 60);
        // The scout move on C3 takes the longest wait before the next step.
        Tap(P2 + "C3", 240);
        Next();
        Assert.StartsWith("Once you've used up all your moves", Text);
        Tap("HUDManagerTutorial/HUD(Clone)/RightBottom/EndTurnButton", 300);
        Assert.StartsWith("Now you're ready to play", Text);
        // The last step leaves the tutorial for an ordinary game scene.
        Next();
        Assert.IsType<GameScene>(SceneManager.Instance.CurrentScene);
        Assert.Null(Tutorial.Instance);
        Assert.DoesNotContain("Exception", Log);
    }

    [Fact]
    public void PlacementInfoTutorialTakesTheUnitsItAsksForAndReturnsToTheTitle()
    {
        FromTitle("PlacementInfoButton");
        Tap("ImmTut_UnitPlacement(Clone)", 40);
        Next();
        Assert.StartsWith("Select the White Blood Cell's basic unit", Text);

        Tap(UNITS + "Unit1/ConfirmButton");
        Tap(P1 + "C3", 40);
        Next();
        Tap(UNITS + "Unit4/ConfirmButton", 40);
        // C5–C6 is the horizontal line the guide asks for, and A5–B5 places a second one
        // vertically.
        Assert.StartsWith("Try placing this line-unit horizontally", Text);
        EngineHost.Drag(P1 + "C5", P1 + "C6");
        Frames(40);
        EngineHost.Drag(P1 + "A5", P1 + "B5");
        Frames(40);
        Next(2);
        Tap(UNITS + "Unit2/ConfirmButton", 40);
        Assert.StartsWith("Place it on 3 tiles in a triangular pattern", Text);
        EngineHost.Drag(P1 + "D6", P1 + "C7", P1 + "D7");
        Frames(40);
        EngineHost.Drag(P1 + "E5", P1 + "F5", P1 + "E6");
        Frames(200);

        // One basic, two lines and two triangles make 5.
        Assert.Equal(5, UnitManager.Instance.Player1Units.Count);
        Assert.StartsWith("Try different placement strategies", Text);
        Next();
        AssertBackAtTitle();
    }

    [Fact]
    public void AttackInfoTutorialStartsWithBothBoardsFilledAndEndsWhenTheAttacksRunOut()
    {
        FromTitle("AttackInfoButton");
        Assert.Equal(GameManagerTutorial.TurnStatus.PLAYER_1_TURN, GameManagerTutorial.Instance.GetTurnStatus());
        Assert.NotEmpty(UnitManager.Instance.Player1Units);
        Assert.NotEmpty(UnitManager.Instance.Player2Units);

        TapToStart("HUDManagerTutorial");
        Assert.Equal("This is your enemy's board.", Text);
        Next(4);
        Assert.Equal("Try to hit as many enemies as you can.", Text);
        // Taps A0, A1, … for at most 70 tiles (up to G9), stopping when the guide changes its
        // text. i = 23 hits C3.
        for (int i = 0; i < 70 && Text.StartsWith("Try to hit"); i++)
        {
            Tap(P2 + (char)('A' + i / 10) + (i % 10), 5);
        }
        // Every attack has been used.
        Assert.Equal(UnitManager.Instance.GetP1Attacks, UnitManager.Instance.Player1CurrentAttacks);
        Assert.StartsWith("You can no longer attack", Text);

        Frames(60);
        Next();
        Frames(200);
        Assert.StartsWith("Try out your attack strategy", Text);
        Next();
        AssertBackAtTitle();
    }

    [Fact]
    public void ScoutInfoTutorialTakesTheScoutMoveItPointsAtAndReturnsToTheTitle()
    {
        FromTitle("ScoutInfoButton");
        TapToStart("HUDManagerTutorial");
        Assert.StartsWith("Each race has its own scout unit", Text);
        Next();
        Assert.StartsWith("Tap on the scout icon", Text);

        Tap("HUDManagerTutorial/HUD(Clone)/Left/specialbutton", 60);
        Assert.StartsWith("Tap on the map then drag", Text);
        // The drag begins off the board and picks its tile on the way.
        EngineHost.Drag("5,5", P2 + "C5", P2 + "C6");
        Frames(240);

        // One scout move has been used.
        Assert.Equal(1, UnitManager.Instance.Player1CurrentScouts);
        Assert.StartsWith("Try out all the other races' scout", Text);
        Assert.DoesNotContain("Exception", Log);
        Next();
        AssertBackAtTitle();
    }

    [Fact]
    public void ExitLeavesTheFullTutorialForModeSelectOrAPracticeMatchAndAnInfoTutorialForTheTitle()
    {
        ToTeamScreen("TutorialButton");
        // Exiting from the team screen returns to mode select.
        Tap(EXIT, 10);
        Assert.IsType<ModeSelectScene>(SceneManager.Instance.CurrentScene);
        Assert.Null(Tutorial.Instance);

        Tap("ModeSelectScreen(Clone)/TutorialButton", 40);
        // Three steps reach the guided match, and exiting there leaves an ordinary practice match
        // with no tutorial managers.
        Next(3);
        Tap(EXIT, 10);
        Assert.IsType<GameScene>(SceneManager.Instance.CurrentScene);
        Assert.NotNull(GameManager.Instance);
        Assert.Null(GameManagerTutorial.Instance);
        Assert.Null(Tutorial.Instance);

        Restart();
        // An info tutorial exits straight to the title.
        FromTitle("PlacementInfoButton");
        Tap(EXIT, 10);
        AssertBackAtTitle();
    }
}
