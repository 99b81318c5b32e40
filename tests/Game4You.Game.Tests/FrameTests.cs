/*
 * Runs the real game loop of Game4YouClass inside a subclass, FrameGame, whose Update and Draw
 * overrides count frames, record draw times and then call a per-test step callback. Each step
 * drives the game the way a player would: it fires key handlers on the game window through
 * reflection, moves the camera, and writes what it sees into locals captured by the test. When the
 * step returns true, or after 4000 frames, the game exits and the test asserts on those locals.
 * The game runs with a one-tick target frame time, so the tests measure the game's timers in frame
 * counts. Packs are written once per process into a temporary folder, through lazily built
 * statics.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Xna.Framework;
using Raltanex.Game4You;
using Raltanex.Game4You.Beings;
using Raltanex.Game4You.Blocks;
using Raltanex.Game4You.Common.Exceptions;
using Raltanex.Game4You.Common.Types;
using Raltanex.Game4You.GameObjects;
using Raltanex.Game4You.Logic;
using Raltanex.GameCore.Elements3D;
using Raltanex.GameCore.GameUtils;
using Xunit;
using XnaKeys = Microsoft.Xna.Framework.Input.Keys;
using Texture2D = Microsoft.Xna.Framework.Graphics.Texture2D;

namespace Game4You.Game.Tests
{
    /// <summary>
    /// Tests in this collection never run alongside other collections: every game reads the same
    /// TextManager.Instance and clears shared static 3D element fields.
    /// </summary>
    [CollectionDefinition("frames", DisableParallelization = true)]
    public class FramesCollection { }

    /// <summary>
    /// Runs Game4YouClass frame by frame, as fast as it goes, on a pack of 3 main buildings (30
    /// photos in the first, a reward file) or on one with keys, a question and an enemy.
    /// </summary>
    [Collection("frames")]
    public class FrameTests
    {
        /// <summary>
        /// The pedestal test spots the touch by seeing this text as the center info text.
        /// </summary>
        const string Outro = "Well done";
        /// <summary>
        /// A new folder name on each run keeps packs from separate test processes apart.
        /// </summary>
        static readonly string Folder = Path.Combine(Path.GetTempPath(), "g4u-frames-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The pedestal test looks for a file with this name under Game4YouRootFolder after the
        /// finish, then deletes it.
        /// </summary>
        static readonly string Reward = "reward-" + Guid.NewGuid().ToString("N") + ".bin";
        /// <summary>
        /// Each byte is its index wrapped to 0..255; for example index 300 holds 44.
        /// </summary>
        static readonly byte[] RewardBytes = Enumerable.Range(0, 5000).Select(i => (byte)i).ToArray();
        /// <summary>
        /// Built on its first use, inside a FrameGame constructor, so all tests on this pack share
        /// one file and one reward.
        /// </summary>
        static readonly Lazy<string> Pack = new Lazy<string>(() =>
        {
            // The folder must exist before the reward is written; WritePack only creates it
            // afterwards.
            Directory.CreateDirectory(Folder);
            string reward = Path.Combine(Folder, Reward);
            File.WriteAllBytes(reward, RewardBytes);
            return WritePack("pack.g4u", new WorldContainerData { buildingsCount = 3, FinishFilePath = reward }, 30);
        });

        /// <summary>
        /// 3 main and 2 secondary buildings (their keys open the third main building), a question
        /// on the first building's way on and one enemy.
        /// </summary>
        static readonly Lazy<string> KeysPack = new Lazy<string>(() =>
            WritePack("keys.g4u", new WorldContainerData { buildingsCount = 3, secondaryBuildingsCount = 2, enemiesCount = 1 }, 1, "FOUR"));

        /// <summary>
        /// Adds one content group per building, main buildings first and then secondary ones. The
        /// first building gets firstPictures pictures and every other building gets one. The
        /// optional question and answer go on the first building.
        /// </summary>
        static string WritePack(string name, WorldContainerData data, int firstPictures, string doorAnswer = null)
        {
            Directory.CreateDirectory(Folder);
            data.TextIntro = "Intro";
            data.TextOutro = Outro;
            data.Author = "Tests";
            // For KeysPack this makes 5 groups, and indices 3 and 4 are flagged secondary.
            for (int i = 0; i < data.buildingsCount + data.secondaryBuildingsCount; i++)
            {
                var group = new CustomBuildingContentGroup(data) { BuildingIndex = i, IsSecondaryBuilding = i >= data.buildingsCount };
                // Pack gives building 0 its 30 pictures here; the Png argument 20 + p differs for
                // each picture.
                for (int p = 0; p < (i == 0 ? firstPictures : 1); p++)
                    group.BuildingTexturesData.Add(GameFixture.Png(20 + p));
                data.Content.Add(group);
            }
            // Only Content[0] carries a question, so the question test finds a single door with
            // questions.
            if (doorAnswer != null)
            {
                data.Content[0].DoorQuestion = "Two plus two?";
                data.Content[0].DoorAnswer = doorAnswer;
            }
            string pack = Path.Combine(Folder, name);
            WorldContainerData.ToFile(data, pack, null);
            return pack;
        }

        /// <summary>
        /// Forwards frames to the test: after each base Update it counts the frame and asks the
        /// step whether to stop. After each base Draw it stores the stopwatch time.
        /// </summary>
        class FrameGame : Game4YouClass
        {
            readonly Func<FrameGame, bool> step;
            public int Frames;
            /// <summary>
            /// One entry per drawn frame, so the F1 test can use a list index as a frame number.
            /// </summary>
            public readonly List<long> DrawTicks = new List<long>();
            readonly Stopwatch clock = Stopwatch.StartNew();

            /// <param name="step">Runs after each Update; true ends the game.</param>
            public FrameGame(Func<FrameGame, bool> step, string pack = null) : base(pack ?? Pack.Value, new GameSettings { VisibleDistance = 300f, MouseSensitivity = 0.3f, SoundVolume = 1f })
            {
                this.step = step;
                // The shared 3D elements are statics bound to the first game of the process: each test game makes its own.
                foreach (FieldInfo field in typeof(Game4YouClass).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
                    if (typeof(BaseElement3D).IsAssignableFrom(field.FieldType))
                        field.SetValue(null, null);
                // The F1 test checks that the debug line reports this size as "SCREEN: 480x300".
                screenWidth = 480;
                screenHeight = 300;
            }

            protected override void Initialize()
            {
                base.Initialize();
                // With a one-tick target, each Update adds almost no game time and the loop never
                // waits, so frames follow one another as fast as the machine allows.
                TargetElapsedTime = TimeSpan.FromTicks(1);
            }

            protected override void Update(GameTime gameTime)
            {
                base.Update(gameTime);
                Frames++;
                // The cap ends a run whose step never returns true. The test's assertions then
                // report what went wrong.
                if (step(this) || Frames > 4000)
                    Exit();
            }

            protected override void Draw(GameTime gameTime)
            {
                base.Draw(gameTime);
                DrawTicks.Add(clock.ElapsedTicks);
            }

            /// <summary>
            /// Reads a private instance field of Game4YouClass by name. A wrong name makes GetField
            /// return null, and a wrong T fails the cast.
            /// </summary>
            public T Field<T>(string name)
            {
                return (T)typeof(Game4YouClass).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this);
            }

            public WorldContainer World { get { return Field<WorldContainer>("worldContainer"); } }

            /// <summary>
            /// The intro counts as running while either the camera flight or the intro text is
            /// still working.
            /// </summary>
            public bool IntroWorking { get { return Field<CosMovement>("introMovement").Working || Field<IntroOutroText>("introOutro").Working; } }

            /// <summary>
            /// Presses or releases a key in the game window.
            /// </summary>
            public void Key(XnaKeys key, bool down)
            {
                // Takes the last open form named GameForm and calls the protected OnKeyDown or
                // OnKeyUp on it, so the game's own key handlers run without real input. XNA key
                // values equal the Windows key codes that WinForms Keys uses; W is 87 in both.
                Form form = Application.OpenForms.Cast<Form>().Last(f => f.GetType().Name == "GameForm");
                typeof(Control).GetMethod(down ? "OnKeyDown" : "OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { new KeyEventArgs((Keys)(int)key) });
            }

            /// <summary>
            /// Called on every step: it presses on frame at, releases on frame at + 1 and does
            /// nothing otherwise. Tap(Escape, 1) presses on frame 1 and releases on frame 2.
            /// </summary>
            public void Tap(XnaKeys key, int at)
            {
                if (Frames == at || Frames == at + 1)
                    Key(key, Frames == at);
            }
        }

        [Fact]
        public void IntroEndsByItselfAndLeavesThePlayerInTheFirstBuilding()
        {
            int introEnd = 0;
            using (var game = new FrameGame(g =>
            {
                // Keeps the first frame on which neither part of the intro is working.
                if (introEnd == 0 && !g.IntroWorking)
                    introEnd = g.Frames;
                // Sixty more frames after that let the player settle before the checks.
                return introEnd > 0 && g.Frames == introEnd + 60;
            }))
            {
                game.Run();
                // 300 + 600 + 300 black frames, then the 1200 frames of the title; the flight lands with them.
                Assert.InRange(introEnd, 2300, 2600);
                // The camera must end inside the inner box of the first building, be attached to
                // it and have full health.
                Assert.True(WorldGenerationTests.Inside(game.World.BuildingBlocks.First().InnerBoundingBox, game.CurrentPlayer.Camera.Position));
                Assert.Same(game.World.BuildingBlocks.First(), game.CurrentPlayer.CurrentBuilding);
                Assert.Equal(100, game.CurrentPlayer.Health);
            }
        }

        [Fact]
        public void AFatalFallEndsInTheBuildingWithFullHealthAfterTheFade()
        {
            int death = 0, reset = 0;
            using (var game = new FrameGame(g =>
            {
                // Escape on frame 1 ends the intro at once, as in the other tests.
                g.Tap(XnaKeys.Escape, 1);
                RandomBuildingBlock first = g.World.BuildingBlocks.First();
                // On frame 5 the camera is put 100 units above the middle of the first building's
                // inner box, high enough for a fall that kills.
                if (g.Frames == 5)
                    g.CurrentPlayer.Camera.Position = Game3DUtils.CenterOfBoundingBox(first.InnerBoundingBox) + new Vector3(0, 100, 0);
                if (death == 0 && g.CurrentPlayer.Health == 0)
                    death = g.Frames;
                // The run stops on the first frame after the death with health back at 100.
                if (death > 0 && g.CurrentPlayer.Health == 100)
                    reset = g.Frames;
                return reset > 0;
            }))
            {
                game.Run();
                Assert.InRange(death, 6, 200);
                // The fade draws 241 frames before it resets the player.
                Assert.InRange(reset - death, 235, 250);
                // After the reset, the player must be inside its current building and the camera
                // must be free to move again.
                Assert.True(WorldGenerationTests.Inside(game.CurrentPlayer.CurrentBuilding.ThisBoundingBox.Value, game.CurrentPlayer.Camera.Position));
                Assert.False(game.CurrentPlayer.Camera.LockTranslation);
            }
        }

        [Fact]
        public void TouchingThePedestalShowsTheOutroExtractsTheRewardAndEndsTheGame()
        {
            int touched = 0;
            string shown = null, rewardPath;
            using (var game = new FrameGame(g =>
            {
                g.Tap(XnaKeys.Escape, 1);
                // W stays held from frame 5 until the outro text appears, so the player walks into
                // the pedestal.
                if (g.Frames == 5)
                {
                    // Beside the pedestal, facing it, and walking on.
                    g.CurrentPlayer.Camera.Position = g.World.GameBlocks.OfType<PedestalBlock>().Single().GameObjects[0].Position + new Vector3(0, 3.2f, 3);
                    g.Key(XnaKeys.W, true);
                }
                if (touched == 0 && TextManager.Instance.Info_CenterText == Outro)
                {
                    touched = g.Frames;
                    // The line above the outro is read on the same frame the outro appears.
                    shown = TextManager.Instance.Info_AboveCenterText;
                    g.Key(XnaKeys.W, false);
                }
                // The step never ends the run: the game exits on its own after the finish fade, or
                // at the frame cap.
                return false;
            }))
            {
                game.Run();
                // rewardPath is assigned here so the file can still be deleted after the game is
                // disposed.
                rewardPath = Path.Combine(game.CurrentPlayer.Settings.Game4YouRootFolder, Reward);
                Assert.InRange(touched, 6, 60);
                Assert.StartsWith("Game over", shown);
                // The finish fade runs 541 frames, then the game exits by itself.
                Assert.InRange(game.Frames - touched, 535, 560);
                // The extracted file must match the reward bytes packed into the world byte for
                // byte.
                Assert.Equal(RewardBytes, File.ReadAllBytes(rewardPath));
            }
            File.Delete(rewardPath);
        }

        [Fact]
        public void F1ShowsTheFrameRateAndTheWorldCounts()
        {
            // Each change of the top-left debug line, paired with the number of frames drawn when
            // it appeared.
            var texts = new List<Tuple<int, string>>();
            using (var game = new FrameGame(g =>
            {
                g.Tap(XnaKeys.Escape, 1);
                // F1 is pressed on frame 10 and released on frame 11.
                g.Tap(XnaKeys.F1, 10);
                string text = TextManager.Instance.Info_LeftTopText2;
                // Only changes after frame 10 are kept, so the first entry is the text F1 brings
                // up.
                if (g.Frames > 10 && (texts.Count == 0 || texts.Last().Item2 != text))
                    texts.Add(Tuple.Create(g.DrawTicks.Count, text));
                return texts.Count == 3;
            }))
            {
                game.Run();
                Assert.StartsWith("FPS: -", texts[0].Item2);
                // The first reading spans the time before F1; the second spans exactly 100 frames.
                int drawn = texts[2].Item1;
                // Draws drawn - 101 to drawn - 1 are 100 frame intervals apart. With drawn = 250
                // that is draws 149 to 249.
                double seconds = (double)(game.DrawTicks[drawn - 1] - game.DrawTicks[drawn - 101]) / Stopwatch.Frequency;
                Match m = Regex.Match(texts[2].Item2, @"^FPS: (\d+), BLOCKS: (\d+),  GAME OBJECTS: (\d+) SCREEN: 480x300");
                Assert.True(m.Success, texts[2].Item2);
                // The reported FPS must lie within 20% of 100 frames over the measured time. For
                // 0.5 seconds that is 200, so 160 to 240.
                Assert.InRange(int.Parse(m.Groups[1].Value), 100 / seconds * 0.8, 100 / seconds * 1.2);
                // The reported block and object counts must match the world's own totals.
                Assert.Equal(game.World.GameBlocks.Count, int.Parse(m.Groups[2].Value));
                Assert.Equal(game.World.TotalGameObjects, int.Parse(m.Groups[3].Value));
            }
        }

        [Fact]
        public void AMouseMovedOnlyDownTiltsTheView()
        {
            float before = 0, after = 0;
            using (var game = new FrameGame(g =>
            {
                g.Tap(XnaKeys.Escape, 1);
                if (g.Frames == 10)
                {
                    before = g.CurrentPlayer.Camera.XRotation;
                    // Puts the cursor one pixel below the middle of the viewport, with no change
                    // across.
                    Microsoft.Xna.Framework.Input.Mouse.SetPosition(g.GraphicsDevice.Viewport.Width / 2, g.GraphicsDevice.Viewport.Height / 2 + 1);
                }
                after = g.CurrentPlayer.Camera.XRotation;
                // Stops on the first frame the pitch changes, or at frame 30 if it never does.
                return after != before || g.Frames == 30;
            }))
            {
                game.Run();
                // One pixel down turns the pitch by three quarters of the sensitivity (0.3).
                Assert.Equal(before - 0.225f, after, 4);
            }
        }

        [Fact]
        public void AWallWithSeveralPhotosChangesItsPicture()
        {
            PhotoPictureGameObject photo = null;
            List<Texture2D> textures = null;
            var shown = new List<Texture2D>();
            using (var game = new FrameGame(g =>
            {
                g.Tap(XnaKeys.Escape, 1);
                if (photo == null)
                {
                    // dynamicTextures is private, so it is read by reflection. The first photo
                    // with more than one texture is chosen; Pack's first building has 30 pictures.
                    var field = typeof(PhotoPictureGameObject).GetField("dynamicTextures", BindingFlags.NonPublic | BindingFlags.Instance);
                    photo = g.World.PhotoPictureBlocks.SelectMany(b => b.GameObjects).OfType<PhotoPictureGameObject>()
                        .First(p => ((List<Texture2D>)field.GetValue(p)).Count > 1);
                    // A copy, so the expected set stays the same whatever the game later does with
                    // the list.
                    textures = ((List<Texture2D>)field.GetValue(photo)).ToList();
                }
                // Standing at the picture keeps it in the view, so it is drawn every frame.
                g.CurrentPlayer.Camera.Position = photo.Position;
                // A new entry is added only when the shown texture changes. Two entries are the
                // first picture and the first change.
                if (shown.Count == 0 || shown.Last() != photo.Texture)
                    shown.Add(photo.Texture);
                return shown.Count == 2;
            }))
            {
                game.Run();
                Assert.Equal(2, shown.Count);
                // The new picture must be one of the photo's own textures.
                Assert.Contains(shown[1], textures);
                // Every 240..359 draws the ring turns; its first turn fades the first picture back in.
                Assert.InRange(game.Frames, 2 * 240 + 45, 2 * 360 + 50);
            }
        }

        /// <summary>
        /// Puts the player in the door's building, 3 units in from the door.
        /// </summary>
        static void StandAt(FrameGame g, BuildingDoorGameObject door)
        {
            // Single throws unless exactly one building owns the door.
            RandomBuildingBlock building = g.World.BuildingBlocks.Single(b => b.Doors.Contains(door));
            Vector3 center = Game3DUtils.CenterOfBoundingBox(door.ThisBoundingBox), inward = building.CenterPosition - center;
            // Zeroing Y keeps the step in from the door level; the 1.5 added below sets eye
            // height. For a door center (10,2,0) and building center (0,5,0), inward is (-1,0,0)
            // and the camera goes to (7,3.5,0).
            inward.Y = 0;
            inward.Normalize();
            g.CurrentPlayer.Camera.Position = center + inward * 3 + new Vector3(0, 1.5f, 0);
        }

        [Fact]
        public void KeysFromTheSecondaryBuildingsOpenTheNextMainBuildingsEntrance()
        {
            BuildingDoorGameObject door = null;
            List<DoorKeyGameObject> keys = null;
            Vector3 closed = Vector3.Zero, lockedAt = Vector3.Zero;
            string locked = null;
            int taken = 0;
            using (var game = new FrameGame(g =>
            {
                g.Tap(XnaKeys.Escape, 1);
                if (g.Frames == 5)
                {
                    // E is pressed at the only door with keys and held for the whole run, so the
                    // door is tried again later.
                    door = g.World.BuildingBlocks.SelectMany(b => b.Doors).Single(d => d.Keys.Count > 0);
                    keys = door.Keys.ToList();
                    closed = door.Position;
                    StandAt(g, door);
                    g.Key(XnaKeys.E, true);
                }
                if (door == null)
                    return false;
                if (g.Frames == 40)
                {
                    // By frame 40 the held E has met the locked door, and its message and position
                    // are read.
                    locked = TextManager.Instance.Timer_InfoText;
                    lockedAt = door.Position;
                }
                // Onto each key, from just above it.
                if (g.Frames >= 41 && g.Frames < 41 + 20 * keys.Count && (g.Frames - 41) % 20 == 0)
                    g.CurrentPlayer.Camera.Position = keys[(g.Frames - 41) / 20].Position + new Vector3(0, 2.5f, 0);
                // With 2 keys, on frame 81 the keys held are counted and the player goes back to
                // the door.
                if (g.Frames == 41 + 20 * keys.Count)
                {
                    taken = g.CurrentPlayer.Keys.Count;
                    StandAt(g, door);
                }
                // With 2 keys the run ends at frame 160, which leaves 79 frames for the door to
                // open.
                if (g.Frames == 120 + 20 * keys.Count)
                {
                    g.Key(XnaKeys.E, false);
                    return true;
                }
                return false;
            }, KeysPack.Value))
            {
                game.Run();
                Assert.Equal("You have to find all the keys", locked);
                Assert.Equal(closed, lockedAt);
                Assert.Equal(2, keys.Count);
                Assert.Equal(keys.Count, taken);
                Assert.NotEqual(closed, door.Position);
                // Opening the door uses up all the keys the player held.
                Assert.Empty(game.CurrentPlayer.Keys);
            }
        }

        [Fact]
        public void AQuestionDoorOpensOnTheRightAnswerOnly()
        {
            BuildingDoorGameObject door = null;
            Vector3 closed = Vector3.Zero, wrongAt = Vector3.Zero;
            int asked = 0;
            string question = null, wrong = null;
            using (var game = new FrameGame(g =>
            {
                g.Tap(XnaKeys.Escape, 1);
                if (g.Frames == 5)
                {
                    // The question is on the first building's door, the only door with questions
                    // in KeysPack.
                    door = g.World.BuildingBlocks.SelectMany(b => b.Doors).Single(d => d.Questions.Count > 0);
                    closed = door.Position;
                    StandAt(g, door);
                    g.Key(XnaKeys.E, true);
                }
                // Once the answer box opens, the question is read and E is released.
                if (asked == 0 && TextManager.Instance.IsInEditMode)
                {
                    asked = g.Frames;
                    question = TextManager.Instance.TextBox_TopLine;
                    g.Key(XnaKeys.E, false);
                }
                // Without a question box by frame 100, the run ends and the assertions fail.
                if (asked == 0)
                    return g.Frames == 100;
                // The box lets ten changed key states pass before it takes one, so X is held for eleven frames.
                if (g.Frames == asked + 2 || g.Frames == asked + 13)
                    g.Key(XnaKeys.X, g.Frames == asked + 2);
                // Enter submits the typed answer, which is X.
                g.Tap(XnaKeys.Enter, asked + 15);
                // Two frames after Enter, the box must say the answer is wrong and the door must
                // not have moved.
                if (g.Frames == asked + 17)
                {
                    wrong = TextManager.Instance.TextBox_BottomLine;
                    wrongAt = door.Position;
                }
                // at restarts from asked + 18 on every step, so the five taps fall on asked + 20,
                // 22, 24, 26 and 28. The run ends at asked + 88.
                int at = asked + 18;
                foreach (XnaKeys key in new[] { XnaKeys.F, XnaKeys.O, XnaKeys.U, XnaKeys.R, XnaKeys.Enter })
                    g.Tap(key, at += 2);
                return g.Frames == at + 60;
            }, KeysPack.Value))
            {
                game.Run();
                Assert.Equal("Two plus two?", question);
                Assert.Equal("Wrong answer", wrong);
                Assert.Equal(closed, wrongAt);
                // After the right answer, the text box must be closed as well as the door opened.
                Assert.False(TextManager.Instance.IsInEditMode);
                Assert.NotEqual(closed, door.Position);
            }
        }

        [Fact]
        public void EachShotTakes25AndTheFourthHitRemovesTheEnemy()
        {
            Being enemy = null;
            var enemyHealth = new List<int>();
            var playerHealth = new List<int>();
            using (var game = new FrameGame(g =>
            {
                g.Tap(XnaKeys.Escape, 1);
                if (g.Frames == 5)
                {
                    // The game's own 60 updates a second, so its shots are 200 ms apart.
                    g.TargetElapsedTime = TimeSpan.FromSeconds(1.0 / 60);
                    // KeysPack has one enemy; Single throws if the world holds any other number.
                    enemy = g.World.Beings.Single();
                    // Health is recorded after each change, for both sides.
                    enemy.HealthChanged += (s, e) => enemyHealth.Add(enemy.Health);
                    g.CurrentPlayer.HealthChanged += (s, e) => playerHealth.Add(g.CurrentPlayer.Health);
                }
                if (enemy == null)
                    return false;
                // The enemy stands 4 units ahead, in the line of fire; the player fires once it has been hit.
                Vector3 forward = g.CurrentPlayer.Camera.ViewMatrixInverted.Forward;
                forward.Normalize();
                // Moving the enemy on every frame keeps it 4 units ahead and half a unit down,
                // wherever the camera turns.
                enemy.BeingGameObject.Position = g.CurrentPlayer.Camera.Position + forward * 4 - new Vector3(0, 0.5f, 0);
                if (playerHealth.Any(h => h < 100))
                    g.Key(XnaKeys.LeftControl, !enemyHealth.Contains(0));
                return enemyHealth.Contains(0);
            }, KeysPack.Value))
            {
                game.Run();
                // The first hit the player takes costs 25.
                Assert.Equal(75, playerHealth.First(h => h < 100));
                Assert.Equal(new[] { 75, 50, 25, 0 }, enemyHealth);
                // An enemy at 0 health is no longer in the world's list of beings.
                Assert.DoesNotContain(enemy, game.World.Beings);
            }
        }

        [Fact]
        public void EscapeAsksBeforeQuittingAndEnterQuits()
        {
            string asked = null;
            int closed = 0, enter = 0;
            using (var game = new FrameGame(g =>
            {
                // The first Escape ends the intro.
                g.Tap(XnaKeys.Escape, 1);
                // A second Escape, on frame 10, opens the quit prompt, and it is read one frame
                // later.
                g.Tap(XnaKeys.Escape, 10);
                if (g.Frames == 11)
                    asked = TextManager.Instance.IsInEditMode ? TextManager.Instance.TextBox_TopLine : null;
                // The prompt lets ten changed key states pass, so Escape is held until it closes.
                if (g.Frames == 20)
                    g.Key(XnaKeys.Escape, true);
                // The first frame after 20 with no edit box is when the prompt closed; Escape is
                // released then.
                if (g.Frames > 20 && closed == 0 && !TextManager.Instance.IsInEditMode)
                {
                    closed = g.Frames;
                    g.Key(XnaKeys.Escape, false);
                }
                if (closed > 0)
                {
                    // Five frames after closing, Escape opens the prompt again, and on frame
                    // closed + 10 Enter is held to confirm.
                    g.Tap(XnaKeys.Escape, closed + 5);
                    if (g.Frames == closed + 10)
                    {
                        enter = g.Frames;
                        g.Key(XnaKeys.Enter, true);
                    }
                }
                // The game must quit on its own after Enter; reaching the frame cap would fail the
                // last assertion.
                return false;
            }))
            {
                game.Run();
                Assert.Equal("Are you sure you want to quit?", asked);
                Assert.InRange(closed, 21, 32);
                Assert.InRange(game.Frames - enter, 1, 12);
            }
        }

        [Fact]
        public void EOnAnElevatorLiftsThePlayerToItsTopAndAJumpPlatformCarriesThePlayer()
        {
            ElevatorBlock elevator = null;
            GameObject platform = null;
            float startY = 0, topY = 0;
            var steps = new List<Tuple<float, float>>();
            Vector3 last = Vector3.Zero;
            using (var game = new FrameGame(g =>
            {
                g.Tap(XnaKeys.Escape, 1);
                if (g.Frames == 5)
                {
                    // Both are placed at random rates: new worlds until one holds each.
                    WorldContainer world = g.World;
                    // Keeps building new worlds from the same data and settings until one has an
                    // elevator and a jump passage with more than two objects. A failed generation
                    // is simply tried again.
                    while (!world.GameBlocks.OfType<ElevatorBlock>().Any() || !world.GameBlocks.OfType<JumpPassageBlock>().Any(j => j.GameObjects.Count > 2))
                    {
                        try
                        {
                            world = new WorldContainer(g, g.Field<WorldContainerData>("containerData"), g.Field<GameSettings>("settings"));
                        }
                        catch (WorldGenerationException)
                        {
                        }
                    }
                    // Swaps the new world into the game's private field, so the following frames
                    // play in it.
                    typeof(Game4YouClass).GetField("worldContainer", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(g, world);
                    elevator = world.GameBlocks.OfType<ElevatorBlock>().First();
                    Vector3 center = Game3DUtils.CenterOfBoundingBox(elevator.GameObjects[0].ThisBoundingBox);
                    // The player stands on the elevator's first object, 3.05 units above its top.
                    g.CurrentPlayer.Camera.Position = new Vector3(center.X, elevator.GameObjects[0].ThisBoundingBox.Max.Y + 3.05f, center.Z);
                }
                g.Tap(XnaKeys.E, 15);
                if (g.Frames == 16)
                    startY = g.CurrentPlayer.Camera.Position.Y;
                // Runs once: on the first frame the elevator reports Top, the lift height is kept
                // and the player moves onto a platform.
                if (elevator != null && elevator.State == ElevatorBlock.ElevatorState.Top && platform == null)
                {
                    topY = g.CurrentPlayer.Camera.Position.Y;
                    // The first moving platform of a jump passage (the two ends are fixed floors).
                    platform = g.World.GameBlocks.OfType<JumpPassageBlock>().First(j => j.GameObjects.Count > 2).GameObjects[2];
                    Vector3 center = Game3DUtils.CenterOfBoundingBox(platform.ThisBoundingBox);
                    g.CurrentPlayer.Camera.Position = new Vector3(center.X, platform.ThisBoundingBox.Max.Y + 2.9f, center.Z);
                    // Clearing last keeps the jump from the elevator out of the steps.
                    last = Vector3.Zero;
                }
                if (platform != null)
                {
                    // Holds the platform's Y and the camera's Y together, so each step compares
                    // how far both moved. A zero last means there is no earlier reading.
                    Vector3 now = new Vector3(platform.Position.Y, g.CurrentPlayer.Camera.Position.Y, 0);
                    if (last != Vector3.Zero)
                        steps.Add(Tuple.Create(now.X - last.X, now.Y - last.Y));
                    last = now;
                }
                return steps.Count == 60 || g.Frames == 1000;
            }))
            {
                game.Run();
                Assert.Equal(ElevatorBlock.ElevatorState.Top, elevator.State);
                // The lift must match the elevator's grid rows times 5, give or take 1. From grid
                // Y 1 to 3 that is 10, so 9 to 11.
                Assert.InRange(topY - startY, (elevator.EndGridPosition.Y - elevator.StartGridPosition.Y) * 5 - 1, (elevator.EndGridPosition.Y - elevator.StartGridPosition.Y) * 5 + 1);
                Assert.Equal(60, steps.Count);
                // On every step the camera must move as far as the platform, to three decimals, so
                // the player rides it.
                Assert.All(steps, s => Assert.Equal(s.Item1, s.Item2, 3));
                // The total movement must exceed 0.3, so the platform really moved during the 60
                // steps.
                Assert.True(steps.Sum(s => Math.Abs(s.Item1)) > 0.3f);
            }
        }
    }
}
