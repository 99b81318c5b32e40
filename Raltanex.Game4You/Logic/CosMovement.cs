/*
 * Drives a scripted camera glide for one player. IntroMovement sets the path and must be called
 * before Move, which is called once per frame. After a delay counted in frames, each Move sets the
 * camera height from the cosine of a growing angle and steps Z by a fixed amount, while X stays at
 * the start's X. Once the angle reaches toAngle, the glide ends and the camera's gravity move is
 * triggered. Stop ends the glide early.
 */
using System;
using Microsoft.Xna.Framework;
using Raltanex.Game4You.Beings;

namespace Raltanex.Game4You.Logic
{
    public class CosMovement
    {
        Player player;
        float zDivision;
        float toAngle;
        Vector3 startPosition;
        Vector3 endPosition;
        float currentAngle;
        float yMultiplier;

        int startOnFrame;
        /// <summary>
        /// Counts every Move call since construction, even while not working, so startOnFrame is
        /// compared against that total count rather than against the time IntroMovement was called.
        /// </summary>
        int currentFrame;

        float initAngleStep;
        float angleStep = 1f;

        public bool Working { get; set; }

        public CosMovement(Player player)
        {
            this.player = player;
        }

        public void IntroMovement(Vector3 startPosition, Vector3 endPosition, int startOnFrame, float toAngle, float angleStep, float yMultiplier)
        {
            
            // The camera jumps to the start position at once, even if Move then waits for
            // startOnFrame.
            player.Camera.Position = startPosition;
            
            this.endPosition = endPosition;
            this.startPosition = startPosition;
            this.toAngle = toAngle;
            this.angleStep = angleStep;
            this.initAngleStep = angleStep;
            this.yMultiplier = yMultiplier;
            // Spreads the Z travel over toAngle/angleStep frames. With start Z 50, end Z -30,
            // toAngle 180 and a step of 2, that gives 80/90 ≈ 0.89 per frame. The sum of absolute
            // values equals the Z distance only when the two Zs lie on opposite sides of zero.
            this.zDivision = (Math.Abs(endPosition.Z) + Math.Abs(startPosition.Z)) / (toAngle / angleStep);
            Working = true;

            this.startOnFrame = startOnFrame;
        }

        public void Move()
        {
            currentFrame++;
            if (currentFrame < this.startOnFrame || !Working)
            {
                return;
            }

            float endHeightOffset = (float)Math.Cos(MathHelper.ToRadians(toAngle)) * yMultiplier;
            float currentCos = (float)Math.Cos(MathHelper.ToRadians(currentAngle));
            // Subtracting cos(toAngle)·yMultiplier makes Y equal endPosition.Y exactly at toAngle.
            // At angle 0, Y sits yMultiplier·(1 - cos toAngle) above it. Z always decreases.
            player.Camera.Position = new Vector3(startPosition.X, (currentCos * yMultiplier) - endHeightOffset + endPosition.Y, player.Camera.Position.Z - zDivision);
            // Over the last 5% of the arc, each frame shrinks the step by a factor of
            // initAngleStep/10 (initAngleStep*18/toAngle above 180°) and shortens the Z step to
            // match, giving the ease-out. The shrinking steps add up to 10° (toAngle/18), more
            // than the 5% left, so toAngle is reached.
            if (currentAngle >= toAngle-(toAngle/20))
            {
                angleStep -= angleStep / (Math.Max(10, toAngle / 18) / initAngleStep);
                this.zDivision = (Math.Abs(endPosition.Z) + Math.Abs(startPosition.Z)) / (toAngle / angleStep);
            }

            // Checked before the angle is increased, so the final frame is drawn at or just past
            // toAngle.
            if (currentAngle >= toAngle)
            {
                Working = false;
                player.Camera.GravityMove(true);
            }

            currentAngle += angleStep;
        }

        public void Stop()
        {
            Working = false;
        }
    }
}
