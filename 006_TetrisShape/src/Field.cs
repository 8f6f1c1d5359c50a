/*
 * Runs one game on the console. Move spawns a random piece, then on each tick polls keys, redraws
 * and steps the piece down until IsPositionFree reports contact, and files it among the landed
 * shapes. StartMoveShape hooks the arrow-key events to handlers that act on globalShape, repeats
 * Move, and clears full rows after each landing, counting them for Render's score. DoStep and the
 * redraw reach this Field through MainMenu.globalF, so that must point here. The game ends when a
 * piece lands at the top.
 */
using System;
using System.Collections.Generic;
using FrameConstructor;

namespace TetrisShape
{
    public class Field
    {
        List<Shape> fieldShapeStorage = new List<Shape>();

        private InputHandler _userInputHandler;
        private int RemoveLine = 0;
        Render rd = new Render();
        private MainMenu mm = new MainMenu();
        
        private bool flag = true;

        /// <summary>
        /// Rows cleared since the last landing; Render.GetPoints scores it on the next redraw and
        /// Move then zeroes it, so each clear pays once.
        /// </summary>
        public static int scoreCounter = 0;
        /// <summary>
        /// Buffer shared with Shape.RemoveBlock: GetLineForRemove copies row blocks here from slot
        /// 0, and RemoveBlock deletes those still on the cleared row.
        /// </summary>
        public static Block[] element = new Block[200];

        
        Frame fr = new Frame();
        /// <summary>
        /// Only a caller for the move and step methods, which change the shape passed in, not this
        /// block.
        /// </summary>
        Block bl = new Block();
        Shape globalShape = new Shape();

        public Field(InputHandler inputHandler)
        {
            _userInputHandler = inputHandler;
        }

        public Frame SetGameField()
        {
            if(fieldShapeStorage.Count == 0)
            {
                Console.Clear();
                
            }
            
            Console.ForegroundColor = ConsoleColor.White;
            fr.SetFrame(20, 20, 31, 41);//Выводим окно 
            return fr;
        }

        public List<TetrisShape.Shape> returnFieldShapeStorage
        {
            get
            {
                return fieldShapeStorage;
            }
        }

        public void Move()
        {
            Shape sh = new Shape();
            ChangeSpeed();
            globalShape = sh;
            sh.CreateRandomShape(SetGameField(), sh);
            
            do
            {
                _userInputHandler.QueryKeyBoard();
                rd.Print(sh, fr, MainMenu.globalF);
                // Zeroed after Print, whose GetPoints has just added points for the rows cleared
                // before this piece.
                scoreCounter = 0;
                bl.DoStep(sh);
            }
            while (IsPositionFree(sh));

            // Added only once it has stopped, so the collision checks never test the piece against
            // itself.
            fieldShapeStorage.Add(sh);
        }

        public void StartMoveShape()
        {
            _userInputHandler.MoveLeft += _userInputHandler_GoMoveLeft;
            _userInputHandler.MoveRight += _userInputHandler_GoMoveRight;
            _userInputHandler.SpeedUp += _userInputHandler_GoSpeedUp;
            _userInputHandler.Rotate += _userInputHandler_GoRotate;
            
            do
            {
                Move();
                // Each pass removes the lowest full row and shifts the stack down, then rescans.
                // Example: two full rows give two passes and scoreCounter 2, worth 300 on the next
                // redraw.
                while (GetLineForRemove(fr))
                    {
                        globalShape.RemoveBlock(element, MainMenu.globalF, RemoveLine);
                        scoreCounter++;
                    }
            } 
            while(flag);

                    Console.Clear();
                    Console.SetCursorPosition(fr.StartX + 2, fr.StartY + 10);
                    Console.BackgroundColor = ConsoleColor.White;
                    Console.ForegroundColor = ConsoleColor.Black;
                    Console.WriteLine("GAME OVER");
                    Console.ReadLine();
        }


        void _userInputHandler_GoMoveRight(object sender, EventArgs e)
        {
            bl.BlockMoveRight(globalShape, fr);
        }

