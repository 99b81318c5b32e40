using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace Raltanex.GameCore.Elements3D
{
  public class ModelElement3D : BaseElement3D
  {
    private Model model;

    public ModelElement3D(Model model, Game game) :
      base(Vector3.Zero, game)
    {
      this.model = model;
    }

    public override void Draw(Matrix projection, Matrix view, Matrix world)
    {
      // Bone transforms are fetched each draw so that mesh offsets inside the model follow its
      // bone hierarchy.
      Matrix[] transforms = new Matrix[model.Bones.Count];
      model.CopyAbsoluteBoneTransformsTo(transforms);

      // Draw the model. A model can have multiple meshes, so loop.
      foreach (ModelMesh mesh in model.Meshes)
      {
        // This is where the mesh orientation is set, as well as our camera and projection.
        foreach (BasicEffect effect in mesh.Effects)
        {
          effect.EnableDefaultLighting();
          effect.World = transforms[mesh.ParentBone.Index] * world;
          effect.View = view;
          effect.Projection = projection;
          effect.LightingEnabled = true;
          // Ambient light is set after EnableDefaultLighting so that it replaces that call's
          // ambient value.
          effect.AmbientLightColor = new Vector3(0.3f);
        }
        // Draw the mesh, using the effects set above.
        mesh.Draw();
      }
    }
  }
}
