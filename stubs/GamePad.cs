// Stand-in for the Xbox 360 controllers these machines lack. GetState gives the real pad when one
// is connected; else pads one and two are read from the keyboard (keys in README.md), each
// connected from its first key press. A test may set a pad's state with SetState. Each pad
// reports its own packet number, as real pads do, so two idle pads are not equal.
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace FreaKicK
{
    static class GamePad
    {
        static readonly Dictionary<Keys, Buttons>[] keyboardPads =
        {
            new Dictionary<Keys, Buttons>
            {
                { Keys.A, Buttons.LeftThumbstickLeft }, { Keys.D, Buttons.LeftThumbstickRight },
                { Keys.W, Buttons.LeftThumbstickUp }, { Keys.S, Buttons.LeftThumbstickDown },
                { Keys.J, Buttons.RightThumbstickLeft }, { Keys.L, Buttons.RightThumbstickRight },
                { Keys.I, Buttons.RightThumbstickUp }, { Keys.K, Buttons.RightThumbstickDown },
                { Keys.Q, Buttons.LeftTrigger }, { Keys.E, Buttons.RightTrigger },
                { Keys.Space, Buttons.A }, { Keys.B, Buttons.B }, { Keys.X, Buttons.X }, { Keys.Y, Buttons.Y },
                { Keys.Tab, Buttons.LeftShoulder }, { Keys.R, Buttons.RightShoulder },
                { Keys.F, Buttons.LeftStick }, { Keys.G, Buttons.RightStick },
                { Keys.Z, Buttons.DPadLeft }, { Keys.C, Buttons.DPadRight },
                { Keys.Back, Buttons.Back }, { Keys.P, Buttons.Start },
            },
            new Dictionary<Keys, Buttons>
            {
                { Keys.Left, Buttons.LeftThumbstickLeft }, { Keys.Right, Buttons.LeftThumbstickRight },
                { Keys.OemComma, Buttons.LeftTrigger }, { Keys.OemPeriod, Buttons.RightTrigger },
                { Keys.Enter, Buttons.A }, { Keys.Delete, Buttons.Back },
            },
        };
        static readonly bool[] keyboardConnected = new bool[2];
        static readonly GamePadState?[] setStates = new GamePadState?[4];
        static readonly PropertyInfo packetNumber = typeof(GamePadState).GetProperty("PacketNumber");

        /// <summary>
        /// MonoGame's GamePad has no SetState. A state set here replaces that pad's device and
        /// keyboard input from then on, since nothing clears it.
        /// </summary>
        public static void SetState(PlayerIndex playerIndex, GamePadState state)
        {
            setStates[(int)playerIndex] = state;
        }

        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            int index = (int)playerIndex;
            GamePadState state = Microsoft.Xna.Framework.Input.GamePad.GetState(playerIndex);
            // When no state is set and no device is connected, pads one and two come from the
            // keyboard, unlike MonoGame, which reports them as disconnected.
            if (setStates[index] != null)
                state = setStates[index].Value;
            else if (!state.IsConnected && index < keyboardPads.Length)
                state = KeyboardPad(index);

            object packet = state;
            packetNumber.SetValue(packet, index + 1);
            return (GamePadState)packet;
        }

        static GamePadState KeyboardPad(int index)
        {
            KeyboardState keys = Keyboard.GetState();
            Buttons pressed = 0;
            foreach (KeyValuePair<Keys, Buttons> key in keyboardPads[index])
            {
                if (keys.IsKeyDown(key.Key))
                    pressed |= key.Value;
            }
            keyboardConnected[index] |= pressed != 0;
            if (!keyboardConnected[index])
                return new GamePadState();

            Vector2 left = new Vector2(Axis(pressed, Buttons.LeftThumbstickLeft, Buttons.LeftThumbstickRight),
                Axis(pressed, Buttons.LeftThumbstickDown, Buttons.LeftThumbstickUp));
            Vector2 right = new Vector2(Axis(pressed, Buttons.RightThumbstickLeft, Buttons.RightThumbstickRight),
                Axis(pressed, Buttons.RightThumbstickDown, Buttons.RightThumbstickUp));
            return new GamePadState(left, right, Axis(pressed, 0, Buttons.LeftTrigger), Axis(pressed, 0, Buttons.RightTrigger), pressed);
        }

        static float Axis(Buttons pressed, Buttons minus, Buttons plus)
        {
            return ((pressed & plus) != 0 ? 1 : 0) - (minus != 0 && (pressed & minus) != 0 ? 1 : 0);
        }
    }
}
