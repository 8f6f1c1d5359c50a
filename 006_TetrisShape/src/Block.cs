using System.Threading;
using FrameConstructor;

namespace TetrisShape
{
    /// <summary>
    /// One cell of the well in console coordinates, where Y grows downward.
    /// </summary>
    public class Block
    {
        int x = 0;
        int y = 0;

        public int X
        {
            get { return x; }
            protected set { x = value; }
        }

        public int Y
        {
            get { return y; }
            protected set { y = value; }
        }

        /// <summary>
        /// Shared by every block, so DoStep's sleep and the soft drop affect the whole game.
        /// </summary>
        public static int Speed = 500;
            
        public Block()
        {
        }

        public Block(int x, int y)
        {
            X = x;
            Y = y;
        }

        /// <summary>
        /// Moves every block of the piece down one row, unless a move to the side has set it on
        /// the stack, then sleeps for the tick, which sets the game pace.
        /// </summary>
        public void DoStep(Shape sh)
        {
            if (MainMenu.globalF.IsPositionFree(sh))
            {
                foreach (Block bl in sh.returnBlock)
                {
                    bl.Y += 1;
                }
            }

            Thread.Sleep(Speed);
        }

        /// <summary>
        /// Moves the whole piece left only if no block already sits in the leftmost column
        /// StartX+1 or next to a landed block, so the piece never splits or overlaps the stack.
        /// </summary>
        public void BlockMoveLeft(Shape sh, Frame fr)
        {
            int flag = 0;
            foreach (Block bl in sh.returnBlock)
            {
                if (bl.X == (fr.StartX + 1))
                    flag = 1;
                foreach (Shape landed in MainMenu.globalF.returnFieldShapeStorage)
                {
                    foreach (Block other in landed.returnBlock)
                    {
                        if (other.X == bl.X - 1 && other.Y == bl.Y)
                            flag = 1;
                    }
                }
            }

            if (flag != 1)
            {
                foreach (Block bl in sh.returnBlock)
                {
                    bl.X -= 1;
                }
            }
        }

        /// <summary>
        /// Rightmost column is StartX+10, giving a well ten columns wide; a landed block on the
        /// right stops the move as the wall does.
        /// </summary>
        public void BlockMoveRight(Shape sh, Frame fr)
        {
            int flag = 0;
            foreach (Block bl in sh.returnBlock)
            {
                if (bl.X == (fr.StartX + 10))
                    flag = 1;
                foreach (Shape landed in MainMenu.globalF.returnFieldShapeStorage)
                {
                    foreach (Block other in landed.returnBlock)
                    {
                        if (other.X == bl.X + 1 && other.Y == bl.Y)
                            flag = 1;
                    }
                }
            }

            if (flag != 1)
            {
                foreach (Block bl in sh.returnBlock)
                {
                    bl.X += 1;
                }
            }
        }

        public void SetX(int x)
        {
            X = x;
        }

        public void SetY(int y)
        {
            Y = y;
        }
    }
}
