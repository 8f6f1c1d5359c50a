/*
 * Models a piece as four blocks. CreateRandomShape picks one of seven layouts near the top of the
 * well, records its type name and adds the piece to its own returnShape list; the name picks the
 * color in SetColor and the rotation that Field calls. Each Rotate method moves the four named
 * blocks by fixed offsets and advances shapeCount, so the blocks must keep their creation order.
 * RemoveBlock works on a Field's landed shapes, deleting one row and lowering everything above it.
 */
using System;
using System.Collections.Generic;
using FrameConstructor;

namespace TetrisShape
{
    public class Shape : Block
    {
        /// <summary>
        /// Orientation index, 0 at spawn. Line and both zigzags toggle between 0 and 1, T and both
        /// G pieces cycle from 0 to 3, and each Rotate method picks its offsets from it.
        /// </summary>
        private int shapeCount = 0;

        /// <summary>
        /// One of seven exact names set by CreateRandomShape; SetColor and the rotate switch in
        /// Field compare strings, so a renamed type loses its color and rotation.
        /// </summary>
        private string shapeType = null;

        /// <summary>
        /// The piece's four blocks; the named fields below point at the same objects, so rotations
        /// move the blocks that are drawn and tested.
        /// </summary>
        List<Block> blockStorage = new List<Block>();
        /// <summary>
        /// Filled by CreateRandomShape with the piece passed in; Render and Field.IsPositionFree
        /// reach the piece's blocks through it.
        /// </summary>
        List<Shape> shapeStorage = new List<Shape>();

        /// <summary>
        /// Set by AddShape in argument order; which block is first fixes the offsets it gets in
        /// each Rotate method.
        /// </summary>
        Block Firstblock;
        Block Secondblock;
        Block Thirdblock;
        Block Fourthblock;

        public string ShapeType
        { 
            get 
            {
                return shapeType;
            }
            protected set
            {
                shapeType = value;
            }
        }

        public List<Block> returnBlock
        {
            get
            {
                return blockStorage;
            }
        }

        public List<Shape> returnShape
        {
            get
            {
                return shapeStorage;
            }
        }

        /// <summary>
        /// Appends four new blocks in argument order and repoints the named fields at them.
        /// </summary>
        public void AddShape(int x1, int y1, int x2, int y2, int x3, int y3, int x4, int y4, ConsoleColor color)
        {
                Firstblock = new Block(x1, y1);
                blockStorage.Add(Firstblock);
            
                Secondblock = new Block(x2, y2);
                blockStorage.Add(Secondblock);
            
                Thirdblock = new Block(x3, y3);
                blockStorage.Add(Thirdblock);
            
                Fourthblock = new Block(x4, y4);
                blockStorage.Add(Fourthblock);
        }

