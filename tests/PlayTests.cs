/*
 * Plays the one shared game through set pad states and checks the FreaKick screen's private fields
 * by name. xUnit builds this class anew for each test, and the constructor restarts the fixture,
 * so each test begins with default settings and a fresh kick. Scores carry over between tests, so
 * tests compare against values they read first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static FreaKicK.Tests.GameFixture;

namespace FreaKicK.Tests
{
    /// <summary>
    /// Every test in this collection gets the same GameFixture, and the tests run one at a time.
    /// </summary>
    [Collection("Game")]
    public class PlayTests
    {
        readonly GameFixture game;

        public PlayTests(GameFixture game)
        {
            this.game = game;
            game.Restart();
        }

        Ball Ball
        {
            get { return game.Get<Ball>("ball"); }
        }

        [Fact]
        public void Shoot_ChargedKickFliesCurvesFallsAndBounces()
        {
            SetPads(Pad(rightTrigger: 1));
            game.Step(20);
            // Twenty held frames fill the power bar to 200; one released frame empties it.
            Assert.Equal(200, game.Get<int>("powerWidth"));
            SetPads(Pad());
            game.Step();
            Assert.Equal(0, game.Get<int>("powerWidth"));

            SetPads(Pad(rightTrigger: 1));
            game.Step(20);
            // Pressing A with the trigger still held kicks. The right stick tilted afterwards must
            // have bent the ball toward negative X while it climbs (negative Z is up) and travels
            // up the pitch.
            SetPads(Pad(Buttons.A, 1));
            game.Step();
            SetPads(Pad(rightStick: new Vector2(1, 0)));
            game.Step(10);
            Assert.True(Ball.Position.Y > -600 && Ball.Position.Z < -50 && Ball.Position.X < 0);

            SetPads(Pad());
            bool landed = false, bounced = false;
            for (int i = 0; i < 80 && !bounced; i++)
            {
                game.Step();
                landed |= Ball.Position.Z >= 0;
                // Z of 0 or more is the ground, so a bounce is the first frame above it after a
                // landing.
                bounced = landed && Ball.Position.Z < 0;
            }
            Assert.True(bounced);
        }

        [Fact]
        public void Outcome_GoalInTheMouthOnlyPastTheLine_SoCloseOnTheSideNet_MissWide()
        {
            Assert.Equal("GOAL!", game.Kick(40, new Vector2(1, 0)));
            Assert.True(Ball.Position.Y > 780);
            Assert.True(game.Get<bool>("goalScored"));

            // A smaller sideways aim hits the side net; the opposite direction goes wide.
            Assert.Equal("So Close!", game.Kick(40, new Vector2(0.54f, 0)));
            Assert.Equal("Miss!", game.Kick(40, new Vector2(-1, 0)));
        }

        [Fact]
        public void Keeper_MovesJumpsAndSavesAShotIntoHim()
        {
            Goalie goalie = game.Get<Goalie>("goalie");
            float start = goalie.Position.X;
            // Pad two moves the keeper while player one shoots. Stick right lowers his X unless he
            // already stands past -790.
            SetPads(Pad(), Pad(leftStick: new Vector2(1, 0)));
            game.Step(3);
            Assert.True(goalie.Position.X < start || start < -790);
            game.Step(150);

            for (int jump = 0; jump < 2; jump++)
            {
                // After a one-frame press on pad two, he is above -10 after 10 frames and back at
                // 0 after 30 more. The second loop checks that a second jump repeats this.
                SetPads(Pad(), Pad(Buttons.A));
                game.Step();
                SetPads(Pad());
                game.Step(10);
                Assert.True(goalie.Position.Z < -10);
                game.Step(30);
                Assert.Equal(0, goalie.Position.Z);
            }

            // With 29 frames of charge instead of 40, the same aim is saved. The save reaches
            // goalie.Score only at the next reset.
            Assert.Equal("SAVED!", game.Kick(29, new Vector2(1, 0)));
            int saves = goalie.Score;
            game.ResetKick();
            Assert.Equal(saves + 1, goalie.Score);
        }

        [Fact]
        public void Wall_LowHardShotIsBlockedAndTipsTheDefender_NotWhenDefendersAreOff()
        {
            // A hard charge with the right stick pulled down is blocked, leaving one defender
            // turned by -pi/3 about Y.
            Assert.Equal("Blocked!", game.Kick(40, new Vector2(1, 0), new Vector2(0, -1)));
            Assert.Contains(new[] { "def1", "def2", "def3" }, name => game.Get<Defender>(name).RotationAngle.Y == -MathHelper.Pi / 3);

            // With the ball resting in the jumping zone, each jump rises as high as the first.
            game.ResetKick();
            Defender defender = game.Get<Defender>("def1");
            Ball.Position = new Vector3(500, -200, 0);
            List<float> peaks = new List<float>();
            // peak holds the highest point, meaning the lowest Z, since the last ground frame, so
            // a ground frame without a jump records 0.
            float peak = 0;
            for (int i = 0; i < 150; i++)
            {
                game.Step();
                peak = Math.Min(peak, defender.Position.Z);
                if (defender.Position.Z >= 0)
                {
                    peaks.Add(peak);
                    peak = 0;
                }
            }
            // A landing takes two frames on the ground, so every other entry is a jump.
            List<float> jumps = peaks.SkipWhile(p => p == 0).Where((p, i) => i % 2 == 0).ToList();
            Assert.True(jumps.Count >= 2 && jumps.All(p => p < -15));

            GameParameters.defenders = false;
            // The defenders flag stays off only until the next test's Restart.
            Assert.NotEqual("Blocked!", game.Kick(40, new Vector2(1, 0), new Vector2(0, -1)));
        }

        [Fact]
        public void Reset_PutsTheBallBackAndCreditsAGoalOnce()
        {
            int goals = Ball.Score;
            game.Kick(40, new Vector2(1, 0));
            game.ResetKick();
            // The reset returns the ball to (0, -800, 0), clears the result and credits the goal;
            // a second reset adds no goal.
            Assert.Equal(new Vector3(0, -800, 0), Ball.Position);
            Assert.Equal(goals + 1, Ball.Score);
            Assert.Equal("", game.Get<string>("result"));

            game.ResetKick();
            Assert.Equal(goals + 1, Ball.Score);
        }

        [Fact]
        public void Replay_YWithDPadLeftStepsBackThroughTheShotAndXLeaves()
        {
            SetPads(Pad(Buttons.A, 1));
            game.Step();
            SetPads(Pad());
            // A kick with no prior charge and then twenty frames of flight give the replay a path
            // to step back along.
            game.Step(20);

            SetPads(Pad(Buttons.Y));
            game.Step();
            Assert.True(game.Get<bool>("inReplay"));
            float[] ys = Enumerable.Range(0, 5).Select(i =>
            {
                // Holding Y with DPadLeft steps back each frame, so the ball's Y falls strictly
                // over five frames.
                SetPads(Pad(Buttons.Y | Buttons.DPadLeft));
                game.Step();
                return Ball.Position.Y;
            }).ToArray();
            Assert.True(ys.Zip(ys.Skip(1), (a, b) => b < a).All(back => back));

            SetPads(Pad(Buttons.X));
            game.Step();
            Assert.False(game.Get<bool>("inReplay"));
        }

        [Fact]
        public void Camera_LeftStickKickView_BTogglesViews_LeftShoulderFliesIt_RightStickPutsItBack()
        {
            SetPads(Pad(Buttons.LeftStick));
            game.Step();
            Assert.Equal(new Vector3(0, -1405, -175), game.Get<Vector3>("cameraPosition"));

            // A single press of B switches to the raised view. B held for two frames switches back
            // only once.
            game.Press(Buttons.B);
            Assert.Equal(new Vector3(9, -1600, -787), game.Get<Vector3>("cameraPosition"));
            SetPads(Pad(Buttons.B));
            game.Step(2);
            Assert.Equal(new Vector3(0, -1405, -175), game.Get<Vector3>("cameraPosition"));

            // Left shoulder with the trigger moves the camera to greater Y. Adding the right stick
            // click instead sets it to (0, -1105, -175).
            SetPads(Pad(Buttons.LeftShoulder, 1));
            game.Step(3);
            Assert.True(game.Get<Vector3>("cameraPosition").Y > -1405);

            SetPads(Pad(Buttons.LeftShoulder | Buttons.RightStick));
            game.Step();
            Assert.Equal(new Vector3(0, -1105, -175), game.Get<Vector3>("cameraPosition"));

            SetPads(Pad(Buttons.LeftShoulder, rightStick: new Vector2(1, 0)));
            game.Step(3);
            Assert.NotEqual(new Vector3(1, 0, 0), game.Get<Vector3>("cameraFront"));
        }
    }
}
