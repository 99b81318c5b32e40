/*
 * Plain holder for four user settings: sound volume, visible distance, the full-screen flag and
 * mouse sensitivity, with no range checks.
 */
namespace Raltanex.Game4You.Common.Types
{
    public class GameSettings
    {
        public float SoundVolume { get; set; }

        public float VisibleDistance { get; set; }

        public bool FullScreen { get; set; }

        /// <summary>
        /// Mouse sensitivity.
        /// </summary>
        public float MouseSensitivity { get; set; }
    }
}