        /// <summary>
        /// Random.Next(7) yields 0 to 6, one case per piece, placed around columns StartX+5 and
        /// StartX+6 in rows StartY+1 to StartY+4. Field calls sh.CreateRandomShape(frame, sh), so
        /// this and sh are the same piece, and both the type name and the list entry land on it.
        /// </summary>
        public Shape CreateRandomShape(Frame fr, Shape sh)
        {
            Random rnd = new Random();
            switch (rnd.Next(7))
            {
                //Фигура "Линия"
                case 0:
                    {
                        // Vertical line in column StartX+6, listed bottom to top from row
                        // StartY+4; the third block, at StartY+2, is RotateLine's pivot.
                        sh.AddShape(fr.StartX + 6, fr.StartY + 4,
                                     fr.StartX + 6, fr.StartY + 3,
                                     fr.StartX + 6, fr.StartY + 2,
                                     fr.StartX + 6, fr.StartY + 1, ConsoleColor.Red);

                        ShapeType = "Line";
                    }
                    break;
                //Фигура "Квадрат"
                case 1:
                    {
                        // Two-by-two square in columns +5 and +6, rows +1 and +2.
                        sh.AddShape(fr.StartX + 6, fr.StartY + 2,
                                     fr.StartX + 6, fr.StartY + 1,
                                     fr.StartX + 5, fr.StartY + 2,
                                     fr.StartX + 5, fr.StartY + 1, ConsoleColor.Blue);

                        ShapeType = "Block";
                    }
                    break;
                //Фигура "T" 
                case 2:
                    {
                        // Stem first at row +2, then the bar left to right at row +1, so the T
                        // points down and its third block is the center.
                        sh.AddShape(fr.StartX + 6, fr.StartY + 2,
                                     fr.StartX + 5, fr.StartY + 1,
                                     fr.StartX + 6, fr.StartY + 1,
                                     fr.StartX + 7, fr.StartY + 1, ConsoleColor.Yellow);

                        ShapeType = "T";
                    }
                    break;
                //Фигура "Зигзаг"
                case 3:
                    {
                        // Upright zigzag listed from the bottom: column +6 at rows +3 and +2, then
                        // column +5 at rows +2 and +1; the second block is the pivot.
                        sh.AddShape(fr.StartX + 6, fr.StartY + 3,
                                     fr.StartX + 6, fr.StartY + 2,
                                     fr.StartX + 5, fr.StartY + 2,
                                     fr.StartX + 5, fr.StartY + 1, ConsoleColor.Green);

                        ShapeType = "ZigZag";
                    }
                    break;
                //Фигура "Обратный зигзаг"
                case 4:
                    {
                        // Mirror of the zigzag, with column +5 low and column +6 high, again
                        // pivoting on the second block.
                        sh.AddShape(fr.StartX + 5, fr.StartY + 3,
                                     fr.StartX + 5, fr.StartY + 2,
                                     fr.StartX + 6, fr.StartY + 2,
                                     fr.StartX + 6, fr.StartY + 1, ConsoleColor.Cyan);

                        ShapeType = "ZigZagReverse";
                    }
                    break;
                //Фигура "Г"
                case 5:
                    {
                        // Column +5 from row +3 up to +1, with the fourth block right of the top.
                        sh.AddShape(fr.StartX + 5, fr.StartY + 3,
                                     fr.StartX + 5, fr.StartY + 2,
                                     fr.StartX + 5, fr.StartY + 1,
                                     fr.StartX + 6, fr.StartY + 1, ConsoleColor.DarkBlue);

                        ShapeType = "G";
                    }
                    break;
                //Фигура "Обратный Г"
                case 6:
                    {
                        // Column +6 from row +3 up to +1, with the fourth block left of the top.
                        sh.AddShape(fr.StartX + 6, fr.StartY + 3,
                                     fr.StartX + 6, fr.StartY + 2,
                                     fr.StartX + 6, fr.StartY + 1,
                                     fr.StartX + 5, fr.StartY + 1, ConsoleColor.DarkYellow);

                        ShapeType = "GReverse";
                    }
                    break;

            }
                    shapeStorage.Add(sh);
                    return sh;
        }

        /// <summary>
        /// Sets the console color for the falling piece from its type name; a null or unknown name
        /// leaves the color as it was.
        /// </summary>
        public void SetColor()
        {
            if (shapeType == "Line")
               Console.ForegroundColor = ConsoleColor.Red;

            else if (shapeType == "Block")
                Console.ForegroundColor = ConsoleColor.Blue;

            else if(shapeType == "T")
                Console.ForegroundColor = ConsoleColor.Yellow;

            else if (shapeType == "ZigZag")
                Console.ForegroundColor = ConsoleColor.Green;

            else if (shapeType == "ZigZagReverse")
                Console.ForegroundColor = ConsoleColor.Cyan;

            else if (shapeType == "G")
                Console.ForegroundColor = ConsoleColor.DarkBlue;

            else if (shapeType == "GReverse")
                Console.ForegroundColor = ConsoleColor.DarkYellow;
        }

        /// <summary>
        /// Landed blocks share one color whatever their type.
        /// </summary>
        public void SetFieldColor()
        {
            Console.ForegroundColor = ConsoleColor.DarkMagenta;
        }

