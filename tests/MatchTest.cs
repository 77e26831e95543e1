/*
 * Checks pass-and-play matches: turns, the attack budget, scouts, damage and death, sudden death,
 * fog of war and the results. One test taps through the menus with the GameTest helpers. The rest
 * call StartMatch, which sets the mode, the races and the throat map, opens the game scene and
 * steps the turns so that each side's set-up callback places units with Place. T and HP read
 * single board tiles, and Explored lists the revealed ones.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static QuestManager.RACE;
using static UnitManager.UNIT_TYPE;

/// <summary>
/// The pass-and-play match: turns, attacks, scouts, fog of war, sudden death and the end.
/// </summary>
public class MatchTest : GameTest
{
    private const string HUD = "HUDManager/HUD(Clone)/";
    private const string RESULT = "HUDManager/Results(Clone)/info/";

    /// <summary>
    /// Player 1 picks board 1 and any other number picks board 2. Indices run ten to a row: B4 is
    /// 1*10+4 = 14, C3 is 23, A1 is 1 and B0 is 10.
    /// </summary>
    private static Tile T(int player, int i)
    {
        return player == 1 ? BoardManager.Instance.GetPlayer1Tile(i) : BoardManager.Instance.GetPlayer2Tile(i);
    }

    /// <summary>
    /// Expects a unit on the tile, since ContainedUnit is used without a null check; the result is
    /// that one tile's HP.
    /// </summary>
    private static int HP(int player, int i)
    {
        return T(player, i).ContainedUnit.GetTileHP(T(player, i));
    }

    /// <summary>
    /// Returns the explored indices among 0 to 69 in ascending order, so Assert.Equal against an
    /// int array checks exactly which tiles are revealed.
    /// </summary>
    private static int[] Explored(int player)
    {
        return Enumerable.Range(0, 70).Where(i => T(player, i).IsExplored).ToArray();
    }

    /// <summary>
    /// A missing model counts as not shown, so negative checks also pass on tiles without that
    /// object.
    /// </summary>
    private static bool Shown(GameObject o)
    {
        return o != null && o.activeInHierarchy;
    }

    /// <summary>
    /// Places a unit on the board of the player setting up, as BoardFiller does.
    /// </summary>
    private static void Place(UnitManager.UNIT_TYPE type, params int[] tiles)
    {
        // The board comes from the player on turn, so each side can only be filled while it is on
        // turn.
        int player = GameManager.Instance.GetPlayerTurn();
        foreach (int i in tiles)
        {
            // Every tile is selected before the one confirm, so Place(WBC_BCELL, 20, 21) makes a
            // single two-tile B cell with one HPList entry per tile.
            BoardManager.Instance.SelectTile(T(player, i));
        }
        BoardManager.Instance.ConfirmSelectedTiles(type);
    }

    /// <summary>
    /// A pass-and-play match on the throat, through both set-ups to player 1's first turn.
    /// </summary>
    private void StartMatch(QuestManager.RACE p1, QuestManager.RACE p2, Action fill1, Action fill2)
    {
        Boot();
        QuestManager q = QuestManager.Instance;
        q.SetMode(QuestManager.MODE.PASSPLAY);
        q.SetRace(1, p1);
        q.SetRace(2, p2);
        q.SetMap(QuestManager.MAP.THROAT);
        // Goes straight into the game scene, skipping the team, map and unit-selection screens;
        // races and map come from the settings just made.
        SceneManager.Instance.SetCurrentSceneChild(new GameScene());
        GameManager g = GameManager.Instance;
        // Place reads the player on turn, so this exact pattern of NextTurn calls is what puts
        // fill1 on board 1 and fill2 on board 2.
        g.NextTurn();
        fill1();
        g.NextTurn();
        g.NextTurn();
        fill2();
        g.NextTurn();
    }

    [Fact]
    public void PassAndPlayMatchToItsEnd()
    {
        ToUnitSelection("PassPlayButton", p2RaceButton: "BacteriaButton");
        // Player 1: two T cells; player 2: a Listeria and a S. pyogenes scout.
        BuyAndPlaceBasic("BoardManager/Player1Board/A0", "BoardManager/Player1Board/C3");
        Tap(SELECT_CONFIRM, 120);
        // In player 2's bottom slots the basic unit is Unit1 and the scout Unit4, and the scout is
        // dragged over two tiles.
        BuyAndConfirm("Basic", "Scout");
        Draw("Unit1", "BoardManager/Player2Board/B4");
        Draw("Unit4", "BoardManager/Player2Board/D4", "BoardManager/Player2Board/D5");
        Tap(SELECT_CONFIRM);
        TapToStart();

        Assert.Equal("Player 1", TextOf(HUD + "Top/turnholder/indicator/label"));
        Assert.Equal("02", TextOf(HUD + "Left/attack/current"));
        Assert.Null(EngineHost.FindPath("UnitManager/Player2 Root/BAC_LISTE Unit Root/listeria"));
        // Own board: nothing happens.
        Tap("BoardManager/Player1Board/A0", 30);
        Assert.Equal("02", TextOf(HUD + "Left/attack/current"));
        // First turn: the Listeria is found, not hurt.
        Tap("BoardManager/Player2Board/B4", 30);
        // B4 is index 14, which HP(2, 14) reads below; the tap spends one attack and creates the
        // Listeria's model.
        Assert.Equal("01", TextOf(HUD + "Left/attack/current"));
        Assert.NotNull(EngineHost.FindPath("UnitManager/Player2 Root/BAC_LISTE Unit Root/listeria"));
        Assert.Equal(2, HP(2, 14));
        // B5 is empty, so this tap spends the second attack before the turn ends.
        Tap("BoardManager/Player2Board/B5", 30);
        Tap(HUD + "RightBottom/EndTurnButton", 120);

        Assert.Equal("2", TextOf("HUDManager/EndTurnTransition(Clone)/center/passPlayer"));
        Assert.Equal("Player 2", TextOf(HUD + "Top/turnholder/indicator/label"));
        // Player 2 has explored nothing, so neither a plain nor a hidden T cell model exists.
        Assert.Null(EngineHost.FindPath("UnitManager/Player1 Root/WBC_TCELL Unit Root/tcell"));
        Assert.Null(EngineHost.FindPath("UnitManager/Player1 Root/WBC_TCELL Unit Root/tcell_hidden"));
        // Both sides have 2 attack: sudden death has revealed one tile per board at each fog.
        Assert.Equal(2, Explored(1).Length);
        Tap("HUDManager/EndTurnTransition(Clone)/center/logo");
        TapToStart();

        // The scout: the bacteria pattern on A0 reveals A0, A1, B0 and kills the T cell there.
        Tap(HUD + "Left/specialbutton", 10);
        Assert.Equal(GameManager.ActiveMove.SPECIAL, GameManager.Instance.CurrentActiveMove);
        Tap("BoardManager/Player1Board/A0", 60);
        Assert.True(T(1, 1).IsExplored && T(1, 10).IsExplored);
        Assert.False(UnitManager.Instance.Player1Units[0].IsAlive);
        // A dead tile costs nothing.
        Tap("BoardManager/Player1Board/A0", 60);
        // Neither the scout nor the tap on the dead tile lowers player 2's counter from 02.
        Assert.Equal("02", TextOf(HUD + "Left/attack/current"));
        // The hit on C3 takes player 1's last unit, and the 120 frames let the results screen
        // open.
        Tap("BoardManager/Player1Board/C3", 120);

        Assert.Equal("Player 2 Victory", TextOf(RESULT + "title/label"));
        Assert.Equal("02", TextOf(RESULT + "status/turns/value"));
        // Three pairs of digits split by double quotes, as in 01"23"45.
        Assert.Matches("^\\d\\d\"\\d\\d\"\\d\\d$", TextOf(RESULT + "status/time/value"));
        Assert.DoesNotContain("Exception", Log);
    }

    [Fact]
    public void StartTriggersBoostNeutrophilAttackAndStaphylococcusNeighbours()
    {
        // The Staphylococcus at 11 has one Listeria beside it at 10 and one far away at 30; the
        // neutrophil at 11 has T cells at 10 and 12 and the B cell on 1 and 2.
        StartMatch(WBC, BAC,
            () => { Place(WBC_NETRO, 11); Place(WBC_TCELL, 10); Place(WBC_TCELL, 12); Place(WBC_BCELL, 1, 2); },
            () => { Place(BAC_STAUR, 11); Place(BAC_LISTE, 10); Place(BAC_LISTE, 30); });

        // One per distinct neighbouring unit: two T cells and the two-tile B cell.
        Assert.Equal(3, T(1, 11).ContainedUnit.Attack);
        // The Listeria next to the Staphylococcus has 3 HP, against the 2 of the distant one at
        // 30.
        Assert.Equal(3, HP(2, 10));
        Assert.Equal(2, HP(2, 30));
        Assert.Equal(GameManager.State.RUNNING, GameManager.Instance.GameState);
    }

    [Fact]
    public void SideWithoutAttackLosesAtTheStart()
    {
        // Player 2 fields only a two-tile S. pyogenes scout and no attacker, so the match is
        // already over once StartMatch returns.
        StartMatch(WBC, BAC, () => Place(WBC_TCELL, 0), () => Place(BAC_STPYO, 0, 1));

        Assert.Equal(GameManager.State.RESULTS, GameManager.Instance.GameState);
        Assert.Equal(1, UnitManager.Instance.Winner);
        // The title text is read only after frames have run, so two frames pass first.
        Frames(2);
        Assert.Equal("Player 1 Victory", TextOf(RESULT + "title/label"));
    }

    [Fact]
    public void AttackBudgetFirstTurnRuleAndFreeTaps()
    {
        StartMatch(WBC, BAC, () => { Place(WBC_TCELL, 0); Place(WBC_BCELL, 20, 21); },
            () => { Place(BAC_LISTE, 0); Place(BAC_LISTE, 1); Place(BAC_LISTE, 2); });
        BoardManager b = BoardManager.Instance;
        UnitManager u = UnitManager.Instance;

        // Player 1's first turn: the unit found is not hurt, and hitting it again does nothing.
        b.ExploreTile(T(2, 0));
        // Player1CurrentAttacks counts attacks spent: only the first tap on tile 0 adds one, while
        // the repeat and the own-board tap on 5 are free.
        b.ExploreTile(T(2, 0));
        b.ExploreTile(T(1, 5));
        Assert.Equal(2, HP(2, 0));
        Assert.Equal(1, u.Player1CurrentAttacks);
        Assert.False(T(1, 5).IsExplored);
        b.ExploreTile(T(2, 40));
        Assert.False(T(2, 40).IsExplored);

        // Player 2: one attack each for an unexplored and an explored live unit tile; a dead
        // tile and the own board are free.
        GameManager.Instance.NextTurn();
        // Worked example: tile 20 of the B cell goes from 2 to 1 to 0 over the first two taps,
        // each of them charged. The third tap lands on a dead tile and is free, so the count is 2
        // and tile 21 keeps its 2.
        b.ExploreTile(T(1, 20));
        b.ExploreTile(T(1, 20));
        b.ExploreTile(T(1, 20));
        b.ExploreTile(T(2, 1));
        Assert.Equal(new[] { 0, 2 }, T(1, 20).ContainedUnit.HPList.ToArray());
        Assert.Equal(2, u.Player2CurrentAttacks);
    }

    /// <summary>
    /// Each row gives a race, its scout and an attacker, then the tiles revealed on board 2 after
    /// the scout hits 33, and the HP left at 33, 34, 24 and 32 in that order.
    /// </summary>
    [Theory]
    [InlineData(WBC, WBC_BCELL, WBC_TCELL, new[] { 23, 24, 32, 33, 34, 43, 44 }, new[] { 4, 4, 4, 4 })]
    [InlineData(BAC, BAC_STPYO, BAC_LISTE, new[] { 24, 33, 34, 44 }, new[] { 3, 3, 3, 4 })]
    [InlineData(VIR, VIR_RUBIV, VIR_PICOR, new[] { 33, 34 }, new[] { 2, 2, 4, 4 })]
    [InlineData(PAR, PAR_TRICH, PAR_PLASM, new[] { 33 }, new[] { 0, 4, 4, 4 })]
    public void ScoutUsesTheRacePatternOncePerScout(QuestManager.RACE race, UnitManager.UNIT_TYPE scout,
        UnitManager.UNIT_TYPE attacker, int[] explored, int[] hp)
    {
        StartMatch(race, VIR,
            () => { Place(attacker, 5); if (scout == PAR_TRICH) { Place(scout, 0); } else { Place(scout, 0, 1); } },
            () => { Place(VIR_ROTAV, 33, 34); Place(VIR_PICOR, 24); Place(VIR_PICOR, 32); });

        // Scouts ignore the first-turn rule; the move falls back to attack after one.
        GameManager.Instance.NotifyMove(GameManager.ActiveMove.SPECIAL);
        BoardManager.Instance.ExploreTile(T(2, 33));
        Assert.Equal(GameManager.ActiveMove.ACTION, GameManager.Instance.CurrentActiveMove);
        Assert.Equal(explored, Explored(2));
        Assert.Equal(hp, new[] { HP(2, 33), HP(2, 34), HP(2, 24), HP(2, 32) });
        Assert.Equal(0, UnitManager.Instance.Player1CurrentAttacks);
        Assert.False(UnitManager.Instance.HasScoutsLeft(1));
        // With the only scout used up, a second special move reveals nothing at 60.
        GameManager.Instance.NotifyMove(GameManager.ActiveMove.SPECIAL);
        BoardManager.Instance.ExploreTile(T(2, 60));
        Assert.False(T(2, 60).IsExplored);
    }

    [Fact]
    public void HitHit2AndKill()
    {
        StartMatch(WBC, VIR, () => Place(WBC_TCELL, 0), () => { Place(VIR_ROTAV, 0, 1); Place(VIR_PICOR, 9); });
        Unitbase rotav = T(2, 0).ContainedUnit;

        // Tile 0 starts at 4 HP, as in the scout theory's first row, and one Hit plus one Hit2
        // leave it at 1.
        rotav.Hit(T(2, 0));
        rotav.Hit2(T(2, 0));
        Assert.Equal(1, HP(2, 0));
        // From 1, a further Hit2 and Hit bring it to 0 and no lower, while tile 1 keeps its 4, so
        // the unit lives on.
        rotav.Hit2(T(2, 0));
        rotav.Hit(T(2, 0));
        Assert.Equal(new[] { 0, 4 }, rotav.HPList.ToArray());
        Assert.True(rotav.IsAlive);
        // Kill on either tile ends the whole unit and files it among player 2's dead.
        rotav.Kill(T(2, 1));
        Assert.False(rotav.IsAlive);
        Assert.Contains(rotav, UnitManager.Instance.Player2Dead);
    }

    [Fact]
    public void StaphylococcusDeathExplodesOnItsNeighboursInAChain()
    {
        StartMatch(WBC, BAC, () => Place(WBC_TCELL, 0), () => { Place(BAC_STAUR, 33); Place(BAC_STAUR, 34); Place(BAC_LISTE, 35); });
        Unitbase second = T(2, 34).ContainedUnit;
        // Hit2 and Hit weaken 34 first; the Listeria at 35 touches only 34 and starts at 3.
        second.Hit2(T(2, 34));
        second.Hit(T(2, 34));
        Assert.Equal(3, HP(2, 35));

        // 33's death finishes 34, and 34's death in turn reaches 35, taking the Listeria from 3 to
        // 2.
        T(2, 33).ContainedUnit.Kill(T(2, 33));

        Assert.False(second.IsAlive);
        Assert.Equal(2, HP(2, 35));
    }

    [Fact]
    public void EndTurnResetsTheEndingPlayersActionsAndRunsItsPassives()
    {
        StartMatch(PAR, BAC, () => { Place(PAR_PLASM, 0); Place(PAR_AMOEB, 2, 3); }, () => Place(BAC_STAUR, 0));
        UnitManager u = UnitManager.Instance;
        Unitbase amoeba = T(1, 2).ContainedUnit;
        // Player 1 spends one attack and loses the amoeba's tile 3 before the turn ends.
        BoardManager.Instance.ExploreTile(T(2, 0));
        amoeba.Kill(T(1, 3));

        GameManager.Instance.NextTurn();

        // Ending the turn clears player 1's spent attacks back to 0.
        Assert.Equal(0, u.Player1CurrentAttacks);
        Assert.Equal(2, T(1, 0).ContainedUnit.Attack);
        Assert.Equal(2, amoeba.Attack);
        Assert.Equal(new[] { 2, 0 }, amoeba.HPList.ToArray());
        // Set-up turns are not counted: the four NextTurn calls in StartMatch plus this one give
        // 2.
        Assert.Equal(2, GameManager.Instance.TurnCount);
    }

    [Fact]
    public void SideLosesWhenItsAttackIsGoneThoughUnitsLive()
    {
        StartMatch(WBC, BAC, () => { Place(WBC_TCELL, 0); Place(WBC_BCELL, 20, 21); }, () => Place(BAC_LISTE, 0));

        // Player 1 loses its only T cell but keeps the two-tile B cell alive.
        T(1, 0).ContainedUnit.Kill(T(1, 0));
        GameManager.Instance.EndGameplay();
        Frames(2);

        Assert.True(T(1, 20).ContainedUnit.IsAlive);
        Assert.Equal(GameManager.State.RESULTS, GameManager.Instance.GameState);
        Assert.Equal(2, UnitManager.Instance.Winner);
        Assert.Equal("Player 2 Victory", TextOf(RESULT + "title/label"));
        // Exactly one line of the Show dump starts with the results object's path, so the results
        // screen exists only once.
        Assert.Single(EngineHost.Show().Split('\n'), l => l.StartsWith("HUDManager/Results(Clone) "));
    }

    [Fact]
    public void SurrenderGivesTheMatchToThePlayerNotOnTurn()
    {
        StartMatch(WBC, BAC, () => Place(WBC_TCELL, 0), () => Place(BAC_LISTE, 0));
        TapToStart();
        // Hands the turn to player 2, who gets past the pass screen and the start panel, so the
        // surrender below is player 2's.
        GameManager.Instance.NextTurn();
        Frames(120);
        Tap("HUDManager/EndTurnTransition(Clone)/center/logo");
        TapToStart();

        Tap(HUD + "Right/pausebutton", 30);
        // While the game is paused, 60 frames leave the match timer unchanged.
        float time = GameManager.Instance.TimeElapsed;
        Frames(60);
        Assert.Equal(time, GameManager.Instance.TimeElapsed);
        Tap("HUDManager/Pause(Clone)/surrender", 30);
        Tap("HUDManager/Pause(Clone)/surrender/yes", 30);

        Assert.Equal(GameManager.State.RESULTS, GameManager.Instance.GameState);
        Assert.Equal("Player 1 Victory", TextOf(RESULT + "title/label"));
    }

    [Fact]
    public void TapsOnTheBoardsAfterAWinOrASurrenderExploreNothing()
    {
        foreach (bool surrender in new[] { false, true })
        {
            // Restart shuts the scene down and builds the first scene again, so both cases start
            // fresh on the same data folder.
            Restart();
            StartMatch(WBC, BAC, () => { Place(WBC_TCELL, 0); Place(WBC_BCELL, 20, 21); }, () => Place(BAC_LISTE, 0));
            TapToStart();
            if (surrender)
            {
                Tap(HUD + "Right/pausebutton", 30);
                Tap("HUDManager/Pause(Clone)/surrender", 30);
                Tap("HUDManager/Pause(Clone)/surrender/yes", 30);
            }
            else
            {
                // Player 1 wins on its own turn, with attacks left.
                T(2, 0).ContainedUnit.Kill(T(2, 0));
                GameManager.Instance.EndGameplay();
                Frames(30);
            }

            // Snapshots both boards, then taps two tiles on player 2's board; neither snapshot may
            // change.
            int[] explored1 = Explored(1), explored2 = Explored(2);
            Tap("BoardManager/Player2Board/A0", 30);
            Tap("BoardManager/Player2Board/E5", 30);
            Assert.Equal(explored1, Explored(1));
            Assert.Equal(explored2, Explored(2));
        }
    }

    [Fact]
    public void SuddenDeathRevealsOneEmptyTilePerBoardAtEachFog()
    {
        StartMatch(WBC, BAC, () => Place(WBC_TCELL, 0), () => Place(BAC_LISTE, 0));

        // A lone T cell against a lone Listeria puts the match in sudden death from the start.
        Assert.True(BoardManager.Instance.IsSuddenDeath);
        // Right after the set-ups, board 2 has a single revealed tile, and that tile is empty.
        int[] first = Explored(2);
        Assert.Single(first);
        Assert.Null(T(2, first[0]).ContainedUnit);
        GameManager.Instance.NextTurn();
        Assert.Equal(2, Explored(1).Length);
        Assert.Equal(2, Explored(2).Length);
    }

    [Fact]
    public void FogOfWarShowsOnlyWhatThePlayerOnTurnMaySee()
    {
        StartMatch(WBC, BAC, () => { Place(WBC_TCELL, 40); Place(WBC_TCELL, 41); Place(WBC_BCELL, 20, 21); },
            () => { Place(BAC_LISTE, 40); Place(BAC_LISTE, 41); Place(BAC_LISTE, 42); });
        BoardManager b = BoardManager.Instance;

        // Player 1 on turn: own units as hidden models, the opponent's only where explored.
        b.ExploreTile(T(2, 40));
        Assert.True(Shown(T(1, 40).UnitHiddenGameObject) && !Shown(T(1, 40).UnitGameObject));
        Assert.True(Shown(T(2, 40).UnitGameObject));
        Assert.False(Shown(T(2, 41).UnitGameObject) || Shown(T(2, 41).UnitHiddenGameObject));

        GameManager.Instance.NextTurn();
        // With player 2 on turn, its Listeria at 40, already explored by player 1, shows plainly,
        // and its unexplored one at 41 shows as the hidden model.
        Assert.True(Shown(T(2, 40).UnitGameObject) && Shown(T(2, 41).UnitHiddenGameObject));
        Assert.False(Shown(T(1, 20).UnitGameObject) || Shown(T(1, 20).UnitHiddenGameObject));
        b.ExploreTile(T(1, 40));
        Assert.True(Shown(T(1, 40).UnitDeadGameObject));

        // The results lift the fog from both boards.
        b.ExploreTile(T(1, 41));
        Assert.Equal(GameManager.State.RESULTS, GameManager.Instance.GameState);
        Assert.True(Shown(T(1, 20).UnitHiddenGameObject));
    }
}
