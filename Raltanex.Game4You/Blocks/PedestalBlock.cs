/*
 * Builds a block of two objects, a marble-textured pedestal and a textured exhibit panel above it,
 * and starts the game's finishing sequence when the player touches either one. The constructor
 * adds both objects before calling Init so that the block's extent can be measured. Update spins
 * the exhibit about Y instead of updating the objects.
 */
using Raltanex.Game4You.Beings;
using Raltanex.Game4You.Common.Enums;
using Raltanex.Game4You.Common.Types;
using Raltanex.Game4You.GameObjects;
using Raltanex.Game4You.Logic;
using Raltanex.GameCore.GameUtils;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace Raltanex.Game4You.Blocks
{
    public class PedestalBlock : Block
    {
        private SizeableFloorGameObject pedestal;
        private SizeableWallGameObject exponate;
        private Player player;
        private float rotStep = 1;

        /// <summary>
        /// startPosition is in world units, and dividing it by CN_CUBE_UNIT_SIZE gives the grid
        /// position Init expects. The pedestal is raised 0.8 above it and the exhibit 2.5.
        /// </summary>
        public PedestalBlock(Microsoft.Xna.Framework.Game game, Vector3 startPosition, Player player, Texture2D exponateTexture)
        {
            this.game = game;
            this.player = player;

            pedestal = new SizeableFloorGameObject(game, EnumsConst.ExteriorType.InDoor, Raltanex.Game4You.Logic.StaticContent.ContentCommon.MramorTexture,
                    new Vector3(1.666666666f, 1.666666666f, 1.666666666f));

            exponate = new SizeableWallGameObject(game, EnumsConst.ExteriorType.InDoor, null, EnumsConst.WallOrientation.DownTop, exponateTexture,
                                                        new Vector3(1.25f, 1.25f, 0.2f), false);

            this.GameObjects.Add(pedestal);
            pedestal.Position = new Vector3(startPosition.X, startPosition.Y + 0.8f, startPosition.Z);

            this.GameObjects.Add(exponate);
            exponate.Position = new Vector3(startPosition.X, startPosition.Y + 2.5f, startPosition.Z);

            Init(startPosition / EnumsConst.CN_CUBE_UNIT_SIZE);
        }

        public override void Draw(BoundingFrustum boundingObject, Matrix projection)
        {
            base.Draw(boundingObject, projection);
        }

        /// <summary>
        /// Does not call the base, so the objects' own Update never runs here. Each call puts a
        /// rotStep-degree turn about Y in front of the existing World, so the exhibit turns one
        /// degree per update about its own origin.
        /// </summary>
        public override void Update(GameTime gameTime, BoundingFrustum boundingObject)
        {
            exponate.World = Matrix.CreateTranslation(Vector3.Zero) *
                             Matrix.CreateRotationY(MathHelper.ToRadians(rotStep)) *
                             exponate.World;
        }

        /// <summary>
        /// Ignores typesToIgnore and reacts only to player queries, so any other item type always
        /// gets null. A player hit calls BeginFinishGame before returning the object.
        /// </summary>
        public override GameObject DetectCollision(BoundingBox boundingBox, GameItemEnum gameItemEnum, params Type[] typesToIgnore)
        {
            foreach (var gameObject in this.GameObjects)
            {
                if (gameItemEnum == GameItemEnum.Player && gameObject.IsCollision(boundingBox, gameItemEnum))
                {
                    player.BeginFinishGame();
                    return gameObject;
                }
            }
            return null;
        }
    }
}
