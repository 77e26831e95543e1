/*
 * Exercises the match set-up: buying units against the ATP budget, drawing them onto board tiles
 * in their shapes, refunding and removing them, and the checks that keep the confirm button back.
 * Each test enters pass-and-play unit selection and then uses Buy, BuyAndConfirm and Draw. The
 * assertions read UnitManager's two lists, where Player1Types holds bought units not yet placed
 * and Player1Units holds the placed ones. They also read the on-screen ATP, which is shown as its
 * digits separated by a space ("1 5" is 15).
 */
using UnityEngine;
using Xunit;
using Status = GameManager.TurnStatus;
using Type = UnitManager.UNIT_TYPE;

/// <summary>
/// The match set-up: each player buys units with 15 ATP, then draws them on its board.
/// </summary>
public class SetUpTest : GameTest
{
    private const string BOARD1 = "BoardManager/Player1Board/";

    /// <summary>
    /// Prefixes each tile id with the board path, e.g. Tiles(BOARD1, "A2") gives
    /// "BoardManager/Player1Board/A2".
    /// </summary>
    private static string[] Tiles(string board, params string[] ids)
    {
        return System.Array.ConvertAll(ids, id => board + id);
    }

    /// <summary>
    /// Tiles are indexed row by row, ten to a row: 0 is A0, 2 is A2 and 12 is B2.
    /// </summary>
    private static Tile P1(int index)
    {
        return BoardManager.Instance.GetPlayer1Tile(index);
    }

    private static Status TurnStatus
    {
        get { return GameManager.Instance.GetTurnStatus(); }
    }

    [Fact]
    public void BothPlayersBuyAndDrawTheirUnitsThenTheMatchStarts()
    {
        ToUnitSelection("PassPlayButton");
        Assert.Equal(Status.PLAYER_1_CHOOSING, TurnStatus);
        Assert.Equal("PLAYER 1 SELECT YOUR UNITS", TextOf(SELECT + "TopBarHolder/TopBar/Text"));

        // Confirming the purchase moves the status from choosing to set-up.
        BuyAndConfirm("Basic", "Tank");
        Assert.Equal(Status.PLAYER_1_SET_UP, TurnStatus);

        // A line is no macrophage: the picks clear. A triangle places it.
        Draw("Unit2", Tiles(BOARD1, "A2", "A3", "A4"));
        // A straight line A2–A3–A4 makes no macrophage root, and the picked tiles are cleared.
        Assert.Null(EngineHost.FindPath("UnitManager/Player1 Root/WBC_MACRO Unit Root"));
        Assert.False(P1(2).IsSelected);
        Draw("Unit2", Tiles(BOARD1, "A2", "A3", "B2"));
        Assert.NotNull(EngineHost.FindPath("UnitManager/Player1 Root/WBC_MACRO Unit Root/macrophage"));
        // The basic unit needs a single tile.
        Draw("Unit1", BOARD1 + "G7");
        Assert.Equal(2, UnitManager.Instance.Player1Units.Count);
        Tap(SELECT_CONFIRM, 60);

        Assert.Equal(Status.PLAYER_2_CHOOSING, TurnStatus);
        // Player 2 starts with the full 15 ATP.
        Assert.Equal("1 5", TextOf(SELECT + "Top/ATPLeft/Text"));
        BuyAndConfirm("Tank");
        Assert.Equal(Status.PLAYER_2_SET_UP, TurnStatus);
        Draw("Unit2", Tiles("BoardManager/Player2Board/", "A2", "A3", "B2"));
        Assert.Single(UnitManager.Instance.Player2Units);
        Tap(SELECT_CONFIRM, 60);

        Assert.Equal(Status.PLAYER_1_TURN, TurnStatus);
        // The selection manager is gone once the match starts.
        Assert.Null(UnitSelectionManagerv2.Instance);
        Assert.DoesNotContain("Exception", Log);
    }

