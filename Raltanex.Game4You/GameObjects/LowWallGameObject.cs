/*
 * A low wall segment placed on the building grid. Every instance shares one static cube, which is
 * built by the first constructor call using that call's texture. The constructor picks a world
 * matrix from the side, and Draw points the shared cube at this instance's own texture just before
 * drawing.
 */
using Microsoft.Xna.Framework.Graphics;
using Raltanex.GameCore.Elements3D;
using Microsoft.Xna.Framework;
using static Raltanex.Game4You.Common.Enums.EnumsConst;

namespace Raltanex.Game4You.GameObjects
{
	public class LowWallGameObject : GameObject
	{
		/// <summary>
		/// Shared by all low walls. Its texture is overwritten in each Draw, so whatever texture it
		/// held last does not carry over.
		/// </summary>
		static CubeTextured WallElement3D;

		public Side BuildingSide { get; private set; } 

		public LowWallGameObject(Game game, ExteriorType exteriorType, Side side, Texture2D texture)
			: base()
		{
			if (WallElement3D == null)
			{
				WallElement3D = new CubeTextured(game, new Vector3(2.5f, 1f, -2.5f), new Vector3(2.5f, 1f, 0.2f), texture);
			}
			Exterior = ExteriorType.OutDoor;
			Element3D = WallElement3D;
			Texture = texture;
			switch (side)
			{
				case Side.Right:
				case Side.Left:
					// Rotates 90° about the vertical axis through the cell centre (2.5, 2.5,
					// -2.5): move that centre to the origin, rotate, then move it back.
					World = Matrix.CreateTranslation(new Vector3(-2.5f, -2.5f, 2.5f)) * Matrix.CreateRotationY(MathHelper.ToRadians(90)) * Matrix.CreateTranslation(new Vector3(2.5f, 2.5f, -2.5f));
					break;
				case Side.Top:
				case Side.Down:
					World = Matrix.CreateTranslation(Vector3.Zero);
					break;
			}
			BuildingSide = side;
		}

		public override void Draw(Matrix projection, Matrix view)
		{
			// Needed because the mesh is shared; without this line the wall would show the texture
			// of whichever object drew last.
			WallElement3D.Texture = Texture;
			base.Draw(projection, view);
		}
	}
}
