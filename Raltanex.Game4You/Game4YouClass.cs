/*
 * Runs the XNA game loop for one world. LoadContent reads the world data file and builds the
 * Player and WorldContainer behind a loader form, then starts the intro text and the camera
 * flight. Update polls the keyboard and mouse, and handles one-shot keys by comparing the whole
 * keyboard state with the previous frame's. It drives the camera and shooting, then updates the
 * world, unless text edit mode or the intro flight is active. Draw renders the skybox, the world,
 * the intro text, the optional FPS overlay and the text layer. RefreshProjection rebuilds both
 * projections on every resize, and an aspectRatio of zero or less makes Update and Draw skip the
 * frame.
 */
#region Using directives

using System;
using System.Linq;
using Raltanex.Game4You.Beings;
using Raltanex.Game4You.Blocks;
using Raltanex.Game4You.Common.Enums;
using Raltanex.Game4You.Common.Exceptions;
using Raltanex.Game4You.Common.Types;
using Raltanex.Game4You.Logic;
using Raltanex.Utils;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Raltanex.GameCore.Cameras;
using Raltanex.Game4YouGUI;
using Raltanex.Utils.ThreadingDelegates;
using Raltanex.GameCore.Elements3D;

#endregion

namespace Raltanex.Game4You
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game4YouClass : Game
    {
        /// <summary>
        /// Draw runs UpdateFPSInfo() through it on every 100th frame while the FPS overlay is on.
        /// </summary>
        private NTimeInvoker nTimeInvoker = new NTimeInvoker(100);


        /// <summary>
        /// Intro text shown at start. Escape stops it together with the camera flight.
        /// </summary>
        IntroOutroText introOutro;

        /// <summary>
        /// Time of the previous UpdateFPSInfo call, used to measure the span of 100 frames.
        /// </summary>
        private DateTime lastTimeStamp = DateTime.Now;

        /// <summary>
        /// Game time of the last shot, used to keep shots at least 200 ms apart.
        /// </summary>
        private TimeSpan lastShotGameTime;

        public Player CurrentPlayer { get; private set; }
        private int frameRate;

        // Ziskani aktualnho stavu hrace
        public KeyboardState FirstPlayerKeyboardState
        {
            get
            {
                return Keyboard.GetState(PlayerIndex.One);

            }
        }

        /// <summary>
        /// Each read polls the keyboard again, so Update reads fresh state every time it tests a
        /// key.
        /// </summary>
        public Keys[] FirstPlayerKeys
        {
            get
            {
                return FirstPlayerKeyboardState.GetPressedKeys();
            }
        }

        public MouseState PlayerMouseState
        {
            get
            {
                return Mouse.GetState();
            }
        }

        /// <summary>
        /// Initial back buffer size. RefreshProjection overwrites it with the real window or
        /// display size.
        /// </summary>
        public int screenWidth = 1280;
        public int screenHeight = 800;

        private GraphicsDeviceManager graphics;

        /// <summary>
        /// projection is used for drawing (45°, near 1, far 1000). cullingProjection is wider (60°)
        /// and reaches settings.VisibleDistance, and worldContainer.Draw receives it alongside
        /// projection.
        /// </summary>
        private Matrix projection, cullingProjection;

        WorldContainer worldContainer;

        float aspectRatio;

        Skybox skybox;

        Logic.CosMovement introMovement;

        private DateTime start = DateTime.Now;

        private MouseState previousMouseState;

        string containerDataFile;

        float mouseSensitivity;

        bool showFPS = false;

        float masterSoundEffectVolume = 1f;

        WorldContainerData containerData;

        GameSettings settings;

        /// <summary>
        /// Only stores the inputs and creates the GraphicsDeviceManager. XNA expects that manager
        /// to be created in the Game constructor.
        /// </summary>
        public Game4YouClass(string containerDataFile, GameSettings settings)
        {
            this.containerDataFile = containerDataFile;
            this.settings = settings;
            graphics = new GraphicsDeviceManager(this);
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            Content.RootDirectory = "Content";
            Window.ClientSizeChanged += new EventHandler<EventArgs>(Window_ClientSizeChanged);
            Window.AllowUserResizing = true;

            TextManager.Instance = new TextManager(this);
            graphics.PreferredBackBufferWidth = screenWidth;
            graphics.PreferredBackBufferHeight = screenHeight;
            // Both operands are int, so 1280 / 800 yields 1. The real ratio is set by the
            // RefreshProjection call at the end of LoadContent.
            aspectRatio = screenWidth / screenHeight;
            graphics.ApplyChanges();
            this.IsFixedTimeStep = true;
            // Fixed time step, so Update runs at EnumsConst.TARGET_FPS calls per second.
            this.TargetElapsedTime = TimeSpan.FromSeconds(1.0 / EnumsConst.TARGET_FPS);
            base.Initialize();
        }

        void Window_ClientSizeChanged(object sender, EventArgs e)
        {
            RefreshProjection();
        }

        /// <summary>
        /// A client width of zero or less, as when the window is minimized, stores -1 as a marker
        /// that Update and Draw check before doing anything. In full screen the display mode sets
        /// the buffer size. In a window the client bounds set it.
        /// </summary>
        private void RefreshProjection()
        {
            if (Window.ClientBounds.Width <= 0)
            {
                aspectRatio = -1;
                return;
            }
            if (graphics.IsFullScreen)
            {
                graphics.PreferredBackBufferWidth = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width;
                graphics.PreferredBackBufferHeight = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height;
                aspectRatio = (float)graphics.PreferredBackBufferWidth / (float)graphics.PreferredBackBufferHeight;
            }
            else
            {
                aspectRatio = (float)Window.ClientBounds.Width / (float)Window.ClientBounds.Height;
                graphics.PreferredBackBufferWidth = Window.ClientBounds.Width;
                graphics.PreferredBackBufferHeight = Window.ClientBounds.Height;
            }

            this.screenWidth = graphics.PreferredBackBufferWidth;
            this.screenHeight = graphics.PreferredBackBufferHeight;

            projection =
            Matrix.CreatePerspectiveFieldOfView(
                MathHelper.ToRadians(45),
                aspectRatio,
                1, 1000);

            cullingProjection =
            Matrix.CreatePerspectiveFieldOfView(
                MathHelper.ToRadians(60),
                aspectRatio,
                0.1f,
                settings.VisibleDistance);

            graphics.ApplyChanges();

            Viewport viewPort = this.GraphicsDevice.Viewport;
            // The cursor is recentred and the new state stored, so this jump is not read as
            // mouse-look on the next Update.
            Mouse.SetPosition(viewPort.Width / 2, this.GraphicsDevice.Viewport.Height / 2);
            previousMouseState = Mouse.GetState();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            skybox = new Skybox("SkyBoxes/SkyBox", Content);

            StaticContent.LoadContent(this, "Textures");

            GameLoaderForm loaderForm = new GameLoaderForm();
            // DoEvents lets the loader form repaint its label between the blocking load steps.
            loaderForm.Show();

            loaderForm.label1.Text = EnumsConst.TEXT_LOADING_GAME;
            System.Windows.Forms.Application.DoEvents();
            containerData = WorldContainerData.FromFile(this, containerDataFile, true, null);
            CurrentPlayer = new Player(this, new FirstPersonCamera(this), containerData);
            loaderForm.label1.Text = EnumsConst.TEXT_GENERATING_GAME;
            System.Windows.Forms.Application.DoEvents();

            // On a WorldGenerationException construction is tried once more. A second failure
            // propagates out of LoadContent.
            try
            {
                worldContainer = new WorldContainer(this, containerData, settings);
            }
            catch (WorldGenerationException)
            {
                worldContainer = new WorldContainer(this, containerData, settings);
            }

            // The intro receives the first sound block, or null when the world has none.
            introOutro = new IntroOutroText(this, worldContainer.SoundBlocks.FirstOrDefault());
            introOutro.StartIntro(containerData.TextIntro, 300, 600, 1200);
            

            introMovement = new CosMovement(this.CurrentPlayer);
            // Starts the camera flight from (12, 100, 800) down to (12, 4, -10).
            introMovement.IntroMovement(new Vector3(12, 100, 800), new Vector3(12, 4, -10),
                1200, 180, 0.16f, 60);

            loaderForm.Close();
            System.Windows.Forms.Application.DoEvents();

            // Full screen and mouse sensitivity are applied before the final RefreshProjection, so
            // the projection matches the chosen mode.
            graphics.IsFullScreen = settings.FullScreen;
            this.mouseSensitivity = settings.MouseSensitivity;

            RefreshProjection();
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
            // worldContainer is null if LoadContent never got as far as building it.
            if (worldContainer != null)
                worldContainer.Unload();
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        private KeyboardState previousKeyboardState;
        protected override void Update(GameTime gameTime)
        {
            // The window is minimized; nothing is updated.
            if (this.aspectRatio <= 0)
                return;
            TextManager.Instance.LastKeyboardState = this.FirstPlayerKeyboardState;

            // One-shot keys fire when the key is down and the whole keyboard state differs from
            // the last frame. Holding Escape alone does not repeat, but a change in any other key
            // while it is held triggers it again.
            if (FirstPlayerKeys.Contains(Keys.Escape) && FirstPlayerKeyboardState != previousKeyboardState)
            {
                // During the intro, Escape skips it and places the camera at a free spot of the
                // first building block. Otherwise it opens an exit prompt whose confirmation calls
                // Exit.
                if (introMovement.Working || introOutro.Working)
                {
                    introMovement.Stop();
                    introOutro.Stop();
                    CurrentPlayer.Camera.Position = this.worldContainer.BuildingBlocks.First().GetFreePosition(4f);
                }
                else
                {
                    if (!TextManager.Instance.IsInEditMode)
                        TextManager.Instance.StartEditMode(EnumsConst.TEXT_EXIT, () => this.Exit(), true);
                }
            }

            if (FirstPlayerKeys.Contains(Keys.F2) && FirstPlayerKeyboardState != previousKeyboardState)
            {
                // Toggles between 1 and 0. This sets SoundEffect.MasterVolume, which acts on XNA
                // sound effects and not on the MediaPlayer used by sound blocks.
                if (masterSoundEffectVolume == 0)
                {

                    masterSoundEffectVolume = 1f;
                }
                else
                {
                    masterSoundEffectVolume = 0;
                }
                SoundEffect.MasterVolume = masterSoundEffectVolume;
            }

            // Alt+Enter. Leaving full screen sizes the window to 2/3 of the display, e.g. 1920 x
            // 1080 becomes 1280 x 720. Entering full screen rebuilds the projections.
            if (FirstPlayerKeys.Contains(Keys.Enter) && FirstPlayerKeys.Contains(Keys.LeftAlt) && FirstPlayerKeyboardState != previousKeyboardState)
            {
                graphics.ToggleFullScreen();
                if (!graphics.IsFullScreen)
                {
                    graphics.PreferredBackBufferWidth = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width * 2 / 3;
                    graphics.PreferredBackBufferHeight = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height * 2 / 3;
                    graphics.ApplyChanges();
                }
                else
                {
                    RefreshProjection();
                }
            }
            if (FirstPlayerKeys.Contains(Keys.F1) && previousKeyboardState != FirstPlayerKeyboardState)
            {
                showFPS = !showFPS;
                if (showFPS)
                {
                    // This format has no placeholders, so the first toggle shows dashes until UpdateFPSInfo()
                    // fills the overlay on the next 100th frame.
                    TextManager.Instance.Info_LeftTopText2 = string.Format("FPS: -, BLOCKS: -,  GAME OBJECTS: - SCREEN: - AspectRation: -",
                    this.frameRate.ToString().RemoveDiacritics(), worldContainer.GameBlocks.Count, worldContainer.TotalGameObjects,
                    graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight, aspectRatio);
                }
                else
                {
                    TextManager.Instance.Info_LeftTopText2 = string.Empty;
                }
            }

            // In text edit mode all input goes to the TextManager. While the intro flight runs,
            // neither player input nor the world is updated.
            if (!TextManager.Instance.IsInEditMode)
            {
                if (!introMovement.Working)
                {
                    if (this.FirstPlayerKeys.Contains(Keys.LeftShift))
                    {
                        // Holding left Shift raises the camera step factor to 1.5.
                        CurrentPlayer.Camera.StepKoef = 1.5f;
                    }
                    else
                    {
                        CurrentPlayer.Camera.StepKoef = 1f;
                    }

                    // Mouse look runs when X or Y changed.
                    if (this.PlayerMouseState.X != this.previousMouseState.X || this.PlayerMouseState.Y != this.previousMouseState.Y)
                    {
                        // Deltas are measured from the cursor's last position, which is the centre
                        // after each recentring. Vertical turns use 3/4 of the sensitivity. With
                        // sensitivity 0.4 and dy = 10, RotateX receives 10 × 0.1 × 3 = 3.
                        float xDifference = this.PlayerMouseState.X - previousMouseState.X;
                        float yDifference = this.PlayerMouseState.Y - previousMouseState.Y;

                        CurrentPlayer.Camera.RotateX(yDifference * (this.mouseSensitivity / 4) * 3);
                        CurrentPlayer.Camera.RotateY(xDifference * this.mouseSensitivity);
                        CurrentPlayer.Camera.ConfirmMove();

                        Viewport viewPort = this.GraphicsDevice.Viewport;
                        // The state stored at the end of Update is read after this recentring, so
                        // the next delta again starts from the centre.
                        Mouse.SetPosition(viewPort.Width / 2, this.GraphicsDevice.Viewport.Height / 2);
                    }

                    // Arrow keys turn by the camera's fixed RotStep. W/S and the up/down arrows
                    // move along Z, A/D along X.
                    if (this.FirstPlayerKeys.Contains(Keys.Left))
                    {
                        CurrentPlayer.Camera.RotateY(-CurrentPlayer.Camera.RotStep);
                        CurrentPlayer.Camera.ConfirmMove();
                    }

                    if (this.FirstPlayerKeys.Contains(Keys.Right))
                    {
                        CurrentPlayer.Camera.RotateY(CurrentPlayer.Camera.RotStep);
                        CurrentPlayer.Camera.ConfirmMove();
                    }

                    if (this.FirstPlayerKeys.Contains(Keys.Up) || this.FirstPlayerKeys.Contains(Keys.W))
                    {
                        CurrentPlayer.Camera.MoveZ(-CurrentPlayer.Camera.MoveStep);
                    }
                    if (this.FirstPlayerKeys.Contains(Keys.Down) || this.FirstPlayerKeys.Contains(Keys.S))
                    {
                        CurrentPlayer.Camera.MoveZ(CurrentPlayer.Camera.MoveStep);
                    }
                    if (this.FirstPlayerKeys.Contains(Keys.Space))
                    {
                        CurrentPlayer.Camera.Jump();
                    }

                    if (this.FirstPlayerKeys.Contains(Keys.A))
                    {
                        CurrentPlayer.Camera.MoveX(CurrentPlayer.Camera.MoveStep);
                    }
                    if (this.FirstPlayerKeys.Contains(Keys.D))
                    {
                        CurrentPlayer.Camera.MoveX(-CurrentPlayer.Camera.MoveStep);
                    }

                    // Firing is limited to one shot per 200 ms. A shot at 1.0 s allows the next
                    // one only after 1.2 s.
                    if (this.FirstPlayerKeys.Contains(Keys.LeftControl) || this.PlayerMouseState.LeftButton == ButtonState.Pressed)
                    {
                        if ((gameTime.TotalGameTime - lastShotGameTime).TotalMilliseconds > 200)
                        {
                            lastShotGameTime = gameTime.TotalGameTime;
                            CurrentPlayer.Shoot();
                        }
                    }

                    // The world updates after the player's input has moved the camera this frame.
                    worldContainer.Update(gameTime, this.CurrentPlayer.Camera, this.FirstPlayerKeys);
                }
            }
            else
            {
                TextManager.Instance.EditModeUpdate();
            }
            base.Update(gameTime);

            // Both states are saved last, so the next frame's one-shot and mouse-look checks
            // compare against this frame.
            this.previousMouseState = PlayerMouseState;
            this.previousKeyboardState = FirstPlayerKeyboardState;
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // Skipped while the window is minimized, as in Update.
            if (this.aspectRatio <= 0)
                return;
            // The window is minimized, so drawing is skipped, as in Update.
            GraphicsDevice.Clear(Color.Black);

            // The flight waits for the intro's black phase, so it ticks with introOutro.Draw.
            if (introMovement.Working)
                introMovement.Move();

            skybox.Draw(CurrentPlayer.Camera.ViewMatrix, projection, CurrentPlayer.Camera.Position);
            // The player (HUD, shots and the death and finish fades) is drawn once the flight is over.
            worldContainer.Draw(projection, cullingProjection, !introMovement.Working);

            if (introOutro.Working)
                introOutro.Draw();

            if (showFPS)
                nTimeInvoker.Invoke(UpdateFPSInfo);

            TextManager.Instance.Draw();
            base.Draw(gameTime);
        }

        private void UpdateFPSInfo()
        {
            // The span covers the 100 frames since the previous call, e.g. 1.6 s gives 1 / 1.6 ×
            // 100 = 62 FPS. After the overlay was off, the span also includes the time it was
            // hidden, so the first value can read low.
            TimeSpan durationFrame = DateTime.Now - this.lastTimeStamp;
            this.lastTimeStamp = DateTime.Now;
            // UpdateFPSInfo runs on every 100th frame, so the duration spans 100 frames and the result is
            // multiplied by 100 to give frames per second.
            this.frameRate = (int)(1.0 / durationFrame.TotalSeconds * 100);
            TextManager.Instance.Info_LeftTopText2 = string.Format("FPS: {0:f0}, BLOCKS: {1},  GAME OBJECTS: {2} SCREEN: {3}x{4} AspectRation: {5}",
                this.frameRate.ToString().RemoveDiacritics(), worldContainer.GameBlocks.Count, worldContainer.TotalGameObjects,
                this.graphics.PreferredBackBufferWidth, this.graphics.PreferredBackBufferHeight, aspectRatio);
        }
    }
}