        /// <summary>
        /// Deletes the blocks of one row, then lowers every landed block above it by one. A block
        /// goes only if it appears in Field.element and its Y equals RemoveLine, so blocks gathered
        /// from other rows stay.
        /// </summary>
        public void RemoveBlock(Block[] bl, Field fi, int RemoveLine)
        {
            for (int i = 0; i < fi.returnFieldShapeStorage.Count; i++)
            {
                Shape sh = fi.returnFieldShapeStorage[i];
                for (int j = 0; j < sh.returnBlock.Count; j++)
                {
                    Block bl1 = sh.returnBlock[j];
                    for (int z = 0; z < Field.element.Length; z++)
                    {
                        if (Field.element[z] == bl1)
                        {
                            if (Field.element[z].Y == RemoveLine)
                            {
                                sh.returnBlock.Remove(bl1);
                                // Remove shifts later blocks down one index, so j = -1 restarts
                                // this shape's scan at 0 after j++. A shape emptied here stays in
                                // the list with no blocks.
                                j = -1;
                            }
                        }
                    }
                }
            }

            // Runs after all deletions; rows grow downward, so Y < RemoveLine is everything above.
            // Example: clearing StartY+20 moves a block at StartY+19 to StartY+20.
            foreach (Shape sh1 in fi.returnFieldShapeStorage)
            {
                foreach (Block bl1 in sh1.returnBlock)
                {
                    if (bl1.Y < RemoveLine)
                        bl1.SetY(bl1.Y + 1);
                }
            }
        }

        /// <summary>
        /// Swings the line a quarter turn about its third block and back. Example from spawn, in
        /// column c with rows r+4 to r+1: the blocks go to (c-2,r+2), (c-1,r+2), (c,r+2) and
        /// (c+1,r+2), a horizontal line; the else branch undoes those offsets.
        /// </summary>
        public void RotateLine()
        {
                if (shapeCount == 0)
                {
                    Firstblock.SetX(Firstblock.X - 2);
                    Firstblock.SetY(Firstblock.Y - 2);
                    Secondblock.SetX(Secondblock.X - 1);
                    Secondblock.SetY(Secondblock.Y - 1);
                    Thirdblock.SetX(Thirdblock.X);
                    Thirdblock.SetY(Thirdblock.Y);
                    Fourthblock.SetX(Fourthblock.X + 1);
                    Fourthblock.SetY(Fourthblock.Y + 1);
                    shapeCount = 1;
                }
                else
                {
                    Firstblock.SetX(Firstblock.X + 2);
                    Firstblock.SetY(Firstblock.Y + 2);
                    Secondblock.SetX(Secondblock.X + 1);
                    Secondblock.SetY(Secondblock.Y + 1);
                    Thirdblock.SetX(Thirdblock.X);
                    Thirdblock.SetY(Thirdblock.Y);
                    Fourthblock.SetX(Fourthblock.X - 1);
                    Fourthblock.SetY(Fourthblock.Y - 1);
                    shapeCount = 0;
                }
        }

        /// <summary>
        /// Turns the three outer blocks a quarter turn clockwise on screen about the third block,
        /// the center; four calls return to spawn. Example with center (c,r) at spawn: the stem at
        /// (c,r+1) goes to (c-1,r), the bar's left end to (c,r-1) and its right end to (c,r+1), so
        /// the T points left.
        /// </summary>
        public void RotateT()
        {
            {
                if (shapeCount == 0)
                {
                    Firstblock.SetX(Firstblock.X - 1);
                    Firstblock.SetY(Firstblock.Y - 1);
                    Secondblock.SetX(Secondblock.X + 1);
                    Secondblock.SetY(Secondblock.Y - 1);
                    Thirdblock.SetX(Thirdblock.X);
                    Thirdblock.SetY(Thirdblock.Y);
                    Fourthblock.SetX(Fourthblock.X - 1);
                    Fourthblock.SetY(Fourthblock.Y + 1);
                    shapeCount = 1;
                }

                else if (shapeCount == 1)
                {
                    Firstblock.SetX(Firstblock.X + 1);
                    Firstblock.SetY(Firstblock.Y - 1);
                    Secondblock.SetX(Secondblock.X + 1);
                    Secondblock.SetY(Secondblock.Y + 1);
                    Thirdblock.SetX(Thirdblock.X);
                    Thirdblock.SetY(Thirdblock.Y);
                    Fourthblock.SetX(Fourthblock.X - 1);
                    Fourthblock.SetY(Fourthblock.Y - 1);
                    shapeCount = 2;
                }

                else if (shapeCount == 2)
                {
                    Firstblock.SetX(Firstblock.X + 1);
                    Firstblock.SetY(Firstblock.Y + 1);
                    Secondblock.SetX(Secondblock.X - 1);
                    Secondblock.SetY(Secondblock.Y + 1);
                    Thirdblock.SetX(Thirdblock.X);
                    Thirdblock.SetY(Thirdblock.Y);
                    Fourthblock.SetX(Fourthblock.X + 1);
                    Fourthblock.SetY(Fourthblock.Y - 1);
                    shapeCount = 3;
                }

                else
                {
                    Firstblock.SetX(Firstblock.X - 1);
                    Firstblock.SetY(Firstblock.Y + 1);
                    Secondblock.SetX(Secondblock.X - 1);
                    Secondblock.SetY(Secondblock.Y - 1);
                    Thirdblock.SetX(Thirdblock.X);
                    Thirdblock.SetY(Thirdblock.Y);
                    Fourthblock.SetX(Fourthblock.X + 1);
                    Fourthblock.SetY(Fourthblock.Y + 1);
                    shapeCount = 0;
                }
            }
        }

