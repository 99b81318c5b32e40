using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Xna.Framework;
using Raltanex.Game4You;
using Raltanex.Game4You.Blocks;
using Raltanex.Game4You.Common.Types;
using Raltanex.Game4You.GameObjects;
using Raltanex.Game4You.Logic;
using Raltanex.GameCore.Elements3D;
using Xunit;
using XnaKeys = Microsoft.Xna.Framework.Input.Keys;
using Texture2D = Microsoft.Xna.Framework.Graphics.Texture2D;

namespace Game4You.Game.Tests
{
    [CollectionDefinition("frames", DisableParallelization = true)]
    public class FramesCollection { }

    /// <summary>
    /// Runs Game4YouClass frame by frame, as fast as it goes, on a pack of 3 main buildings (30
    /// photos in the first, a reward file).
    /// </summary>
    [Collection("frames")]
    public class FrameTests
    {
        const string Outro = "Well done";
        static readonly string Folder = Path.Combine(Path.GetTempPath(), "g4u-frames-" + Guid.NewGuid().ToString("N"));
        static readonly string Reward = "reward-" + Guid.NewGuid().ToString("N") + ".bin";
        static readonly byte[] RewardBytes = Enumerable.Range(0, 5000).Select(i => (byte)i).ToArray();
        static readonly Lazy<string> Pack = new Lazy<string>(() =>
        {
            Directory.CreateDirectory(Folder);
            string reward = Path.Combine(Folder, Reward), pack = Path.Combine(Folder, "pack.g4u");
            File.WriteAllBytes(reward, RewardBytes);
            var data = new WorldContainerData { buildingsCount = 3, TextIntro = "Intro", TextOutro = Outro, Author = "Tests", FinishFilePath = reward };
            for (int i = 0; i < 3; i++)
            {
                var group = new CustomBuildingContentGroup(data) { BuildingIndex = i };
                for (int p = 0; p < (i == 0 ? 30 : 1); p++)
                    using (var bitmap = new Bitmap(20 + p, 15))
                    using (var stream = new MemoryStream())
                    {
                        bitmap.Save(stream, ImageFormat.Png);
                        group.BuildingTexturesData.Add(stream.ToArray());
                    }
                data.Content.Add(group);
            }
            WorldContainerData.ToFile(data, pack, null);
            return pack;
        });

        class FrameGame : Game4YouClass
        {
            readonly Func<FrameGame, bool> step;
            public int Frames;
            public readonly List<long> DrawTicks = new List<long>();
            readonly Stopwatch clock = Stopwatch.StartNew();

            /// <param name="step">Runs after each Update; true ends the game.</param>
            public FrameGame(Func<FrameGame, bool> step) : base(Pack.Value, new GameSettings { VisibleDistance = 300f, MouseSensitivity = 0.3f, SoundVolume = 1f })
            {
                this.step = step;
                // The shared 3D elements are statics bound to the first game of the process: each test game makes its own.
                foreach (FieldInfo field in typeof(Game4YouClass).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
                    if (typeof(BaseElement3D).IsAssignableFrom(field.FieldType))
                        field.SetValue(null, null);
                screenWidth = 480;
                screenHeight = 300;
            }

            protected override void Initialize()
            {
                base.Initialize();
                TargetElapsedTime = TimeSpan.FromTicks(1);
            }

            protected override void Update(GameTime gameTime)
            {
                base.Update(gameTime);
                Frames++;
                if (step(this) || Frames > 4000)
                    Exit();
            }

            protected override void Draw(GameTime gameTime)
            {
                base.Draw(gameTime);
                DrawTicks.Add(clock.ElapsedTicks);
            }

            public T Field<T>(string name)
            {
                return (T)typeof(Game4YouClass).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this);
            }

            public WorldContainer World { get { return Field<WorldContainer>("worldContainer"); } }

            public bool IntroWorking { get { return Field<CosMovement>("introMovement").Working || Field<IntroOutroText>("introOutro").Working; } }

            /// <summary>
            /// Presses or releases a key in the game window.
            /// </summary>
            public void Key(XnaKeys key, bool down)
            {
                Form form = Application.OpenForms.Cast<Form>().Last(f => f.GetType().Name == "GameForm");
                typeof(Control).GetMethod(down ? "OnKeyDown" : "OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { new KeyEventArgs((Keys)(int)key) });
            }

            public void Tap(XnaKeys key, int at)
            {
                if (Frames == at || Frames == at + 1)
                    Key(key, Frames == at);
            }
        }

        static bool Inside(BoundingBox box, Vector3 p)
        {
            return p.X >= box.Min.X && p.X <= box.Max.X && p.Y >= box.Min.Y && p.Y <= box.Max.Y && p.Z >= box.Min.Z && p.Z <= box.Max.Z;
        }

