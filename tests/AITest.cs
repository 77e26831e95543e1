using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class AITest : GameTest
{
    private const string SELECT = "UnitSelectionManagerv2/UnitSelectv2(Clone)/";
    private const string RESULTS = "HUDManager/Results(Clone)/info/";

    /// <summary>
    /// As a player: from the title to the first turn of a single-player throat match in which
    /// player 1 has bought one T-cell and placed it on TILE.
    /// </summary>
    private void _StartMatchByTaps(string tile)
    {
        Boot();
        Tap("TitleScreen(Clone)/StartButton", 10);
        Tap("ModeSelectScreen(Clone)/SingleButton", 60);
        Tap("VersusScreen(Clone)/Player1Elements/ConfirmButton", 60);
        Tap("LevelSelectScreen(Clone)/ThroatButton", 60);
        Tap(SELECT + "Top/Basic/GetButton");
        Tap(SELECT + "CheckButtonHolder/CheckButton", 120);
        Tap(SELECT + "DrawingTutHolder/DrawingTut/CloseButton", 30);
        Tap(SELECT + "Bottom/UnitHolder/Unit1/ConfirmButton");
        Tap("BoardManager/Player1Board/" + tile);
        Tap(SELECT + "CheckButtonHolder/CheckButton", 200);
        Tap("HUDManager/startTransition(Clone)/bg", 120);
    }

    /// <summary>
    /// A single-player throat match against P2RACE set up by the game's own calls: player 1
    /// (P1RACE) gets one TYPE unit on each player-1 board index of TILES, the AI fills its board.
    /// </summary>
    private void _SetUp(QuestManager.RACE p1Race, QuestManager.RACE p2Race, UnitManager.UNIT_TYPE type, params int[] tiles)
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
    /// Starts the match set up by _SetUp and ends player 1's first turn as the end-turn button does.
    /// </summary>
    private static void _ToAITurn()
    {
        GameManager.Instance.NextTurn();
        Frames(2);
        GameManager.Instance.NextTurn();
        AIManager.Instance.StartAITurn();
    }

    private static int _Explored()
    {
        return BoardManager.Instance.Player1Board.Count(t => t.IsExplored);
    }

    [Fact]
    public void Diag()
    {
        Boot();
        _SetUp(QuestManager.RACE.VIR, QuestManager.RACE.VIR, UnitManager.UNIT_TYPE.VIR_PICOR, 33, 69);
        _ToAITurn();
        UnitManager u = UnitManager.Instance;
        BoardManager.Instance.GetPlayer1Tile(33).IsExplored = true;
        for (int f = 0; f < 1500; f++)
        {
            int e = _Explored(), a = u.Player2CurrentAttacks, s = u.Player2CurrentScouts;
            Frames(1);
            if (e != _Explored() || a != u.Player2CurrentAttacks || s != u.Player2CurrentScouts || f % 300 == 0)
            {
                System.Console.WriteLine(f + " " + GameManager.Instance.GetTurnStatus() + " tr=" + HUDManager.Instance.IsTransitionActive + " expl=" + _Explored() + " atk=" + u.Player2CurrentAttacks + "/" + u.GetP2Attacks + " sc=" + u.Player2CurrentScouts + "/" + u.GetP2Scouts
                    + " " + string.Join(",", BoardManager.Instance.Player1Board.Where(t => t.IsExplored).Select(t => t.ID)));
            }
        }
        System.Console.WriteLine(string.Join(",", u.Player2Units.Select(x => x.Type)));
        System.Console.WriteLine(string.Join(",", Enumerable.Range(0, 6).Select(i => BoardManager.Instance.GetPlayer1Tile(33).GetAdjacentTile(i).ID)));
        System.Console.WriteLine(Log.Contains("Exception") ? Log : "no exc");
    }
}
