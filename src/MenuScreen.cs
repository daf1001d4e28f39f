/*
 * Subclasses fill MenuEntries and decide what a selection does. HandleInput moves the highlight
 * and passes the chosen index to OnSelectEntry. Draw dims the screens below, then centres the
 * title and entries, all faded by TransitionAlpha.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FreaKicK
{
    /// <summary>
    /// A menu drawn over the game: up and down move through the entries, select chooses one,
    /// cancel leaves.
    /// </summary>
    abstract class MenuScreen:GameScreen
    {
        string title;
        int selectedEntry = 0;
        protected List<string> MenuEntries = new List<string>();

        protected MenuScreen(string title)
        {
            this.title = title;
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        protected abstract void OnSelectEntry(int entryIndex);

        public override void HandleInput(InputState input)
        {
            // Adding Count - 1 instead of subtracting 1 wraps without a negative index: with four
            // entries, 0 goes to 3. Both moves need at least one entry, since Count is the
            // divisor.
            if (input.MenuUp)
                selectedEntry = (selectedEntry + MenuEntries.Count - 1) % MenuEntries.Count;
            if (input.MenuDown)
                selectedEntry = (selectedEntry + 1) % MenuEntries.Count;

            // Select wins when select and cancel arrive on the same frame.
            if (input.MenuSelect)
                OnSelectEntry(selectedEntry);
            else if (input.MenuCancel)
                ExitScreen();
        }

        public override void Draw(GameTime gameTime)
        {
            // Only two thirds of the alpha is used, so at full opacity 255 gives 170 and the game
            // stays visible underneath.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;
            float fade = TransitionAlpha / 255f;

            spriteBatch.Begin();
            spriteBatch.DrawString(font, title, new Vector2(640 - font.MeasureString(title).X / 2, 220), Color.White * fade);
            for (int i = 0; i < MenuEntries.Count; i++)
            {
                Color color = i == selectedEntry ? Color.Yellow : Color.White;
                spriteBatch.DrawString(font, MenuEntries[i], new Vector2(640 - font.MeasureString(MenuEntries[i]).X / 2, 300 + i * 50), color * fade);
            }
            spriteBatch.End();
        }
    }
}
