/*
 * Draws a two-item menu and moves the highlight frame between Start Game and Quit with Down and Up
 * until Enter. For Start Game it then builds the Field, stores it in globalF and runs the whole
 * game inside this call.
 */
using System;
using FrameConstructor;

namespace TetrisShape
{
    public class MainMenu
    {
        InputHandler _userInputHandler;
        /// <summary>
        /// 1 selects Start Game, 0 selects Quit; the field is static, so SetMenu does not reset it.
        /// </summary>
        static int check = 1;

        /// <summary>
        /// Set before StartMoveShape because Block.DoStep and the redraw reach the game only
        /// through this field.
        /// </summary>
        public static Field globalF;

        Frame fr = new Frame();

        bool flag = true;

        public MainMenu()
        {

        }

        public MainMenu(InputHandler handler)
        {
            Console.SetWindowSize(70, 58);
            _userInputHandler = handler;
        }


        public void SetMenu()
        {
            Console.CursorVisible = false;
            Console.SetCursorPosition(25, 30);
            Console.WriteLine("Start Game");
            Console.SetCursorPosition(25, 33);
            Console.WriteLine("Quit");
            fr.SetFrame(23, 29, 37, 31);

            do
            {
                ConsoleKeyInfo key = Console.ReadKey();
                if (key.Key == ConsoleKey.DownArrow)
                {
                    fr.ClearFrame(23, 29, 37, 31);
                    fr.SetFrame(23, 32, 37, 34);
                    check = 0;
                }

                if (key.Key == ConsoleKey.UpArrow)
                {
                    fr.ClearFrame(23, 32, 37, 34);
                    fr.SetFrame(23, 29, 37, 31);
                    check = 1;
                }

                if (key.Key == ConsoleKey.Enter)
                {
                    flag = false;
                }
            }
            while(flag);

            if (check == 1)
            {
               Field fi = new Field(_userInputHandler);
               globalF = fi;
                fi.StartMoveShape();
            }
        }
    }
}
