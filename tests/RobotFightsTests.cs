using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using HelloWorld.RobotFights;
using RobotsFight.RobotImplementation;
using Xunit;

public class RobotFightsTests
{
    /// <summary>Raises the events that + and - raise.</summary>
    class Keys : InputHandler
    {
        public void Press(bool plus, int times)
        {
            for (int i = 0; i < times; i++)
            {
                if (plus) OnSpeedUp();
                else OnSpeedDown();
            }
        }
    }

    /// <summary>
    /// Walks every cell it can reach, depth first, until the game ends. Its first step jumps two
    /// cells, which the game must undo; then it stands still until step Waits.
    /// </summary>
    class Explorer : Robot
    {
        public Action<int> OnStep = step => { };
        public int Waits;
        public readonly List<Tuple<int, int>> Positions = new List<Tuple<int, int>>();
        public readonly List<long> StepTimes = new List<long>();
        readonly Stopwatch clock = Stopwatch.StartNew();
        readonly HashSet<Tuple<int, int>> visited = new HashSet<Tuple<int, int>>();
        readonly Stack<Tuple<int, int>> path = new Stack<Tuple<int, int>>();

        public override void DoStep(Func<int, int, Robot, int> checkIfCellFree)
        {
            OnStep(Positions.Count);
            // Taken after OnStep, so that the time its key presses take is not counted as pause.
            StepTimes.Add(clock.ElapsedMilliseconds);
            var here = Tuple.Create(x, y);
            Positions.Add(here);
            if (Positions.Count == 1)
            {
                x += 2;
                return;
            }
            if (Positions.Count <= Waits)
                return;
            visited.Add(here);
            foreach (var next in new[] { Tuple.Create(x + 1, y), Tuple.Create(x - 1, y), Tuple.Create(x, y + 1), Tuple.Create(x, y - 1) })
            {
                if (!visited.Contains(next) && checkIfCellFree(next.Item1, next.Item2, this) == 0)
                {
                    path.Push(here);
                    SetPosition(next.Item1, next.Item2);
                    return;
                }
            }
            if (path.Count == 0)
                visited.Clear();
            else if (checkIfCellFree(path.Peek().Item1, path.Peek().Item2, this) == 0)
                SetPosition(path.Peek().Item1, path.Pop().Item2);
        }
    }

    static GameLogic Play(Keys keys, Explorer explorer, RandomRobot other)
    {
        var game = new GameLogic(keys);
        game.StartGame(5, 5, new Robot[] { explorer, other }, 1);
        return game;
    }

    [Fact]
    public void FightEndsWhenARobotReachesTheTargetAndIllegalStepsAreUndone()
    {
        var keys = new Keys();
        var explorer = new Explorer();
        var other = new RandomRobot("R", ConsoleColor.Red);
        var otherPositions = new List<Tuple<int, int>>();
        explorer.OnStep = step =>
        {
            if (step == 0) keys.Press(true, 10);
            otherPositions.Add(Tuple.Create(other.x, other.y));
        };

        Play(keys, explorer, other);

        // The jump of the first step was undone.
        var positions = explorer.Positions.Concat(new[] { Tuple.Create(explorer.x, explorer.y) }).ToList();
        Assert.Equal(positions[0], positions[1]);
        // Under the test host RandomRobot's steps right and down leave the field and are undone.
        otherPositions.Add(Tuple.Create(other.x, other.y));
        Assert.All(otherPositions, p => Assert.InRange(p.Item1, 0, 4));
        Assert.All(otherPositions, p => Assert.InRange(p.Item2, 0, 4));
    }

    [Fact]
    public void IsPositionFreeTellsFreeCellsBlocksAndRobotsApart()
    {
        var keys = new Keys();
        var explorer = new Explorer();
        var other = new RandomRobot("R", ConsoleColor.Red);
        explorer.OnStep = step => { if (step == 0) keys.Press(true, 10); };

        var game = Play(keys, explorer, other);

        var cells = from x in Enumerable.Range(0, 5) from y in Enumerable.Range(0, 5) select game.IsPositionFree(x, y);
        Assert.Equal(22, cells.Count(answer => answer == 0));
        Assert.Equal(1, cells.Count(answer => answer == 1));
        Assert.Equal(2, cells.Count(answer => answer == 2));
        Assert.Equal(0, game.IsPositionFree(other.x, other.y, other));
        Assert.Equal(2, game.IsPositionFree(other.x, other.y, explorer));
        Assert.Equal(1, game.IsPositionFree(-1, 0));
        Assert.Equal(1, game.IsPositionFree(0, 5));
        Assert.Equal(1, game.IsPositionFree(5, 0));
    }

    [Fact]
    public void PlusAndMinusChangeThePauseAfterEachStep()
    {
        var keys = new Keys();
        // Standing still, it cannot reach the target before the step that is timed.
        var explorer = new Explorer { Waits = 3 };
        // After a first step at 100 ms, twenty presses of - make 300 ms, forty of + stop at 0, then
        // twenty of - make 200 ms, for one step; the rest of the game runs at 0. Ignored + would
        // make 500 ms, no stop at 0 100 ms.
        explorer.OnStep = step =>
        {
            if (step == 1) { keys.Press(false, 20); keys.Press(true, 40); keys.Press(false, 20); }
            if (step == 3) keys.Press(true, 20);
        };

        new GameLogic(keys).StartGame(5, 5, new Robot[] { explorer });

        Assert.InRange(explorer.StepTimes[2] - explorer.StepTimes[1], 200, 490);
    }

    [Fact]
    public void StartGameRefusesASmallFieldAndNoRobots()
    {
        var game = new GameLogic(new InputHandler());
        var robots = new Robot[] { new RandomRobot("R", ConsoleColor.Red) };
        Assert.Throws<ArgumentOutOfRangeException>(() => game.StartGame(4, 5, robots));
        Assert.Throws<ArgumentOutOfRangeException>(() => game.StartGame(5, 4, robots));
        Assert.Throws<ArgumentException>(() => game.StartGame(5, 5, null));
        Assert.Throws<ArgumentException>(() => game.StartGame(5, 5, new Robot[0]));
    }
}
