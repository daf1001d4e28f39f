using System;
using Microsoft.Xna.Framework;

namespace FreaKicK
{
    /// <summary>
    /// One layer of the game: the gameplay screen or a menu over it. A screen fades in over
    /// TransitionOnTime when added and out over TransitionOffTime when it exits.
    /// </summary>
    abstract class GameScreen
    {
        public TimeSpan TransitionOnTime { get; protected set; }
        public TimeSpan TransitionOffTime { get; protected set; }

        //1 is faded out, 0 is fully on
        public float TransitionPosition { get; private set; } = 1;

        public byte TransitionAlpha
        {
            get { return (byte)(255 - TransitionPosition * 255); }
        }

        public bool IsActive { get; private set; }
        public ScreenManager ScreenManager { get; set; }

        bool isExiting = false;

        public virtual void LoadContent() { }
        public virtual void UnloadContent() { }
        public virtual void HandleInput(InputState input) { }
        public virtual void Draw(GameTime gameTime) { }

        /// <summary>
        /// Moves the transition on; a screen that has faded out is removed.
        /// </summary>
        public virtual void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            IsActive = !otherScreenHasFocus && !isExiting;

            TimeSpan time = isExiting ? TransitionOffTime : TransitionOnTime;
            float delta = time == TimeSpan.Zero ? 1 : (float)(gameTime.ElapsedGameTime.TotalMilliseconds / time.TotalMilliseconds);
            TransitionPosition = MathHelper.Clamp(TransitionPosition + (isExiting ? delta : -delta), 0, 1);

            if (isExiting && TransitionPosition == 1)
            {
                ScreenManager.RemoveScreen(this);
            }
        }

        /// <summary>
        /// Fades the screen out and then removes it.
        /// </summary>
        public void ExitScreen()
        {
            isExiting = true;
        }
    }
}
