/*
 * Shared constants for the game: link and file-name strings, on-screen message texts, frame rate
 * and tile dimensions, plus wall-side and wall-orientation enums. The two static helpers map
 * between those enums. SideOpposite mirrors a side, and GetSideFromOrientation turns a wall
 * orientation into the side it lies on. Both throw NotImplementedException for any value they have
 * no case for, so callers must pass only covered values.
 */
using System;

namespace Raltanex.Game4You.Common.Enums
{
    public static class EnumsConst
    {
        public const string URL_DONATE = "http://vendor.example/Donate.aspx";
        public const string URL_GAME4YOU = "http://vendor.example/Game4You/";
        public const string URL_SUPPORT_MAIL = "mailto:support@vendor.example?subject=Bug:Game4You 1.0";
        /// <summary>
        /// A format pattern with one {0} placeholder, not a literal file name; it has to be
        /// formatted before use.
        /// </summary>
        public const string FILE_LICENCE = "License{0}.txt";
        public const string FILE_DTICKET = "dticket.xml";
        
        public const string PRODUCT_NAME = "Game4You";
        public const string TEXT_LOADING_GAME = "Loading game data..";
        public const string TEXT_GENERATING_GAME = "Generating game..";
        public const string TEXT_DOOR_UNLOCKED = "Door unlocked";
        public const string TEXT_INTRO_COMPANY = "Sample software (http://vendor.example/)";
        public const string TEXT_INTRO = "present";
        public const string TEXT_OPENDOOR = "Press E to open door";
        public const string TEXT_WRONG_ANSWER = "Wrong answer";
        public const string TEXT_FIND_KEYS = "You have to find all the keys";
        public const string TEXT_STARTELEVATOR = "Press E to start elevator";
        public const string TEXT_GAME_OVER = "Game over";
        public const string TEXT_GAME_OVER_FILE = "Game over... preparing your file. Please wait.";
        public const string TEXT_GAME_OVER_BOTTOM = "Do like Game4You and want to support future development? Please visit vendor.example.";
        public const string TEXT_EXIT = "Are you sure you want to quit?";

        public const float TARGET_FPS = 60f;
        public const float TILE_WIDTH = 5f;
        public const float TILE_DEPTH = 0.4f;
        public const float TILE_HEIGHT = 5f;
        /// <summary>
        /// Equals TILE_WIDTH, so it is 5 and follows any change to TILE_WIDTH.
        /// </summary>
        public const float CN_CUBE_UNIT_SIZE = TILE_WIDTH;

        public enum ExteriorType : byte
        {
            Both
            ,InDoor
            ,OutDoor
        }

        /// <summary>
        /// Vertical wall side.
        /// </summary>
        public enum Side : byte
        {
            Left,
            Top,
            Right,
            Down
        }

        public enum WallOrientation : byte
        {
            LeftRight,
            DownTop,
            DownLeft,
            DownRight,
            TopLeft,
            TopRight
        }

        /// <summary>
        /// Returns opposite side.
        /// </summary>
        public static Side SideOpposite(Side side)
        {
            // Pairs Top with Down and Left with Right, so applying it twice returns the input.
            switch (side)
            {
                case Side.Top: return Side.Down;
                case Side.Down: return Side.Top;
                case Side.Left: return Side.Right;
                case Side.Right: return Side.Left;
                // Reached only by a value outside the four named sides, such as an arbitrary byte
                // cast to Side.
                default:
                    throw new NotImplementedException();
            }
        }

        public static Side GetSideFromOrientation(this WallOrientation orientation)
        {
            // LeftRight maps to Top and DownTop to Left. DownLeft, DownRight, TopLeft and TopRight
            // fall out of the switch to the throw below.
            switch (orientation)
            {
                case WallOrientation.LeftRight: 
                    return Side.Top;
                case WallOrientation.DownTop: 
                    return Side.Left;
            }
            throw new NotImplementedException("GetSideFromOrientation - orientation is not implemented.");
        }
    }
}
