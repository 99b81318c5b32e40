// Stand-in for XNA's effects, written for this program: they keep the values set on them and draw nothing.
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.Graphics
{
    public class Effect
    {
        internal Effect() { }

        public EffectTechnique CurrentTechnique { get; } = new EffectTechnique();
        public EffectParameterCollection Parameters { get; } = new EffectParameterCollection();
    }

    public class BasicEffect : Effect
    {
        public BasicEffect(GraphicsDevice device) { }

        public Matrix World { get; set; } = Matrix.Identity;
        public Matrix View { get; set; } = Matrix.Identity;
        public Matrix Projection { get; set; } = Matrix.Identity;
        public Texture2D Texture { get; set; }
        public bool TextureEnabled { get; set; }
        public bool VertexColorEnabled { get; set; }
        public bool LightingEnabled { get; set; }
        public Vector3 AmbientLightColor { get; set; }
        public float Alpha { get; set; } = 1f;

        /// <summary>
        /// Only the lighting flag and the ambient colour are set here. XNA's EnableDefaultLighting
        /// also sets up three directional lights, which this stub lacks.
        /// </summary>
        public void EnableDefaultLighting()
        {
            LightingEnabled = true;
            AmbientLightColor = new Vector3(0.05333332f, 0.09882354f, 0.1819608f);
        }
    }

    public class EffectTechnique
    {
        public EffectPass[] Passes { get; } = new[] { new EffectPass() };
    }

    public class EffectPass
    {
        public void Apply() { }
    }

    public class EffectParameterCollection
    {
        readonly Dictionary<string, EffectParameter> parameters = new Dictionary<string, EffectParameter>();

        public EffectParameter this[string name]
        {
            get
            {
                // An unknown name makes a new parameter here, where XNA's collection gives null.
                if (!parameters.TryGetValue(name, out EffectParameter parameter))
                    parameters[name] = parameter = new EffectParameter();
                return parameter;
            }
        }
    }

    public class EffectParameter
    {
        object value;

        public void SetValue(Matrix value) { this.value = value; }
        public void SetValue(Vector3 value) { this.value = value; }
        public void SetValue(Texture value) { this.value = value; }
    }
}
