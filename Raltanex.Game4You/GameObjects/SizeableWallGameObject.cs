/*
 * A wall of a size given by the caller, with its own mesh for each instance, placed according to
 * its orientation. DownTop walls are centred on the origin and turned 90° about Y. LeftRight walls
 * are unrotated, with a corner at the origin. Any other orientation throws
 * NotImplementedException. The texture is stored on the object and pushed into the mesh each time
 * it is drawn.
 */
using System;
using Raltanex.GameCore.Elements3D;
using Raltanex.Game4You.Common.Enums;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Raltanex.Game4You.GameObjects
{
    public class SizeableWallGameObject : GameObject
    {
        public EnumsConst.WallOrientation Orientation { get; private set; }

        public SizeableWallGameObject(Game game, EnumsConst.ExteriorType exteriorType, WallGameObject previousWall, 
            EnumsConst.WallOrientation wallOrientation, Texture2D texture, Vector3 size, bool switchTextureU)
        {
            switch (wallOrientation)
            {
                case EnumsConst.WallOrientation.DownTop:
                    // DownTop walls are centred on the origin so the 90° turn about Y keeps them in
                    // place.
                    this.World = Matrix.CreateRotationY(MathHelper.ToRadians(90));
                    this.Element3D = new WallCubeTextured(game, Vector3.Zero, size / 2, texture, switchTextureU); 
                    break;
                case EnumsConst.WallOrientation.LeftRight:
                    // A zero translation is the identity matrix, so LeftRight walls keep the
                    // mesh's own placement.
                    this.World = Matrix.CreateTranslation( Vector3.Zero);
                    // LeftRight walls are offset by half their size so their corner sits at the origin,
                    // extending along +X, +Y and -Z.
                    this.Element3D = new WallCubeTextured(game, new Vector3(size.X/2, size.Y/2, -size.Z/2), size / 2, texture, switchTextureU);
                    break;
                default:
                    throw new NotImplementedException("SizeableWallGameObject - wallOrientation is not implemented.");
            }

            this.Texture = texture;
            this.Exterior = exteriorType;
            this.Orientation = wallOrientation;
        }

        public override void Draw(Matrix projection, Matrix view)
        {
            // The constructor always assigns a WallCubeTextured, so the first branch runs unless
            // Element3D is replaced elsewhere. The else cast expects a CubeTextured.
            if (Element3D is WallCubeTextured)
                ((WallCubeTextured)this.Element3D).Texture = Texture;
            else
                ((CubeTextured)this.Element3D).Texture = this.Texture;

            base.Draw(projection, view);
        }
    }
}
