/*
 * A textured box of a given size used as a floor tile, such as the speaker tile in SoundBlock,
 * which passes 2.5 × 0.005 × 2.5. The mesh receives size / 2, here 1.25 × 0.0025 × 1.25. Draw
 * copies Texture to the mesh first, so a texture changed after construction shows on the next
 * frame.
 */
using Raltanex.GameCore.Elements3D;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Raltanex.Game4You.Common.Enums;

namespace Raltanex.Game4You.GameObjects
{
    public class SizeableFloorGameObject : GameObject
    {
        public SizeableFloorGameObject(Game game, EnumsConst.ExteriorType exteriorType, Texture2D texture, Vector3 size)
        {
            this.Texture = texture;
            this.Exterior = exteriorType;
            this.World = Matrix.CreateTranslation(Vector3.Zero);
            this.Element3D = new CubeTextured(game, Vector3.Zero, size / 2, texture);
        }

        public override void Draw(Matrix projection, Matrix view)
        {
            ((CubeTextured)this.Element3D).Texture = this.Texture;
            base.Draw(projection, view);
        }
    }
}