        void _userInputHandler_GoMoveLeft(object sender, EventArgs e)
        {
            bl.BlockMoveLeft(globalShape, fr);
        }

        void _userInputHandler_GoSpeedUp(object sender, EventArgs e)
        {
            // Zero skips the sleep in DoStep, so the piece drops at loop speed until the next Move
            // restores the pace through ChangeSpeed.
            Block.Speed = 0;
        }

        void _userInputHandler_GoRotate(object sender, EventArgs e)
        {

                // "Block", the square, has no case, so it never rotates.
                switch (globalShape.ShapeType)
                {
                    case "Line":
                        globalShape.RotateLine();
                        break;
                    case "T":
                        globalShape.RotateT();
                        break;
                    case "ZigZag":
                        globalShape.RotateZigZag();
                        break;
                    case "ZigZagReverse":
                        globalShape.RotateZigZagReverse();
                        break;
                    case "G":
                        globalShape.RotateG();
                        break;
                    case "GReverse":
                        globalShape.RotateGReverse();
                        break;
                }
        }

        /// <summary>
        /// False when any block of the piece sits directly above a landed block or on the bottom
        /// row StartY+20; Y grows downward, so above means one less.
        /// </summary>
        public bool IsPositionFree(Shape sh)
        {
            
            // The bottom-row test is inside the landed-block loops, so an empty well takes the
            // separate branch.
            if (fieldShapeStorage.Count != 0)
            {
                foreach (Shape sh1 in sh.returnShape)
                {
                    foreach (Block bl1 in sh.returnBlock)
                    {
                        foreach (Shape sh2 in fieldShapeStorage)
                        {
                            foreach (Block bl3 in sh2.returnBlock)
                            {
                                if ((bl1.X == bl3.X && bl1.Y == (bl3.Y - 1)) || bl1.Y == (fr.StartY + 20))
                                {
                                    // Contact within five rows of the top while a block still sits
                                    // at StartY+2, a spawn row, clears flag and ends the game.
                                    // Example: a T spawned with its stem at StartY+2 over a stack
                                    // top at StartY+3.
                                    if(bl1.Y <= (fr.StartY + 5))
                                    {
                                        foreach (Block bl4 in sh.returnBlock)
                                        {
                                            if(bl4.Y == fr.StartY + 2)
                                            {
                                                flag = false;
                                                return false;
                                            }
                                        }
                                    }

                                    return false;
                                }
                            }
                        }
                    }
                }
            }

            else
            {
                foreach (Shape sh1 in sh.returnShape)
                {
                    foreach (Block bl1 in sh.returnBlock)
                    {
                        if (bl1.Y == (fr.StartY + 20))
                            return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Scans rows bottom-up from StartY+20, copying each landed block of the row into element,
        /// and stops at the first full row, saving it in RemoveLine.
        /// </summary>
        public bool GetLineForRemove(Frame fr)
        {
            int count = 0;
            int index = 0;

            for (int i = 20; i > 0; i--)
            {
                foreach (Shape sh1 in fieldShapeStorage)
                {
                    foreach (Block bl1 in sh1.returnBlock)
                    {
                        if (bl1.Y == fr.StartY + i)
                        {
                            element[index] = bl1;
                            count++;
                            index++;
                        }
                    }

                    // Tested after each shape, so it returns once the row reaches ten blocks, the
                    // well's width; integer division accepts 10 to 19.
                    if (count / 10 == 1)
                    {
                        RemoveLine = fr.StartY + i;
                        return true;
                    }
                }
                count = 0;
            }

            return false;
        }

        /// <summary>
        /// Tick delay in milliseconds drops by 100 for each 500 points, for example 1200 points
        /// gives 300 ms; from 2000 up it stays at 100 ms.
        /// </summary>
        public void ChangeSpeed()
        {
            if(rd.TotalScore < 500)
                Block.Speed = 500;

            else if (rd.TotalScore < 1000)
                Block.Speed = 400;

            else if (rd.TotalScore < 1500)
                Block.Speed = 300;

            else if (rd.TotalScore < 2000)
                Block.Speed = 200;

            else
                Block.Speed = 100;
        }

    }
}
