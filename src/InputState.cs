/*
 * ScreenManager calls Update once a frame, which moves the current snapshots into the last ones
 * before reading new ones. Each menu property then reports a key or button that went down between
 * those two frames.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace FreaKicK
{
    /// <summary>
    /// The keyboard and the four pads, this frame and the last, so a press counts once.
    /// </summary>
    class InputState
    {
        KeyboardState currentKeys, lastKeys;
        GamePadState[] currentPads = new GamePadState[4], lastPads = new GamePadState[4];

        public void Update()
        {
            lastKeys = currentKeys;
            currentKeys = Keyboard.GetState();
            for (int i = 0; i < 4; i++)
            {
                lastPads[i] = currentPads[i];
                currentPads[i] = GamePad.GetState((PlayerIndex)i);
            }
        }

        /// <summary>
        /// The keyboard key or the button on any of the four pads counts. A key held for three
        /// frames gives true, false, false.
        /// </summary>
        bool IsNewPress(Keys key, Buttons button)
        {
            if (currentKeys.IsKeyDown(key) && lastKeys.IsKeyUp(key))
                return true;
            for (int i = 0; i < 4; i++)
            {
                if (currentPads[i].IsButtonDown(button) && lastPads[i].IsButtonUp(button))
                    return true;
            }
            return false;
        }

        public bool MenuUp { get { return IsNewPress(Keys.Up, Buttons.DPadUp); } }
        public bool MenuDown { get { return IsNewPress(Keys.Down, Buttons.DPadDown); } }
        public bool MenuSelect { get { return IsNewPress(Keys.Enter, Buttons.A); } }
        public bool MenuCancel { get { return IsNewPress(Keys.Escape, Buttons.B); } }
        /// <summary>
        /// Escape also means MenuCancel, so one press reads true for both properties.
        /// </summary>
        public bool PauseGame { get { return IsNewPress(Keys.Escape, Buttons.Start); } }
    }
}
