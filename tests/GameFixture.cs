using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

// MonoGame allows one Game per process, driven from the thread that made it.
[assembly: CollectionBehavior(MaxParallelThreads = 1)]

namespace FreaKicK.Tests
{
    /// <summary>
    /// The one game all tests share, stepped a frame at a time with stand-in pad states.
    /// </summary>
    public class GameFixture : IDisposable
    {
        internal readonly FreaKickGame Game = new FreaKickGame();
        internal readonly FreaKick Screen;
        internal readonly Vector3 StartCamera;

        public GameFixture()
        {
            Game.IsFixedTimeStep = false;
            Game.RunOneFrame();
            Screen = (FreaKick)Screens[0];
            StartCamera = Get<Vector3>("cameraPosition");
            StepUntil(() => !Get<bool>("intro"));
        }

        internal List<GameScreen> Screens
        {
            get { return (List<GameScreen>)Field(Field(Game, "screenManager"), "screens"); }
        }

        internal static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        internal T Get<T>(string name)
        {
            return (T)Field(Screen, name);
        }

        internal void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
                Game.RunOneFrame();
        }

        internal void StepUntil(Func<bool> done)
        {
            for (int i = 0; i < 500 && !done(); i++)
            {
                Thread.Sleep(2);
                Game.RunOneFrame();
            }
        }

        internal static GamePadState Pad(Buttons buttons = 0, float rightTrigger = 0, Vector2 leftStick = default, Vector2 rightStick = default)
        {
            return new GamePadState(leftStick, rightStick, 0, rightTrigger, buttons);
        }

        internal static void SetPads(GamePadState one, GamePadState? two = null)
        {
            GamePad.SetState(PlayerIndex.One, one);
            GamePad.SetState(PlayerIndex.Two, two ?? Pad());
        }

        // Default settings, nobody signed in, then the kick reset.
        internal void Restart()
        {
            GameParameters.soundOn = GameParameters.defenders = GameParameters.p1Shooter = true;
            Gamer.SignedInGamers.Clear();
            ResetKick();
        }

        // The buttons on pad one for a frame, then both pads idle for a frame, so the next press is new.
        internal void Press(Buttons buttons)
        {
            SetPads(Pad(buttons));
            Step();
            SetPads(Pad());
            Step();
        }

        internal void ResetKick()
        {
            Press(Buttons.RightShoulder);
        }

        // Resets, charges the shot for chargeFrames, kicks with the sticks and lets it fly until a result.
        internal string Kick(int chargeFrames, Vector2 leftStick, Vector2 rightStick = default)
        {
            ResetKick();
            SetPads(Pad(rightTrigger: 1));
            Step(chargeFrames);
            SetPads(Pad(Buttons.A, 1, leftStick, rightStick));
            Step();
            SetPads(Pad());
            for (int i = 0; i < 150 && Get<string>("result") == ""; i++)
                Step();
            return Get<string>("result");
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }
}
