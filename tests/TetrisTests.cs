using System;
using System.IO;
using System.Linq;
using TetrisShape;
using Xunit;

// Field, Block and MainMenu keep their state in statics, and the tests of every program share the
// console, so all tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TetrisTests
{
    /// <summary>Raises the events that the arrow keys raise.</summary>
    class Keys : InputHandler
    {
        public void Left() { OnMoveLeft(); }
        public void Right() { OnMoveRight(); }
        public void Up() { OnRotate(); }
        public void Down() { OnSpeedUp(); }
    }

    static Field NewField(InputHandler keys = null)
    {
        var field = new Field(keys ?? new InputHandler());
        // As MainMenu.SetMenu does before the game starts.
        MainMenu.globalF = field;
        Field.scoreCounter = 0;
        return field;
    }

    static Shape Landed(Field field, params int[] xy)
    {
        var shape = new Shape();
        shape.AddShape(xy[0], xy[1], xy[2], xy[3], xy[4], xy[5], xy[6], xy[7], ConsoleColor.Gray);
        field.returnFieldShapeStorage.Add(shape);
        return shape;
    }

    /// <summary>Plays until game over with no key pressed; returns what the game printed.</summary>
    static string Play(Field field)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        Console.SetIn(new StringReader(Environment.NewLine));
        try { field.StartMoveShape(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    [Fact]
    public void PieceFallsToTheFloorThenStopsOnTheLandedPiece()
    {
        var field = NewField();
        field.Move();
        field.Move();

        var first = field.returnFieldShapeStorage[0].returnBlock;
        var second = field.returnFieldShapeStorage[1].returnBlock;
        Assert.Equal(4, first.Count);
        Assert.Equal(40, first.Max(b => b.Y));
        Assert.Contains(second, b => first.Any(f => f.X == b.X && f.Y == b.Y + 1));
        Assert.DoesNotContain(second, b => first.Any(f => f.X == b.X && f.Y == b.Y));
    }

    [Fact]
    public void FourFullRowsGoScore700AndShortenTheTick()
    {
        var field = NewField();
        for (int y = 37; y <= 40; y++)
        {
            Landed(field, 21, y, 22, y, 23, y, 24, y);
            Landed(field, 25, y, 26, y, 27, y, 28, y);
        }
        Landed(field, 29, 37, 29, 38, 29, 39, 29, 40);
        Landed(field, 30, 37, 30, 38, 30, 39, 30, 40);
        var above = Landed(field, 21, 35, 21, 36, 22, 36, 30, 36).returnBlock;

        var output = Play(field);

        Assert.Contains("Total Score : 700", output);
        Assert.DoesNotContain("Total Score : 1400", output);
        Assert.Equal(new[] { 39, 40, 40, 40 }, above.Select(b => b.Y));
        Assert.Equal(400, Block.Speed);
    }

    /// <summary>Five squares along rows 24 and 25, on which the next piece stops near the top.</summary>
    static void StackNearTheTop(Field field)
    {
        for (int x = 21; x <= 30; x += 2)
            Landed(field, x, 24, x + 1, 24, x, 25, x + 1, 25);
    }

    [Fact]
    public void PieceStoppedNearTheTopEndsTheGame()
    {
        var field = NewField();
        StackNearTheTop(field);

        var output = Play(field);

        Assert.Equal("GAME OVER", output.Trim().Split('\n').Last().Trim());
        Assert.Equal(6, field.returnFieldShapeStorage.Count);
    }

    /// <summary>
    /// StartMoveShape is what attaches the keys to the field, so a short game is played first.
    /// </summary>
    static Field FieldWithKeys(Keys keys)
    {
        var field = NewField(keys);
        StackNearTheTop(field);
        Play(field);
        return field;
    }

    [Fact]
    public void LeftAndRightStopAtTheWallsAndLandedBlocksAndUpTurnsThePiece()
    {
        // The short game leaves its last piece to the keys, with no landed blocks, as if it fell in
        // an empty well.
        var keys = new Keys();
        var field = FieldWithKeys(keys);
        var piece = field.returnFieldShapeStorage.Last();
        field.returnFieldShapeStorage.Clear();
        Func<string> cells = () => string.Join(" ", piece.returnBlock.Select(b => b.X + "," + b.Y));

        for (int i = 0; i < 10; i++) keys.Left();
        Assert.Equal(21, piece.returnBlock.Min(b => b.X));
        var right = piece.returnBlock.OrderBy(b => b.X).Last();
        var beside = Landed(field, right.X + 1, right.Y, right.X + 1, right.Y, right.X + 1, right.Y, right.X + 1, right.Y);
        var before = cells();
        keys.Right();
        Assert.Equal(before, cells());
        field.returnFieldShapeStorage.Remove(beside);
        for (int i = 0; i < 10; i++) keys.Right();
        Assert.Equal(30, piece.returnBlock.Max(b => b.X));
        var left = piece.returnBlock.OrderBy(b => b.X).First();
        Landed(field, left.X - 1, left.Y, left.X - 1, left.Y, left.X - 1, left.Y, left.X - 1, left.Y);
        before = cells();
        keys.Left();
        Assert.Equal(before, cells());
        field.returnFieldShapeStorage.Clear();

        // A move that sets the piece on a landed block lands it there; the next step does not sink
        // it into that block.
        var low = piece.returnBlock.OrderBy(b => b.X).ThenByDescending(b => b.Y).First();
        int x = low.X - 1, y = low.Y + 1;
        Landed(field, x, y, x, y, x, y, x, y);
        keys.Left();
        new Block().DoStep(piece);
        Assert.DoesNotContain(piece.returnBlock, b => b.X == x && b.Y == y);
        Assert.False(field.IsPositionFree(piece));

        // The square does not turn; every other piece does, and four turns bring it back.
        var start = cells();
        keys.Up();
        Assert.Equal(piece.ShapeType == "Block", cells() == start);
        keys.Up(); keys.Up(); keys.Up();
        Assert.Equal(start, cells());

        // The same for every piece's turn, whichever piece the game gave.
        foreach (var turn in new Action<Shape>[] { s => s.RotateLine(), s => s.RotateT(), s => s.RotateZigZag(),
            s => s.RotateZigZagReverse(), s => s.RotateG(), s => s.RotateGReverse() })
        {
            piece = new Shape();
            piece.AddShape(25, 25, 25, 26, 25, 27, 26, 27, ConsoleColor.Gray);
            start = cells();
            turn(piece);
            Assert.NotEqual(start, cells());
            turn(piece); turn(piece); turn(piece);
            Assert.Equal(start, cells());
        }
    }

    [Fact]
    public void DownDropsOnlyTheCurrentPieceAtAnyScore()
    {
        // A new stack takes the place of the short game's rows.
        var keys = new Keys();
        var field = FieldWithKeys(keys);
        field.returnFieldShapeStorage.Clear();
        StackNearTheTop(field);
        // Each piece stops on the stack at once and scores four rows, 700 points, on its first
        // tick: 2800 after four.
        for (int i = 0; i < 4; i++)
        {
            Field.scoreCounter = 4;
            field.Move();
        }

        keys.Down();
        Assert.Equal(0, Block.Speed);
        field.Move();
        Assert.Equal(100, Block.Speed);
    }
}
