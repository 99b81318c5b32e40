/*
 * Represents a pylon that shares one static CubeTextured across all instances, built by the first
 * constructor call with that call's game and texture. Draw copies the instance's Texture onto the
 * shared cube before base drawing, so each pylon draws with its own texture.
 */
using Raltanex.Game4You.Common.Enums;
using Raltanex.Game4You.Common.Types;
using Raltanex.Game4You.Logic;
using Raltanex.GameCore.Elements3D;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using static Raltanex.Game4You.Common.Enums.EnumsConst;

namespace Raltanex.Game4You.GameObjects
{
    public class LowPylonGameObject : GameObject
    {
        public Side BuildingSide { get; private set; }

        static private CubeTextured PylonElement3D;

        public LowPylonGameObject(Microsoft.Xna.Framework.Game game, ExteriorType exteriorType, Texture2D texture)
        {
            Texture = texture;

            if (PylonElement3D == null)
            {
                PylonElement3D = new CubeTextured(game,
                                new Vector3(0f, 1.25f, 0f),
                                new Vector3(1f * 5 / 6, 1.25f, 1f * 5 / 6),
                                Texture);
            }

            World = Matrix.CreateTranslation(Vector3.Zero);

            Element3D = PylonElement3D;
            Exterior = exteriorType;
        }

        public override void Draw(Matrix projection, Matrix view)
        {
            PylonElement3D.Texture = Texture;
            base.Draw(projection, view);
        }
    }
}