        [Fact]
        public void IntroEndsByItselfAndLeavesThePlayerInTheFirstBuilding()
        {
            int introEnd = 0;
            using (var game = new FrameGame(g =>
            {
                if (introEnd == 0 && !g.IntroWorking)
                    introEnd = g.Frames;
                return introEnd > 0 && g.Frames == introEnd + 60;
            }))
            {
                game.Run();
                // 300 + 600 + 300 black frames, then the 1200 frames of the title; the flight lands with them.
                Assert.InRange(introEnd, 2300, 2600);
                Assert.True(Inside(game.World.BuildingBlocks.First().InnerBoundingBox, game.CurrentPlayer.Camera.Position));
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
                g.Tap(XnaKeys.Escape, 1);
                RandomBuildingBlock first = g.World.BuildingBlocks.First();
                if (g.Frames == 5)
                    g.CurrentPlayer.Camera.Position = (first.InnerBoundingBox.Min + first.InnerBoundingBox.Max) / 2 + new Vector3(0, 100, 0);
                if (death == 0 && g.CurrentPlayer.Health == 0)
                    death = g.Frames;
                if (death > 0 && g.CurrentPlayer.Health == 100)
                    reset = g.Frames;
                return reset > 0;
            }))
            {
                game.Run();
                Assert.InRange(death, 6, 200);
                // The fade draws 241 frames before it resets the player.
                Assert.InRange(reset - death, 235, 250);
                Assert.True(Inside(game.CurrentPlayer.CurrentBuilding.ThisBoundingBox.Value, game.CurrentPlayer.Camera.Position));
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
                if (g.Frames == 5)
                {
                    // Beside the pedestal, facing it, and walking on.
                    g.CurrentPlayer.Camera.Position = g.World.GameBlocks.OfType<PedestalBlock>().Single().GameObjects[0].Position + new Vector3(0, 3.2f, 3);
                    g.Key(XnaKeys.W, true);
                }
                if (touched == 0 && TextManager.Instance.Info_CenterText == Outro)
                {
                    touched = g.Frames;
                    shown = TextManager.Instance.Info_AboveCenterText;
                    g.Key(XnaKeys.W, false);
                }
                return false;
            }))
            {
                game.Run();
                rewardPath = Path.Combine(game.CurrentPlayer.Settings.Game4YouRootFolder, Reward);
                Assert.InRange(touched, 6, 60);
                Assert.StartsWith("Game over", shown);
                // The finish fade runs 541 frames, then the game exits by itself.
                Assert.InRange(game.Frames - touched, 535, 560);
                Assert.Equal(RewardBytes, File.ReadAllBytes(rewardPath));
            }
            File.Delete(rewardPath);
        }

        [Fact]
        public void F1ShowsTheFrameRateAndTheWorldCounts()
        {
            var texts = new List<Tuple<int, string>>();
            using (var game = new FrameGame(g =>
            {
                g.Tap(XnaKeys.Escape, 1);
                g.Tap(XnaKeys.F1, 10);
                string text = TextManager.Instance.Info_LeftTopText2;
                if (g.Frames > 10 && (texts.Count == 0 || texts.Last().Item2 != text))
                    texts.Add(Tuple.Create(g.DrawTicks.Count, text));
                return texts.Count == 3;
            }))
            {
                game.Run();
                Assert.StartsWith("FPS: -", texts[0].Item2);
                // The first reading spans the time before F1; the second spans exactly 100 frames.
                int drawn = texts[2].Item1;
                double seconds = (double)(game.DrawTicks[drawn - 1] - game.DrawTicks[drawn - 101]) / Stopwatch.Frequency;
                Match m = Regex.Match(texts[2].Item2, @"^FPS: (\d+), BLOCKS: (\d+),  GAME OBJECTS: (\d+) SCREEN: 480x300");
                Assert.True(m.Success, texts[2].Item2);
                Assert.InRange(int.Parse(m.Groups[1].Value), 100 / seconds * 0.8, 100 / seconds * 1.2);
                Assert.Equal(game.World.GameBlocks.Count, int.Parse(m.Groups[2].Value));
                Assert.Equal(game.World.TotalGameObjects, int.Parse(m.Groups[3].Value));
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
                    var field = typeof(PhotoPictureGameObject).GetField("dynamicTextures", BindingFlags.NonPublic | BindingFlags.Instance);
                    photo = g.World.PhotoPictureBlocks.SelectMany(b => b.GameObjects).OfType<PhotoPictureGameObject>()
                        .First(p => ((List<Texture2D>)field.GetValue(p)).Count > 1);
                    textures = ((List<Texture2D>)field.GetValue(photo)).ToList();
                }
                // Standing at the picture keeps it in the view, so it is drawn every frame.
                g.CurrentPlayer.Camera.Position = photo.Position;
                if (shown.Count == 0 || shown.Last() != photo.Texture)
                    shown.Add(photo.Texture);
                return shown.Count == 2;
            }))
            {
                game.Run();
                Assert.Equal(2, shown.Count);
                Assert.Contains(shown[1], textures);
                // Every 240..359 draws the ring turns; its first turn fades the first picture back in.
                Assert.InRange(game.Frames, 2 * 240 + 45, 2 * 360 + 50);
            }
        }
    }
}
