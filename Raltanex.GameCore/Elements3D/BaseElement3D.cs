/*
 * Abstract game component base for 3D elements: subclasses implement Draw from projection, view
 * and world matrices and may set the Init bounding data; the constructor records only the
 * position.
 */
using Microsoft.Xna.Framework;

namespace Raltanex.GameCore.Elements3D
{
    public abstract class BaseElement3D : GameComponent
    {
        public abstract void Draw(Matrix projection, Matrix view, Matrix world);

        public Vector3 InitPosition { get; protected set; }

        public BoundingBox InitBoundingBox { get; protected set; }

        public Vector3 InitCenterLeftPoint { get; protected set; }

        public Vector3 InitCenterRightPoint { get; protected set; }

        public BaseElement3D(Vector3 position, Game game)
            : base(game)
        {
            InitPosition = position;
        }
    }
}
