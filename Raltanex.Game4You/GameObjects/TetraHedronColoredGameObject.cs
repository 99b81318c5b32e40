/*
 * Wraps a colored tetrahedron whose element is static and built once from the first constructor
 * call's side length, height and colors. Every later instance reuses that element, so its own
 * arguments do not change the shape or its coloring.
 */
using Raltanex.GameCore.Elements3D;
using Microsoft.Xna.Framework;

namespace Raltanex.Game4You.GameObjects
{
    public class TetraHedronColoredGameObject : GameObject
    {
        private static TetrahedronColoredElement3D TetraHedronElement3D;

        public TetraHedronColoredGameObject(Microsoft.Xna.Framework.Game game, Color color, float sideLength, float height, Color color1, Color color2, Color color3,Color colorTop)
        {
            World = Matrix.CreateTranslation(Vector3.Zero);

            if (TetraHedronElement3D == null)
            {
                TetraHedronElement3D = new TetrahedronColoredElement3D(game, 
                    position: Vector3.Zero, 
                    piedestalSideSize: sideLength,
                    height: height, color1, color2, color3, colorTop);
            }

            Element3D = TetraHedronElement3D;

        }
    }
}
