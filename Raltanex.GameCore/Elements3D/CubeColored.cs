/*
 * Builds a solid-colored box as a fixed vertex buffer of 36 vertices and draws it as a triangle
 * list. The constructor stores size and color, then calls ConstructCube, which derives the eight
 * corners from the base class's InitPosition, fills the bounding box and the left and right center
 * points, and uploads the vertices once. Draw only feeds matrices to a BasicEffect that all
 * instances share, so any later movement comes through the world matrix.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;

namespace Raltanex.GameCore.Elements3D
{
    public class CubeColored : BaseElement3D
    {
        /// <summary>
        /// Six faces of two triangles each, with no vertices shared between triangles, so 12
        /// triangles need 36 vertices.
        /// </summary>
        private const int NUM_TRIANGLES = 2 * 6;
        private const int NUM_VERTICES = 3 * NUM_TRIANGLES;

        private VertexBuffer vertexBuffer;

        /// <summary>
        /// Static, so one effect serves every cube; it is made with the graphics device of
        /// whichever game builds the first cube.
        /// </summary>
        private static BasicEffect basicEffect;

        /// <summary>
        /// Half-extent on each axis: a size of (1, 2, 3) at the origin spans (-1, -2, -3) to (1, 2,
        /// 3).
        /// </summary>
        public Vector3 InitSize
        {
            get;
            private set;
        }

        /// <summary>
        /// Read only while the vertices are built, so setting it later does not change what Draw
        /// shows.
        /// </summary>
        public Color Color
        {
            get;
            set;
        }

        public CubeColored(Game game, Vector3 position, Vector3 size, Color color)
            : base(position, game)
        {
            // Both must be set before ConstructCube, which reads them to place and tint the
            // vertices.
            InitSize = size;
            Color = color;
            ConstructCube();
            if (basicEffect == null)
                basicEffect = new BasicEffect(Game.GraphicsDevice);
        }

        private void ConstructCube()
        {
            VertexPositionColor[] cubeVertices = new VertexPositionColor[NUM_VERTICES];
            Vector3 v0 = InitPosition + new Vector3(-1, 1, -1) * InitSize;
            Vector3 v1 = InitPosition + new Vector3(-1, 1, 1) * InitSize;
            Vector3 v2 = InitPosition + new Vector3(1, 1, -1) * InitSize;
            Vector3 v3 = InitPosition + new Vector3(1, 1, 1) * InitSize;
            Vector3 v4 = InitPosition + new Vector3(-1, -1, -1) * InitSize;
            Vector3 v5 = InitPosition + new Vector3(-1, -1, 1) * InitSize;
            Vector3 v6 = InitPosition + new Vector3(1, -1, -1) * InitSize;
            Vector3 v7 = InitPosition + new Vector3(1, -1, 1) * InitSize;

            // v4 is the (-1,-1,-1) corner and v3 the (1,1,1) corner, so for a positive size the
            // box runs from its minimum to its maximum on every axis.
            InitBoundingBox = new BoundingBox(v4, v3);

            // Centers of the -X and +X faces; with InitPosition (0,0,0) and size (2,1,1) they are
            // (-2,0,0) and (2,0,0).
            InitCenterLeftPoint = InitPosition + new Vector3(-1, 0 ,0) * InitSize;
            InitCenterRightPoint = InitPosition + new Vector3(1, 0, 0) * InitSize;
            // Each group of six entries is one face as two triangles: this group uses the four z =
            // -1 corners, and the groups after it cover z = +1, y = +1, y = -1, x = -1 and x = +1.
            cubeVertices[0] = new VertexPositionColor(v0, Color);
            cubeVertices[1] = new VertexPositionColor(v4, Color);
            cubeVertices[2] = new VertexPositionColor(v2, Color);
            cubeVertices[3] = new VertexPositionColor(v4, Color);
            cubeVertices[4] = new VertexPositionColor(v6, Color);
            cubeVertices[5] = new VertexPositionColor(v2, Color);

            cubeVertices[6] = new VertexPositionColor(v1, Color);
            cubeVertices[7] = new VertexPositionColor(v3, Color);
            cubeVertices[8] = new VertexPositionColor(v5, Color);
            cubeVertices[9] = new VertexPositionColor(v5, Color);
            cubeVertices[10] = new VertexPositionColor(v3, Color);
            cubeVertices[11] = new VertexPositionColor(v7, Color);

            cubeVertices[12] = new VertexPositionColor(v0, Color);
            cubeVertices[13] = new VertexPositionColor(v3, Color);
            cubeVertices[14] = new VertexPositionColor(v1, Color);
            cubeVertices[15] = new VertexPositionColor(v0, Color);
            cubeVertices[16] = new VertexPositionColor(v2, Color);
            cubeVertices[17] = new VertexPositionColor(v3, Color);

            cubeVertices[18] = new VertexPositionColor(v4, Color);
            cubeVertices[19] = new VertexPositionColor(v5, Color);
            cubeVertices[20] = new VertexPositionColor(v7, Color);
            cubeVertices[21] = new VertexPositionColor(v4, Color);
            cubeVertices[22] = new VertexPositionColor(v7, Color);
            cubeVertices[23] = new VertexPositionColor(v6, Color);

            cubeVertices[24] = new VertexPositionColor(v0, Color);
            cubeVertices[25] = new VertexPositionColor(v5, Color);
            cubeVertices[26] = new VertexPositionColor(v4, Color);
            cubeVertices[27] = new VertexPositionColor(v1, Color);
            cubeVertices[28] = new VertexPositionColor(v5, Color);
            cubeVertices[29] = new VertexPositionColor(v0, Color);

            cubeVertices[30] = new VertexPositionColor(v2, Color);
            cubeVertices[31] = new VertexPositionColor(v6, Color);
            cubeVertices[32] = new VertexPositionColor(v7, Color);
            cubeVertices[33] = new VertexPositionColor(v3, Color);
            cubeVertices[34] = new VertexPositionColor(v2, Color);
            cubeVertices[35] = new VertexPositionColor(v7, Color);

            vertexBuffer = new VertexBuffer(Game.GraphicsDevice, typeof(VertexPositionColor), NUM_VERTICES, BufferUsage.None);
            vertexBuffer.SetData(cubeVertices);
        }

        public override void Draw(Matrix projection, Matrix view, Matrix world)
        {
            // The effect is shared, so all three matrices and vertex coloring are set on every
            // call.
            basicEffect.World = world;
            basicEffect.View = view;
            basicEffect.Projection = projection;
            basicEffect.VertexColorEnabled = true;

            Game.GraphicsDevice.SetVertexBuffer(vertexBuffer);

            // Culling is off so the triangles show whatever their winding; the device keeps this
            // state for whatever is drawn afterwards.
            RasterizerState rs = new RasterizerState();
            rs.CullMode = CullMode.None;
            Game.GraphicsDevice.RasterizerState = rs;

            foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
            {
                pass.Apply();
                Game.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, NUM_TRIANGLES);
            }
        }
    }
}
