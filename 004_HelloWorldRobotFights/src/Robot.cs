/*
 * Base for robots that move one cell at a time on the console field and redraw themselves in
 * colour, erasing their previous drawing.
 */
using System;

namespace HelloWorld.RobotFights
{
    public abstract class Robot
    {
        bool _hasBeenPrinted = false;

        int _lastprintedX, _lastprintedY;
        protected string _name = "#";
        protected ConsoleColor _color = ConsoleColor.White;
        public int x, y;
       
        /// <summary>
        /// Subclasses move by calling the Move methods, can ask the callback whether a cell is free
        /// (0), and may pass themselves so their own cell is ignored.
        /// </summary>
        public abstract void DoStep(Func<int, int, Robot, int> checkIfCellFree);
        protected void MoveLeft()
        {
            x--;
        }
        protected void MoveRight()
        {
            x++;
        }
        /// <summary>
        /// Console rows grow downward, so moving toward the top decreases y.
        /// </summary>
        protected void MoveTop()
        {
            y--;
        }
        protected void MoveBottom()
        {
            y++;
        }
        public void Print()
        {
            Console.CursorVisible = false;
            // The previous drawing is blanked with one space per character of the name before the
            // new one is written.
            if (_hasBeenPrinted)
            {
                Console.SetCursorPosition(_lastprintedX, _lastprintedY);
                for (int i = 0; i < _name.Length; i++)
                {                   
                    Console.Write(" ");
                }
            }           
                   
            Console.ForegroundColor = _color;
            Console.SetCursorPosition(x, y);
            Console.WriteLine(_name);
            _lastprintedX = x;
            _lastprintedY = y;
            _hasBeenPrinted = true;
           
        }
        public void SetPosition(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
    }
}
