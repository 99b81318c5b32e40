/*
 * Builds a flat textured panel that shows the common speaker texture, keeps the texture's aspect
 * ratio and is turned toward one building side. Each instance creates its own CubeTextured, unlike
 * the floor and pylon objects.
 */
using Raltanex.Game4You.Common.Enums;
using Raltanex.Game4You.Common.Types;
using Raltanex.Game4You.Logic;
using Raltanex.GameCore.Elements3D;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Runtime.CompilerServices;
using static Raltanex.Game4You.Common.Enums.EnumsConst;

namespace Raltanex.Game4You.GameObjects
{
    public class VideoTableGameObject : GameObject
    {
        public Side BuildingSide { get; private set; }
        private CubeTextured rotationElement;

        public VideoTableGameObject(Microsoft.Xna.Framework.Game game, ExteriorType exteriorType, Side side)
        {
            // This reads ContentCommon, so StaticContent.LoadContent must run before construction.
            Texture = StaticContent.ContentCommon.SpeakerTexture;

            // The longer edge is 2*5/6, about 1.667, and the shorter edge shrinks by the aspect
            // ratio: a 200x100 texture gives x 1.667 and y 0.833.
            float max = 2f * 5 / 6;
            float x = max;
            float y = max;

            if (Texture.Width > Texture.Height)
            {
                y = y * Texture.Height / Texture.Width;
            }
            else
            {
                x = x * Texture.Width / Texture.Height;
            }

            Element3D = new CubeTextured(game,
                position: new Vector3(2.5f, 3, -2.5f),
                size: new Vector3(x, y, 0),
                Texture);

            switch (side)
            {
                case Side.Left:
                case Side.Right:
                    // This shifts the pivot to the origin, turns 90 degrees about Y and shifts
                    // back, so Left and Right panels rotate around the vertical line at x 2.5, z
                    // -2.5.
                    World = Matrix.CreateTranslation(new Vector3(-2.5f, -2.5f, 2.5f))
                                * Matrix.CreateRotationY(MathHelper.ToRadians(90))
                                * Matrix.CreateTranslation(new Vector3(2.5f, 2.5f, -2.5f));
                    break;
                case Side.Down:
                case Side.Top:
                    World = Matrix.CreateTranslation(Vector3.Zero);
                    break;
            }

            CenterWorld = Matrix.CreateTranslation(new Vector3(-2.5f, 0f, 2.5f));
            Exterior = exteriorType;
            BuildingSide = side;
        }
    }
}