        /// <summary>
        /// Toggles the zigzag between upright and flat about its second block. Example from spawn
        /// with pivot (c,r): blocks at (c,r+1), (c-1,r) and (c-1,r-1) go to (c-1,r), (c,r-1) and
        /// (c+1,r-1), a flat zigzag on rows r-1 and r.
        /// </summary>
        public void RotateZigZag()
        {
            if (shapeCount == 0)
            {
                Firstblock.SetX(Firstblock.X - 1);
                Firstblock.SetY(Firstblock.Y - 1);
                Secondblock.SetX(Secondblock.X);
                Secondblock.SetY(Secondblock.Y);
                Thirdblock.SetX(Thirdblock.X + 1);
                Thirdblock.SetY(Thirdblock.Y - 1);
                Fourthblock.SetX(Fourthblock.X + 2);
                Fourthblock.SetY(Fourthblock.Y);
                shapeCount = 1;
            }

            else
            {
                Firstblock.SetX(Firstblock.X + 1);
                Firstblock.SetY(Firstblock.Y + 1);
                Secondblock.SetX(Secondblock.X);
                Secondblock.SetY(Secondblock.Y);
                Thirdblock.SetX(Thirdblock.X - 1);
                Thirdblock.SetY(Thirdblock.Y + 1);
                Fourthblock.SetX(Fourthblock.X - 2);
                Fourthblock.SetY(Fourthblock.Y);
                shapeCount = 0;
            }
        }

        /// <summary>
        /// Same toggle for the mirrored zigzag about its second block (c,r). From spawn, (c,r+1)
        /// goes to (c+1,r), (c+1,r) to (c,r-1), and (c+1,r-1) to (c-1,r-1).
        /// </summary>
        public void RotateZigZagReverse()
        {
            if (shapeCount == 0)
            {
                Firstblock.SetX(Firstblock.X + 1);
                Firstblock.SetY(Firstblock.Y - 1);
                Secondblock.SetX(Secondblock.X);
                Secondblock.SetY(Secondblock.Y);
                Thirdblock.SetX(Thirdblock.X - 1);
                Thirdblock.SetY(Thirdblock.Y - 1);
                Fourthblock.SetX(Fourthblock.X - 2);
                Fourthblock.SetY(Fourthblock.Y);
                shapeCount = 1;
            }

            else
            {
                Firstblock.SetX(Firstblock.X - 1);
                Firstblock.SetY(Firstblock.Y + 1);
                Secondblock.SetX(Secondblock.X);
                Secondblock.SetY(Secondblock.Y);
                Thirdblock.SetX(Thirdblock.X + 1);
                Thirdblock.SetY(Thirdblock.Y + 1);
                Fourthblock.SetX(Fourthblock.X + 2);
                Fourthblock.SetY(Fourthblock.Y);
                shapeCount = 0;
            }
        }

