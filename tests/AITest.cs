using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Single player: the AI fills its board and plays player 2's turns.
/// </summary>
public class AITest : GameTest
{
    /// <summary>
    /// A single-player throat match against P2RACE, set up by the game's own calls: player 1
    /// (P1RACE) gets one TYPE unit on each of its board indices TILES, then the AI fills its board.
    /// </summary>
    private static void _SetUp(QuestManager.RACE p1Race, QuestManager.RACE p2Race, UnitManager.UNIT_TYPE type, params int[] tiles)
    {
        QuestManager.Instance.SetRace(1, p1Race);
        QuestManager.Instance.SetRace(2, p2Race);
        SceneManager.Instance.SetCurrentSceneChild(new GameScene());
        Frames(2);
        GameManager.Instance.NextTurn();
        BoardManager board = BoardManager.Instance;
        foreach (int i in tiles)
        {
            board.SelectTile(board.GetPlayer1Tile(i));
            board.ConfirmSelectedTiles(type);
        }
        GameManager.Instance.NextTurn();
    }

    /// <summary>
    /// Starts the match, closes the start panel and ends player 1's turn as the end-turn button does.
    /// </summary>
    private static void _ToAITurn()
    {
        GameManager.Instance.NextTurn();
        TapToStart();
        GameManager.Instance.NextTurn();
        AIManager.Instance.StartAITurn();
    }

    private static List<Tile> _Unexplored()
    {
        return BoardManager.Instance.Player1Board.Where(t => t.ID != "null" && !t.IsExplored).ToList();
    }

    [Fact]
    public void TheComputerPlaysPlayer2UntilTheMatchEnds()
    {
        ToUnitSelection("SingleButton");
        BuyAndPlaceBasic("BoardManager/Player1Board/A9");
        Tap(SELECT_CONFIRM);
        TapToStart();

        // Player 1 only attacks the next tile of the AI's board and ends its turns.
        UnitManager units = UnitManager.Instance;
        int target = 0, actions = 0, aiTurns = 0, lastPlayer = 1;
        float lastAction = 0f;
        for (int f = 0; f < 4000 && GameManager.Instance.GameState == GameManager.State.RUNNING; f++)
        {
            int player = GameManager.Instance.GetPlayerTurn(), done = units.Player2CurrentAttacks + units.Player2CurrentScouts;
            if (player == 1 && !HUDManager.Instance.IsTransitionActive)
            {
                Tap(units.HasAttacksLeft(1) ? "BoardManager/Player2Board/" + BoardManager.Instance.GetPlayer2Tile(target++).ID
                    : "HUDManager/HUD(Clone)/RightBottom/EndTurnButton");
            }
            Frames(1);
            if (player == 2 && units.Player2CurrentAttacks + units.Player2CurrentScouts > done)
            {
                Assert.True(actions++ == 0 || Time.time - lastAction >= 0.5f);
                lastAction = Time.time;
            }
            aiTurns += (lastPlayer == 2 && GameManager.Instance.GetPlayerTurn() == 1) ? 1 : 0;
            lastPlayer = GameManager.Instance.GetPlayerTurn();
        }

        Assert.True(aiTurns >= 1);
        Assert.True(actions > 9);
        Assert.Equal(2, units.Winner);
        Assert.Equal("AI", TextOf("HUDManager/Results(Clone)/info/status/remain/playerRight/label"));
        Assert.Equal("AI Victory", TextOf("HUDManager/Results(Clone)/info/title/label"));
        Assert.DoesNotContain("Exception", Log);
    }

    [Fact]
    public void TheAIScoutsBeforeItAttacks()
    {
        Boot();
        _SetUp(QuestManager.RACE.WBC, QuestManager.RACE.WBC, UnitManager.UNIT_TYPE.WBC_TCELL, 69);
        _ToAITurn();
        UnitManager units = UnitManager.Instance;
        Assert.NotEqual(0, units.GetP2Scouts);

        for (int f = 0; f < 600 && units.Player2CurrentAttacks == 0; f++)
        {
            Frames(1);
        }

        Assert.Equal(1, units.Player2CurrentAttacks);
        Assert.Equal(units.GetP2Scouts, units.Player2CurrentScouts);
    }

