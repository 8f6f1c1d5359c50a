/*
 * Moves a robot one cell per step in a random direction, keeping x and y inside the console
 * buffer.
 */
using System;
using System.Linq;

namespace RobotsFight.RobotImplementation
{
    using HelloWorld.RobotFights;

    public class RandomRobot : Robot
    {
        // One generator for every robot: generators made within one clock tick share a seed.
        static readonly Random _random = new Random();

        public RandomRobot(string name, ConsoleColor color)
        {
            this._name = name;
            this._color = color;
        }

        override public void DoStep(Func<int, int, Robot, int> checkEmpty)
        {
            // The upper bound is exclusive, so this yields 1 to 4 and exactly one move below runs.
            var next = _random.Next(1, 5);

            if (next == 1) this.MoveRight(1);
            if (next == 2) this.MoveLeft(1);
            if (next == 3) this.MoveBottom(1);
            if (next == 4) this.MoveTop(1);
        }

        private void MoveLeft(int interval)
        {
            this.x -= interval;
            // From x = 0 a left step gives -1, which clamps back to 0, so the robot stays put.
            this.x = Math.Max(this.x, 0);
        }

        private void MoveRight(int interval)
        {
            this.x += interval;
            // BufferWidth - 1 is the last valid column index.
            this.x = Math.Min(this.x, Console.BufferWidth - 1);
        }

        private void MoveTop(int interval)
        {
            // Console rows count from the top, so moving up means smaller y.
            this.y -= interval;
            this.y = Math.Max(this.y, 0);
        }

        private void MoveBottom(int interval)
        {
            this.y += interval;
            this.y = Math.Min(this.y, Console.BufferHeight - 1);
        }
    }
}
