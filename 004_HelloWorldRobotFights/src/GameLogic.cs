/*
 * Runs a console contest in which robots try to reach a single target cell, drawn as "@", on a
 * bounded field with scattered blocks. StartGame checks the field size, places the robots, then
 * the blocks, then the target on random free cells, and loops until a robot stands on the target.
 * IsPositionFree is the shared occupancy check: it guides placement, is handed to each robot's
 * DoStep, and vets every move afterward. InputHandler is polled before each robot step and raises
 * events that change the pause after each step.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace HelloWorld.RobotFights
{
    public class GameLogic
    {
        int _delay = 100;
        /// <summary>
        /// Returns 0 for a free cell, 2 if a robot other than the given one stands there, and 1 for
        /// a block or a cell outside 0..width-1 by 0..height-1; passing the moving robot lets it
        /// ignore its own cell.
        /// </summary>
        public int IsPositionFree(int x, int y, Robot robot = null) 
        {
            foreach(var r in _playingRobots)
            {
                if (r.x == x && r.y == y)
                {
                    if (r != robot)
                        return 2;
                    else
                        continue;
                }
            }
            foreach(var block in _blocks)
            {
                if(block.X == x && block.Y == y)
                {
                    return 1;
                }
            }
            if (x < 0 || y < 0 || !(x < _fieldWidth & y < _fieldHeight))
                return 1;
            return 0; 
            
        }

        List<Robot> _playingRobots = new List<Robot>();
        List<Block> _blocks = new List<Block>();
        InputHandler _userInputHandler;
        Random _random = new Random();
        int _fieldHeight;
        int _fieldWidth;
        int _targetX;
        int _targetY;

        public GameLogic(InputHandler inputHandler)
        {
            _userInputHandler = inputHandler;
        }

        void PrintTarget()
        {
            Console.SetCursorPosition(_targetX, _targetY);
            Console.Write("@");
        }

        public void StartGame(int fieldHeight, int fieldWidth, IEnumerable<Robot> robots, int? blocksCount = null)
        {
            if (fieldHeight < 5)
                throw new ArgumentOutOfRangeException("fieldHeight must be greater than 4");
            if (fieldWidth < 5)
                throw new ArgumentOutOfRangeException("fieldWidth must be greater than 4");

            if (robots == null || robots.Count() == 0)
                throw new ArgumentException("At least one robot must be passed");
            _userInputHandler.SpeedUp += OnSpeedUpRequest;
            _userInputHandler.SpeedDown += OnSpeedDownRequest;
            _fieldHeight = fieldHeight;
            _fieldWidth = fieldWidth;
            Console.SetWindowSize(fieldWidth, fieldHeight);
            foreach (var robot in robots)
            {
               InitRobotPosition(robot);
            }
            // Blocks are placed after the robots, so they avoid robot cells, and the target is
            // placed after both.
            if(blocksCount != null)
            {
                var count = blocksCount.Value;
                while(count-->0)
                {
                    InitBlockPosition();
                }
            }

            InitTargetPosition();
            PrintTarget();

            // The winner is checked only after a full pass, so every robot still moves in the pass
            // where one reaches the target.
            while (IsWinnerFound() == null)
            {
                foreach (var r in _playingRobots)
                {
                    var lastX = r.x;
                    var lastY = r.y;
                    try
                    {
                        _userInputHandler.QueryKeyBoard();
                        // The robot moves itself using the occupancy check as a callback, and its
                        // new position is then verified below.
                        r.DoStep(IsPositionFree);
                        // A move is undone if it lands on an occupied or outside cell or jumps
                        // more than one cell on either axis; a diagonal step such as (3,3) to
                        // (4,4) is accepted.
                        if (IsPositionFree(r.x, r.y, r) != 0 || Math.Abs(r.x - lastX) > 1 || Math.Abs(r.y - lastY) > 1)
                            r.SetPosition(lastX, lastY);
                    }
                    catch
                    {
                        // Any exception thrown during a robot's step is swallowed, and the robot
                        // keeps its previous cell.
                        r.SetPosition(lastX, lastY);
                    }
                    r.Print();
                    // At a delay of 0 the loop runs without pausing.
                    if (_delay > 0)
                        Thread.Sleep(_delay);
                }
                foreach (var b in _blocks)
                {
                    b.Print();
                }
            }
        }

        void OnSpeedDownRequest(object sender, EventArgs e)
        {
            // Each slow-down request adds 10 ms, with no upper limit.
            _delay += 10;
            Debug.WriteLine("Delay has been increased to {0}", _delay);
        }

        void OnSpeedUpRequest(object sender, EventArgs e)
        {
            // The delay drops by 10 only while it is at least 10, so it never goes negative; a
            // delay of 5 stays 5.
            if(_delay>=10)
                _delay -= 10;
            Debug.WriteLine("Delay has been decreased to {0}", _delay);
        }

        void InitBlockPosition()
        {
            int x;
            int y = 0;
            do
            {
                // Random.Next excludes its upper bound, so coordinates fall in 0..width-2 and
                // 0..height-2; the loop retries until IsPositionFree reports 0.
                x = _random.Next(0, _fieldWidth - 1);
                y = _random.Next(0, _fieldHeight - 1);
            } while (IsPositionFree(x, y) != 0);
            _blocks.Add(new Block(x, y));
        }
        void InitRobotPosition(Robot r)
        {
            int x;
            int y = 0;
            do
            {
                x = _random.Next(0, _fieldWidth - 1);
                y = _random.Next(0, _fieldHeight - 1);
            } while (IsPositionFree(x, y) != 0);
            r.SetPosition(x, y);
            // Robots are registered only after placement, so each placement check compares only
            // against earlier robots.
            _playingRobots.Add(r);
        }
        void InitTargetPosition()
        {
            int x, y;
            do
            {
                x = _random.Next(0, _fieldWidth - 1);
                y = _random.Next(0, _fieldHeight - 1);
            } while (IsPositionFree(x, y) != 0);
            _targetX = x; _targetY = y;
        }
        Robot IsWinnerFound()
        {
            foreach (var r in _playingRobots)
            {
                // The first robot in list order that stands on the target wins.
                if(r.x == _targetX && r.y == _targetY)
                {
                    return r;
                }
            }
            return null;
        }
    }
    public class InputHandler
    {
        public event EventHandler SpeedUp;
        public event EventHandler SpeedDown;
        public void QueryKeyBoard()
        {
            if(Console.KeyAvailable)
            {
             // The key is read with interception so it is not echoed onto the field.
             var key =  Console.ReadKey(true);
                switch(key.Key)
                {
                    // Both minus keys slow the game down and both plus keys speed it up.
                    case ConsoleKey.Subtract:
                    case ConsoleKey.OemMinus:
                        OnSpeedDown();
                        break;
                    case ConsoleKey.Add:
                    case ConsoleKey.OemPlus:
                        OnSpeedUp();
                        break;
                }
            }
        }
        protected virtual void OnSpeedUp()
        {
            if (SpeedUp != null)
                SpeedUp(this, EventArgs.Empty);
        }
        protected virtual void OnSpeedDown()
        {
            if (SpeedDown != null)
                SpeedDown(this, EventArgs.Empty);
        }
    }
}
