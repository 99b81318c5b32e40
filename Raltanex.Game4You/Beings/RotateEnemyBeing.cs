/*
 * Drives an enemy that circles a fixed centre. Each Update it may fire at a player within range,
 * advances its shots and rebuilds its World matrix from a growing angle, bobbing up and down as it
 * goes. A health change reverses its direction of travel.
 */
using System;
using System.Collections.Generic;
using Raltanex.Game4You.Blocks;
using Microsoft.Xna.Framework;
using Raltanex.Game4You.Common.Enums;
using Raltanex.Game4You.GameObjects;
using static Raltanex.Game4You.Logic.StaticContent;

namespace Raltanex.Game4You.Beings
{
    public class RotateEnemyBeing : Being
    {

        RandomBuildingBlock parentBlock;
        int moveCounter = 0;
        Vector3 startPosition;
        float angle;
        float direction = 1;
        public RotateEnemyBeing(Game game, RandomBuildingBlock parentBlock, Vector3 startGridPosition, int shootOnFrame)
        {
            this.game = game;
            this.parentBlock = parentBlock;
            this.ShootOnFrame = shootOnFrame;
            HealthChanged += new EventHandler(RotateEnemyBeing_HealthChanged);
            beingGameObject = new SizeableFloorGameObject(game, EnumsConst.ExteriorType.Both, ContentCommon.RotatedEnemyTexture, new Vector3(2.6f, 3, 2.6f));
            // startPosition is read after the raised grid position is set, so the orbit centre is
            // 1.7 grid units above the given cell.
            beingGameObject.GridPosition = new Vector3(startGridPosition.X, startGridPosition.Y+1.7f, startGridPosition.Z);
            startPosition = beingGameObject.Position;
            direction = rnd.Next(100) > 50 ? -1 : 1;
        }

        void RotateEnemyBeing_HealthChanged(object sender, EventArgs e)
        {
            direction = -direction;
        }
        public override void Update(GameTime gameTime, List<Blocks.Block> gameBlocks, List<Being> beingsToKill)
        {
            moveCounter++;
            if (moveCounter == int.MaxValue)
                moveCounter = 0;
            if (moveCounter % ShootOnFrame == 0) 
            {
                 // Unlike EnemyBeing, only distance is checked; there is no height band.
                 if (Vector3.Distance(CurrentPlayer.Camera.Position, beingGameObject.Position) < CN_ENEMY_FIRE_RANGE)
                    Shoot();
            }

            UpdateShoots(gameBlocks, beingsToKill);
            // At π/1020 per update, a full circle takes 2040 updates. The sine of 12 times the
            // angle raises and lowers the enemy by up to 1 unit, 12 times per circle.
            angle += direction * (float)Math.PI / 1020;
            float y = (float)Math.Sin(angle * 12);
            // World is rebuilt each frame: push out 60 units along -Z, turn by angle, then move to
            // the centre plus the bob. The enemy therefore orbits startPosition at radius 60,
            // keeping the same side toward the centre.
            beingGameObject.World = Matrix.CreateTranslation(new Vector3( 0, 0, -60)) * 
                                    Matrix.CreateRotationY(angle) * 
                                    Matrix.CreateTranslation(new Vector3(startPosition.X, startPosition.Y + y, startPosition.Z));
           
        }
        public void Shoot()
        {
            if (Health <= 0 || CurrentPlayer.Health <= 0)
                return;
            Vector3 dir = CurrentPlayer.Camera.Position - beingGameObject.Position;
            dir.Normalize();
            shoots.Add(new ShootGameObject(game, new Vector3(0.25f, 0.25f, 0.25f), beingGameObject.Position, dir, CN_SHOOT_RANGE, 0, true));
        }
    
    
    }
}
