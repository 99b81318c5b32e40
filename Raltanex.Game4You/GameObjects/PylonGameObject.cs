/*
 * Draws a textured pylon whose cube mesh is shared by every instance. The first constructor call
 * builds a single static cube from the texture it receives. Later instances reuse that cube and
 * push their own texture into it right before drawing. The side chosen sets the world transform:
 * Left and Right turn the pylon 90° about Y around the centre of its cube cell, while Top and Down
 * leave it unrotated.
 */
using Raltanex.GameCore.Elements3D;
using Raltanex.Game4You.Common.Enums;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Raltanex.Game4You.GameObjects
{
    public class PylonGameObject : GameObject
    {
        /// <summary>
        /// Built once, by whichever instance is constructed first, and then shared by all pylons.
        /// </summary>
        static CubeTextured PylonElement3D;
        public EnumsConst.Side BuildingSide { get; private set; }

        public PylonGameObject(Game game, EnumsConst.ExteriorType exteriorType, EnumsConst.Side side, Texture2D texture)
        {
            if (PylonElement3D == null)
            {
                PylonElement3D = new CubeTextured(game, new Vector3(EnumsConst.CN_CUBE_UNIT_SIZE / 2, EnumsConst.CN_CUBE_UNIT_SIZE / 2, -EnumsConst.CN_CUBE_UNIT_SIZE / 2),
                    new Vector3(EnumsConst.CN_CUBE_UNIT_SIZE / 4, EnumsConst.CN_CUBE_UNIT_SIZE / 2, 0.2f), 
                    texture);
            }

            this.Element3D = PylonElement3D;
            this.Texture = texture;

            switch(side)
            {
                case EnumsConst.Side.Left:
                case EnumsConst.Side.Right:
                    // Moves the cell centre to the origin, rotates it, then moves it back, so the
                    // rotation pivots about the cell centre rather than its corner. Any side value
                    // other than these four leaves World unchanged.
                    this.World = Matrix.CreateTranslation(new Vector3(-EnumsConst.CN_CUBE_UNIT_SIZE / 2, -EnumsConst.CN_CUBE_UNIT_SIZE / 2, EnumsConst.CN_CUBE_UNIT_SIZE / 2))*
                        Matrix.CreateRotationY(MathHelper.ToRadians(90)) *
                        Matrix.CreateTranslation(new Vector3(EnumsConst.CN_CUBE_UNIT_SIZE / 2, EnumsConst.CN_CUBE_UNIT_SIZE / 2, -EnumsConst.CN_CUBE_UNIT_SIZE / 2)); 
                    break;
                case EnumsConst.Side.Top:
                case EnumsConst.Side.Down:
                    this.World = Matrix.CreateTranslation(Vector3.Zero); 
                    break;
            }

            this.Exterior = exteriorType;
            this.BuildingSide = side;
        }

        public override void Draw(Matrix projection, Matrix view)
        { 
            // The mesh is shared, so each pylon has to set its own texture on every draw, or it
            // would show the texture of the last pylon drawn.
            PylonElement3D.Texture = Texture;
            base.Draw(projection, view);
        }
    }
}
