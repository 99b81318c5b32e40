/*
 * Builds a passage of floor platforms between two grid cells and keeps the inner ones bobbing up
 * and down. The constructor puts fixed floors at both ends, then spaces platforms evenly along the
 * line between them with a small random sideways shift. For each platform it records a start
 * height and a random vertical speed. Update moves each platform by its speed and reverses it once
 * it drifts more than 2 units from its start height. While the player's camera box touches a
 * platform, Update turns off gravity and carries the camera by the same step.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Raltanex.GameCore.Elements3D;
using Raltanex.Game4You.Common.Enums;
using Raltanex.Game4You.Common.Types;
using Raltanex.Game4You.GameObjects;

namespace Raltanex.Game4You.Blocks
{
    public class JumpPassageBlock : Block
    {
        const int CN_RANDOM_SIDE_OFFSET = 10;
        const float CN_NEXT_FLOOR_OFFSET = 10f;

        /// <summary>
        /// directions, dynamicFloor and startHeights are parallel lists: index i in each refers to
        /// the same moving platform, so entries must always be added to all three together.
        /// </summary>
        List<Vector3> directions = new List<Vector3>();
        List<FloorGameObject> dynamicFloor = new List<FloorGameObject>();
        List<float> startHeights = new List<float>();
        /// <summary>
        /// A single box that Update overwrites for every platform, instead of building a new one
        /// per check.
        /// </summary>
        BoundingBox floorBoundingBox = new BoundingBox();

        public JumpPassageBlock(Game game, Vector3 startGridPosition, Vector3 endGridPosition, EnumsConst.ExteriorType exteriorType, ContentProfile contentProfile)
        {
            this.game = game;
            this.ExteriorType = exteriorType;

            Vector3 startPosition = startGridPosition * EnumsConst.CN_CUBE_UNIT_SIZE;
            Vector3 endPosition = endGridPosition * EnumsConst.CN_CUBE_UNIT_SIZE;

            GameObjects.Add(new FloorGameObject(game, exteriorType, contentProfile.FloorTexture));
            GameObjects.Last().Position = startPosition;
            GameObjects.Add(new FloorGameObject(game, exteriorType, contentProfile.FloorTexture));
            GameObjects.Last().Position = endPosition;

            Vector3 direction = endPosition - startPosition;
            direction.Normalize();

            // Pulls both ends one cube unit inward, so the moving platforms fill only the gap
            // between the two fixed end floors.
            startPosition += (direction * EnumsConst.CN_CUBE_UNIT_SIZE);
            endPosition -= (direction * EnumsConst.CN_CUBE_UNIT_SIZE);

            float directionLength = Vector3.Distance(startPosition, endPosition);
            // Splits the gap into whole steps. For a 35-unit gap, offsetsNumber is 3 and each step
            // becomes 35/3 ≈ 11.67 units long. If the gap is under 10 units, offsetsNumber is 0
            // and the loop adds no platforms.
            int offsetsNumber = (int)(directionLength / CN_NEXT_FLOOR_OFFSET);
            direction = direction * (directionLength / offsetsNumber);

           
            // Starting half a step back puts the first platform at start + step/2 and the last at
            // end - step/2, so each platform sits centred in its own segment.
            Vector3 currentPosition = startPosition - (direction / 2);

            for (int offsetCounter = 0; offsetCounter < offsetsNumber; offsetCounter++)
            {
                GameObjects.Add(new FloorGameObject(game, exteriorType, contentProfile.FloorTexture));
                GameObjects.Last().Position = currentPosition + direction;
                // currentPosition is saved before the random shift is applied, so the shifts do
                // not add up along the path.
                currentPosition = GameObjects.Last().Position;

                // rnd.Next(-10, 10) returns -10 to 9, so dividing by 10 shifts X and Z by -1.0 to
                // 0.9 units.
                GameObjects.Last().Position += new Vector3(rnd.Next(-CN_RANDOM_SIDE_OFFSET, CN_RANDOM_SIDE_OFFSET) / CN_NEXT_FLOOR_OFFSET,
                    0f,
                    rnd.Next(-CN_RANDOM_SIDE_OFFSET, CN_RANDOM_SIDE_OFFSET) / CN_NEXT_FLOOR_OFFSET);

                this.dynamicFloor.Add((FloorGameObject)this.GameObjects.Last());
                this.startHeights.Add(currentPosition.Y);
                // rnd.Next(10, 60) / 1000 gives a vertical speed of 0.010 to 0.059 units per
                // update, moving upward at first.
                directions.Add(new Vector3(0, rnd.Next(CN_RANDOM_SIDE_OFFSET, 60) / 1000f, 0));
            }

            this.Init(startGridPosition);
        }

        public override void Update(GameTime gameTime, BoundingFrustum boundingObject)
        {
            for(int directionCounter = 0; directionCounter < dynamicFloor.Count; directionCounter++)
            {
                // Reverse once a platform strays more than 2 units above or below its own start
                // height.
                if (Math.Abs(dynamicFloor[directionCounter].Position.Y - startHeights[directionCounter]) > 2f)
                {
                    directions[directionCounter] = -directions[directionCounter];
                }

                dynamicFloor[directionCounter].Position += directions[directionCounter];
                floorBoundingBox.Min = dynamicFloor[directionCounter].ThisBoundingBox.Min;
                // The box reaches 0.5 units above the platform's top, so a camera resting on the
                // platform still counts as touching it.
                floorBoundingBox.Max = dynamicFloor[directionCounter].ThisBoundingBox.Max + new Vector3(0, 0.5f, 0);

                if (CurrentPlayer.Camera.CurrentPositionBoundingBox.Intersects(floorBoundingBox))
                {
                    // This method never turns gravity back on; it only turns it off while the
                    // camera is riding a platform.
                    CurrentPlayer.Camera.DisableGravity = true;
                    // Both branches move the camera by the platform's step, so the player rises
                    // and sinks together with it.
                    if (directions[directionCounter].Y > 0)
                    {
                        CurrentPlayer.Camera.Position += directions[directionCounter];
                    }
                    else
                    {
                        CurrentPlayer.Camera.Position += (directions[directionCounter]);
                    }
                }
            }
        }
    }
}
