/*
 * Builds a textured box as 36 vertices once, at construction, and draws them straight from CPU
 * memory on each Draw. The box is centred on InitPosition, and InitSize is half its extent on each
 * axis. Construction also sets the inherited bounding box and the centres of the X = -1 and X = +1
 * faces. All instances share one static BasicEffect, and Draw writes the matrices and this
 * instance's texture into it before drawing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Raltanex.GameCore.Elements3D
{
  public class CubeTextured : BaseElement3D
  {
    /// <summary>
    /// Six faces of two triangles each; Draw passes this count, which must equal NUM_VERTICES / 3.
    /// </summary>
    const int NUM_TRIANGLES = 12;
    const int NUM_VERTICES = 36;


    private VertexPositionNormalTexture[] _vertices;
    /// <summary>
    /// Shared by every CubeTextured: the first constructor call creates it from the game's graphics
    /// device and later ones reuse it, so assigning it replaces it for all instances.
    /// </summary>
    public static BasicEffect Effect { set; get; }


    public Texture2D Texture { set; get; }

    /// <summary>
    /// Half-extent per axis: a size of (1, 2, 3) gives a box 2 wide, 4 tall and 6 deep.
    /// </summary>
    public Vector3 InitSize { private set; get; }

    public CubeTextured(Game game, Vector3 position, Vector3 size, Texture2D texture) :
      base(position, game)
    {
      this.Texture = texture;
      this.InitSize = size;
      if (Effect == null)
      {
        Effect = new BasicEffect(this.Game.GraphicsDevice);
      }
      // Must run after InitSize is assigned, because every corner position is built from it.
      ConstructCube();
    }

    public override void Draw(
      Matrix projection, Matrix view, Matrix world)
    {

      Effect.World = world;
      Effect.View = view;
      Effect.Projection = projection;
      Effect.TextureEnabled = true;
      Effect.Texture = this.Texture;
      // Culling is off, so each triangle shows from both sides whatever the winding order of its
      // vertices in ConstructCube; the state stays on the device after Draw returns.
      RasterizerState rs = new RasterizerState();
      rs.CullMode = CullMode.None;
      rs.MultiSampleAntiAlias = false;
      Game.GraphicsDevice.RasterizerState = rs;


      foreach (EffectPass pass in Effect.CurrentTechnique.Passes)
      {
        pass.Apply();
        // The array is sent from CPU memory on every call; NUM_TRIANGLES triangles read all 36
        // vertices.
        Game.GraphicsDevice.DrawUserPrimitives(PrimitiveType.TriangleList,
          this._vertices, 0, NUM_TRIANGLES);
      }
    }

    private void ConstructCube()
    {
      _vertices = new VertexPositionNormalTexture[NUM_VERTICES];

      // Each corner is InitPosition plus a sign vector scaled component-wise by InitSize. The
      // first word of a name gives the Y sign (top +1, bottom -1), the second word's Top means X =
      // -1 and Bottom X = +1, and Left means Z = -1 and Right Z = +1. At the origin with size
      // (2,2,2), topBottomRight is (2,2,2).
      Vector3 topTopLeft = InitPosition + new Vector3(-1, 1, -1) * InitSize;
      Vector3 topTopRight = InitPosition + new Vector3(-1, 1, 1) * InitSize;
      Vector3 topBottomLeft = InitPosition + new Vector3(1, 1, -1) * InitSize;
      Vector3 topBottomRight = InitPosition + new Vector3(1, 1, 1) * InitSize;
      Vector3 bottomTopLeft = InitPosition + new Vector3(-1, -1, -1) * InitSize;
      Vector3 bottomTopRight = InitPosition + new Vector3(-1, -1, 1) * InitSize;
      Vector3 bottomBottomLeft = InitPosition + new Vector3(1, -1, -1) * InitSize;
      Vector3 bottomBottomRight = InitPosition + new Vector3(1, -1, 1) * InitSize;

      // bottomTopLeft is (-1,-1,-1) and topBottomRight is (1,1,1), so for a positive size the box
      // runs from its minimum to its maximum on every axis.
      InitBoundingBox = new BoundingBox(bottomTopLeft, topBottomRight);
      // Centres of the X = -1 and X = +1 faces, e.g. (-2,0,0) and (2,0,0) for size (2,2,2) at the
      // origin.
      this.InitCenterLeftPoint = InitPosition + new Vector3(-1, 0, 0) * InitSize;
      this.InitCenterRightPoint = InitPosition + new Vector3(1, 0, 0) * InitSize;

      // Each normal is an axis direction multiplied component-wise by InitSize, so its length is
      // that axis's half-extent; for size (2,2,2), normalFront is (0,0,2).
      Vector3 normalFront = new Vector3(0f, 0f, 1f) * InitSize;
      Vector3 normalBack = new Vector3(0f, 0f, -1f) * InitSize;
      Vector3 normalTop = new Vector3(0f, 1f, 0f) * InitSize;
      Vector3 normalBottom = new Vector3(0f, -1f, 0f) * InitSize;
      Vector3 normalLeft = new Vector3(-1f, 0f, 0f) * InitSize;
      Vector3 normalRight = new Vector3(1f, 0f, 0f) * InitSize;

      // The Left names map to U = 1 and the Right names to U = 0, while Top is V = 0 and Bottom is
      // V = 1.
      Vector2 textureTopLeft = new Vector2(1.0f, 0.0f);
      Vector2 textureTopRight = new Vector2(0.0f, 0.0f);
      Vector2 textureBottomLeft = new Vector2(1.0f, 1.0f);
      Vector2 textureBottomRight = new Vector2(0.0f, 1.0f);

      // Front face.
      _vertices[0] = new VertexPositionNormalTexture(
          topTopLeft, normalFront, textureTopLeft);
      // Each face fills six consecutive slots, two triangles of three vertices; all four corners
      // of this face have Z = -1.
      _vertices[1] = new VertexPositionNormalTexture(
          bottomTopLeft, normalFront, textureBottomLeft);
      _vertices[2] = new VertexPositionNormalTexture(
          topBottomLeft, normalFront, textureTopRight);
      _vertices[3] = new VertexPositionNormalTexture(
          bottomTopLeft, normalFront, textureBottomLeft);
      _vertices[4] = new VertexPositionNormalTexture(
          bottomBottomLeft, normalFront, textureBottomRight);
      _vertices[5] = new VertexPositionNormalTexture(
          topBottomLeft, normalFront, textureTopRight);

      // Back face.
      _vertices[6] = new VertexPositionNormalTexture(
          topTopRight, normalBack, textureTopRight);
      // All corners of this face have Z = +1.
      _vertices[7] = new VertexPositionNormalTexture(
          topBottomRight, normalBack, textureTopLeft);
      _vertices[8] = new VertexPositionNormalTexture(
          bottomTopRight, normalBack, textureBottomRight);
      _vertices[9] = new VertexPositionNormalTexture(
          bottomTopRight, normalBack, textureBottomRight);
      _vertices[10] = new VertexPositionNormalTexture(
          topBottomRight, normalBack, textureTopLeft);
      _vertices[11] = new VertexPositionNormalTexture(
          bottomBottomRight, normalBack, textureBottomLeft);

      // Top face.
      _vertices[12] = new VertexPositionNormalTexture(
          topTopLeft, normalTop, textureBottomLeft);
      // All corners of this face have Y = +1; slots 12 and 15 repeat the same vertex, as do 13 and
      // 17.
      _vertices[13] = new VertexPositionNormalTexture(
          topBottomRight, normalTop, textureTopRight);
      _vertices[14] = new VertexPositionNormalTexture(
          topTopRight, normalTop, textureTopLeft);
      _vertices[15] = new VertexPositionNormalTexture(
          topTopLeft, normalTop, textureBottomLeft);
      _vertices[16] = new VertexPositionNormalTexture(
          topBottomLeft, normalTop, textureBottomRight);
      _vertices[17] = new VertexPositionNormalTexture(
          topBottomRight, normalTop, textureTopRight);

      // Bottom face.
      _vertices[18] = new VertexPositionNormalTexture(
          bottomTopLeft, normalBottom, textureTopLeft);
      // All corners of this face have Y = -1.
      _vertices[19] = new VertexPositionNormalTexture(
          bottomTopRight, normalBottom, textureBottomLeft);
      _vertices[20] = new VertexPositionNormalTexture(
          bottomBottomRight, normalBottom, textureBottomRight);
      _vertices[21] = new VertexPositionNormalTexture(
          bottomTopLeft, normalBottom, textureTopLeft);
      _vertices[22] = new VertexPositionNormalTexture(
          bottomBottomRight, normalBottom, textureBottomRight);
      _vertices[23] = new VertexPositionNormalTexture(
          bottomBottomLeft, normalBottom, textureTopRight);

      // Left face.
      _vertices[24] = new VertexPositionNormalTexture(
          topTopLeft, normalLeft, textureTopRight);
      // All corners of this face have X = -1.
      _vertices[25] = new VertexPositionNormalTexture(
          bottomTopRight, normalLeft, textureBottomLeft);
      _vertices[26] = new VertexPositionNormalTexture(
          bottomTopLeft, normalLeft, textureBottomRight);
      _vertices[27] = new VertexPositionNormalTexture(
          topTopRight, normalLeft, textureTopLeft);
      _vertices[28] = new VertexPositionNormalTexture(
          bottomTopRight, normalLeft, textureBottomLeft);
      _vertices[29] = new VertexPositionNormalTexture(
          topTopLeft, normalLeft, textureTopRight);

      // Right face.
      _vertices[30] = new VertexPositionNormalTexture(
          topBottomLeft, normalRight, textureTopLeft);
      // All corners of this face have X = +1.
      _vertices[31] = new VertexPositionNormalTexture(
          bottomBottomLeft, normalRight, textureBottomLeft);
      _vertices[32] = new VertexPositionNormalTexture(
          bottomBottomRight, normalRight, textureBottomRight);
      _vertices[33] = new VertexPositionNormalTexture(
          topBottomRight, normalRight, textureTopRight);
      _vertices[34] = new VertexPositionNormalTexture(
          topBottomLeft, normalRight, textureTopLeft);
      _vertices[35] = new VertexPositionNormalTexture(
          bottomBottomRight, normalRight, textureBottomRight);


    }
  }
}
