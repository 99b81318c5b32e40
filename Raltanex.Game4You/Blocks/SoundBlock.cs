/*
 * Places a speaker floor tile in the world and plays its track through one static MediaPlayer that
 * all sound blocks share, so only one track sounds at a time. SetAudio is called with the camera
 * position. When the camera is within the block's radius in X and Z and less than 10 units away in
 * Y, it stops every other block, which saves their positions. It then opens its own track and sets
 * the shared targetVolume from the distance. ToTargetVolume then eases the player's volume toward
 * that target a little on each call. Play resumes a saved position once MediaOpened has recorded
 * the track's duration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using System.Windows.Media;
using System.Windows;
using Raltanex.Game4You.Common.Enums;
using Raltanex.Game4You.GameObjects;
using Raltanex.Game4You.Logic;

namespace Raltanex.Game4You.Blocks
{
    public class SoundBlock : Block
    {




        private Vector3 StartPosition;

        /// <summary>
        /// Divisor for each easing step. Every ToTargetVolume call closes 1/30 of the remaining gap
        /// to targetVolume.
        /// </summary>
        const double CN_TO_TARGET_VOLUME_SPEED = 30;

        public static bool SoundRadiusDisabled { get; set; }

        public Uri TrackUri { get; set; }

        public double SoundRadius { get; set; }

        public MediaPlayerState State = MediaPlayerState.Stopped;

        /// <summary>
        /// Shared by every SoundBlock; Unload, Play and StopAudio all act on this one player.
        /// </summary>
        public static MediaPlayer mediaPlayer = new MediaPlayer();

        public static float maxVolume = 0.8f;
        public static float minVolume = 0.03f;

        public static void Unload()
        {
            try
            {
                mediaPlayer.Stop();
                mediaPlayer.Close();
            }
            catch { }
            // A new player for the next world lets go of this world's blocks and their handlers.
            mediaPlayer = new MediaPlayer();
        }

        public static double targetVolume = 0;

        /// <summary>
        /// The step shrinks as the volume nears the target. For example, volume 0.03 and target 0.8
        /// gives a step of 0.77 / 30 ≈ 0.0257, so the volume becomes ≈ 0.0557. Once the gap is
        /// under 0.01 the call does nothing. Nothing changes while no block in the list is Playing.
        /// </summary>
        public static void ToTargetVolume(List<SoundBlock> soundBlocks)
        {
            if (mediaPlayer != null)
            {
                if (soundBlocks.Where(sb => sb.State == MediaPlayerState.Playing).Count() > 0)
                {
                    if (Math.Abs(mediaPlayer.Volume - targetVolume) < 0.01)
                    {
                        return;
                    }
                    double koef = (targetVolume - mediaPlayer.Volume) / CN_TO_TARGET_VOLUME_SPEED;

                    mediaPlayer.Volume = mediaPlayer.Volume + koef;

                }
            }
        }

        /// <summary>
        /// Only sets the target. The volume itself moves there through later ToTargetVolume calls.
        /// </summary>
        public static void SetMinVolume()
        {
            targetVolume = minVolume;
        }

        public SoundBlock(Game game, Vector3 startPosition, Vector3 blockGridSize,
            EnumsConst.ExteriorType exteriorType, Uri trackUri)
        {
            // Each instance adds a handler to the shared player (until Unload replaces it), so
            // every block's handler runs on each open and checks the source itself.
            mediaPlayer.MediaOpened += new EventHandler(mediaPlayer_MediaOpened);
            // Half the diagonal of the block's X and Z grid footprint, plus one, in grid units,
            // then scaled to world units. A 4 x 4 footprint gives sqrt(32) / 2 + 1 ≈ 3.83 grid
            // units.
            this.SoundRadius = 1 + Math.Sqrt(Math.Pow(blockGridSize.X, 2) + Math.Pow(blockGridSize.Z, 2)) / 2;
            this.SoundRadius *= EnumsConst.CN_CUBE_UNIT_SIZE;

            this.TrackUri = trackUri;

            this.game = game;
            this.ExteriorType = exteriorType;
            this.StartPosition = startPosition + new Vector3(0, -1.25f, 0);
            // The grid position is derived from the lowered position, so the tile and the distance
            // checks in SetAudio use the same point.
            this.StartGridPosition = this.StartPosition / EnumsConst.CN_CUBE_UNIT_SIZE;
            this.GameObjects.Add(new SizeableFloorGameObject(
                game, EnumsConst.ExteriorType.InDoor,
                StaticContent.ContentCommon.SpeakerTexture, new Vector3(2.5f, 0.005f, 2.5f)));
            this.GameObjects.Last().Position = this.StartPosition;
        }

        TimeSpan? audioPosition = null;
        TimeSpan? duration = null;

        /// <summary>
        /// Every block's handler runs on each open. Only the handler whose track matches the opened
        /// source, or any handler when the source is null, stores the duration.
        /// </summary>
        private void mediaPlayer_MediaOpened(object sender, EventArgs e)
        {
            if (mediaPlayer.Source == null || mediaPlayer.Source.OriginalString == this.TrackUri.OriginalString)
            {
                if (mediaPlayer.NaturalDuration.HasTimeSpan)
                {
                    duration = mediaPlayer.NaturalDuration.TimeSpan;
                }
            }
        }

        /// <summary>
        /// Returns true when the camera is inside this block's sound area. It returns false right
        /// away while radius checks are turned off globally.
        /// </summary>
        public bool SetAudio(Vector3 cameraPosition, List<SoundBlock> soundBlocks)
        {
            if (SoundRadiusDisabled)
            {
                return false;
            }
            bool isInRange = false;

            Vector3 pos = cameraPosition - this.StartPosition;
            pos.X = Math.Abs(pos.X);
            pos.Y = Math.Abs(pos.Y);
            pos.Z = Math.Abs(pos.Z);

            // The distance is measured in X and Z only. Height is checked separately against 10
            // units.
            double distance = Math.Sqrt(Math.Pow(pos.X, 2) + Math.Pow(pos.Z, 2));
            if (pos.Y < 10 && distance <= this.SoundRadius)
            {
                // Volume falls linearly from the centre to the edge and is clamped to the range
                // 0.03–0.8. With radius 10 and distance 5 the volume is 0.5. At the centre it is
                // 1, clamped to 0.8. At the edge it is 0, raised to 0.03.
                double volume = (this.SoundRadius - distance) / this.SoundRadius;
                if (volume > maxVolume)
                {
                    volume = maxVolume;
                }
                if (volume < minVolume)
                {
                    volume = minVolume;
                }

                targetVolume = volume;
                isInRange = true;

                // Stopping all blocks first saves the position of whichever one is playing. The
                // new track starts at minVolume so that ToTargetVolume fades it up.
                if (this.State != MediaPlayerState.Playing)
                {
                    soundBlocks.ForEach(sb => sb.StopAudio());
                    this.Play();
                    mediaPlayer.Volume = minVolume;
                }
            }
            return isInRange;
        }

        public void Play()
        {
            mediaPlayer.Open(this.TrackUri);
            mediaPlayer.Play();
            // A seek happens only when an earlier stop saved a position and an earlier open
            // recorded a duration longer than that position.
            if (this.audioPosition != null && this.duration != null)
            {
                if (this.duration > this.audioPosition)
                {
                    mediaPlayer.Position = this.audioPosition.Value;
                }
            }
            this.State = Common.Enums.MediaPlayerState.Playing;
        }

        public void StopAudio()
        {
            if (this.State == Common.Enums.MediaPlayerState.Playing)
            {
                // The position is read before Close, because Close ends the playback that the
                // position belongs to.
                this.audioPosition = mediaPlayer.Position;
                mediaPlayer.Close();
                this.State = Common.Enums.MediaPlayerState.Stopped;
            }
        }

        /// <summary>
        /// Starts this track at full target volume without checking range and without stopping the
        /// other blocks.
        /// </summary>
        public void PlayNow()
        {
            this.Play();
            targetVolume = maxVolume;
        }
    }
}
