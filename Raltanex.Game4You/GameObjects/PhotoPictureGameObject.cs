/*
 * A picture hung on one face of a wall. Init replaces the parent wall's mesh with a shared
 * one-sided wall mesh and gives the wall a picture texture. It then builds a thin cube sized to
 * the texture's aspect ratio and moves the picture half the wall's grid depth towards the chosen
 * face. When given more than one texture, the picture cycles through them inside Draw. The
 * callback handed to nTimeInvoker starts a fade-out, ShowNextTexture swaps the texture, and a
 * fade-in follows. Alpha is written to the static CubeTextured.Effect and set back to 1 after
 * drawing, so other objects are drawn opaque.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Raltanex.GameCore.Elements3D;
using Microsoft.Xna.Framework;
using static Raltanex.Game4You.Common.Enums.EnumsConst;
using Raltanex.Utils.ThreadingDelegates;
using Raltanex.Game4You.Common.Types;

namespace Raltanex.Game4You.GameObjects
{
	public class PhotoPictureGameObject : GameObject
	{
		/// <summary>
		/// A float, so the alpha division yields a fraction: after 9 steps the fade-out alpha is 1
		/// - 9/45 = 0.8.
		/// </summary>
		const float TRANSITION_TIME = 45f;

		/// <summary>
		/// Random.Next excludes the upper bound, so each picture gets between 240 and 359 draws.
		/// </summary>
		const int CN_MIN_TEXTURE_TIME = 240;
		const int CN_MAX_TEXTURE_TIME = 360;

		NTimeInvoker nTimeInvoker;
		ContentProfile contentProfile;

		public Side BuildingSide { get; private set; }

		/// <summary>
		/// Only one of these flags is true at a time: the first during fade-out, the second during
		/// fade-in. drawCycleNum counts the draws within the current transition.
		/// </summary>
		bool stmavuj;
		bool zosvetluj;
		int drawCycleNum;

		public PhotoPictureGameObject(Game game, WallGameObject parentWall, Texture2D[] textures, ExteriorType exteriorType, ContentProfile contentProfile)
		{
			// Without a side given, a picture goes on the front face when the wall has no
			// BuildingSide or faces Top or Left.
			Init(game, !parentWall.BuildingSide.HasValue || parentWall.BuildingSide == Side.Top || parentWall.BuildingSide == Side.Left, parentWall, textures, exteriorType, contentProfile);
		}

		public PhotoPictureGameObject(Game game, bool frontSide, WallGameObject parentWall, Texture2D[] textures, ExteriorType exteriorType, ContentProfile contentProfile)
		{
			Init(game, frontSide, parentWall, textures, exteriorType, contentProfile);
		}

		private void Init(Game game, bool frontSide, WallGameObject parentWall, Texture2D[] textures, ExteriorType exteriorType, ContentProfile contentProfile)
		{
			this.game = game;
			// The side comes from the wall's orientation, not from parentWall.BuildingSide, which
			// is used only to choose the default face.
			BuildingSide = parentWall.Orientation.GetSideFromOrientation();
			Texture = textures[0];
			this.contentProfile = contentProfile;
			int drawsPerPicture = rnd.Next(CN_MIN_TEXTURE_TIME, CN_MAX_TEXTURE_TIME);
			// Replaces the parent wall's own mesh with one of the shared one-sided wall meshes,
			// chosen by the face the picture hangs on.
			parentWall.Element3D = frontSide ? WallGameObject.RTLWallElement3D : WallGameObject.LTRWallElement3D;
			parentWall.Texture = contentProfile.WallPictureTexture;

			if (textures.Length > 1)
			{
				// Walls carrying a cycling picture get the video texture instead of the
				// still-picture texture.
				parentWall.Texture = contentProfile.WallVideoTexture;
				nTimeInvoker = new NTimeInvoker(drawsPerPicture);
				// The list starts with textures[0], which is already on screen. The first swap
				// therefore shows it again before textures[1] appears.
				dynamicTextures.AddRange(textures);
			}

			Vector3 size = CalculateCubeSize(Texture);
			// Centred 3 units up, above the 2.5 centre of the full wall mesh.
			Element3D = new CubeTextured(game, new Vector3(2.5f, 3, -2.5f), size, Texture);

			switch (BuildingSide)
			{
				case Side.Right:
				case Side.Left:
					World = Matrix.CreateTranslation(new Vector3(-2.5f, -2.5f, 2.5f)) * Matrix.CreateRotationY(MathHelper.ToRadians(90)) * Matrix.CreateTranslation(new Vector3(2.5f, 2.5f, -2.5f));
					if (frontSide)
					{
						// Left and Right walls lie along Z, so the offset goes along X. The front
						// face takes +GridSize.Z/2 and the back face takes the negative value.
						GridPosition = parentWall.GridPosition + new Vector3(parentWall.GridSize.Z / 2f, 0, 0);
					}
					else
					{
						GridPosition = parentWall.GridPosition + new Vector3(-parentWall.GridSize.Z / 2f, 0, 0);
					}
					break;
				case Side.Top:
				case Side.Down:
					World = Matrix.CreateTranslation(Vector3.Zero);
					if (frontSide)
					{
						// Top and Down walls lie along X, so the offset goes along Z, with the
						// sign set by frontSide.
						GridPosition = parentWall.GridPosition + new Vector3(0, 0, parentWall.GridSize.Z / 2f);
					}
					else
					{
						GridPosition = parentWall.GridPosition + new Vector3(0, 0, -parentWall.GridSize.Z / 2f);
					}
					break;
			}
			CenterWorld = Matrix.CreateTranslation(new Vector3(-2.5f, 0, 2.5f));
			Exterior = exteriorType;
		}

		public override void Draw(Matrix projection, Matrix view)
		{
			// With several pictures every Nth draw starts darkening; the darkened picture is swapped
			// and lightened again, each transition over TRANSITION_TIME draws.
			if (nTimeInvoker != null)
			{
				// Each trigger restarts a fade-out from step 0 and cancels any fade-in still
				// running.
				nTimeInvoker.Invoke(() => { stmavuj = true; zosvetluj = false; drawCycleNum = 0; });
				if (stmavuj)
				{
					// Pre-increment, so the first step already lowers alpha. At step 45 alpha
					// reaches 0 and the texture is swapped while the picture is invisible.
					alpha = 1f - ++drawCycleNum / TRANSITION_TIME;
					if (drawCycleNum >= TRANSITION_TIME)
						ShowNextTexture();
				}
				else if (zosvetluj)
				{
					alpha = ++drawCycleNum / TRANSITION_TIME;
					if (drawCycleNum >= TRANSITION_TIME)
						zosvetluj = false;
				}
			}
			// Effect is static and shared by every CubeTextured, which is why it is reset to 1
			// right after the draw.
			CubeTextured.Effect.Alpha = alpha;
			base.Draw(projection, view);
			CubeTextured.Effect.Alpha = 1f;
		}

		/// <summary>
		/// Fits the texture inside a 5/3 by 1.25 box while keeping its aspect ratio. For 1920x1080,
		/// 1152 &gt; 864, so the width is 1.667 and the height is 1.667*1080/1920 = 0.9375. For
		/// 800x600 both ratios are 480, so the else branch gives a height of 1.25 and a width of
		/// 1.667.
		/// </summary>
		private Vector3 CalculateCubeSize(Texture2D texture)
		{
			float xFixed = 5f / 3f;
			float yFixed = 1.25f;

			float xSize = 0;
			float ySize = 0;

			if (texture.Width / xFixed > texture.Height / yFixed)
			{
				xSize = xFixed;
				ySize = (xFixed * texture.Height) / texture.Width;
			}
			else
			{
				ySize = yFixed;
				xSize = (yFixed * texture.Width) / texture.Height;
			}

			return new Vector3(xSize, ySize, 0.01f);
		}

		private void ShowNextTexture()
		{
			stmavuj = false;
			drawCycleNum = 0;
			// Takes the head of the list and moves it to the tail, so the textures repeat in a
			// round robin.
			Texture = dynamicTextures.First();
			dynamicTextures.RemoveAt(0);
			dynamicTextures.Add(Texture);
			// A new cube is built on each swap because the cube's size depends on the new
			// texture's proportions.
			Element3D = new CubeTextured(game, new Vector3(2.5f, 3, -2.5f), CalculateCubeSize(Texture), Texture);
			// Starts the fade-in from fully transparent. It then climbs by 1/45 per draw.
			alpha = 0;
			zosvetluj = true;
		}

		float alpha = 1.0f;

		private List<Texture2D> dynamicTextures = new List<Texture2D>();
	}
}
