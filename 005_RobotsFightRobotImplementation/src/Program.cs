using System;

namespace RobotsFight.RobotImplementation
{
    using HelloWorld.RobotFights;

    class Program
    {
        /// <summary>
        /// Starts a fight of three random robots on a 10 x 20 field with 5 blocks; returns once a
        /// robot reaches the target.
        /// </summary>
        static void Main(string[] args)
        {
            var robots = new Robot[]
            {
                new RandomRobot("X", ConsoleColor.Red),
                new RandomRobot("Y", ConsoleColor.Green),
                new RandomRobot("Z", ConsoleColor.Cyan),
            };
            var game = new GameLogic(new InputHandler());
            game.StartGame(10, 20, robots, 5);
        }
    }
}
