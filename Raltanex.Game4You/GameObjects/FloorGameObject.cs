/*
 * Represents a floor tile whose 3D cube is shared by every instance: the first Init builds one
 * static CubeTextured, and later instances point Element3D at that same cube. Each instance keeps
 * its own Texture and copies it onto the shared cube just before drawing.
 */
using Raltanex.Game4You.Common.Enums;
using Raltanex.Game4You.Common.Types;
using Raltanex.GameCore.Elements3D;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using static Raltanex.Game4You.Common.Enums.EnumsConst;

namespace Raltanex.Game4You.GameObjects
{
    public class FloorGameObject : GameObject
    {
        private static CubeTextured FloorElement3D;

        public FloorGameObject(Microsoft.Xna.Framework.Game game, ExteriorType exteriorType, Texture2D texture)
        {
            Init(game, exteriorType, texture);
        }

        public void Init(Microsoft.Xna.Framework.Game game, ExteriorType exteriorType, Texture2D texture)
        {
            // Only the first call's game and texture reach the cube; later arguments only set this
            // instance's Texture.
            if (FloorElement3D == null)
            {
                FloorElement3D = new CubeTextured(game, 
                    position: new Vector3(2.5f, -0.2f, -2.5f), 
                    size: new Vector3(2.5f, 0.2f, 2.5f), 
                    texture);
            }

            Texture = texture;

            Exterior = exteriorType;
            World = Matrix.CreateTranslation(Vector3.Zero);
            Element3D = FloorElement3D;
        }

        public override void Draw(Matrix projection, Matrix view)
        {
            FloorElement3D.Texture = Texture;
            base.Draw(projection, view);
        }
    }
}
