/*
 * Runs a two-player free-kick round in 3D: one pad charges and aims a shot at the net, and the
 * other moves, turns and jumps the goalkeeper while up to three defenders hop as the ball passes
 * them. Update does nothing beyond the base screen. HandleInput carries the per-frame simulation:
 * it reads the pads, steps gravity, bounces and collisions, records the ball path for instant
 * replay and sets the result text. Draw first plays the camera fly-in through Intro, then paints
 * the models and the HUD from the same shared fields. Reset ends a shot, credits a goal or save
 * from the flags the frame logic set, and puts the bodies back on their spots.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace FreaKicK
{
    class FreaKick:GameScreen
    {

        //General Declarations
        ContentManager content;
        SpriteFont gameFont, resultFont;
        Vector3 cameraPosition;
        /// <summary>
        /// Shared by GetRandomColor and the defenders' jump strength in Jump.
        /// </summary>
        static Random randomize = new Random();
        bool intro = true;
        SpriteBatch text;
        SpriteFont goalText;
        /// <summary>
        /// Unit view direction steered by UpdateCamera; it starts looking along +X.
        /// </summary>
        Vector3 cameraFront = new Vector3(1, 0, 0);
        /// <summary>
        /// B state from the previous frame, so holding B toggles the view only once.
        /// </summary>
        bool switchHeld = false;
        Random random = new Random();

        //Model Declaration
        Ball ball = new Ball();
        SpriteBatch onScreen;
        Texture2D powerTex, replayTex;
        Defender def1 = new Defender();
        Defender def2 = new Defender();
        Defender def3 = new Defender();
        Goalie goalie = new Goalie();
        /// <summary>
        /// Working copy of the keeper's position that HandleInput clamps and steers before writing
        /// it back to goalie.Position; LoadContent seeds it after Reset.
        /// </summary>
        Vector3 goaliePos = new Vector3();
        Stadium stadium = new Stadium();
        Net net = new Net();

        //3D Variable Declarations
        bool ballKicked = false;
        /// <summary>
        /// Set by Shoot and cleared once the ball's Z reaches 0 or more, or by Reflect; right-stick
        /// steering works only while it is set.
        /// </summary>
        bool inAir = false;
        /// <summary>
        /// goalScored and saved record this shot's outcome; Reset turns them into points and then
        /// clears them.
        /// </summary>
        bool goalScored = false;
        bool saved = false;
        /// <summary>
        /// Charge built up from the right trigger before the kick; Shoot uses it as the forward (Y)
        /// speed.
        /// </summary>
        float power = 0;
        /// <summary>
        /// Pixel width of the red power bar, recomputed from power while charging.
        /// </summary>
        int powerWidth;
        /// <summary>
        /// Scratch vector that Shoot fills and hands to the ball.
        /// </summary>
        Vector3 velocity = new Vector3();

        //Replay List + Result
        List<Vector3> replay = new List<Vector3>();
        /// <summary>
        /// Index into replay: the last recorded frame while recording, then the frame stepped to
        /// during replay; it also sizes the yellow replay bar.
        /// </summary>
        int replayCount = 0;

        /// <summary>
        /// Suspends physics and collisions while the shooter scrubs through the recorded path.
        /// </summary>
        bool inReplay = false;
        /// <summary>
        /// Shown on screen when not empty; an empty string also means the shot is still undecided,
        /// which keeps the defenders jumping.
        /// </summary>
        string result = "";
        
        /// <summary>
        /// Disconnect message drawn near the bottom of the screen; it is cleared on each frame that
        /// a pad is found connected.
        /// </summary>
        string error = "";

        //Sounds
        SoundEffect cheer, miss, save, bgMusic, kick;
        /// <summary>
        /// Lets only the first outcome sound of a shot play; Reset clears it.
        /// </summary>
        bool soundPlaying = false;

        //GamerPicture
        Texture2D gamerPicture, gamerPicture2;

        /// <summary>
        /// Pad states for the shooter (player1) and the keeper (player2) after HandleInput assigns
        /// them and, if needed, swaps them.
        /// </summary>
        GamePadState player1 = new GamePadState(), player2 = new GamePadState();
        
        /// <summary>
        /// Constructor.
        /// </summary>
        public FreaKick()
        {
            // The screen fades in over 1.5 seconds and out over 0.5 seconds.
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        /// <summary>
        /// Set by Intro once the fly-in reaches its second stage; until then Draw's first model
        /// block skips the net, keeper, defenders and ball.
        /// </summary>
        bool loaded = false;

        
        /// <summary>
        /// Load graphics content.
        /// </summary>
        public override void LoadContent()
        {

            // The content manager is created only when none exists yet. Every asset below comes
            // from it, and UnloadContent frees them together.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            text = new SpriteBatch(ScreenManager.GraphicsDevice);
            onScreen = new SpriteBatch(ScreenManager.GraphicsDevice);

            gameFont = content.Load<SpriteFont>("Fonts/gamefont");
            ball.ThreeDModelFile = content.Load<Model>("Models/ball");
            // Defender models load only when defenders are enabled; their drawing, placement in
            // Reset and collisions are gated by the same flag.
            if (GameParameters.defenders)
            {
                def1.ThreeDModelFile = content.Load<Model>("Models/stadium/defender");
                def2.ThreeDModelFile = content.Load<Model>("Models/stadium/defender");
                def3.ThreeDModelFile = content.Load<Model>("Models/stadium/defender");
            }
            goalie.ThreeDModelFile = content.Load<Model>("Models/stadium/goalie");

            net.ThreeDModelFile = content.Load<Model>("Models/net");
            stadium.ThreeDModelFile = content.Load<Model>("Models/stadium/stadium");

            powerTex = content.Load<Texture2D>("Textures/power");
            // The replay bar reuses the power bar image and is tinted yellow when drawn.
            replayTex = content.Load<Texture2D>("Textures/power");

            goalText = content.Load<SpriteFont>("Fonts/gamefont");
            resultFont = content.Load<SpriteFont>("Fonts/Result");

            powerWidth = powerTex.Width;

            System.Threading.Thread.Sleep(100);
            
            bgMusic = content.Load<SoundEffect>("Audio/crowd");
            cheer = content.Load<SoundEffect>("Audio/goal");
            miss = content.Load<SoundEffect>("Audio/miss");
            save = content.Load<SoundEffect>("Audio/save");
            kick = content.Load<SoundEffect>("Audio/kick");

            // Default player pictures, replaced by gamer profile pictures when sign-in succeeds.
            gamerPicture = content.Load<Texture2D>("Textures/p1");
            gamerPicture2 = content.Load<Texture2D>("Textures/p2");

            // Reset places the models. Its scoring flags are still false here, so no point is
            // awarded.
            Reset();
            
            // Copy the keeper's start spot (-600, 700, 0) into the working position only after
            // Reset has set it.
            goaliePos = goalie.Position;

            // Orientation and scale adjustments for the net, ball and stadium; Reset does not
            // touch these.
            net.RotationAngle = new Vector3(0, 0, MathHelper.PiOver2);
            net.ScaleValue *= .75f;
            ball.ScaleValue *= .05f;
            stadium.ScaleValue *= 1.25f;


            // Tells the game loop to ignore the time spent loading, so the first frame is not
            // treated as a long one.
            ScreenManager.Game.ResetElapsedTime();

            stadium.RotationAngle = new Vector3(-MathHelper.PiOver2, 0, MathHelper.PiOver2);
            // Start of the fly-in, far behind the spot (Y -8250) and high up, since negative Z
            // points up in this scene; Intro walks the camera in from here.
            cameraPosition = new Vector3(22,-8250,-2040);

            // Try to load both players' profile pictures now; HandleInput retries while the
            // sign-in flags stay false.
            P1SignIn();
            P2SignIn();

            // First step of the camera fly-in; Draw keeps calling Intro until the camera leaves
            // its start region.
            Intro();

        }


        /// <summary>
        /// Unload graphics content.
        /// </summary>
        public override void UnloadContent()
        {
            // Releases every asset loaded through this screen's content manager.
            content.Unload();
        }


        /// <summary>
        /// Updates the state of the game. This method checks the GameScreen.IsActive
        /// property, so the game will stop updating when the pause menu is active,
        /// or if you tab away to a different application.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Gameplay is stepped in HandleInput and Draw, so this override only keeps the base
            // screen's transition handling.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (IsActive)
            {
            }
        }


        /// <summary>
        /// Allows the game to respond to player input. Unlike the Update method,
        /// this will only be called when the gameplay screen is active.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            if(input.PauseGame)
            {
                // Pausing pushes the pause menu without returning, so the rest of this frame's
                // input is still processed.
                ScreenManager.AddScreen(new PauseMenuScreen());
            }
            else
            {                
                if(Gamer.SignedInGamers.Count == 1 && !p1On)
                {
                    // A sign-in that appears during play retries the shooter picture; this retry
                    // is skipped on frames that open the pause menu.
                    P1SignIn();
                }
            }

            if (Gamer.SignedInGamers.Count == 2 && !p2On)
            {
                // The keeper picture is retried once two gamers are signed in.
                P2SignIn();
            }
            

            //checking if joysticks are connected and assignning them to players
            if (GamePad.GetState(PlayerIndex.One).IsConnected)
            {
                // player1 takes the first connected pad in the order One to Three, and pad Four's
                // state if none of those is connected.
                player1 = GamePad.GetState(PlayerIndex.One);
            }
            else if (GamePad.GetState(PlayerIndex.Two).IsConnected)
            {
                player1 = GamePad.GetState(PlayerIndex.Two);
            }
            else if (GamePad.GetState(PlayerIndex.Three).IsConnected)
            {
                player1 = GamePad.GetState(PlayerIndex.Three);
            }
            else
            {
                player1 = GamePad.GetState(PlayerIndex.Four);
            }

            if (GamePad.GetState(PlayerIndex.One).IsConnected && (player1 != GamePad.GetState(PlayerIndex.One)))
            {
                // player2 becomes pad One only when pad One is connected and its state differs
                // from player1's. All gameplay handling sits in the else branch below, so it runs
                // on frames where this test fails.
                player2 = GamePad.GetState(PlayerIndex.One);
            }
            else
            {
                if (GamePad.GetState(PlayerIndex.Two).IsConnected && (player1 != GamePad.GetState(PlayerIndex.Two)))
                {
                    // Otherwise player2 is the first of pads Two and Three that is connected and
                    // differs from player1, falling back to pad Four.
                    player2 = GamePad.GetState(PlayerIndex.Two);
                }
                else if (GamePad.GetState(PlayerIndex.Three).IsConnected && (player1 != GamePad.GetState(PlayerIndex.Three)))
                {
                    player2 = GamePad.GetState(PlayerIndex.Three);
                }
                else
                {
                    player2 = GamePad.GetState(PlayerIndex.Four);
                }

                if (!GameParameters.p1Shooter)
                {
                    // When player two is set as the shooter the states swap, so from here on
                    // player1 always means the shooter pad and player2 the keeper pad.
                    GamePadState temp = player1;
                    player1 = player2;
                    player2 = temp;
                }


                //checking whether joysticks are connected for the shooter
                if (player1.IsConnected)
                {
                    error = "";
                    //ball moves right and left
                    if ((ballKicked == true) && (inAir == true) && !inReplay)
                    {
                        // Steering in flight: for each frame that a full left deflection is held,
                        // 0.5 is added to both the ball's X speed and its spin. The sign is
                        // inverted.
                        ball.AddVelocity(new Vector3(-.5f * player1.ThumbSticks.Right.X, 0, 0));
                        ball.AddRotationVelocity(new Vector3(-.5f * player1.ThumbSticks.Right.X, 0, 0));
                    }

                    //bouncing


                    if (ball.Position.Z >= 0)
                    {
                        // A Z of 0 or more means the ball is on or below the ground, because lifts
                        // use negative Z; steering stops from then on.
                        inAir = false;
                    }


                    //Replay recorder

                    if ((ball.Position.Y <= net.Position.Y + 35) && (ballKicked == true) && (replayCount <= 75) && (player1.Buttons.Y != ButtonState.Pressed))
                    {
                        // The ball position is recorded each frame until the ball is 35 units past
                        // the net's Y, the shooter holds Y, or the counter passes 75. The counter
                        // is checked before each add, so at most 77 positions are kept.
                        replay.Add(ball.Position);
                        replayCount = replay.Count - 1;
                    }

                    //checking to see if goal was scored

                    if ((ball.Position.Y >= net.Position.Y + 100) && (goalScored == false))
                    {
                        // A ball 100 units beyond the net's Y with no goal counts as a miss;
                        // soundPlaying keeps the miss sound to one play per shot.
                        if (!soundPlaying) { if (GameParameters.soundOn) miss.Play(); soundPlaying = true; }
                        result = "Miss!";
                    }

                    //turbo with right trigger + update of the power bar


                    if ((player1.Triggers.Right >= 0) && (player1.Buttons.LeftShoulder != ButtonState.Pressed) && !ballKicked && (powerWidth <= 400))
                    {
                        // Each frame adds the trigger value (0 to 1) until the ball is kicked, the
                        // bar exceeds 400 pixels, or the left shoulder is held for camera control.
                        // Example: with a 100-pixel texture and the trigger fully down, power
                        // reaches 20 after 20 frames and the bar is 200 pixels wide.
                        power += player1.Triggers.Right;
                        powerWidth = (int)(powerTex.Width * power / 10);

                    }

                    if (player1.Triggers.Right == 0)
                    {
                        // Letting go of the trigger drops the charge to zero, so the shot must be
                        // fired while the trigger is still held.
                        power = 0;
                        powerWidth = 0;
                    }



                    //checking for Shooter's button press on the joystick to shoot

                    if (player1.Buttons.A == ButtonState.Pressed)
                    {
                        // A shot can start only while ballKicked is false. That holds before the
                        // first kick and again once the ball's velocity becomes exactly zero.
                        if (!ballKicked)
                        {
                            Shoot();
                            // Shoot only sets velocity, so on the kick frame the ball still sits
                            // where it lies; the kick sound plays only when that is Reset's spot
                            // (Y = -800).
                            if (ball.Position.Y == -800) { if (GameParameters.soundOn) kick.Play(); }
                        }
                    }

                    //SOP

                    if (player1.Buttons.LeftStick == ButtonState.Pressed)
                    {
                        // Preset view behind the spot; B toggles between this position and a
                        // higher one.
                        cameraPosition = new Vector3(0, -1405, -175);
                    }

                    //instant replay

                    if (player1.Buttons.Y == ButtonState.Pressed)
                    {
                        // Holding Y stops the ball and its spin and enters replay; the recorder
                        // above also pauses while Y is held.
                        result = "";
                        ball.Velocity = new Vector3();
                        ball.RotationAngleVelocity = new Vector3();
                        inReplay = true;

                        if (player1.DPad.Left == ButtonState.Pressed && replayCount >= 0)
                        {
                            // Show the current frame, then step back. On an empty list index 0
                            // throws; the exception is swallowed and the counter still moves.
                            // Example: with frames 0 to 10 and replayCount 10, five presses show
                            // 10, 9, 8, 7 and 6 and leave the counter at 5.
                            try
                            {
                                ball.Position = replay[replayCount];
                            }
                            catch { }
                            replayCount--;
                            ball.UpdateModel();
                            inReplay = true;

                        }

                        if ((player1.DPad.Right == ButtonState.Pressed) && replayCount < (replay.Count - 1) )
                        {
                            try
                            {
                                // The forward step mirrors the backward one. After stepping back
                                // to -1, the first forward press throws on replay[-1], which is
                                // swallowed, and only moves the counter back to 0.
                                ball.Position = replay[replayCount];
                            }
                            catch { }
                            replayCount++;
                            ball.UpdateModel();
                            inReplay = true;

                        }
                    }

                    if (player1.Buttons.X == ButtonState.Pressed)
                    {
                        // X leaves replay. The checks below read inReplay afterwards, so physics
                        // resume in this same frame.
                        inReplay = false;
                    }


                    //reset button on the joystick

                    if (player1.Buttons.RightShoulder == ButtonState.Pressed)
                    {
                        // Reset runs on every frame the shoulder is held, but it clears the
                        // outcome flags on the first call, so a goal or save is credited only
                        // once.
                        Reset();
                    }


                    //switch between angles

                    if (player1.Buttons.B == ButtonState.Pressed && !switchHeld)
                    {
                        // Each new press of B toggles between two fixed views, using X == 9 to
                        // tell which one is active.
                        if (cameraPosition.X != 9)
                        {
                            cameraPosition = new Vector3(9, -1600, -787);
                        }

                        else
                        {

                            cameraPosition = new Vector3(0, -1405, -175);
                        }
                    }
                    switchHeld = player1.Buttons.B == ButtonState.Pressed;

                    //random defender jumping mechanism. They jump periodically for independently
                    if ((ball.Position.Y >= -250) && (ball.Position.Y <= 20) && (!inReplay) && result == "")
                    {

                        // Defenders stand at Y -100. While the ball is between Y -250 and 20, the
                        // shot is undecided and no replay is running, each grounded defender
                        // starts a jump of random strength.
                        Jump(def1);
                        Jump(def2);
                        Jump(def3);
                    }

                    // Gravity is applied to the defenders every frame, so a jump started above
                    // finishes even after the ball has passed.
                    Fall(def1);
                    Fall(def2);
                    Fall(def3);



                    if (!inReplay)
                    {

                        //checking for collision between goalie and ball. If there is a collision, it reflects off the goalie
                        if (ball.Collision(goalie))
                        {
                            // The goalie check runs before the net check. If the ball also touches
                            // the net in the same frame, the net check sets result last.
                            Reflect();
                            saved = true;
                            result = "SAVED!";
                            if (!soundPlaying) { if (GameParameters.soundOn) save.Play(); soundPlaying = true; }

                        }


                        if (GameParameters.defenders)
                        {
                            if (ball.Collision(def1))
                            {
                                // Only a shot with a forward speed of 35 or more tips the defender
                                // back by 60 degrees about Y; the first defender is also pushed
                                // forward and upward.
                                if (ball.Velocity.Y >= 35)
                                {
                                    def1.RotationAngle = new Vector3(0, -MathHelper.Pi / 3, 0);
                                    def1.AddVelocity(new Vector3(0, .5f, -3));
                                }

                                // Every defender hit reflects the ball and then adds 3 to its Z
                                // speed, which sends it downward.
                                Reflect();
                                result = "Blocked!";
                                ball.AddVelocity(new Vector3(0, 0, 3));
                            }

                            if (ball.Collision(def2))
                            {
                                if (ball.Velocity.Y >= 35)
                                {
                                    def2.RotationAngle = new Vector3(0, -MathHelper.Pi / 3, 0);
                                }

                                Reflect();
                                result = "Blocked!";
                                ball.AddVelocity(new Vector3(0, 0, 3));
                            }

                            if (ball.Collision(def3))
                            {
                                if (ball.Velocity.Y >= 35)
                                {
                                    def3.RotationAngle = new Vector3(0, -MathHelper.Pi / 3, 0);
                                }

                                Reflect();
                                result = "Blocked!";
                                ball.AddVelocity(new Vector3(0, 0, 3));
                            }
                        }
                        //check for collision between net and ball.
                        if (ball.CheckForCollision(net))
                        {
                            // A net hit between X -680 and -350 counts as a goal; outside that
                            // span it reads "So Close!" with the miss sound.
                            if ((ball.Position.X <= -350) && (ball.Position.X >= -680))
                            {
                                if (ball.Position.Y >= net.Position.Y + 30)
                                {

                                    // Once the ball is 30 units past the net's Y, it stops moving
                                    // forward and sideways and drops with a Z speed of 5.
                                    ball.Velocity = new Vector3(0, 0, 5);
                                    ball.RotationAngleVelocity = new Vector3(0, 0, 0);
                                }
                                goalScored = true;
                                result = "GOAL!";
                                if (!soundPlaying) { if (GameParameters.soundOn) cheer.Play(); soundPlaying = true; }

                            }
                            else
                            {
                                if (!soundPlaying) { if (GameParameters.soundOn) miss.Play(); soundPlaying = true; }
                                result = "So Close!";

                            }
                        }



                        // Two gravity steps per frame double the fall rate: while the ball is at
                        // or above ground, each frame adds 2 × 0.1962 = 0.3924 to its downward
                        // speed.
                        BallFall();
                        BallFall();
                        if (ball.Velocity == Vector3.Zero)
                        {
                            // An exactly zero velocity clears ballKicked, so A can start a new
                            // shot from wherever the ball rests.
                            ballKicked = false;
                        }

                        ball.UpdateModel();
                    }

                    //for player two controls
                    if (player2.IsConnected)
                    {
                        error = "";

                        // temp holds the keeper's current rotation, so both triggers adjust the
                        // same copy before it is written back.
                        Vector3 temp = goalie.RotationAngle;

                        //left to right movement for goalie
                        if ((goaliePos.X <= -250) && (goaliePos.X >= -800))
                        {
                            // Inside X -800 to -250, the stick moves the keeper 4 units per frame
                            // at full deflection (inverted) and keeps the current Z, so a jump is
                            // not cancelled. Past a limit, only the working position is nudged 10
                            // units back. For example, -248 becomes -258, and the next frame's
                            // in-range branch writes it to the model.
                            goaliePos.X -= player2.ThumbSticks.Left.X * 4;
                            goaliePos.Z = goalie.Position.Z;
                            goalie.Position = goaliePos;
                        }
                        else if (goaliePos.X >= -250)
                        {
                            goaliePos.X -= 10;
                        }
                        else if (goaliePos.X <= -800)
                        {
                            goaliePos.X += 10;
                        }


                        //vertical jump
                        if (player2.Buttons.A == ButtonState.Pressed)
                        {
                            // A starts a jump only when the keeper is on the ground; GoalieFall
                            // lands it.
                            GoalieJump();
                        }

                        //left goalie rotation
                        if (temp.Y >= -Math.PI / 2)
                        {
                            // Each trigger turns the keeper by up to 0.1 radian per frame. Turning
                            // stops once the angle passes about ±π/2, though one frame may
                            // overshoot by up to 0.1.
                            temp.Y -= player2.Triggers.Left / 10;
                            goalie.RotationAngle = temp;
                        }

                        //right goalie rotation
                        if (temp.Y <= Math.PI / 2)
                        {

                            temp.Y += player2.Triggers.Right / 10;
                            goalie.RotationAngle = temp;
                        }

                        // This runs on every frame with a keeper pad, so a jump continues whether
                        // or not A is still held.
                        GoalieFall();
                    }
                    else
                    {
                        // Without a keeper pad, the default keeper picture returns and the message
                        // is shown; the shooter's logic above has still run.
                        P2SignOut();
                        error = "Goal Keeper Disconnected";
                    }
                }//for player 1 if statement
                else
                {

                    //restore the kicker's default picture when controller is disconnected
                    P1SignOut();
                    // With the shooter pad lost, no ball or keeper logic runs this frame, and the
                    // default picture and message take over.
                    error = "Kicker Disconnected";

                }

                if (player1.Buttons.Back == ButtonState.Pressed)
                {
                    // Back on either pad pushes the in-game options screen.
                    ScreenManager.AddScreen(new InGameOptions());
                }

                if (player2.Buttons.Back == ButtonState.Pressed)
                {
                    ScreenManager.AddScreen(new InGameOptions());
                }
            }




        }


        /// <summary>
        /// Draws the gameplay screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Only the color target is cleared, to white.
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.White, 0, 0);

            if (intro)
            {
                // The fly-in continues while the camera stays at X ≥ 0, Y ≤ -1405 and Z ≤ -175.
                // From the start (22, -8250, -2040), X drops by 1 per step. After 23 Intro steps,
                // counting the one in LoadContent, X is -1, so the next Draw ends the intro with
                // the camera at (-1, -2580, -890).
                if ((cameraPosition.X >= 0) && (cameraPosition.Y <= -1405) && (cameraPosition.Z <= -175))
                {
                    Intro();

                }
                else { intro = false; }


            }


            //camera movement
            if (player1.Buttons.LeftShoulder == ButtonState.Pressed)
            {
                // Holding the left shoulder hands the sticks and triggers to free camera control;
                // the same button stops power charging in HandleInput.
                UpdateCamera(gameTime);
            }

            //Drawing the models
            stadium.DrawTheModel(cameraPosition);
            // Draw order depends on the ball's position. Before the net line (Y below net + 10),
            // the net and keeper are drawn first; the ball is drawn after the defenders until it
            // passes their Y, and before them afterwards.
            if (loaded)
            {

                if (ball.Position.Y < net.Position.Y + 10)
                {
                    net.DrawTheModel(cameraPosition);
                    goalie.DrawTheModel(cameraPosition);
                    if (ball.Position.Y <= def1.Position.Y)
                    {
                        if (GameParameters.defenders)
                        {
                            def1.DrawTheModel(cameraPosition);
                            def2.DrawTheModel(cameraPosition);
                            def3.DrawTheModel(cameraPosition);
                        }
                        ball.BallDraw(cameraPosition);
                    }
                    else
                    {
                        ball.BallDraw(cameraPosition);
                        if (GameParameters.defenders)
                        {
                            def1.DrawTheModel(cameraPosition);
                            def2.DrawTheModel(cameraPosition);
                            def3.DrawTheModel(cameraPosition);
                        }
                    }
                }

            }

            // Once the ball is past the net line it is drawn first, and only up to 50 units beyond
            // the net's Y. This block does not check loaded.
            if (ball.Position.Y >= net.Position.Y + 10)
            {
                if (ball.Position.Y <= net.Position.Y + 50)
                {
                    ball.BallDraw(cameraPosition);
                }
                net.DrawTheModel(cameraPosition);
                goalie.DrawTheModel(cameraPosition);
                if (GameParameters.defenders)
                {
                    def1.DrawTheModel(cameraPosition);
                    def2.DrawTheModel(cameraPosition);
                    def3.DrawTheModel(cameraPosition);
                }
            }


            //Drawing the power bar
            onScreen.Begin();

            // Outside replay, the red bar shows the charge. In replay, a yellow bar at x 400 grows
            // 2 pixels per frame index (replayCount 40 gives 80 pixels), with a black shadow under
            // the red caption.
            if (!inReplay)
            {
                onScreen.Draw(powerTex, new Rectangle(50, 40, powerWidth, powerTex.Height), Color.Red);
            }
            else
            {
                onScreen.Draw(replayTex, new Rectangle(400, 40, replayCount*2, powerTex.Height), Color.Yellow);
                onScreen.DrawString(gameFont, "Instant Replay", new Vector2(20, 20), Color.Black);
                onScreen.DrawString(gameFont, "Instant Replay", new Vector2(19, 19), Color.Red);
            }

            // ball.Score counts goals and goalie.Score counts saves; both are incremented only in
            // Reset.
            onScreen.DrawString(gameFont, "Goals: " + ball.Score, new Vector2(1000, 20), Color.Black);
            onScreen.Draw(gamerPicture, new Rectangle(960, 30, 32, 32), Color.White);

            onScreen.DrawString(gameFont, "Saves: " + goalie.Score, new Vector2(1000, 60), Color.Black);
            onScreen.Draw(gamerPicture2, new Rectangle(960, 70, 32, 32), Color.White);


            onScreen.DrawString(gameFont, error, new Vector2(450, 600), Color.Black);

            onScreen.End();

            // The result text gets a new random color every frame, so it flickers while shown.
            if (result != "")
            {
                text.Begin();
                text.DrawString(resultFont, result, new Vector2(600, 500), GetRandomColor());
                text.End();

            }






            // During a transition the screen is faded toward black by the inverse of the
            // transition alpha.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);

        }

        //Vertical movement of the camera
        private void UpdateCamera(GameTime gameTime)
        {

            // Turning scales with frame time: a full stick deflection over a 16 ms frame turns the
            // view by 0.16 radian. right and up are built from world Up and the view direction.
            // With cameraFront (1, 0, 0), right is (0, 0, -1) and up is (1, 0, 0), which is the
            // horizontal part of the view.
            float dtime = (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            float pitch = -player1.ThumbSticks.Right.Y * dtime * 0.01f;
            float yaw = -player1.ThumbSticks.Right.X * dtime * 0.01f;
            Vector3 right = Vector3.Cross(Vector3.Up, cameraFront);
            Vector3 up = Vector3.Cross(right, Vector3.Up);
            Matrix rotation = Matrix.CreateFromAxisAngle(right, pitch) * Matrix.CreateFromAxisAngle(Vector3.Up, yaw);
            Vector3 temp = Vector3.TransformNormal(cameraFront, rotation);
            // A view direction is only kept while it stays on the side of the current one;
            // otherwise the old cameraFront stays.
            if (Vector3.Dot(temp, up) > 0)
            {
                // Normalizing keeps cameraFront at unit length, so the movement speed below does
                // not drift.
                cameraFront = Vector3.Normalize(temp);
            }

            if (cameraPosition.Z <= -40)
            {
                // The left stick flies along the view and strafes along right at 0.5 units per
                // millisecond of full deflection. This works only while the camera is at least 40
                // units up (Z ≤ -40); otherwise Z is set back to -50.
                cameraPosition += cameraFront * player1.ThumbSticks.Left.Y * dtime * 0.5f;
                cameraPosition -= right * player1.ThumbSticks.Left.X * dtime * 0.5f;

            }
            else
            {
                cameraPosition.Z = -50;
            }

            //camera left and right movement
            cameraPosition.Y += player1.Triggers.Right * 5;
            // Each trigger slides the camera along world Y by up to 5 units per frame.
            cameraPosition.Y -= player1.Triggers.Left * 5;

            if (player1.Buttons.RightStick == ButtonState.Pressed)
            {
                // A right stick click restores a default view looking along +X.
                cameraPosition = new Vector3(0, -1105, -175);
                cameraFront = new Vector3(1, 0, 0);
            }


        }

        //reset for score keeping
        void Reset()
        {
            // Reset puts the net, ball, keeper, stadium and, when enabled, the defenders on fixed
            // spots and clears the per-shot state. It then credits the finished shot before
            // clearing the flags, so each shot counts once. The keeper's rotation and goaliePos
            // are left as they are, so on the next input frame the keeper returns to its steered
            // X.
            net.Position = new Vector3(-500, 800, 0);
            ball.Position = new Vector3(0, -800, 0);
            if (GameParameters.defenders)
            {
                def1.Position = new Vector3(-175, -100, 0);
                def2.Position = new Vector3(-250, -100, 0);
                def3.Position = new Vector3(-100, -100, 0);
                def1.RotationAngle = new Vector3();
                def2.RotationAngle = new Vector3();
                def3.RotationAngle = new Vector3();
                def1.RotationAngleVelocity = new Vector3();
                def2.RotationAngleVelocity = new Vector3();
                def3.RotationAngleVelocity = new Vector3();
                def1.Velocity = new Vector3();
                def2.Velocity = new Vector3();
                def3.Velocity = new Vector3();
            }
            goalie.Position = new Vector3(-600, 700, 0);

            goalie.Velocity = new Vector3();

            stadium.Position = new Vector3(-2300, 850, 0);

            ball.Velocity = new Vector3();
            ball.RotationAngleVelocity = new Vector3();
            ballKicked = false;
            inAir = false;
            power = 0;
            replayCount = 0;
            replay = new List<Vector3>();
            inReplay = false;
            result = "";

            if (goalScored)
            {
                ball.Score += 1;
            }

            if (saved)
            {
                goalie.Score += 1;
            }

            saved = false;
            goalScored = false;
            soundPlaying = false;

        }

        //intro at the beginning of the game

        void Intro()
        {
            // Each call advances the fly-in one step and then sleeps 20 ms. X falls by 1 while at
            // least 0, and Z rises by 50 while at -175 or lower. Y moves 270 toward the net while
            // at -2810 or lower, spinning the stadium 50 radians about Z on each such step.
            // Example: Y goes from -8250 to -2580 in 21 steps; the next step restores the
            // stadium's rotation and sets loaded.
            Vector3 temp = cameraPosition;

            if (cameraPosition.X >= 0)
            {
                temp.X -= 1;
            }

            if (cameraPosition.Y <= -2810)
            {
                temp.Y += 270;

                Vector3 angle = stadium.RotationAngle;
                angle.Z+= 50;
                stadium.RotationAngle = angle;
            }
            else if (cameraPosition.Y <= 1000)
            {

                stadium.RotationAngle = new Vector3(-MathHelper.PiOver2, 0, MathHelper.PiOver2);
                loaded = true;
            }

            if (cameraPosition.Z <= -175)
            {
                temp.Z += 50;
            }

            cameraPosition = temp;
            System.Threading.Thread.Sleep(20);
        }


        //colors for messages
        public Color GetRandomColor()
        {

            // Next excludes its upper bound, so each channel is 0 to 254.
            byte R = (byte)randomize.Next(0, 255);
            byte G = (byte)randomize.Next(0, 255);
            byte B = (byte)randomize.Next(0, 255);
            return new Color(R, G, B);
        }






        //ControlMethods

        bool p1On = false, p2On = false;


        private void P1SignIn()
        {
            try
            {
                // Takes the picture of the gamer signed in as PlayerIndex.One. Any exception is
                // swallowed and leaves the default picture with p1On false, so HandleInput tries
                // again.
                if (Gamer.SignedInGamers[PlayerIndex.One] != null)
                {
                    GamerProfile p1 = Gamer.SignedInGamers[PlayerIndex.One].GetProfile();

                    gamerPicture = p1.GamerPicture;
                    
                        p1On = true;
                }
            }
            catch
            {
            }
        }

        private void P1SignOut()
        {
            // ContentManager returns the already loaded default asset, so repeated sign-outs do
            // not reload the file.
            gamerPicture = content.Load<Texture2D>("Textures/p1");
            p1On = false;
        }

        private void P2SignIn()
        {
            try
            {
                // Checks the last signed-in gamer's picture but reads gamer index 1. With a single
                // gamer the second lookup throws, the catch leaves p2On false, and HandleInput
                // retries once two gamers are signed in.
                if (Gamer.SignedInGamers[Gamer.SignedInGamers.Count - 1].GetProfile().GamerPicture != null)
                {
                    GamerProfile p2 = Gamer.SignedInGamers[1].GetProfile();
                    gamerPicture2 = p2.GamerPicture;
                    p2On = true;
                    
                }
            }
            catch
            {
            }
        }

        private void P2SignOut()
        {
            gamerPicture2 = content.Load<Texture2D>("Textures/p2");
            p2On = false;
        }

        //jump for goalie
        void GoalieJump()
        {
            // A Z speed of -3 lifts the keeper; gravity of 0.1962 per frame cancels that speed
            // after about 16 frames (3 / 0.1962 ≈ 15.3).
            if (!goalie.IsJumping)
            {
                goalie.AddVelocity(new Vector3(0, 0, -3));
                goalie.UpdateModel();
                goalie.IsJumping = true;
            }
        }

        //fall of goalie
        void GoalieFall()
        {
            // Gravity accumulates while the keeper is at or above ground. Once Z turns positive,
            // the keeper is snapped to 0, stopped and allowed to jump again.
            float gravity = .196200f;

            if (goalie.IsJumping)
            {
                if (goalie.Position.Z <= 0)
                {
                    goalie.AddVelocity(new Vector3(0, 0, gravity));
                    goalie.UpdateModel();
                }
                else
                {
                    Vector3 hold = goalie.Position;
                    hold.Z = 0;
                    goalie.Position = hold;
                    goalie.Velocity = new Vector3();
                    goalie.IsJumping = false;
                }
            }
        }

        //defender's  jump
        void Jump(Defender defender)
        {
            if (!defender.IsJumping)
            {
                // Next(3, 6) picks 3, 4 or 5, so each defender leaps with its own random strength;
                // a defender already in the air is not boosted again.
                defender.AddVelocity(new Vector3(0, 0, -randomize.Next(3, 6)));
                defender.UpdateModel();
                defender.IsJumping = true;
            }
        }

        //defender's fall
        void Fall(Defender defender)
        {
            // Same landing rule as GoalieFall: gravity while at or above ground, then a snap to Z
            // 0 that re-enables Jump.
            float gravity = .196200f;

            if (defender.IsJumping)
            {
                if (defender.Position.Z <= 0)//player kick height from ground (real height= 0)
                {
                    defender.AddVelocity(new Vector3(0, 0, gravity));
                    defender.UpdateModel();
                }
                else
                {
                    Vector3 hold = defender.Position;
                    hold.Z = 0;//return player to ground to jump again
                    defender.Position = hold;
                    defender.Velocity = new Vector3();
                    defender.IsJumping = false;
                }
            }
        }

        //fall for ball
        void BallFall()
        {
            // Only a kicked ball gets gravity: while its Z is 0 or less, its downward speed grows
            // by 0.1962 per call. Once it is below ground and still falling, it bounces.
            float gravity = .196200f;
            Vector3 hold = ball.Velocity;

            if (ballKicked)
            {
                if (ball.Position.Z <= 0)
                {
                    hold.Z += gravity;
                    ball.Velocity = hold;
                }
                else if (hold.Z > 0)
                {
                    // Only a ball still moving down bounces, so one still below ground after its
                    // bounce is not turned back down by the second call.
                    Bounce();
                }
            }
        }

        //bounce
        void Bounce()
        {
            Vector3 vel = ball.Velocity;

            // A bounce keeps 30% of the sideways speed and 80% of the forward speed, and reverses
            // half of the vertical speed. For example, (10, 20, 4) becomes (3, 16, -2), which now
            // points up. The spin is set to the same vector.
            vel *= new Vector3(.3f, .8f, -.5f);

            ball.RotationAngleVelocity = vel;
            ball.Velocity = vel;
            ball.UpdateModel();
        }

        //shoot
        void Shoot()
        {
            // Forward speed is the charged power. Lift is 11 per unit of trigger, plus 3 when the
            // right stick is pushed fully up. Aim is -15 per unit of left stick X. Example: full
            // trigger, power 30 and centred sticks give (0, 30, -11).
            velocity.Y = power;

            //compose and size of vectors are being adjusted occordingly
            velocity.Z = -11 * player1.Triggers.Right + -player1.ThumbSticks.Right.Y * 3;

            velocity.X = player1.ThumbSticks.Left.X * -15;
            ball.AddRotationVelocity(velocity);
            ball.Velocity = velocity;
            ballKicked = true;
            inAir = true;

        }

        //Reflect after saving or hitting a defender or post
        void Reflect()
        {
            Vector3 vel = ball.Velocity;

            // A reflection keeps 3% of the sideways speed, sends the ball back at half its forward
            // speed and flips 30% of its vertical speed. For example, (2, 30, -5) becomes (0.06,
            // -15, 1.5). The spin is scaled by the same vector, component by component.
            vel *= new Vector3(.03f, -.5f, -.30f);

            ball.RotationAngleVelocity *= vel;
            ball.Velocity = vel;
            ball.UpdateModel();

            // Every reflection plays the save sound if no outcome sound has played yet, including
            // defender blocks.
            if (!soundPlaying) { if (GameParameters.soundOn) save.Play(); soundPlaying = true; }

            // A ball at or above ground gets one gravity step now; a ball below ground is marked
            // as no longer in flight.
            if (ball.Position.Z <= 0)
            {
                BallFall();
            }
            else
            {
                inAir = false;
            }
        }
    }
}
