using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FreaKicK
{
    /// <summary>
    /// Keeps the stack of screens: updates them, hands the input to the top one and draws them
    /// all, bottom first, so a menu is drawn over the game.
    /// </summary>
    class ScreenManager:DrawableGameComponent
    {
        List<GameScreen> screens = new List<GameScreen>();
        InputState input = new InputState();
        Texture2D blankTexture;
        bool contentLoaded = false;

        public SpriteBatch SpriteBatch { get; private set; }
        public SpriteFont Font { get; private set; }

        public ScreenManager(Game game) : base(game)
        {
        }

        protected override void LoadContent()
        {
            SpriteBatch = new SpriteBatch(GraphicsDevice);
            Font = Game.Content.Load<SpriteFont>("Fonts/gamefont");
            blankTexture = new Texture2D(GraphicsDevice, 1, 1);
            blankTexture.SetData(new[] { Color.White });

            contentLoaded = true;
            foreach (GameScreen screen in screens)
            {
                screen.LoadContent();
            }
        }

        public override void Update(GameTime gameTime)
        {
            input.Update();

            // Only the top screen has the focus; an exiting one keeps it until it is gone.
            bool otherScreenHasFocus = false;
            foreach (GameScreen screen in screens.ToArray().Reverse())
            {
                screen.Update(gameTime, otherScreenHasFocus, false);
                if (screen.IsActive)
                {
                    screen.HandleInput(input);
                }
                otherScreenHasFocus = true;
            }
        }

        public override void Draw(GameTime gameTime)
        {
            foreach (GameScreen screen in screens)
            {
                screen.Draw(gameTime);
            }
        }

        public void AddScreen(GameScreen screen)
        {
            screen.ScreenManager = this;
            if (contentLoaded)
            {
                screen.LoadContent();
            }
            screens.Add(screen);
        }

        public void RemoveScreen(GameScreen screen)
        {
            screen.UnloadContent();
            screens.Remove(screen);
        }

        /// <summary>
        /// Draws black over the whole screen, from 0 (clear) to 255 (opaque).
        /// </summary>
        public void FadeBackBufferToBlack(int alpha)
        {
            Viewport viewport = GraphicsDevice.Viewport;
            SpriteBatch.Begin();
            SpriteBatch.Draw(blankTexture, new Rectangle(0, 0, viewport.Width, viewport.Height), new Color(0, 0, 0, alpha));
            SpriteBatch.End();
        }
    }
}
