/*
 * A key pickup that spins in place on each Update. When the player collides with it, it removes
 * itself from its parent block, is added to the player's keys and plays the pickup sound. All keys
 * share one textured cube mesh, which the first constructor call builds.
 */
using System.Collections.Generic;
using Raltanex.GameCore.Elements3D;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Raltanex.Game4You.Common.Enums;
using Raltanex.Game4You.Logic;
using Raltanex.Game4You.Blocks;
using Raltanex.Utils;

namespace Raltanex.Game4You.GameObjects
{
    public class DoorKeyGameObject : GameObject
    {
        static CubeTextured KeyElement3D;

        private float rotStep = 1f;

        public Block ParentBlock { get; private set; }
        public EnumsConst.Side BuildingSide { get; private set; }

        public DoorKeyGameObject(Game game, EnumsConst.ExteriorType exteriorType, Block parentBlock)
        {
            this.ParentBlock = parentBlock;
            if (KeyElement3D == null)
            {
                KeyElement3D = new CubeTextured(game, Vector3.Zero, new Vector3(10f / 24, 10f / 24, 5f / 24), StaticContent.Texture_Key);
            }
            this.World = Matrix.CreateTranslation(Vector3.Zero);
            // CenterWorld keeps the starting transform used as the rotation pivot in Update.
            this.CenterWorld = this.World;
            this.Element3D = KeyElement3D;
            this.Exterior = exteriorType;
            this.game = game;
        }

        public override bool IsCollision(BoundingBox testedBoundingBox, Common.Types.GameItemEnum gameItemEnum)
        {
            // Collisions with anything other than the player only report the result.
            bool res = base.IsCollision(testedBoundingBox, gameItemEnum);
            if (res && gameItemEnum == Common.Types.GameItemEnum.Player)
            {
                this.ParentBlock.GameObjects.Remove(this);
                ((Game4YouClass)this.game).CurrentPlayer.AddKey(this);
                StaticContent.ContentCommon.Sound_TakeKeys.Play();
            }
            return res;
        }

        public override void Update()
        {
            // Composes CenterWorld and a 1-degree Y rotation onto the current World, so the turn
            // accumulates one degree per call.
            this.World = CenterWorld * Matrix.CreateRotationY(MathHelper.ToRadians(this.rotStep)) * this.World;
        }
    }
}
