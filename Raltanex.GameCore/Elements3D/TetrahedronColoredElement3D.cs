/*
 * Builds a four-faced pyramid with an equilateral base and a colour at each corner, stores it in a
 * vertex buffer once at construction, and draws it with a BasicEffect shared by all instances. The
 * base lies in the Y = 0 plane with its centroid on InitPosition, and the apex sits straight above
 * it at the given height. Construct copies the colours into the buffer, so changing Color1 through
 * ColorTop afterwards does not change what Draw shows.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Raltanex.GameCore.Elements3D
{
  public class TetrahedronColoredElement3D : BaseElement3D
  {
    const int NUM_TRIANGLES = 4;
    /// <summary>
    /// Each triangle has its own three vertices and shared corners are repeated, giving 12 vertices
    /// for 4 triangles.
    /// </summary>
    const int NUM_VERTICES = NUM_TRIANGLES * 3;

    private VertexBuffer vertexBuffer;



    private static BasicEffect basicEffect;



    public Color Color1 { set; get; }
    public Color Color2 { set; get; }
    public Color Color3 { set; get; }
    public Color ColorTop { set; get; }

    private float piedestalSideSize;
    private float height;

    public TetrahedronColoredElement3D(Game game, Vector3 position,
      float piedestalSideSize, float height,
      Color color1, Color color2, Color color3, Color colorTop)
      : base(position, game)
    {
      this.Color1 = color1;
      this.Color2 = color2;
      this.Color3 = color3;
      this.ColorTop = colorTop;
      InitPosition = position;
      this.piedestalSideSize = piedestalSideSize;
      this.height = height;
      Construct();

      // Created on the first construction and reused by later instances; Construct does not use
      // it, so creating it afterwards works.
      if (basicEffect == null)
      {
        basicEffect = new BasicEffect(Game.GraphicsDevice);
      }
    }

    private void Construct()
    {
     
      VertexPositionColor[] vertices = new VertexPositionColor[NUM_VERTICES];

      // baseHeight is the height of the equilateral base triangle, side * sqrt(3) / 2; for side
      // 2 that is about 1.732, and the field this.height is the apex height.
      float baseHeight = (float)Math.Sqrt(
        Math.Pow(this.piedestalSideSize, 2) - Math.Pow(this.piedestalSideSize / 2f, 2));
      // baseHeight * 1/3
      float z = baseHeight * 0.33333333f;

      
      // With side 2, baseHeight is about 1.732 and z about 0.577, so the base corners are (-1, 0,
      // -0.577), (1, 0, -0.577) and (0, 0, 1.155) relative to InitPosition. Placing the back edge
      // at -z and the front corner at baseHeight - z puts the base centroid at InitPosition.
      Vector3 topLeftPiedestal = InitPosition +
        new Vector3(-piedestalSideSize / 2f, 0, -z);
      Vector3 topRightPiedestal = InitPosition + 
        new Vector3(piedestalSideSize / 2f, 0, -z);
      Vector3 frontPiedestal = InitPosition + 
        new Vector3(0, 0, baseHeight - z);
      Vector3 topPoint = InitPosition + new Vector3(0, this.height, 0);
            

      // Min is the left base corner and Max takes the right X, the apex height and the front
      // vertex's baseHeight - z, so the box holds every vertex.
      this.InitBoundingBox = new BoundingBox(
        topLeftPiedestal, InitPosition + new Vector3(piedestalSideSize / 2f, this.height, baseHeight - z));

      // A corner keeps the same colour in every face that uses it, so the GPU blends between
      // corner colours across each face. Vertices 0–2 form the base, and each other triangle joins
      // two base corners to the apex.
      vertices[0] = new VertexPositionColor(topLeftPiedestal, Color1);
      vertices[1] = new VertexPositionColor(topRightPiedestal, Color2);
      vertices[2] = new VertexPositionColor(frontPiedestal, Color3);

      vertices[3] = new VertexPositionColor(topLeftPiedestal, Color1);
      vertices[4] = new VertexPositionColor(frontPiedestal, Color3);
      vertices[5] = new VertexPositionColor(topPoint, ColorTop);

      vertices[6] = new VertexPositionColor(topRightPiedestal, Color2);
      vertices[7] = new VertexPositionColor(frontPiedestal, Color3);
      vertices[8] = new VertexPositionColor(topPoint, ColorTop);

      vertices[9] = new VertexPositionColor(topLeftPiedestal, Color1);
      vertices[10] = new VertexPositionColor(topRightPiedestal, Color2);
      vertices[11] = new VertexPositionColor(topPoint, ColorTop);

      vertexBuffer = new VertexBuffer(Game.GraphicsDevice,
        typeof(VertexPositionColor), NUM_VERTICES, BufferUsage.None);

      vertexBuffer.SetData(vertices);
    }

    public override void Draw(Matrix projection, Matrix view, Matrix world)
    {
      basicEffect.World = world;
      basicEffect.View = view;
      basicEffect.Projection = projection;
      basicEffect.VertexColorEnabled = true;


      Game.GraphicsDevice.SetVertexBuffer(vertexBuffer);

      // Culling is off so faces show regardless of vertex winding; the state remains on the device
      // after Draw.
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