        /// <summary>
        /// Turns the piece a quarter turn clockwise on screen about the empty center of a
        /// three-by-three box; four calls return to spawn. Example with box center (c,r): spawn
        /// blocks (c-1,r+1), (c-1,r), (c-1,r-1) and (c,r-1) go to (c-1,r-1), (c,r-1), (c+1,r-1) and
        /// (c+1,r), a bar on the top row with its end hooked down.
        /// </summary>
        public void RotateG()
        {
            if (shapeCount == 0)
            {
                Firstblock.SetX(Firstblock.X);
                Firstblock.SetY(Firstblock.Y - 2);
                Secondblock.SetX(Secondblock.X + 1);
                Secondblock.SetY(Secondblock.Y - 1);
                Thirdblock.SetX(Thirdblock.X + 2);
                Thirdblock.SetY(Thirdblock.Y);
                Fourthblock.SetX(Fourthblock.X + 1);
                Fourthblock.SetY(Fourthblock.Y + 1);
                shapeCount = 1;
            }

            else if (shapeCount == 1)
            {
                Firstblock.SetX(Firstblock.X + 2);
                Firstblock.SetY(Firstblock.Y);
                Secondblock.SetX(Secondblock.X + 1);
                Secondblock.SetY(Secondblock.Y + 1);
                Thirdblock.SetX(Thirdblock.X);
                Thirdblock.SetY(Thirdblock.Y + 2);
                Fourthblock.SetX(Fourthblock.X - 1);
                Fourthblock.SetY(Fourthblock.Y + 1);
                shapeCount = 2;
            }

            else if (shapeCount == 2)
            {
                Firstblock.SetX(Firstblock.X);
                Firstblock.SetY(Firstblock.Y + 2);
                Secondblock.SetX(Secondblock.X - 1);
                Secondblock.SetY(Secondblock.Y + 1);
                Thirdblock.SetX(Thirdblock.X - 2);
                Thirdblock.SetY(Thirdblock.Y);
                Fourthblock.SetX(Fourthblock.X - 1);
                Fourthblock.SetY(Fourthblock.Y - 1);
                shapeCount = 3;
            }

            else
            {
                Firstblock.SetX(Firstblock.X - 2);
                Firstblock.SetY(Firstblock.Y);
                Secondblock.SetX(Secondblock.X - 1);
                Secondblock.SetY(Secondblock.Y - 1);
                Thirdblock.SetX(Thirdblock.X);
                Thirdblock.SetY(Thirdblock.Y - 2);
                Fourthblock.SetX(Fourthblock.X + 1);
                Fourthblock.SetY(Fourthblock.Y - 1);
                shapeCount = 0;
            }
        }

        /// <summary>
        /// Mirror of RotateG, turning counterclockwise on screen about the box center (c,r), one
        /// column left of the spawn column. From spawn, (c+1,r+1), (c+1,r), (c+1,r-1) and (c,r-1)
        /// go to (c+1,r-1), (c,r-1), (c-1,r-1) and (c-1,r).
        /// </summary>
        public void RotateGReverse()
        {
            if (shapeCount == 0)
            {
                Firstblock.SetX(Firstblock.X);
                Firstblock.SetY(Firstblock.Y - 2);
                Secondblock.SetX(Secondblock.X - 1);
                Secondblock.SetY(Secondblock.Y - 1);
                Thirdblock.SetX(Thirdblock.X - 2);
                Thirdblock.SetY(Thirdblock.Y);
                Fourthblock.SetX(Fourthblock.X - 1);
                Fourthblock.SetY(Fourthblock.Y + 1);
                shapeCount = 1;
            }

            else if (shapeCount == 1)
            {
                Firstblock.SetX(Firstblock.X - 2);
                Firstblock.SetY(Firstblock.Y);
                Secondblock.SetX(Secondblock.X - 1);
                Secondblock.SetY(Secondblock.Y + 1);
                Thirdblock.SetX(Thirdblock.X);
                Thirdblock.SetY(Thirdblock.Y + 2);
                Fourthblock.SetX(Fourthblock.X + 1);
                Fourthblock.SetY(Fourthblock.Y + 1);
                shapeCount = 2;
            }

            else if (shapeCount == 2)
            {
                Firstblock.SetX(Firstblock.X);
                Firstblock.SetY(Firstblock.Y + 2);
                Secondblock.SetX(Secondblock.X + 1);
                Secondblock.SetY(Secondblock.Y + 1);
                Thirdblock.SetX(Thirdblock.X + 2);
                Thirdblock.SetY(Thirdblock.Y);
                Fourthblock.SetX(Fourthblock.X + 1);
                Fourthblock.SetY(Fourthblock.Y - 1);
                shapeCount = 3;
            }

            else
            {
                Firstblock.SetX(Firstblock.X + 2);
                Firstblock.SetY(Firstblock.Y);
                Secondblock.SetX(Secondblock.X + 1);
                Secondblock.SetY(Secondblock.Y - 1);
                Thirdblock.SetX(Thirdblock.X);
                Thirdblock.SetY(Thirdblock.Y - 2);
                Fourthblock.SetX(Fourthblock.X - 1);
                Fourthblock.SetY(Fourthblock.Y - 1);
                shapeCount = 0;
            }
        }
    }
}
