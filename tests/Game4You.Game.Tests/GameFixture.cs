/*
 * Writes a pack into a fresh temp folder and runs a game that exits on its first Update, so Run
 * returns once the game has initialised. The pack has five buildings, each with two PNG pictures
 * of known widths; the first building also gets a small song file and a door question. After Run
 * returns, the loaded pack data and the generated world are read from the game's private fields
 * and shared with every test class in the "game" collection. Dispose releases the game and the
 * data, then deletes the folder.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework;
using Raltanex.Game4You;
using Raltanex.Game4You.Common.Types;
using Raltanex.Game4You.Logic;
using Xunit;

namespace Game4You.Game.Tests
{
    /// <summary>
    /// Runs the game for one frame on a pack of 3 main and 2 secondary buildings (so the device and
    /// StaticContent are loaded and CurrentPlayer exists) and keeps the world the game generated.
    /// </summary>
    public class GameFixture : IDisposable
    {
        /// <summary>
        /// Public so tests can compare the number of generated beings with the number written into
        /// the pack.
        /// </summary>
        public const int EnemiesCount = 4;

        class OneFrameGame : Game4YouClass
        {
            public OneFrameGame(string pack, GameSettings settings) : base(pack, settings) { }

            protected override void Update(GameTime gameTime)
            {
                // Exiting here makes Run return instead of looping, so the fixture's constructor
                // can go on.
                Exit();
            }
        }

        /// <summary>
        /// The GUID in the folder name keeps separate runs from sharing or deleting each other's
        /// files.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "g4u-tests-" + Guid.NewGuid().ToString("N"));

        public Game4YouClass Game { get; }
        public WorldContainerData Data { get; }
        public WorldContainer World { get; }

        public GameFixture()
        {
            Directory.CreateDirectory(folder);
            string song = Path.Combine(folder, "song.mp3"), pack = Path.Combine(folder, "pack.g4u");
            File.WriteAllBytes(song, new byte[] { 1, 2, 3 });

            var data = new WorldContainerData { buildingsCount = 3, secondaryBuildingsCount = 2, enemiesCount = EnemiesCount, TextIntro = "Intro", TextOutro = "Outro", Author = "Tests" };
            for (int i = 0; i < 5; i++)
            {
                // Indexes 3 and 4 are marked secondary, which matches the counts of 3 main and 2
                // secondary buildings set above.
                var group = new CustomBuildingContentGroup(data) { BuildingIndex = i, IsSecondaryBuilding = i >= 3, BuildingText = "Building " + i };
                group.BuildingTexturesData.Add(Png(PictureWidth(i)));
                group.BuildingTexturesData.Add(Png(PictureWidth(i) + 1));
                data.Content.Add(group);
            }
            data.Content[0].SongPath = song;
            data.Content[0].DoorQuestion = "Two plus two?";
            data.Content[0].DoorAnswer = "FOUR";
            WorldContainerData.ToFile(data, pack, null);

            var settings = new GameSettings { VisibleDistance = 300f, MouseSensitivity = 0.3f, SoundVolume = 1f };
            Game = new OneFrameGame(pack, settings);
            Game.Run();

            // If either field is renamed, GetField returns null and the GetValue call throws, so
            // the whole collection fails.
            Data = (WorldContainerData)typeof(Game4YouClass).GetField("containerData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game);
            World = (WorldContainer)typeof(Game4YouClass).GetField("worldContainer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game);
        }

        /// <summary>
        /// The pictures of building i are this wide and one pixel wider, so a texture tells its building.
        /// </summary>
        public static int PictureWidth(int building)
        {
            // Building 0 gets widths 40 and 41, and building 4 gets 80 and 81, so no two buildings
            // share a width.
            return 40 + 10 * building;
        }

        internal static byte[] Png(int width)
        {
            using (var bitmap = new Bitmap(width, 30))
            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        public void Dispose()
        {
            Game.Dispose();
            Data.Unload();
            Directory.Delete(folder, true);
        }
    }

    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameFixture> { }
}
