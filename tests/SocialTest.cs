/*
 * Plays throat matches of white blood cells against bacteria through to the results and checks the
 * social side: signing in to the games service, reporting an achievement, and the text of the
 * Facebook post. _StartMatch buys and places basic units for each set-up it taps through.
 * _PlayToResults then drives the match by tapping away overlays or attacking the opponent's board.
 * The theory builds an FBParam on its own, with a bare HUDManager whose private winner is set by
 * reflection.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class SocialTest : GameTest
{
    /// <summary>
    /// White blood cells against bacteria on the throat; each player who takes taps buys basic
    /// units and places them on tiles 0.., and the match starts.
    /// </summary>
    private void _StartMatch(string modeButton, int basicUnits)
    {
        ToUnitSelection(modeButton, p2RaceButton: "BacteriaButton");
        // The loop stops as soon as player 1's turn begins. player is the board that receives
        // units on each pass.
        for (int player = 1; GameManager.Instance.GetTurnStatus() != GameManager.TurnStatus.PLAYER_1_TURN; player++)
        {
            // Places basicUnits units on A0 onwards, e.g. 2 gives A0 and A1.
            BuyAndPlaceBasic(Enumerable.Range(0, basicUnits).Select(i => "BoardManager/Player" + player + "Board/A" + i).ToArray());
            Tap(SELECT_CONFIRM, 60);
        }
    }

    /// <summary>
    /// Plays on until the results: overlays are tapped away, each player on turn hits the first
    /// unexplored tile of the other's board and ends the turn; the computer plays its own turns.
    /// </summary>
    private static void _PlayToResults()
    {
        // The 300-pass limit ends the loop even if the match never reaches the results.
        for (int i = 0; i < 300 && GameManager.Instance.GameState != GameManager.State.RESULTS; i++)
        {
            // Overlays come first, in this order, and only the first one that exists is tapped.
            string target = new[] { "HUDManager/HUD(Clone)/RightBottom/EndTurnButton", "HUDManager/startTransition(Clone)/bg",
                "HUDManager/EndTurnTransition(Clone)/center/logo" }.FirstOrDefault(path => EngineHost.FindPath(path) != null);
            // The opponent's number: turn 1 gives 2, and turn 2 gives 1.
            int other = 3 - GameManager.Instance.GetPlayerTurn();
            // With a computer present, only player 1's turns get board taps, so player 2's turns
            // are left alone.
            if (target == null && (AIManager.Instance == null || other == 2))
            {
                // Index of the first unexplored tile, turned into a name: 23 becomes 'A' + 2 = C,
                // then 3, so C3.
                int tile = System.Array.FindIndex(other == 1 ? BoardManager.Instance.Player1Board : BoardManager.Instance.Player2Board, t => !t.IsExplored);
                target = "BoardManager/Player" + other + "Board/" + (char)('A' + tile / 10) + tile % 10;
            }
            if (target != null)
            {
                Tap(target, 30);
            }
            Frames(30);
        }
        Frames(300);
    }

    [Fact]
    public void SignsInToTheGamesServiceAtStart()
    {
        Boot();

        Assert.True(EngineHost.FindPath("SocialManager").GetComponent<SocialManager>().IsAuthenticated);
    }

    [Fact]
    public void SinglePlayerMatchWithOnlyBasicUnitsEarnsThatAchievementReportedOnce()
    {
        _StartMatch("SingleButton", 2);
        _PlayToResults();

        // In single player the computer wins. Only white blood cells earn the all-basic quest, and
        // exactly one "reported: " line appears.
        Assert.Equal(2, HUDManager.Instance.WinningPlayer);
        Assert.True(QuestManager.Instance.CheckAllBasic(QuestManager.RACE.WBC));
        Assert.False(QuestManager.Instance.CheckAllBasic(QuestManager.RACE.BAC));
        Assert.Contains("reported: achievement_wbc_all_basic ", Log);
        Assert.Single(Regex.Matches(Log, "reported: "));
    }

    [Fact]
    public void ResultsFacebookButtonPostsTheResult()
    {
        _StartMatch("PassPlayButton", 1);
        _PlayToResults();
        Tap("HUDManager/Results(Clone)/buttons/fb", 10);

        // Player 2 won: in pass-and-play the post speaks for the winner.
        Assert.Contains("linkName: I crushed someone’s Immune System with the help of Bacteria!\n", Log);
        Assert.DoesNotContain("Exception: System", Log);
    }

    [Theory]
    [InlineData(QuestManager.MODE.SINGLE, 1, "I defeated a wave of Bacteria with the help of White Blood Cells!")]
    [InlineData(QuestManager.MODE.SINGLE, 2, "My White Blood Cells couldn’t stop the wave of Bacteria and were defeated!")]
    [InlineData(QuestManager.MODE.PASSPLAY, 1, "I defeated a wave of Bacteria with the help of White Blood Cells!")]
    [InlineData(QuestManager.MODE.PASSPLAY, 2, "I crushed someone’s Immune System with the help of Bacteria!")]
    public void PostTextFollowsModeAndWinner(QuestManager.MODE mode, int winner, string text)
    {
        // Sets m_winningPlayer directly, so the post text can be checked without playing a match.
        HUDManager hud = new GameObject("HUDManager").AddComponent<HUDManager>();
        typeof(HUDManager).GetField("m_winningPlayer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(hud, winner);

        // In single player a win by 2 means the human lost. In pass-and-play the post speaks for
        // whoever won.
        Assert.Equal(text, new FBParam(QuestManager.RACE.WBC, QuestManager.RACE.BAC, mode).LinkName);
    }
}
