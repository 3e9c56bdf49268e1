using System;

namespace _3D_Pong
{
    /// <summary>
    /// The desktop start of the game.
    /// </summary>
    public static class Program
    {
        [STAThread]
        static void Main()
        {
            using (var game = new Game1())
                game.Run();
        }
    }
}
