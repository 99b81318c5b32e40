// Stand-in for XNA's Model, written for this program: an empty model with no bones and no meshes.
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.Graphics
{
    public class Model
    {
        internal Model() { }

        public List<ModelBone> Bones { get; } = new List<ModelBone>();
        public List<ModelMesh> Meshes { get; } = new List<ModelMesh>();

        public void CopyAbsoluteBoneTransformsTo(Matrix[] destinationBoneTransforms) { }
    }

    public class ModelBone
    {
        public int Index { get; private set; }
    }

    public class ModelMesh
    {
        public ModelBone ParentBone { get; private set; }
        public List<Effect> Effects { get; } = new List<Effect>();
        public List<ModelMeshPart> MeshParts { get; } = new List<ModelMeshPart>();

        public void Draw() { }
    }

    public class ModelMeshPart
    {
        public Effect Effect { get; set; }
    }
}
