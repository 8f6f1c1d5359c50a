using System;

namespace FrameConstructor
{
    /// <summary>
    /// A rectangular border in the console; both corner cells belong to it.
    /// </summary>
    public class Frame
    {
        int startX = 0;
        int startY = 0;

        /// <summary>
        /// Left column of the last frame drawn.
        /// </summary>
        public int StartX
        {
            get { return startX; }
        }

        /// <summary>
        /// Top row of the last frame drawn.
        /// </summary>
        public int StartY
        {
            get { return startY; }
        }

        public void SetFrame(int x1, int y1, int x2, int y2)
        {
            startX = x1;
            startY = y1;
            PrintBorder(x1, y1, x2, y2, "#");
        }

        public void ClearFrame(int x1, int y1, int x2, int y2)
        {
            PrintBorder(x1, y1, x2, y2, " ");
        }

        void PrintBorder(int x1, int y1, int x2, int y2, string symbol)
        {
            for (int x = x1; x <= x2; x++)
            {
                Console.SetCursorPosition(x, y1);
                Console.Write(symbol);
                Console.SetCursorPosition(x, y2);
                Console.Write(symbol);
            }

            for (int y = y1 + 1; y < y2; y++)
            {
                Console.SetCursorPosition(x1, y);
                Console.Write(symbol);
                Console.SetCursorPosition(x2, y);
                Console.Write(symbol);
            }
        }
    }
}
