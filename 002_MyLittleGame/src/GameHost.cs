/*
 * Program entry point: creates an input handler, passes it to a new main menu, then calls SetMenu.
 */
namespace MyLittleGame
{
    class GameHost
    {
        static void Main(string[] args)
        {
            var inputHandler = new TetrisShape.InputHandler();
            var menu = new TetrisShape.MainMenu(inputHandler);
            menu.SetMenu();
        }
    }
}
