/*
 * A fixed obstacle cell that draws itself as "B" at its console position the first time Print is
 * called and ignores any later calls.
 */
using System;

namespace HelloWorld.RobotFights
{
    class Block
    {
        public int X { get; protected set; }
        public int Y { get; protected set; }
        bool _hasBeenPrinted = false;
        public Block(int x, int y)
        {
            X = x;
            Y = y;
        }
        public void Print()
        {
            if (_hasBeenPrinted)
                return;
            Console.SetCursorPosition(X, Y);
            Console.Write("B");
            _hasBeenPrinted = true;
        }

    }

}
