/*
 * Shared base for game characters: it keeps a health value clamped to 0–100 that raises
 * HealthChanged on every assignment, owns the list of shots the character has fired, and draws the
 * character's model and its shots with the current player's camera. Player's Update calls
 * UpdateShoots each frame. That method advances every shot, drops it once it travels past its
 * range, stops it at the first block it hits, and otherwise applies CN_SHOOT_DAMAGE to the first
 * being in the supplied list it touches.
 */
using System;
using System.Collections.Generic;
using Raltanex.Game4You.Blocks;
using Raltanex.Game4You.GameObjects;
using Raltanex.Game4You.Logic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Raltanex.Game4You.Common.Types;
using Raltanex.Game4You.Common.Enums;

namespace Raltanex.Game4You.Beings
{
    public abstract class Being
    {
        /// <summary>
        /// Health removed from a being per shot hit; four hits take a full 100 health to 0.
        /// </summary>
        public const int CN_SHOOT_DAMAGE = 25;
        public const float CN_ENEMY_FIRE_RANGE = 150;
        /// <summary>
        /// Range in world units given to each shot the player fires; UpdateShoots removes a shot
        /// once its distance from its start exceeds its own ShootRange.
        /// </summary>
        public const float CN_SHOOT_RANGE = 200;
        protected static Random rnd = new Random();

        protected Microsoft.Xna.Framework.Game game;

        protected List<ShootGameObject> shoots = new List<ShootGameObject>();
        public int ShootOnFrame { get; set; }
        public abstract void Update(GameTime gameTime, List<Block> gameBlocks, List<Being> beingsToKill);
        protected int health = 100;

        public event EventHandler HealthChanged;

        public event EventHandler ShootIntersect;

        public virtual BoundingBox BeingBoundingBox
        {
            get
            {
                return beingGameObject.ThisBoundingBox;
            }
        }

        public List<ShootGameObject> Shoots
        {
            get
            {
                return shoots;
            }
        }

        protected GameObject beingGameObject;
        public GameObject BeingGameObject
        {
            get
            {
                return beingGameObject;
            }
        }

        /// <summary>
        /// Requires game to be a Game4YouClass; the cast throws for any other Game, and Draw relies
        /// on this property for the view matrix.
        /// </summary>
        public Player CurrentPlayer
        {
            get
            {
                return ((Game4YouClass)game).CurrentPlayer;
            }
        }

        public int Health
        {
            get
            {
                return health;
            }
            // Clamps into 0–100 before notifying: 90 + 25 stores 100, and 10 − 25 stores 0.
            // HealthChanged fires on every assignment, even when the clamped value equals the old
            // one, so a being already at 0 that is hit again is notified again.
            set
            {
                health = value;
                if (health > 100)
                {
                    health = 100;
                }
                if (health <= 0)
                {
                    health = 0;
                }
                if (HealthChanged != null)
                {
                    HealthChanged(this, null);
                }
            }
        }

        public virtual void Draw(BoundingFrustum boundingObject, Matrix projection)
        {
            if (beingGameObject != null)
            {
                beingGameObject.Draw(projection, CurrentPlayer.Camera.ViewMatrix);
            }

            Shoots.ForEach(s=>
                {
                    s.Draw(projection, CurrentPlayer.Camera.ViewMatrix);
                });
        }



        /// <summary>
        /// Iterates backward so RemoveAt only shifts shots already processed in this pass. Each
        /// removal ends that shot's work, through continue or break, so no index is used after its
        /// shot is gone.
        /// </summary>
        protected void UpdateShoots(List<Block> gameBlocks, List<Being> beingsToKill)
        {
            for (int i = shoots.Count - 1; i >= 0; i--)
            {
                shoots[i].Update();
                //go far away and disappear
                if (Vector3.Distance(shoots[i].StartPosition, shoots[i].Position) > shoots[i].ShootRange)
                {
                    shoots.RemoveAt(i);
                    continue;
                }

                //detect collisions
                GameObject hitObject = null;
                foreach (var item in gameBlocks)
                {
                    if (item.ThisBoundingBox != null)
                    {
                        // The box test is only a prefilter; DetectCollision with
                        // GameItemEnum.Shoot decides whether the block actually stops the shot, so
                        // merely overlapping a block's box lets the shot continue.
                        if (item.ThisBoundingBox.Value.Contains(shoots[i].ThisBoundingBox) != ContainmentType.Disjoint)
                        {
                            hitObject = item.DetectCollision(shoots[i].ThisBoundingBox, GameItemEnum.Shoot, null);
                            if (hitObject != null)
                            {
                                if (ShootIntersect != null)
                                {
                                    ShootIntersect(shoots[i], null);
                                }
                                // Block hits raise ShootIntersect with the shot as sender but deal
                                // no damage.
                                shoots.RemoveAt(i);
                                break;
                            }
                        }
                    }
                }

                // This is only reached when no block stopped the shot. The index i is still valid
                // here, because a block hit leaves hitObject non-null.
                if (hitObject == null)
                {
                    foreach (var enemy in beingsToKill)
                    {
                        // Only the first intersecting being in beingsToKill takes damage, so one
                        // shot never hits two beings. The impact sound plays only when the target
                        // is a Player.
                        if (enemy.BeingBoundingBox.Intersects(shoots[i].ThisBoundingBox))
                        {
                            if (enemy is Player)
                            {
                                StaticContent.ContentCommon.Sound_ShootImpact.Play();
                            }
                            enemy.Health -= CN_SHOOT_DAMAGE;
                            shoots.RemoveAt(i);
                            break;
                        }
                    }
                }
            }
        }
    }
}
