/*
 * Taps through the title, mode select, team and map screens and checks texts, scene changes and
 * the quest settings they leave. Ready taps each given player's confirm button and then waits 40
 * frames for a scene change, and tapping the same player twice toggles its ready state back off.
 * The tests cover the race arrows and the unit popup, readiness in single player and
 * pass-and-play, the random race, coming back from a match, and both the back button and Escape.
 */
using UnityEngine;
using Xunit;

public class MenuTest : GameTest
{
    private const string VS = "VersusScreen(Clone)/";
    private const string P1 = VS + "Player1Elements/";
    private const string P2 = VS + "Player2Elements/";
    private const string POPUP = VS + "offGameInfo(Clone)/";

    private static void Ready(params string[] players)
    {
        foreach (string player in players)
        {
            // Each tap runs the default two frames; the single wait after the loop covers the
            // scene change.
            Tap(player + "ConfirmButton");
        }
        Frames(40);
    }

    [Fact]
    public void TapsLeadFromTheTitleThroughTeamsAndMapToTheMatch()
    {
        // The blank popup prefab has no HP texts under its cells; give the 4-tile cell the "0".."3"
        // children the real prefab has.
        Transform cell4 = Resources.Load<GameObject>("Graphics/Menu/Info/offGameInfo").transform.FindChild("iconHolder/cell4");
        for (int i = 0; i < 4; i++)
        {
            cell4.FindChild(i.ToString());
        }
        ToTeamScreen("PassPlayButton");
        Assert.Equal("MULTI PLAYER", TextOf(VS + "Top/TitleText"));
        string wbcDescription = TextOf(P1 + "Description");

        // One step right from the starting race gives BACTERIA, along with a new description and
        // new unit images.
        Tap(P1 + "RightArrow");
        Assert.Equal("BACTERIA", TextOf(P1 + "RaceName/Text"));
        Assert.NotEqual(wbcDescription, TextOf(P1 + "Description"));
        Assert.Equal("Graphics/Menu/UnitSelectv2/Images/Bacteria/Legionella",
            EngineHost.FindPath(P1 + "UnitFrame/Tank").GetComponent<SpriteRenderer>().sprite.name);

        // Legionella: UnitParam entry 5.
        Tap(P1 + "UnitFrame/Tank");
        Assert.Equal("Legionella", TextOf(POPUP + "topText/name"));
        Assert.Equal("Tank Unit", TextOf(POPUP + "topText/type"));
        Assert.Equal("3 ATP", TextOf(POPUP + "topText/cost"));
        Assert.Equal("2", TextOf(POPUP + "left/attack"));
        // The fourth tile's HP text is found only because of the children looked up before the
        // test starts.
        Assert.Equal("2", TextOf(POPUP + "iconHolder/cell4/3"));
        Assert.Equal("None", TextOf(POPUP + "right/info"));

        Tap(P2 + "RaceSelect/VirusButton");
        // In pass-and-play, player 1 alone keeps the team screen, and player 2's ready moves on to
        // map selection.
        Ready(P1);
        Assert.NotNull(Current<VersusScene>());
        Ready(P2);
        Assert.NotNull(Current<MapSelectionScene>());

        // Going back from the map screen keeps both chosen races on the team screen.
        Tap("LevelSelectScreen(Clone)/BackButton", 40);
        Assert.Equal("BACTERIA", TextOf(P1 + "RaceName/Text"));
        Assert.Equal("VIRUS", TextOf(P2 + "RaceName/Text"));

        Ready(P1, P2);
        Tap("LevelSelectScreen(Clone)/BrainButton");
        Assert.NotNull(Current<GameScene>());
        QuestManager quest = QuestManager.Instance;
        // Packing the four settings into object arrays lets a single assertion compare them all.
        Assert.Equal(new object[] { QuestManager.RACE.BAC, QuestManager.RACE.VIR, QuestManager.MODE.PASSPLAY, QuestManager.MAP.BRAIN },
            new object[] { quest.P1Race, quest.P2Race, quest.Mode, quest.Map });
        Assert.DoesNotContain("Exception", Log);
    }

    [Theory]
    [InlineData("SingleButton", true)]
    [InlineData("PassPlayButton", false)]
    public void PlayerOneReadyAloneMovesOnOnlyInSinglePlayer(string modeButton, bool movesOn)
    {
        ToTeamScreen(modeButton);

        Ready(P1);

        Assert.Equal(movesOn, Current<MapSelectionScene>() != null);
    }

    [Fact]
    public void ReadyTogglesOffSoPassAndPlayWaitsForBoth()
    {
        ToTeamScreen("PassPlayButton");

        // The second tap un-readies player 1, so player 2's ready alone does not move on.
        Ready(P1, P1, P2);

        Assert.NotNull(Current<VersusScene>());
    }

    [Fact]
    public void RandomPicksOneOfTheFourRacesWhenMovingOn()
    {
        ToTeamScreen("PassPlayButton");
        Tap(P1 + "LeftArrow");
        Tap(P2 + "RaceSelect/RandomButton");
        Assert.Equal("RANDOM", TextOf(P1 + "RaceName/Text"));
        // Resetting both races to DEFAULT means the range checks below can only pass if readying
        // picked the races.
        QuestManager.Instance.SetRace(1, QuestManager.RACE.DEFAULT);
        QuestManager.Instance.SetRace(2, QuestManager.RACE.DEFAULT);

        Ready(P1, P2);

        // Each race, cast to int, must be one of the four values 0 to 3.
        Assert.InRange((int)QuestManager.Instance.P1Race, 0, 3);
        Assert.InRange((int)QuestManager.Instance.P2Race, 0, 3);
    }

    [Fact]
    public void RacesAreRestoredWhenTheMatchReturnsToTheTeamScreen()
    {
        ToUnitSelection("SingleButton", p1RaceButton: "ParasiteButton");

        GameManager.Instance.EndGame();
        Frames(40);

        // The parasite button's race is shown as PROTOZOA once the match has returned to the team
        // screen.
        Assert.Equal("PROTOZOA", TextOf(P1 + "RaceName/Text"));
    }

    [Fact]
    public void BackButtonAndEscapeOpenModeSelectButNotOverAPopup()
    {
        ToTeamScreen("SingleButton");
        Tap(VS + "BackButtonHolder/BackButton", 40);
        Assert.NotNull(Current<ModeSelectScene>());

        Tap("ModeSelectScreen(Clone)/SingleButton", 40);
        Tap(P1 + "UnitFrame/Basic");
        // With the unit popup open, Escape leaves the team screen in place; once the popup is
        // closed, it opens mode select.
        EngineHost.PressKey(KeyCode.Escape);
        Frames(40);
        Assert.NotNull(Current<VersusScene>());

        Tap(POPUP + "CloseButton");
        EngineHost.PressKey(KeyCode.Escape);
        Frames(40);
        Assert.NotNull(Current<ModeSelectScene>());
    }
}
