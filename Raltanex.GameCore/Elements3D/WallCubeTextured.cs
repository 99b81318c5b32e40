/*
 * Builds a textured box as a fixed array of 36 vertices once, at construction, and draws it
 * through one BasicEffect shared by every cube. The constructor stores the texture and size, may
 * swap which texture half the front and back faces use, creates the shared effect if none exists
 * yet, then calls ConstructCube to fill the vertex array, the bounding box and the two side centre
 * points. Draw loads the caller's matrices and this cube's texture into the shared effect, turns
 * off culling and sends the whole array as a triangle list on each pass.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Raltanex.GameCore.Elements3D
{
    public class WallCubeTextured : BaseElement3D
    {
        /// <summary>
        /// Six faces of two triangles each; NUM_VERTICES is therefore 36 because a triangle list
        /// repeats shared corners instead of indexing them.
        /// </summary>
        const int NUM_TRIANGLES = 12;
        const int NUM_VERTICES = NUM_TRIANGLES * 3;

        /// <summary>
        /// I can use only one, if only one is enabled.
        /// </summary>
        public static BasicEffect Effect { get; set; }
        /// <summary>
        /// Applied to the shared effect on every Draw, so each cube can carry its own texture even
        /// though the effect is common.
        /// </summary>
        public Texture2D Texture { get; set; }

        /// <summary>
        /// Filled once by ConstructCube; it is never rebuilt, so changing InitSize or the U fields
        /// later has no effect on what is drawn.
        /// </summary>
        VertexPositionNormalTexture[] _vertices;
        public Vector3 InitSize { get; private set; }

        /// <summary>
        /// Defaults to 0, so without switching the front spans U 0 to 0.5 and the back U 0.5 to 1.
        /// </summary>
        float frontLeftU;
        /// <summary>
        /// Front and back faces each use half of the texture width; switchTextureU swaps which half
        /// goes where.
        /// </summary>
        float frontRightU = 1f / 2;
        float backLeftU = 1f / 2;
        float backRightU = 1;

        /// <summary>
        /// The order of the body matters: ConstructCube reads InitSize and the four U fields, so
        /// both must be set before it runs.
        /// </summary>
        public WallCubeTextured(Game game, Vector3 position, Vector3 size, Texture2D texture, bool switchTextureU)
            : base(position, game)
        {
            Texture = texture;
            InitSize = size;

            // settings for NEXT object
            if (switchTextureU)
            {
                // Field initializers have already run, so these assignments replace them: the
                // front now spans U 0.5 to 1 and the back U 0 to 0.5.
                frontLeftU = 1f / 2;
                frontRightU = 1f;
                backLeftU = 0f;
                backRightU = 1f / 2;
            }

            // Only the first cube creates the effect; later cubes reuse it from the static
            // property.
            if (Effect == null)
                Effect = new BasicEffect(Game.GraphicsDevice);

            // paint the cube !
            ConstructCube();
        }

        /// <summary>
        /// Vertex positions already include InitPosition, so world is applied on top of that offset
        /// rather than placing the cube from the origin.
        /// </summary>
        public override void Draw(Matrix projection, Matrix view, Matrix world)
        {
            // Every field the cube relies on is set here, because another cube may have changed
            // the shared effect since the last draw.
            Effect.World = world;
            Effect.View = view;
            Effect.Projection = projection;
            Effect.TextureEnabled = true;
            Effect.Texture = Texture;
            // Culling is turned off so faces show whatever their winding, since the back face
            // triangles wind opposite to the front ones.
            RasterizerState rs = new RasterizerState();
            rs.CullMode = CullMode.None;
            rs.MultiSampleAntiAlias = false;
            // The rasterizer state stays set on the device after Draw returns and affects later
            // draws.
            Game.GraphicsDevice.RasterizerState = rs;

            foreach (EffectPass pass in Effect.CurrentTechnique.Passes)
            {
                pass.Apply();
                // The vertices are sent from the managed array on every pass; no vertex buffer is
                // kept on the device.
                Game.GraphicsDevice.DrawUserPrimitives(PrimitiveType.TriangleList, _vertices, 0, NUM_TRIANGLES);
            }
        }

        void ConstructCube()
        {
            _vertices = new VertexPositionNormalTexture[NUM_VERTICES];
            // InitSize acts as half-extent: a size of (1,2,1) makes a cube 2 wide, 4 tall and 2
            // deep.
            Vector3 topLeftFront = InitPosition + new Vector3(-1, 1, -1) * InitSize;
            Vector3 topLeftBack = InitPosition + new Vector3(-1, 1, 1) * InitSize;
            Vector3 topRightFront = InitPosition + new Vector3(1, 1, -1) * InitSize;
            Vector3 topRightBack = InitPosition + new Vector3(1, 1, 1) * InitSize;
            Vector3 bottomLeftFront = InitPosition + new Vector3(-1, -1, -1) * InitSize;
            Vector3 bottomLeftBack = InitPosition + new Vector3(-1, -1, 1) * InitSize;
            Vector3 bottomRightFront = InitPosition + new Vector3(1, -1, -1) * InitSize;
            Vector3 bottomRightBack = InitPosition + new Vector3(1, -1, 1) * InitSize;

            // Min is the corner at -x,-y,-z and max at +x,+y,+z, so for a positive size the box runs
            // from its minimum to its maximum on every axis.
            InitBoundingBox = new BoundingBox(bottomLeftFront, topRightBack);
            // Midpoints of the -X and +X faces; with position (10,0,0) and size (1,2,1) they are
            // (9,0,0) and (11,0,0).
            InitCenterLeftPoint = InitPosition + new Vector3(-1, 0, 0) * InitSize;
            InitCenterRightPoint = InitPosition + new Vector3(1, 0, 0) * InitSize;

            // Normals are scaled by InitSize and not normalised; the names front and back are
            // opposite to the Z of the corners used with them.
            Vector3 front = new Vector3(0, 0, 1) * InitSize;
            Vector3 back = new Vector3(0, 0, -1) * InitSize;
            Vector3 top = new Vector3(0, 1, 0) * InitSize;
            Vector3 bottom = new Vector3(0, -1, 0) * InitSize;
            Vector3 left = new Vector3(-1, 0, 0) * InitSize;
            Vector3 right = new Vector3(1, 0, 0) * InitSize;

            // On the front face the left corners receive the right-hand U and the right corners
            // the left-hand U, so with default values topLeftFront gets U 0.5 and topRightFront U
            // 0.
            Vector2 textureFrontTopRight = new Vector2(frontRightU, 0);
            Vector2 textureFrontTopLeft = new Vector2(frontLeftU, 0);
            Vector2 textureFrontBottomRight = new Vector2(frontRightU, 1);
            Vector2 textureFrontBottomLeft = new Vector2(frontLeftU, 1);

            Vector2 textureBackTopRight = new Vector2(backRightU, 0);
            Vector2 textureBackTopLeft = new Vector2(backLeftU, 0);
            Vector2 textureBackBottomRight = new Vector2(backRightU, 1);
            Vector2 textureBackBottomLeft = new Vector2(backLeftU, 1);

            Vector2 textureLeftTopFront = new Vector2(0, 0);
            // Side faces take only a thin strip, 0 to 0.05, of the texture width.
            Vector2 textureLeftTopBack = new Vector2(0.05f, 0);
            Vector2 textureLeftBottomFront = new Vector2(0, 1);
            Vector2 textureLeftBottomBack = new Vector2(0.05f, 1);

            // face 1 - front
            _vertices[0] = new VertexPositionNormalTexture(topLeftFront, front, textureFrontTopRight);
            // Front triangles are (topLeftFront, bottomLeftFront, topRightFront) and
            // (bottomLeftFront, bottomRightFront, topRightFront), together covering the quad at Z
            // = -InitSize.Z.
            _vertices[1] = new VertexPositionNormalTexture(bottomLeftFront, front, textureFrontBottomRight);
            _vertices[2] = new VertexPositionNormalTexture(topRightFront, front, textureFrontTopLeft);
            _vertices[3] = new VertexPositionNormalTexture(bottomLeftFront, front, textureFrontBottomRight);
            _vertices[4] = new VertexPositionNormalTexture(bottomRightFront, front, textureFrontBottomLeft);
            _vertices[5] = new VertexPositionNormalTexture(topRightFront, front, textureFrontTopLeft);
            // face 2 - back
            _vertices[6] = new VertexPositionNormalTexture(topLeftBack, back, textureBackTopLeft);
            // The back uses the same corners at +Z with left and right U in order, so unlike the
            // front its texture half is not mirrored.
            _vertices[7] = new VertexPositionNormalTexture(topRightBack, back, textureBackTopRight);
            _vertices[8] = new VertexPositionNormalTexture(bottomLeftBack, back, textureBackBottomLeft);
            _vertices[9] = new VertexPositionNormalTexture(bottomLeftBack, back, textureBackBottomLeft);
            _vertices[10] = new VertexPositionNormalTexture(topRightBack, back, textureBackTopRight);
            _vertices[11] = new VertexPositionNormalTexture(bottomRightBack, back, textureBackBottomRight);
            // face 3 - top
            _vertices[12] = new VertexPositionNormalTexture(topLeftFront, top, textureFrontTopLeft);
            // All six top vertices share one coordinate, (frontLeftU, 0), so the top face shows a
            // single texture sample rather than a mapped image; the bottom face does the same.
            _vertices[13] = new VertexPositionNormalTexture(topRightBack, top, textureFrontTopLeft);
            _vertices[14] = new VertexPositionNormalTexture(topLeftBack, top, textureFrontTopLeft);
            _vertices[15] = new VertexPositionNormalTexture(topLeftFront, top, textureFrontTopLeft);
            _vertices[16] = new VertexPositionNormalTexture(topRightFront, top, textureFrontTopLeft);
            _vertices[17] = new VertexPositionNormalTexture(topRightBack, top, textureFrontTopLeft);
            // face 4 - bottom
            _vertices[18] = new VertexPositionNormalTexture(bottomLeftFront, bottom, textureFrontTopLeft);
            _vertices[19] = new VertexPositionNormalTexture(bottomLeftBack, bottom, textureFrontTopLeft);
            _vertices[20] = new VertexPositionNormalTexture(bottomRightBack, bottom, textureFrontTopLeft);
            _vertices[21] = new VertexPositionNormalTexture(bottomLeftFront, bottom, textureFrontTopLeft);
            _vertices[22] = new VertexPositionNormalTexture(bottomRightBack, bottom, textureFrontTopLeft);
            _vertices[23] = new VertexPositionNormalTexture(bottomRightFront, bottom, textureFrontTopLeft);
             // face 5 - left
            _vertices[24] = new VertexPositionNormalTexture(topLeftFront, left, textureLeftTopBack);
            // As on the front, the left corners swap U: topLeftFront gets 0.05 and topLeftBack
            // gets 0, so the strip is reversed across the face.
            _vertices[25] = new VertexPositionNormalTexture(bottomLeftBack, left, textureLeftBottomFront);
            _vertices[26] = new VertexPositionNormalTexture(bottomLeftFront, left, textureLeftBottomBack);
            _vertices[27] = new VertexPositionNormalTexture(topLeftBack, left, textureLeftTopFront);
            _vertices[28] = new VertexPositionNormalTexture(bottomLeftBack, left, textureLeftBottomFront);
            _vertices[29] = new VertexPositionNormalTexture(topLeftFront, left, textureLeftTopBack);
            // face 6 - right
            _vertices[30] = new VertexPositionNormalTexture(topRightFront, right, textureLeftTopFront);
            // The right face reuses the left face's strip coordinates, with front corners at U 0
            // and back corners at U 0.05.
            _vertices[31] = new VertexPositionNormalTexture(bottomRightFront, right, textureLeftBottomFront);
            _vertices[32] = new VertexPositionNormalTexture(bottomRightBack, right, textureLeftBottomBack);
            _vertices[33] = new VertexPositionNormalTexture(topRightBack, right, textureLeftTopBack);
            _vertices[34] = new VertexPositionNormalTexture(topRightFront, right, textureLeftTopFront);
            _vertices[35] = new VertexPositionNormalTexture(bottomRightBack, right, textureLeftBottomBack);
        }
    }
}
