/*
 * Main creates one game, runs its loop and disposes it on exit. The constructor queues the first
 * screen before any content exists, so ScreenManager.LoadContent later loads that screen's content
 * along with its own.
 */
using Microsoft.Xna.Framework;

namespace FreaKicK
{
    /// <summary>
    /// The game: a 1280x720 window whose ScreenManager starts on the FreaKick screen.
    /// </summary>
    class FreaKickGame:Game
    {
        GraphicsDeviceManager graphics;
        ScreenManager screenManager;

        public FreaKickGame()
        {
            Content.RootDirectory = "Content";

            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;

            screenManager = new ScreenManager(this);
            // Registered as a component so the game loop updates and draws it every frame.
            Components.Add(screenManager);
            screenManager.AddScreen(new FreaKick());
        }

        static void Main()
        {
            using (FreaKickGame game = new FreaKickGame())
            {
                game.Run();
            }
        }
    }
}
