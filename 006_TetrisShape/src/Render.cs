/*
 * Redraws the full screen each tick: Print clears the console, redraws the well frame via the
 * Field, adds and shows the score, then draws the falling piece in its type's color and all landed
 * blocks in one color. The running total lives here and grows in GetPoints from
 * Field.scoreCounter.
 */
using System;
using FrameConstructor;

namespace TetrisShape
{
    public class Render
    {
        int totalScore = 0;

        public int TotalScore
        {
            get { return totalScore; }
            protected set { totalScore = value; }
        }

        public void Print(Shape sh, Frame fr, Field fi)
        {
            // Any exception while drawing, such as a block position outside the console buffer, is
            // swallowed, so only that frame is lost.
            try
            {
                Console.Clear();
                fi.SetGameField();
                GetTotalScore(fr);

                sh.SetColor();

                foreach (Shape sh1 in sh.returnShape)
                {
                    foreach (Block bl1 in sh1.returnBlock)
                    {
                        Console.CursorVisible = false;
                        Console.SetCursorPosition(bl1.X, bl1.Y);
                        Console.WriteLine("■");
                    }
                }

                sh.SetFieldColor();

                foreach (Shape sh1 in fi.returnFieldShapeStorage)
                {
                    foreach (Block bl1 in sh1.returnBlock)
                    {
                        Console.CursorVisible = false;
                        Console.SetCursorPosition(bl1.X, bl1.Y);
                        Console.WriteLine("■");
                    }
                }
            }

            catch
            {
            }
        }

        public void GetTotalScore(Frame fr)
        {
            GetPoints();
            Console.SetCursorPosition(fr.StartX + 15, fr.StartY);
            Console.ForegroundColor = ConsoleColor.White;
            Console.WriteLine("Total Score : {0}", totalScore);
        }

        /// <summary>
        /// Adds 100, 300, 500 or 700 for one to four cleared rows and nothing otherwise, returning
        /// the new total.
        /// </summary>
        public int GetPoints()
        {
            if (Field.scoreCounter == 1)
                totalScore += 100;

            else if (Field.scoreCounter == 2)
                totalScore += 300;

            else if (Field.scoreCounter == 3)
                totalScore += 500;

            else if (Field.scoreCounter == 4)
                totalScore += 700;

            return totalScore;
        }

    }
}