    [Fact]
    public void AUnitDearerThanTheATPLeftIsRefused()
    {
        ToUnitSelection("PassPlayButton");
        // Three scouts of 4 leave 3 ATP: a fourth is refused, a tank of 3 takes the rest.
        Buy("Scout", "Scout", "Scout", "Scout", "Tank", "Basic");
        // 3 × 4 = 12 for the scouts plus 3 for the tank is 15, which leaves 0, so the fourth scout
        // and the basic are refused.
        Assert.Equal("0 0", TextOf(SELECT + "Top/ATPLeft/Text"));
        Assert.Equal(new[] { Type.WBC_BCELL, Type.WBC_BCELL, Type.WBC_BCELL, Type.WBC_MACRO }, UnitManager.Instance.Player1Types);
        // The weight equals the ATP spent: 12 + 3 = 15.
        Assert.Equal(15, UnitManager.Instance.Player1Weight);

        // UnitManager refuses on its own past its weight limit.
        UnitManager.Instance.AddUnit(1, Type.WBC_TCELL);
        // The T cell is not added, so the count stays at four.
        Assert.Equal(4, UnitManager.Instance.Player1Types.Count);
    }

    [Fact]
    public void RemovingABoughtUnitRefundsIt()
    {
        ToUnitSelection("PassPlayButton");
        Buy("Tank", "Basic");
        // Tank 3 plus basic 1 spends 4 of 15, leaving 11.
        Assert.Equal("1 1", TextOf(SELECT + "Top/ATPLeft/Text"));

        // Unit2 is the tank, the second bought.
        Tap(SELECT + "Bottom/UnitHolder/Unit2/RemoveButton");

        // The tank's 3 comes back: 11 + 3 = 14, and only the basic stays, with weight 1.
        Assert.Equal("1 4", TextOf(SELECT + "Top/ATPLeft/Text"));
        Assert.Equal(new[] { Type.WBC_TCELL }, UnitManager.Instance.Player1Types);
        Assert.Equal(1, UnitManager.Instance.Player1Weight);
        Assert.Null(EngineHost.FindPath(SELECT + "Bottom/UnitHolder/Unit2"));
    }

    [Fact]
    public void TotalAttackCountsBoughtAndPlacedUnits()
    {
        ToUnitSelection("PassPlayButton");
        BuyAndConfirm("Basic", "Tank", "Support");
        // The total is the same before and after drawing, so bought and placed units are counted
        // together.
        Assert.Equal("Total Attack Points: 3", TextOf(SELECT + "Bottom/TotalAttack"));

        Draw("Unit1", BOARD1 + "A0");
        Assert.Equal("Total Attack Points: 3", TextOf(SELECT + "Bottom/TotalAttack"));
    }

    [Fact]
    public void ConfirmWantsUnitsBoughtAllPlacedAndSomeAttack()
    {
        ToUnitSelection("PassPlayButton");
        // With nothing bought, the confirm button does not exist.
        Assert.Null(EngineHost.FindPath(SELECT_CONFIRM));

        BuyAndConfirm("Support", "Support");
        Draw("Unit3", BOARD1 + "A0");
        // One of two supports is still unplaced, so confirm stays hidden.
        Assert.Null(EngineHost.FindPath(SELECT_CONFIRM));

        // Neutrophils have no attack: the warning comes up and the set-up stays.
        Draw("Unit3", BOARD1 + "A5");
        Tap(SELECT_CONFIRM, 10);
        // Confirm is refused, and the status does not move on to player 2.
        Assert.Equal(Status.PLAYER_1_SET_UP, TurnStatus);
        Tap(SELECT + "Popups/WarningPopup/CloseButton");
        Assert.Null(EngineHost.FindPath(SELECT + "Popups/WarningPopup"));
    }

