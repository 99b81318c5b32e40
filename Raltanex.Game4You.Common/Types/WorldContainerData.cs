/*
 * Describes one packaged world and reads or writes it as a binary container file. ToFile writes a
 * magic string, an Int16 version, the container ID, three counts, and the intro, outro and author
 * strings. It then writes an Int32 length, followed when nonzero by the finish file's name and raw
 * bytes, and last a group count with each CustomBuildingContentGroup. FromFile reads the same
 * layout back, skipping the finish-file bytes but remembering where their length sits, so
 * GetFinishFile can later reopen the source and extract them. Unload deletes the per-container
 * folder named by the ID.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Raltanex.Utils;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Raltanex.Game4You.Common.Types
{
    public class WorldContainerData
    {
        /// <summary>
        /// Used as a folder name under the root folder. The constructor builds it from a date and a
        /// GUID, and FromFile then replaces it with the stored value.
        /// </summary>
        public string containerSettingsID; //don't user this outside
        public int buildingsCount;
        public int secondaryBuildingsCount;
        public int enemiesCount;
        private string textIntro;
        private string textOutro;
        private const string CN_MAGIC_TEXT = "Game4You";
        private const short CN_VERSION = 1;
        /// <summary>
        /// One MiB (1,048,576 bytes), the chunk size used when copying the finish file into and out
        /// of the container.
        /// </summary>
        public const int CN_FILE_BUFFER_LENGTH = 1048576;
        public const int CN_MAX_FINISH_FILE_LENGTH = 1073741824;
        /// <summary>
        /// Path given to FromFile, which GetFinishFile reopens; it stays null on instances not
        /// created by FromFile.
        /// </summary>
        private string game4youFile;
        /// <summary>
        /// Offset of the Int32 finish-file length inside game4youFile. Only FromFile sets it, and
        /// only when that length is positive; otherwise it stays 0.
        /// </summary>
        private long finishFilePosition;

        /// <summary>
        /// Removes diacritics, then passes the result to LimitCharsRange with the printable ASCII
        /// bounds 32 and 126 and '_'. Intro and outro text go through it on every set.
        /// </summary>
        public static string NormalizeText(string value)
        {
            return
                    ArrayTools.LimitCharsRange(ArrayTools.RemoveDiacritics(value), 
                            (char)32, (char)126, '_');
        }

        /// <summary>
        /// Sets and gets the intro message.
        /// </summary>
        public string TextIntro
        {
            get
            {
                return textIntro;
            }
            set
            {
                textIntro = NormalizeText(value);
            }
        }

        /// <summary>
        /// Sets and gets the outro message.
        /// </summary>
        public string TextOutro
        {
            get
            {
                return textOutro;
            }
            set
            {
                textOutro = NormalizeText(value);
            }
        }

        /// <summary>
        /// Sets and gets the world author.
        /// </summary>
        public string Author
        {
            get; set;
        }

        /// <summary>
        /// Gets the world content.
        /// </summary>
        public List<CustomBuildingContentGroup> Content
        {
            get;
            private set;
        }

        /// <summary>
        /// Sets and gets the win file path.
        /// </summary>
        public string FinishFilePath
        {
            get;
            set;
        }

        public string Game4YouRootFolder
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(
                    Environment.SpecialFolder.Personal), CN_MAGIC_TEXT);
            }
        }

        public string Game4YouFolder
        {
            get
            {
                // Per-container folder under Documents\Game4You, named by containerSettingsID;
                // Unload deletes it recursively, so an ID that leads out of the root folder (a
                // rooted path or "..") is refused.
                string folder = Path.GetFullPath(Path.Combine(Game4YouRootFolder, containerSettingsID));
                // The appended separator also refuses an ID that resolves to the root itself, such
                // as ".", and a sibling such as "..\Game4YouX" whose full path merely shares the
                // root's prefix.
                if (!folder.StartsWith(Path.GetFullPath(Game4YouRootFolder) + Path.DirectorySeparatorChar))
                {
                    throw new InvalidDataException("Unknown file format.");
                }
                return folder;
            }
        }

        public WorldContainerData()
        {
            // Gives a yyyy_MM_dd_ date prefix followed by the absolute value of a fresh GUID's
            // hash code as decimal digits.
            containerSettingsID = DateTime.Now.ToString("yyyy_MM_dd_") + Math.Abs(Guid.NewGuid().GetHashCode());
            TextIntro = String.Empty;
            TextOutro = String.Empty;
            Content = new List<CustomBuildingContentGroup>();
            FinishFilePath = String.Empty;
        }

        public void Unload()
        {
            try
            {
                // Recursive delete. Any exception is swallowed, including a missing folder or the
                // InvalidDataException that Game4YouFolder raises for a refused ID.
                Directory.Delete(Game4YouFolder, true);
            }
            catch { }
        }

        public static WorldContainerData FromFile(Microsoft.Xna.Framework.Game game, string game4uFile, bool loadUserContainer, Action onCustomBuildingContentGroupProcessed)
        {
            WorldContainerData worldSettings = new WorldContainerData();
            worldSettings.game4youFile = game4uFile;

            using (FileStream fs = new FileStream(game4uFile, FileMode.Open, FileAccess.Read))
            {
                using (BinaryReader br = new BinaryReader(fs, Encoding.UTF8))
                {
                    // ReadString reads a length-prefixed UTF-8 string, matching
                    // BinaryWriter.Write(string) in ToFile. Any other header stops loading with
                    // NotImplementedException.
                    if (br.ReadString() != CN_MAGIC_TEXT) //check the magic text
                    {
                        throw new NotImplementedException("Unknown file format.");
                    }
                    if (br.ReadInt16() != CN_VERSION)
                    {
                        throw new NotImplementedException("This version is not supported.");
                    }

                    worldSettings.containerSettingsID = br.ReadString();
                    worldSettings.buildingsCount = br.ReadInt32();
                    worldSettings.secondaryBuildingsCount = br.ReadInt32();
                    worldSettings.enemiesCount = br.ReadInt32();
                    // Assigns the backing fields directly, so text read from a file does not go
                    // through NormalizeText.
                    worldSettings.textIntro = br.ReadString();
                    worldSettings.textOutro = br.ReadString();
                    worldSettings.Author = br.ReadString();

                    int finishFileLength = br.ReadInt32();
                    if (finishFileLength > 0)
                    {
                        // Steps back over the Int32 just read, so GetFinishFile can seek here and
                        // read the length, name and bytes in that order.
                        worldSettings.finishFilePosition = fs.Position - sizeof(Int32);
                        worldSettings.FinishFilePath = br.ReadString();
                        // Skips only the content bytes, because the name string has already been
                        // consumed; the stream then lands on the group count.
                        fs.Seek(finishFileLength, SeekOrigin.Current);
                    }

                    // With false, reading stops after the finish-file block and Content stays
                    // empty.
                    if (loadUserContainer)
                    {
                        int groupLength = br.ReadInt32();
                        for (int i = 0; i < groupLength; i++)
                        {
                            CustomBuildingContentGroup group = new CustomBuildingContentGroup(worldSettings);
                            // Each group reads its own data from the shared reader, so groups must
                            // be read in file order, and an exception in one aborts the whole
                            // load.
                            group.Deserialize(game, br);
                            worldSettings.Content.Add(group);
                            if (onCustomBuildingContentGroupProcessed != null)
                            {
                                onCustomBuildingContentGroupProcessed();
                            }
                        }
                    }
                }
            }

            return worldSettings;
        }

        public static void ToFile(WorldContainerData settings, string outputFile, Action onCustomBuildingContentGroupProcessed)
        {
            using (FileStream fs = new FileStream(outputFile, FileMode.Create))
            {
                using (BinaryWriter bw = new BinaryWriter(fs, Encoding.UTF8))
                {
                    bw.Write(CN_MAGIC_TEXT);
                    bw.Write(CN_VERSION);
                    bw.Write(settings.containerSettingsID);
                    bw.Write(settings.buildingsCount);
                    bw.Write(settings.secondaryBuildingsCount);
                    bw.Write(settings.enemiesCount);
                    bw.Write(settings.textIntro);
                    bw.Write(settings.textOutro);
                    bw.Write(settings.Author);

                    if (!String.IsNullOrEmpty(settings.FinishFilePath))
                    {
                        using (FileStream file = new FileStream(settings.FinishFilePath, System.IO.FileMode.Open, FileAccess.Read))
                        {
                            // The length is written before the name, and FromFile and
                            // GetFinishFile expect length, then name, then bytes.
                            bw.Write((int)file.Length);
                            // Only the file name is stored, not its folder.
                            bw.Write(Path.GetFileName(settings.FinishFilePath));
                            byte[] buffer = new byte[CN_FILE_BUFFER_LENGTH];
                            int read;
                            // Copies in chunks of up to 1 MiB until Read returns 0 at the end of
                            // the file.
                            while ((read = file.Read(buffer, 0, buffer.Length)) != 0)
                            {
                                bw.Write(buffer, 0, read);
                            }
                        }
                    }
                    else
                    {
                        // A zero length tells readers that no name or bytes follow.
                        bw.Write(0);
                    }

                    // The count comes before the groups so FromFile knows how many to read.
                    bw.Write(settings.Content.Count);
                    foreach (CustomBuildingContentGroup cg in settings.Content)
                    {
                        cg.SerializeToBinaryWriter(bw);
                        if (onCustomBuildingContentGroupProcessed != null)
                        {
                            onCustomBuildingContentGroupProcessed();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Meaningful only on an instance returned by FromFile whose finish-file length was
        /// positive, since it relies on game4youFile and finishFilePosition.
        /// </summary>
        public void GetFinishFile()
        {
            using (FileStream fs = new FileStream(game4youFile, FileMode.Open, FileAccess.Read))
            {
                using (BinaryReader br = new BinaryReader(fs, Encoding.UTF8))
                {
                    //go to file position
                    fs.Seek(finishFilePosition, SeekOrigin.Begin);

                    int fileLength = br.ReadInt32();
                    if (fileLength > 0)
                    {
                        // GetFileName drops any folder part of the stored name, so the output
                        // lands directly in Game4YouRootFolder, and FileMode.Create below
                        // overwrites any file of the same name.
                        FinishFilePath = Path.GetFileName(br.ReadString());
                        FinishFilePath = Path.Combine(Game4YouRootFolder, FinishFilePath);
                        //create folder structure
                        if (!Directory.Exists(Game4YouRootFolder))
                        {
                            Directory.CreateDirectory(Game4YouRootFolder);
                        }

                        using (FileStream outFile = new FileStream(FinishFilePath, System.IO.FileMode.Create))
                        {
                            byte[] buffer = new byte[CN_FILE_BUFFER_LENGTH];
                            // Copies full 1 MiB blocks while more than a buffer remains, then the
                            // remainder. For example, 2,621,440 bytes gives two full blocks and a
                            // last read of 524,288.
                            while (fileLength > buffer.Length)
                            {
                                br.Read(buffer, 0, buffer.Length);
                                outFile.Write(buffer, 0, buffer.Length);
                                fileLength -= buffer.Length;
                            }
                            br.Read(buffer, 0, fileLength);
                            outFile.Write(buffer, 0, fileLength);
                        }
                    }
                }
            }
        }
    }
}
