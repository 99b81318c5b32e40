/*
 * A roof slab that shares one static cube among all instances; the cube is built on first
 * construction with that call's texture and centred at height 5.2, above the walls. Each instance
 * keeps its own texture and writes it onto the shared cube in Draw.
 */
using Microsoft.Xna.Framework.Graphics;
using Raltanex.GameCore.Elements3D;
using Microsoft.Xna.Framework;
using static Raltanex.Game4You.Common.Enums.EnumsConst;

namespace Raltanex.Game4You.GameObjects
{
	public class RoofGameObject : GameObject
	{
		static CubeTextured RoofElement3D;

		public RoofGameObject(Game game, ExteriorType exteriorType, Texture2D texture)
			: base()
		{
			if (RoofElement3D == null)
			{
				RoofElement3D = new CubeTextured(game, new Vector3(2.5f, 5.2f, -2.5f), new Vector3(2.5f, 0.2f, 2.5f), texture);
			}
			Element3D = RoofElement3D;
			Texture = texture;
			Exterior = exteriorType;
			World = Matrix.CreateTranslation(Vector3.Zero);
		}

		public override void Draw(Matrix projection, Matrix view)
		{
			// The mesh is shared, so without this line every roof would show the last texture
			// assigned.
			RoofElement3D.Texture = Texture;
			base.Draw(projection, view);
		}
	}
}
