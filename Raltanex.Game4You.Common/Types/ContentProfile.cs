/*
 * Groups the textures and sounds one content set uses, along with its ExteriorType. Every member
 * is a public get/set property with no logic, so the class neither loads nor disposes anything.
 * Whoever fills it decides what each slot holds, and any slot left unset stays null.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Raltanex.Game4You.Common.Enums;

namespace Raltanex.Game4You.Common.Types
{
    /// <summary>
    /// Defines one space set. Contains common textures, determines target group and also defines what interiors/exteriors could be used.
    /// </summary>
    public class ContentProfile
    {
        /// <summary>
        /// Content profile exterior type.
        /// </summary>
        public EnumsConst.ExteriorType Exterior { get; set; }

        // Texture2D's

        #region Textures
        public Texture2D WallTexture { get; set; }
        public Texture2D FloorTexture { get; set; }
        public Texture2D RoofTexture { get; set; }
        public Texture2D PylonTexture { get; set; }
        public Texture2D LowWallTexture { get; set; }
        public Texture2D WallPictureTexture { get; set; }
        public Texture2D WallVideoTexture { get; set; }
        public Texture2D Special1Texture { get; set; }
        public Texture2D ElevatorPanelTexture { get; set; }
        public Texture2D ElevatorSideTexture { get; set; }
        public Texture2D DoorTexture { get; set; }
        public Texture2D EnemyTexture { get; set; }
        public Texture2D RotatedEnemyTexture { get; set; }
        public Texture2D SpeakerTexture { get; set; }
        public Texture2D MramorTexture { get; set; }
        #endregion

        #region Sound
        /// <summary>
        /// Unlike the SoundEffect slots below, this holds one SoundEffectInstance, so a single
        /// playback with its own state is shared by every user of this profile; stopping or
        /// changing it affects them all.
        /// </summary>
        public SoundEffectInstance ElevatorSound { get; set; }
        public SoundEffect Sound_Shoot { get; set; }
        public SoundEffect Sound_Unlock { get; set; }
        public SoundEffect Sound_Locked { get; set; }
        public SoundEffect Sound_DoorsOpen { get; set; }
        public SoundEffect Sound_TakeKeys { get; set; }
        public SoundEffect Sound_ShootImpact { get; set; }
        public SoundEffect Sound_EnemyExplosion { get; set; }
        #endregion
    }
}
