/*
 * Draws a cube model loaded from content around the camera, using a cube-map texture and a custom
 * effect loaded with it. Draw assigns that effect to every mesh part. It then sets the world
 * matrix to a uniform scale followed by a move to the camera position, so the cube stays centred
 * on the viewer wherever the camera goes.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Raltanex.GameCore.Elements3D
{
  /// <summary>
  /// Cube textured with a cube map and drawn around the camera
  /// </summary>
  public class Skybox
  {
    public Model skyBox;
    private TextureCube skyBoxTexture;
    private Effect skyBoxEffect;
    private float size = 500.0f;

    public Skybox(string skyboxTextureName, ContentManager Content)
    {
      skyBox = Content.Load<Model>("Skyboxes/cube");
      skyBoxTexture = Content.Load<TextureCube>(skyboxTextureName);
      skyBoxEffect = Content.Load<Effect>("Skyboxes/SkyboxEffect");
    }

    public void Draw(Matrix view, Matrix projection, Vector3 cameraPosition)
    {
      foreach(EffectPass pass in skyBoxEffect.CurrentTechnique.Passes)
      {
        pass.Apply();
        // Draw skybox
        foreach (ModelMesh mesh in skyBox.Meshes)
        {
          foreach (ModelMeshPart part in mesh.MeshParts)
          {
            // This assignment stays on the model's parts after Draw and replaces the effects the
            // model was loaded with.
            part.Effect = skyBoxEffect;
            part.Effect.Parameters["World"].SetValue(
               Matrix.CreateScale(size)
              * Matrix.CreateTranslation(cameraPosition));
            part.Effect.Parameters["View"].SetValue(view);
            part.Effect.Parameters["Projection"].SetValue(projection);
            part.Effect.Parameters["SkyBoxTexture"].SetValue(skyBoxTexture);
            part.Effect.Parameters["CameraPosition"].SetValue(cameraPosition);
          }
          mesh.Draw();
        }
      }
    }


  }
}
