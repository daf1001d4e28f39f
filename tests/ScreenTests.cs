/*
 * Tests drive the game through the shared fixture to check screen-level behaviour: the intro
 * camera flight and model loading, controller-disconnect messages, gamer pictures, the pause and
 * options menus, and which pad shoots. Each test feeds input through pad states or button presses,
 * advances frames with Step, and reads game fields by name through Get.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static FreaKicK.Tests.GameFixture;

namespace FreaKicK.Tests
{
    /// <summary>
    /// Tests in the same xUnit collection never run in parallel, so they can safely mutate the one
    /// game and static GameParameters.
    /// </summary>
    [Collection("Game")]
    public class ScreenTests
    {
        readonly GameFixture game;

        public ScreenTests(GameFixture game)
        {
            this.game = game;
            // xUnit builds a new instance per test, so every test starts from whatever state
            // Restart leaves.
            game.Restart();
        }

        [Fact]
        public void Start_IntroFliesCameraInThenModelsAreLoadedAndDrawn()
        {
            // The recorded start camera lies far out before it settles at the fixed position
            // asserted next.
            Assert.True(game.StartCamera.Y < -7000);
            Assert.Equal(new Vector3(-1, -2580, -890), game.Get<Vector3>("cameraPosition"));
            Assert.True(game.Get<bool>("loaded"));
            foreach (string model in new[] { "ball", "def1", "goalie", "net", "stadium" })
                Assert.NotNull(game.Get<ThreeDModel>(model).ThreeDModelFile);
        }

        [Fact]
        public void PadMissing_TellsWhichPlayerIsDisconnected()
        {
            // With both pads missing the kicker is reported first, then the keeper once the first
            // pad returns.
            SetPads(new GamePadState(), new GamePadState());
            game.Step();
            Assert.Equal("Kicker Disconnected", game.Get<string>("error"));

            SetPads(Pad(), new GamePadState());
            game.Step();
            Assert.Equal("Goal Keeper Disconnected", game.Get<string>("error"));

            SetPads(Pad());
            game.Step();
            Assert.Equal("", game.Get<string>("error"));
        }

        [Fact]
        public void GamerPictures_SignedInGamersReplaceTheDefaultPictures()
        {
            Texture2D picture1 = new Texture2D(game.Game.GraphicsDevice, 32, 32);
            Texture2D picture2 = new Texture2D(game.Game.GraphicsDevice, 32, 32);

            Gamer.SignedInGamers.Add(new Gamer(PlayerIndex.One, picture1));
            game.Step();
            Assert.Same(picture1, game.Get<Texture2D>("gamerPicture"));

            // The second gamer fills gamerPicture2, so pictures follow PlayerIndex rather than
            // sign-in order.
            Gamer.SignedInGamers.Add(new Gamer(PlayerIndex.Two, picture2));
            game.Step();
            Assert.Same(picture2, game.Get<Texture2D>("gamerPicture2"));
        }

        [Fact]
        public void Pause_StartOpensMenuOverGameAndResumeReturnsToPlay()
        {
            game.Press(Buttons.Start);
            Assert.IsType<PauseMenuScreen>(game.Screens[1]);
            Assert.False(game.Screen.IsActive);

            game.Press(Buttons.A);
            game.StepUntil(() => game.Screens.Count == 1);
            // One more Step after the menu closes is needed before the game screen reports active
            // again.
            game.Step();
            Assert.Single(game.Screens);
            Assert.True(game.Screen.IsActive);
        }

        [Fact]
        public void Options_BackOpensThemAndTheSoundEntryTogglesSound()
        {
            game.Press(Buttons.Back);
            Assert.IsType<InGameOptions>(game.Screens[1]);

            // Each A press on the sound entry flips soundOn, so two presses restore it.
            game.Press(Buttons.A);
            Assert.False(GameParameters.soundOn);
            game.Press(Buttons.A);
            Assert.True(GameParameters.soundOn);

            game.Press(Buttons.B);
            game.StepUntil(() => game.Screens.Count == 1);
            Assert.Single(game.Screens);
        }

        [Fact]
        public void Options_KeeperPadShootsWhenPlayerOneIsNotTheShooter()
        {
            GameParameters.p1Shooter = false;
            // With p1Shooter false, A on the second pad makes the shot, moving the ball past -800
            // in Y.
            SetPads(Pad(), Pad(Buttons.A, 1));
            game.Step(2);
            Assert.True(game.Get<Ball>("ball").Position.Y > -800);
        }
    }
}
