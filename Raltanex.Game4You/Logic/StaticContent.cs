/*
 * Loads and holds the game's textures, sounds and texture profiles in static members, so game
 * objects can read them without passing content around. LoadContent must run before any other
 * member is used. It fills the single textures, six room profiles, the elevator profile and the
 * common profile. Until it runs, the profile fields are null and GetRandomProfile has nothing to
 * pick from. Afterwards GetRandomProfile picks a room profile for the requested exterior, while
 * GetTexture reads the container dictionary.
 */
using Raltanex.Game4You.Common.Enums;
using Raltanex.Game4You.Common.Types;
using Raltanex.Game4You.GameObjects;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;
using static Raltanex.Game4You.Common.Enums.EnumsConst;

namespace Raltanex.Game4You.Logic
{
    public static class StaticContent
    {
        /// <summary>
        /// A single static Random serves all GetRandomProfile calls, so the picks form one sequence
        /// seeded once per process.
        /// </summary>
        private static Random rnd = new Random();

        /// <summary>
        /// Keyed by the exterior type followed by the game object type name, for example "InDoor"
        /// + "FloorGameObject". Nothing fills it, so GetTexture throws for any key that
        /// was never added.
        /// </summary>
        private static Dictionary<string, List<Texture2D>> container = new Dictionary<string, List<Texture2D>>();

        /// <summary>
        /// Set only by LoadContent and null before it runs.
        /// </summary>
        public static ContentProfile ContentElevator;

        public static ContentProfile ContentCommon;

        public static Texture2D Texture_Key { get; set; }
        public static Texture2D Texture_Key24 { get; set; }
        public static Texture2D Texture_Heart24 { get; set; }
        public static Texture2D Texture_Black { get; set; }
        public static Texture2D Texture_Finish { get; set; }
        public static Texture2D Texture_Floppy { get; set; }
        public static Texture2D Texture_ShootTarget { get; set; }


        /// <summary>
        /// LoadContent appends to this list without clearing it, so a second call adds six more
        /// profiles. ContentManager caches assets by name, so the new profiles reuse the same
        /// texture objects.
        /// </summary>
        public static List<ContentProfile> ContentProfiles = new List<ContentProfile>();
 
        private static string texturesFolder;

        public static void LoadContent(Microsoft.Xna.Framework.Game game, string texturesFolder)
        {
            StaticContent.texturesFolder = texturesFolder;

            Texture_Key = game.Content.Load<Texture2D>("Textures/Key64");
            Texture_Key24 = game.Content.Load<Texture2D>("Textures/Key24");
            Texture_Heart24 = game.Content.Load<Texture2D>("Textures/heart24");
            Texture_Black = game.Content.Load<Texture2D>("Textures/Black");
            Texture_Finish = game.Content.Load<Texture2D>("Textures/Finish");
            Texture_Floppy = game.Content.Load<Texture2D>("Textures/Floppy");
            Texture_ShootTarget = game.Content.Load<Texture2D>("Textures/ShootTarget");

            string profileFolder = "Profile1";
            // Folders Sada1 to Sada6 each give one profile. Asset names are relative to the
            // content root.
            for (int i = 1; i <= 6; i++)
            {
                string folder = profileFolder + "/Textures/Sada" + i;
                ContentProfiles.Add(new ContentProfile()
                {
                    FloorTexture = game.Content.Load<Texture2D>(folder + "/Floor"),
                    WallTexture = game.Content.Load<Texture2D>(folder + "/Wall"),
                    PylonTexture = game.Content.Load<Texture2D>(folder + "/Pylon"),
                    LowWallTexture = game.Content.Load<Texture2D>(folder + "/LowWall"),
                    WallPictureTexture = game.Content.Load<Texture2D>(folder + "/WallPicture"),
                    WallVideoTexture = game.Content.Load<Texture2D>(folder + "/WallVideo"),
                });

                // Profiles 1 to 3 are indoor and get a roof texture. Profiles 4 to 6 are outdoor
                // and leave RoofTexture unset.
                if (i <= 3)
                {
                    ContentProfiles.Last().Exterior = Common.Enums.EnumsConst.ExteriorType.InDoor;
                    ContentProfiles.Last().RoofTexture = game.Content.Load <Texture2D>(folder + "/Roof");
                }
                else
                {
                    ContentProfiles.Last().Exterior = Common.Enums.EnumsConst.ExteriorType.OutDoor;
                }
            }

            string textureFolder = profileFolder + "/Textures";
            // The elevator and common profiles fill only the fields they need, and the rest stay
            // null.
            ContentElevator = new ContentProfile()
            {
                FloorTexture = game.Content.Load<Texture2D>(textureFolder + "/Elevator/Floor"),
                WallTexture = game.Content.Load<Texture2D>(textureFolder + "/Elevator/Wall"),
                RoofTexture = game.Content.Load<Texture2D>(textureFolder + "/Elevator/Roof"),
                Special1Texture = game.Content.Load<Texture2D>(textureFolder + "/Elevator/Special1"),
                ElevatorPanelTexture = game.Content.Load<Texture2D>(textureFolder + "/Elevator/ElevatorPanel"), // open/close panel
                ElevatorSideTexture = game.Content.Load<Texture2D>(textureFolder + "/Elevator/ElevatorSide"), // open/close side panels

                ElevatorSound = game.Content.Load<SoundEffect>(profileFolder + "/Audio/Elevator").CreateInstance(),
            };

            ContentCommon = new ContentProfile()
            {
                DoorTexture = game.Content.Load<Texture2D>(textureFolder + "/Common/Door"),
                MramorTexture = game.Content.Load<Texture2D>(textureFolder + "/Common/Mramor"),
                EnemyTexture = game.Content.Load<Texture2D>(textureFolder + "/Common/Enemy"),
                SpeakerTexture = game.Content.Load<Texture2D>(textureFolder + "/Common/Speaker"),
                RotatedEnemyTexture = game.Content.Load<Texture2D>(textureFolder + "/Common/RotatedEnemy"),

                Sound_Shoot = game.Content.Load<SoundEffect>(profileFolder + "/Audio/Shoot"),
                Sound_Unlock = game.Content.Load<SoundEffect>(profileFolder + "/Audio/Unlock"),
                Sound_Locked = game.Content.Load<SoundEffect>(profileFolder + "/Audio/Locked"),
                Sound_DoorsOpen = game.Content.Load<SoundEffect>(profileFolder + "/Audio/Door"),
                Sound_TakeKeys = game.Content.Load<SoundEffect>(profileFolder + "/Audio/Take_Keys"),
                Sound_ShootImpact = game.Content.Load<SoundEffect>(profileFolder + "/Audio/ShootImpact"),
                Sound_EnemyExplosion = game.Content.Load<SoundEffect>(profileFolder + "/Audio/EnemyExplosion"),
            };
        }

        public static ContentProfile GetRandomProfile(ExteriorType ext)
        {
            // The filter runs on each call. After LoadContent, InDoor and OutDoor each have three
            // candidates.
            var list = ContentProfiles.Where(cp => cp.Exterior == ext).ToList();
            // If no profile matches, Next(0) returns 0 and list[0] throws
            // ArgumentOutOfRangeException.
            return list[rnd.Next(list.Count)];
        }

        public static Texture2D GetTexture(Type gameObjectType, ExteriorType extType, int index)
        {
            var list = container[extType + gameObjectType.Name];
            // An index outside the stored list throws ArgumentOutOfRangeException.
            return list[index];
        }
    }
}