    [Fact]
    public void AtMostFourTilesArePickedAndAWrongCountClearsThem()
    {
        ToUnitSelection("PassPlayButton");
        BuyAndConfirm("Basic");
        BoardManager board = BoardManager.Instance;
        for (int i = 0; i < 5; i++)
        {
            // Picks P1(0)…P1(4). The fifth pick is ignored because four is the limit.
            board.SelectTile(P1(i));
        }
        board.SelectTile(P1(0));
        // After selecting P1(0) again, the fourth pick (A3) is still held.
        Assert.True(P1(3).IsSelected);
        Assert.False(P1(4).IsSelected);

        // Released with four picks for a one-tile unit: all clear, nothing placed.
        Tap(SELECT + "Bottom/UnitHolder/Unit1/ConfirmButton");
        // Called directly so that the four picks are checked against the one-tile unit.
        board.ConfirmTiles();
        Assert.False(P1(0).IsSelected);
        Assert.Empty(UnitManager.Instance.Player1Units);
    }

    [Fact]
    public void ShapesAreCheckedAndTheAfricanTrypanosomeIsALine()
    {
        ToUnitSelection("PassPlayButton", p1RaceButton: "ParasiteButton");
        UnitManager units = UnitManager.Instance;
        // Adjacent A0–A1 passes. A0–A2 has a gap and fails.
        Assert.True(units.Confirm2Tile(Type.WBC_BCELL, P1(0), P1(1)));
        Assert.False(units.Confirm2Tile(Type.WBC_BCELL, P1(0), P1(2)));
        // The triangle A2, A3, B2 passes, and the line A2–A4 fails.
        Assert.True(units.Confirm3Tile(Type.WBC_MACRO, P1(2), P1(3), P1(12)));
        Assert.False(units.Confirm3Tile(Type.WBC_MACRO, P1(2), P1(3), P1(4)));
        // The square A2, A3, B2, B3 passes, and the four-tile line A0–A3 fails.
        Assert.True(units.Confirm4Tile(Type.BAC_LEGIO, P1(2), P1(3), P1(12), P1(13)));
        Assert.False(units.Confirm4Tile(Type.BAC_LEGIO, P1(0), P1(1), P1(2), P1(3)));

        // Its tile count is 5, drawn as 3 in a straight line.
        BuyAndConfirm("Tank");
        // For the parasite the tank is the trypanosome, so the triangle is refused and the line is
        // taken.
        Draw("Unit2", Tiles(BOARD1, "A2", "A3", "B2"));
        Assert.Empty(units.Player1Units);
        Draw("Unit2", Tiles(BOARD1, "A2", "A3", "A4"));
        Assert.Equal(Type.PAR_AFTRY, Assert.Single(units.Player1Units).Type);
        // A3 is already covered by the line A2–A4, so a one-tile unit cannot go there.
        Assert.False(units.Confirm1Tile(Type.WBC_TCELL, P1(3)));
    }

    [Fact]
    public void APlacedUnitsRemoveButtonReturnsItToTheQueue()
    {
        ToUnitSelection("PassPlayButton");
        BuyAndConfirm("Basic");
        Draw("Unit1", BOARD1 + "A2");
        Assert.Equal(Type.WBC_TCELL, Assert.Single(UnitManager.Instance.Player1Units).Type);
        Assert.Empty(UnitManager.Instance.Player1Types);
        // Placing the only queued unit removes its slot from the holder.
        Assert.Null(EngineHost.FindPath(SELECT + "Bottom/UnitHolder/Unit1"));

        Tap("RemoveButton(Clone)");

        Assert.Empty(UnitManager.Instance.Player1Units);
        Assert.Equal(new[] { Type.WBC_TCELL }, UnitManager.Instance.Player1Types);
        Assert.Null(EngineHost.FindPath("UnitManager/Player1 Root/WBC_TCELL Unit Root"));
        Assert.Null(EngineHost.FindPath("RemoveButton(Clone)"));
        // Removing the unit brings the slot back with quantity 1.
        Assert.Equal("1", TextOf(SELECT + "Bottom/UnitHolder/Unit1/Frame/QtyText"));
    }
}
