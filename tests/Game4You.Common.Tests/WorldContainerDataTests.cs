/*
 * Round-trips world packs through WorldContainerData.ToFile and FromFile and checks what comes
 * back. xUnit builds a new instance for each test and disposes it afterwards, so every test gets
 * its own temp folder, which is removed recursively at the end. WritePack builds the shared input:
 * a world with counts and texts, a primary group with a song, a question and two PNG textures, an
 * empty secondary group and an optional reward file. The tests read that pack back in full or
 * header only, extract the reward, and expect foreign files and ids that leave the game folder to
 * be refused.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Raltanex.Game4You.Common.Types;
using Xunit;

namespace Game4You.Common.Tests
{
    public class WorldContainerDataTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no separators, so each instance gets a unique
        /// folder name that is usable in a path.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "g4u_" + Guid.NewGuid().ToString("N"));

        public WorldContainerDataTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Encodes a blank bitmap of the given size as PNG bytes; the read-back test checks only
        /// that the decoded sizes survive.
        /// </summary>
        private static byte[] Png(int width, int height)
        {
            using (Bitmap bitmap = new Bitmap(width, height))
            using (MemoryStream ms = new MemoryStream())
            {
                bitmap.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// A null reward leaves FinishFilePath unset and writes no reward file; a null id keeps the
        /// world's default containerSettingsID. The song file is always written, but only the first
        /// group points at it.
        /// </summary>
        private string WritePack(byte[] reward, byte[] song, string id = null)
        {
            WorldContainerData data = new WorldContainerData();
            data.containerSettingsID = id ?? data.containerSettingsID;
            data.buildingsCount = 3;
            data.secondaryBuildingsCount = 1;
            data.enemiesCount = 7;
            // This text has a diacritic, and the full read-back test expects it back without one.
            data.TextIntro = "Ahoj světe";
            data.TextOutro = "Konec";
            data.Author = "Tester";
            if (reward != null)
            {
                data.FinishFilePath = Path.Combine(folder, "reward.bin");
                File.WriteAllBytes(data.FinishFilePath, reward);
            }
            string songPath = Path.Combine(folder, "song.mp3");
            File.WriteAllBytes(songPath, song);
            CustomBuildingContentGroup first = new CustomBuildingContentGroup(data) { BuildingIndex = 0, BuildingText = "First", DoorQuestion = "2+2?", DoorAnswer = "4", SongPath = songPath };
            first.BuildingTexturesData.Add(Png(4, 3));
            first.BuildingTexturesData.Add(Png(2, 5));
            CustomBuildingContentGroup second = new CustomBuildingContentGroup(data) { BuildingIndex = 1, IsSecondaryBuilding = true, BuildingText = "Second" };
            data.Content.Add(first);
            data.Content.Add(second);
            string pack = Path.Combine(folder, "world.g4u");
            int processed = 0;
            // The reward is held open by a reader that lets others only read, as a read-only file.
            using (reward == null ? null : new FileStream(data.FinishFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // A using statement over a null resource is legal and disposes nothing, so without
                // a reward no handle is held during this write.
                WorldContainerData.ToFile(data, pack, () => processed++);
            }
            // This two-group world must trigger the progress callback exactly twice, or the helper
            // fails before any reading starts.
            Assert.Equal(2, processed);
            return pack;
        }

        [Fact]
        public void PackReadsBackWithGroupsSongAndTextures()
        {
            byte[] song = { 1, 2, 3, 4, 5 };
            string pack = WritePack(new byte[] { 9, 8, 7 }, song);

            // The true third argument reads the groups as well; the header-only test passes false
            // and gets an empty Content.
            WorldContainerData read = WorldContainerData.FromFile(new Game(), pack, true, null);
            try
            {
                Assert.Equal(new[] { 3, 1, 7 }, new[] { read.buildingsCount, read.secondaryBuildingsCount, read.enemiesCount });
                Assert.Equal("Ahoj svete", read.TextIntro);
                Assert.Equal("Konec", read.TextOutro);
                Assert.Equal("Tester", read.Author);
                // After reading, only the bare file name is kept; GetFinishFile, in the next test,
                // replaces it with a full path.
                Assert.Equal("reward.bin", read.FinishFilePath);
                Assert.Equal(2, read.Content.Count);
                CustomBuildingContentGroup first = read.Content[0];
                Assert.Equal(new[] { "First", "2+2?", "4" }, new[] { first.BuildingText, first.DoorQuestion, first.DoorAnswer });
                Assert.False(first.IsSecondaryBuilding);
                // The song is extracted into Game4YouFolder as 0.mp3 for the first group, and its
                // bytes must match the bytes written.
                Assert.Equal(Path.Combine(read.Game4YouFolder, "0.mp3"), first.SongPath);
                Assert.Equal(song, File.ReadAllBytes(first.SongPath));
                // SelectMany flattens each texture's width and height, so the 4×3 and 2×5 PNGs
                // read back as 4, 3, 2, 5.
                Assert.Equal(new[] { 4, 3, 2, 5 }, first.BuildingTextures.SelectMany(t => new[] { t.Width, t.Height }).ToArray());
                Assert.True(read.Content[1].IsSecondaryBuilding);
                // A group without a song reads back as an empty string, not null.
                Assert.Equal(string.Empty, read.Content[1].SongPath);
                Assert.Empty(read.Content[1].BuildingTextures);
            }
            finally
            {
                // Unload runs in finally so the extracted folder goes away even if an assertion
                // fails; the check after it expects that folder to be deleted.
                read.Unload();
            }
            Assert.False(Directory.Exists(read.Game4YouFolder));
        }

        [Fact]
        public void HeaderOnlyReadSkipsGroupsAndExtractsRewardByteForByte()
        {
            // Two full copy buffers plus 1234 bytes, so extraction must handle a short final
            // chunk; seed 3 makes the bytes the same on every run.
            byte[] reward = new byte[WorldContainerData.CN_FILE_BUFFER_LENGTH * 2 + 1234];
            new Random(3).NextBytes(reward);
            string pack = WritePack(reward, new byte[] { 1 });

            WorldContainerData read;
            // The pack stays open for reading with read sharing while the header is read and the
            // reward extracted, so both steps must work with read access alone.
            using (new FileStream(pack, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                read = WorldContainerData.FromFile(null, pack, false, null);
                Assert.Empty(read.Content);
                read.GetFinishFile();
            }
            try
            {
                // After GetFinishFile the path is absolute, under Game4YouRootFolder, and the
                // extracted bytes must match exactly.
                Assert.Equal(Path.Combine(read.Game4YouRootFolder, "reward.bin"), read.FinishFilePath);
                Assert.Equal(reward, File.ReadAllBytes(read.FinishFilePath));
            }
            finally
            {
                File.Delete(read.FinishFilePath);
            }
        }

        [Fact]
        public void PackWhoseIdLeadsOutOfTheGameFolderWritesAndDeletesNothingThere()
        {
            string name = "g4u_" + Guid.NewGuid().ToString("N");
            string outside = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), name);
            // The id climbs one level with "..", which the test expects would place the extraction
            // folder at outside, in the user's personal folder.
            string pack = WritePack(null, new byte[] { 1 }, Path.Combine("..", name));

            // A full read must refuse such an id with InvalidDataException, before the folder is
            // created.
            Assert.Throws<InvalidDataException>(() => WorldContainerData.FromFile(new Game(), pack, true, null));
            Assert.False(Directory.Exists(outside));

            // Once the folder exists, a header-only read followed by Unload must leave it in
            // place, so Unload deletes nothing outside the game folder.
            Directory.CreateDirectory(outside);
            try
            {
                WorldContainerData.FromFile(null, pack, false, null).Unload();
                Assert.True(Directory.Exists(outside));
            }
            finally
            {
                Directory.Delete(outside, true);
            }
        }

        [Fact]
        public void PackWithoutRewardHasEmptyRewardPath()
        {
            // Without a reward the path reads back as an empty string, and Unload leaves it so.
            string pack = WritePack(null, new byte[] { 1 });
            WorldContainerData read = WorldContainerData.FromFile(new Game(), pack, true, null);
            read.Unload();
            Assert.Equal(string.Empty, read.FinishFilePath);
            Assert.Equal(2, read.Content.Count);
        }

        [Fact]
        public void FileThatIsNotAPackIsRefused()
        {
            string file = Path.Combine(folder, "other.g4u");
            // BinaryWriter.Write(string) writes a length-prefixed string, so the file opens like a
            // string field but holds some other text.
            using (BinaryWriter bw = new BinaryWriter(File.Create(file)))
            {
                bw.Write("NotAPack");
            }
            Assert.Throws<NotImplementedException>(() => WorldContainerData.FromFile(null, file, true, null));
        }

        [Fact]
        public void NormalizeTextStripsDiacriticsAndReplacesNonPrintable()
        {
            // The accents are dropped (é to e, Ž to Z, ť to t, ů to u, ň to n), the newline and
            // the tab each become an underscore, and the plain space stays.
            Assert.Equal("cafe_ Zlutoucky kun_", WorldContainerData.NormalizeText("café\n Žluťoučký kůň\t"));
        }
    }
}
