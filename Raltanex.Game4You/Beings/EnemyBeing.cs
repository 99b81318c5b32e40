/*
 * Drives a wandering enemy. Each Update it may fire at the player, advances its shots, spins in
 * place and slides along a random horizontal direction. If a block is hit, the step is undone and
 * a new direction is chosen. The constructor and every health change call SetRandomDirection, so
 * being hit also sends it a new way. Collision checks each block's bounding box before asking that
 * block for an exact hit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Raltanex.Game4You.GameObjects;
using Raltanex.Game4You.Common.Enums;
using static Raltanex.Game4You.Logic.StaticContent;
using Raltanex.Game4You.Blocks;

namespace Raltanex.Game4You.Beings
{
    public class EnemyBeing : Being
    {
        RandomBuildingBlock parentBlock;
        /// <summary>
        /// Degrees turned per Update. The sign flips on every collision, so the spin reverses when
        /// the enemy bumps into something.
        /// </summary>
        float RotationAngle = 2;
        int moveCounter = 0;
        Vector3 lastDirection;
        /// <summary>
        /// shootOnFrame becomes the modulus in Update, so it must be non-zero; with 30 the fire
        /// check runs on every 30th frame.
        /// </summary>
        public EnemyBeing(Game game, RandomBuildingBlock parentBlock, Vector3 startPosition, int shootOnFrame)
        {
            this.game = game;
            this.parentBlock = parentBlock;
            this.ShootOnFrame = shootOnFrame;
            SetRandomDirection();
            HealthChanged += new EventHandler(EnemyBeing_HealthChanged);
            beingGameObject = new SizeableFloorGameObject(game, EnumsConst.ExteriorType.Both, ContentCommon.EnemyTexture, new Vector3(2, 3, 2));
            beingGameObject.Position = startPosition;
        }

        void EnemyBeing_HealthChanged(object sender, EventArgs e)
        {
            SetRandomDirection();
        }

        public void Rotate(float degrees)
        {
            // The rotation is appended to World, so Position is moved to the origin first. Without
            // that, the object would swing around the world origin instead of turning in place.
            Vector3 savedPosition = beingGameObject.Position;
            beingGameObject.Position = Vector3.Zero;
            beingGameObject.World *= Matrix.CreateRotationY(MathHelper.ToRadians(degrees));
            beingGameObject.Position = savedPosition;
        }
        public override void Update(GameTime gameTime, List<Blocks.Block> gameBlocks, List<Being> beingsToKill)
        {
            moveCounter++;
            // Wrapping to 0 stops the increment from overflowing. Since 0 is a multiple of any
            // ShootOnFrame, the wrap frame also runs the fire check.
            if (moveCounter == int.MaxValue)
                moveCounter = 0;
            if (moveCounter % ShootOnFrame == 0  )
            {
                // The player is only fired at when within 20 units above or below the enemy and
                // inside CN_ENEMY_FIRE_RANGE.
                if (CurrentPlayer.Camera.Position.Y > beingGameObject.Position.Y - 20
                    && CurrentPlayer.Camera.Position.Y < beingGameObject.Position.Y + 20
                    && Vector3.Distance(CurrentPlayer.Camera.Position, beingGameObject.Position) < CN_ENEMY_FIRE_RANGE)
                    Shoot();
            }
            UpdateShoots(gameBlocks, beingsToKill);
            if (beingGameObject != null)
            {
                Rotate(RotationAngle);
                Vector3 prev = beingGameObject.Position;
                // The step is tried first and reverted if any block reports a hit, so the enemy
                // does not stay inside a wall; the rotation just applied is kept.
                beingGameObject.Position += lastDirection;
                if (IsCollision(beingGameObject.ThisBoundingBox, gameBlocks) != null)
                {
                    RotationAngle = -RotationAngle;
                    SetRandomDirection();
                    beingGameObject.Position = prev;
                }
            }
        }
        GameObject IsCollision(BoundingBox bb, List<Blocks.Block> gameBlocks)
        {
            GameObject go = null;
            foreach (var block in gameBlocks)
            {
                // ThisBoundingBox is nullable, and blocks without one are skipped. Only blocks
                // whose box touches bb get DetectCollision, and its first non-null result ends the
                // scan.
                if (block.ThisBoundingBox != null
                    && block.ThisBoundingBox.Value.Contains(bb) != ContainmentType.Disjoint)
                {
                    go = block.DetectCollision(bb, Common.Types.GameItemEnum.Enemy, null);
                    if (go != null)
                        return go;
                }
            }
            return go;
        }

        public void Shoot()
        {
            if (Health <= 0 || CurrentPlayer.Health <= 0)
                return;
            Vector3 dir = CurrentPlayer.Camera.Position - beingGameObject.Position;
            dir.Normalize();
            shoots.Add(new ShootGameObject(game, new Vector3(0.25f, 0.25f, 0.25f), beingGameObject.Position, dir, CN_SHOOT_RANGE, 0, true));
        }

        private void SetRandomDirection()
        {
            // Next(40, 90) gives 40..89, so each axis moves 0.08 to 0.178 units per frame; for
            // example, 60 gives 0.12. The sign flips when the second draw is 51..99. Y stays 0, so
            // movement is horizontal.
            float x = rnd.Next(40, 90) / 500f;
            float z = rnd.Next(40, 90) / 500f;
            x = rnd.Next(0, 100) > 50 ? -x : x;
            z = rnd.Next(0, 100) > 50 ? -z : z;

            lastDirection = new Vector3(x, 0, z);
        }


    }
}
