/*
 * Turns arrow keys into events: QueryKeyBoard reads at most one waiting key without echo and
 * raises MoveLeft, MoveRight, SpeedUp or Rotate for Left, Right, Down or Up; other keys are read
 * and dropped. Handlers run synchronously on the calling thread before QueryKeyBoard returns.
 */
using System;

namespace TetrisShape
{
    public class InputHandler
    {
        public event EventHandler MoveLeft;

        public event EventHandler MoveRight;

        public event EventHandler SpeedUp;

        public event EventHandler Rotate;

        public void QueryKeyBoard()
        {
            // Checking KeyAvailable first means a tick with no key press never blocks.
            if (Console.KeyAvailable)
            {
                var input = Console.ReadKey(true);

                switch (input.Key)
                {
                    case ConsoleKey.LeftArrow:
                        OnMoveLeft();
                        break;
                    case ConsoleKey.RightArrow:
                        OnMoveRight();
                        break;
                    case ConsoleKey.DownArrow:
                        OnSpeedUp();
                        break;
                    case ConsoleKey.UpArrow:
                        OnRotate();
                        break;
                }
            }
        }

        protected virtual void OnMoveLeft()
        {
            // With no subscriber the key press is ignored.
            if (MoveLeft != null)
                MoveLeft(this, EventArgs.Empty);
        }

        protected virtual void OnMoveRight()
        {
            if (MoveRight != null)
                MoveRight(this, EventArgs.Empty);
        }

        protected virtual void OnSpeedUp()
        {
            if (SpeedUp != null)
                SpeedUp(this, EventArgs.Empty);
        }

        protected virtual void OnRotate()
        {
            if (Rotate != null)
                Rotate(this, EventArgs.Empty);
        }
    }
}