    [Fact]
    public void TheAIFollowsUpAHitThenItsNeighboursThenRandomTiles()
    {
        // A virus AI has no scouts and 12 attacks; player 1's picornavirus has 4 HP.
        Boot();
        _SetUp(QuestManager.RACE.VIR, QuestManager.RACE.VIR, UnitManager.UNIT_TYPE.VIR_PICOR, 33, 69);
        Tile hit = BoardManager.Instance.GetPlayer1Tile(33);
        hit.IsExplored = true;
        _ToAITurn();
        UnitManager units = UnitManager.Instance;
        List<Tile> order = new List<Tile>();
        for (int f = 0; f < 900 && units.Player2CurrentAttacks < 12; f++)
        {
            List<Tile> before = _Unexplored();
            int attacks = units.Player2CurrentAttacks;
            Frames(1);
            order.AddRange(before.Where(t => t.IsExplored));
            if (attacks == 3 && units.Player2CurrentAttacks == 4)
            {
                Assert.Empty(order);
                Assert.Equal(0, hit.ContainedUnit.GetTileHP(hit));
            }
        }

        Assert.Equal(Enumerable.Range(0, 6).Select(i => hit.GetAdjacentTile(i)), order.Take(6));
        Assert.Equal(8, order.Count);
        Assert.DoesNotContain(order[6], order.Take(6));
    }

    private static readonly Dictionary<QuestManager.RACE, string[]> s_presets = new Dictionary<QuestManager.RACE, string[]>
    {
        { QuestManager.RACE.WBC, new[] { "WBC_TCELL*9 WBC_MACRO*2", "WBC_TCELL*1 WBC_BCELL*1 WBC_MACRO*3", "WBC_TCELL*7 WBC_BCELL*2" } },
        { QuestManager.RACE.BAC, new[] { "BAC_LISTE*6 BAC_LEGIO*1", "BAC_LISTE*3 BAC_STPYO*2", "BAC_LISTE*4 BAC_STPYO*2" } },
        { QuestManager.RACE.VIR, new[] { "VIR_PICOR*2 VIR_PARVO*2 VIR_ROTAV*1" } },
        { QuestManager.RACE.PAR, new[] { "PAR_PLASM*6 PAR_AMOEB*1", "PAR_AMOEB*2 PAR_AFTRY*3", "PAR_PLASM*3 PAR_AMOEB*2 PAR_AFTRY*1" } },
    };

    /// <summary>
    /// Fills the AI's board of RACE and checks it holds one of the race's preset piece sets.
    /// </summary>
    private static void _AssertPresetFill(QuestManager.RACE race)
    {
        _SetUp(QuestManager.RACE.WBC, race, UnitManager.UNIT_TYPE.WBC_TCELL);

        Assert.Equal(GameManager.TurnStatus.PLAYER_2_SET_UP, GameManager.Instance.GetTurnStatus());
        string board = string.Join(",", UnitManager.Instance.Player2Units.Select(u => u.Type.ToString()).OrderBy(n => n));
        Assert.Contains(board, s_presets[race].Select(p => string.Join(",", p.Split(' ')
            .SelectMany(s => Enumerable.Repeat(s.Split('*')[0], int.Parse(s.Split('*')[1]))).OrderBy(n => n))));
    }

    [Fact]
    public void TheAIBoardIsAPresetOfItsRace()
    {
        Boot();
        foreach (QuestManager.RACE race in s_presets.Keys)
        {
            _AssertPresetFill(race);
        }
        Assert.DoesNotContain("Exception", Log);
    }

    /// <summary>
    /// Many fills on the lungs: a triangle whose one flank already holds a piece takes the other,
    /// and a square beside a hole turns past direction 5 or 0; every piece of the preset is placed.
    /// </summary>
    [Fact]
    public void EveryPieceOfThePresetFitsOnTheLungs()
    {
        Boot();
        QuestManager.Instance.SetMap(QuestManager.MAP.LUNGS);
        for (int k = 0; k < 20; k++)
        {
            _AssertPresetFill(QuestManager.RACE.VIR);
        }
        for (int k = 0; k < 300; k++)
        {
            _AssertPresetFill(QuestManager.RACE.BAC);
        }
    }
}
