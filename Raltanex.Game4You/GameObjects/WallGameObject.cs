/*
 * Wall segments that form a chain across grid cells. Each wall links to its previous wall and
 * takes an index one higher than that wall's. The orientation selects a world matrix and either
 * the full straight mesh or the half-length diagonal mesh; all meshes are static and shared, so
 * Draw reapplies this wall's texture first. NextWallOrientations works out the grid step to the
 * next cell and the orientations allowed there from where the previous cell lies. BuildWallsTo
 * uses it in a randomised depth-first search that creates walls cell by cell until it reaches the
 * target cell and a caller-supplied check accepts the last pair. If no route is found, it throws
 * WorldGenerationException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Raltanex.GameCore.Elements3D;
using static Raltanex.Game4You.Common.Enums.EnumsConst;
using Raltanex.Utils;
using Raltanex.Game4You.Common.Exceptions;

namespace Raltanex.Game4You.GameObjects
{
	public class WallGameObject : GameObject
	{
		/// <summary>
		/// Shared meshes, each built once with the texture of the first wall constructed.
		/// </summary>
		static CubeTextured FullWallElement3D;
		static CubeTextured HalfWallElement3D;

		/// <summary>
		/// Public because PhotoPictureGameObject puts one of these on a wall in place of its normal
		/// mesh. The two differ only in the last constructor flag.
		/// </summary>
		public static WallCubeTextured LTRWallElement3D;
		public static WallCubeTextured RTLWallElement3D;

		public int Index { get; private set; }
		public Side? BuildingSide { get; set; }

		public WallGameObject previousWall { get; set; }
		public WallGameObject nextWall { get; set; }

		public WallOrientation Orientation
		{
			get;
			private set;
		}

		public WallGameObject(Game game, ExteriorType exteriorType, WallGameObject previousWall, WallOrientation wallOrientation, Texture2D texture)
		{
			Init(game, exteriorType, previousWall, wallOrientation, texture);
		}

		private void Init(Game game, ExteriorType exteriorType, WallGameObject previousWall, WallOrientation wallOrientation, Texture2D texture)
		{
			if (LTRWallElement3D == null)
			{
				LTRWallElement3D = new WallCubeTextured(game, new Vector3(2.5f, 2.5f, -2.5f), new Vector3(2.5f, 2.5f, 0.2f), texture, false);
			}
			if (RTLWallElement3D == null)
			{
				RTLWallElement3D = new WallCubeTextured(game, new Vector3(2.5f, 2.5f, -2.5f), new Vector3(2.5f, 2.5f, 0.2f), texture, true);
			}
			if (FullWallElement3D == null)
			{
				FullWallElement3D = new CubeTextured(game, new Vector3(2.5f, 2.5f, -2.5f), new Vector3(2.5f, 2.5f, 0.2f), texture);
			}
			if (HalfWallElement3D == null)
			{
				// The half wall is √2·1.25 ≈ 1.77 wide and centred at the origin, because its
				// position comes entirely from World. The diagonal walls are placed at x of 1.25
				// or 3.75 and z of -1.25 or -3.75, the middles of the four quarters around the
				// cell centre (2.5, -2.5).
				HalfWallElement3D = new CubeTextured(game, new Vector3(0, 0, 0), new Vector3((float)Math.Pow(2, 0.5) * 1.25f, 2.5f, 0.2f), texture);
			}

			switch (wallOrientation)
			{
				case WallOrientation.DownTop:
					// Rotates 90° about the cell centre so the full wall runs along Z instead of
					// X.
					World = Matrix.CreateTranslation(new Vector3(-2.5f, -2.5f, 2.5f)) * Matrix.CreateRotationY(MathHelper.ToRadians(90)) * Matrix.CreateTranslation(new Vector3(2.5f, 2.5f, -2.5f));
					Element3D = FullWallElement3D;
					break;
				case WallOrientation.LeftRight: 
					World = Matrix.CreateTranslation(Vector3.Zero);
					Element3D = FullWallElement3D;
					break;
				case WallOrientation.DownLeft:
					// Diagonal walls rotate by 45° or 135° first and are then translated into
					// their quarter of the cell.
					World = Matrix.CreateRotationY(MathHelper.ToRadians(135)) * Matrix.CreateTranslation(new Vector3(1.25f, 2.5f, -1.25f));
					Element3D = HalfWallElement3D;
					break;
				case WallOrientation.DownRight: 
					World = Matrix.CreateRotationY(MathHelper.ToRadians(45)) * Matrix.CreateTranslation(new Vector3(3.75f, 2.5f, -1.25f));
					Element3D = HalfWallElement3D;
					break;
				case WallOrientation.TopLeft: 
					World = Matrix.CreateRotationY(MathHelper.ToRadians(45)) * Matrix.CreateTranslation(new Vector3(1.25f, 2.5f, -3.75f));
					Element3D = HalfWallElement3D;
					break;
				case WallOrientation.TopRight: 
					World = Matrix.CreateRotationY(MathHelper.ToRadians(135)) * Matrix.CreateTranslation(new Vector3(3.75f, 2.5f, -3.75f));
					Element3D = HalfWallElement3D;
					break;
			}

			Texture = texture;
			Exterior = exteriorType;
			Orientation = wallOrientation;
			this.previousWall = previousWall;
			// Indexes run 1, 2, 3… along the chain. They follow previousWall only, so two walls
			// branching from the same wall get the same index.
			if (previousWall == null)
			{
				Index = 1;
			}
			else
			{
				Index = previousWall.Index + 1;
			}
		}

		public override void Draw(Matrix projection, Matrix view)
		{
			// All four shared meshes get this texture because Element3D may be any of them,
			// including one swapped in by a picture.
			FullWallElement3D.Texture = Texture;
			HalfWallElement3D.Texture = Texture;
			LTRWallElement3D.Texture = Texture;
			RTLWallElement3D.Texture = Texture;

			base.Draw(projection, view);
		}

		/// <summary>
		/// Returns the orientations that can join this wall in the next cell, and sets xMove/zMove
		/// to the grid step into that cell. The direction is the one facing away from the previous
		/// cell. Example: a DownTop wall whose previous cell has Z one higher gives zMove = -1 and
		/// the candidates DownTop, DownLeft and DownRight.
		/// </summary>
		public WallOrientation[] NextWallOrientations(Side firstDirection, out int xMove, out int zMove)
		{
			xMove = 0; zMove = 0;
			Vector3 previousPosition = Vector3.Zero;
			// The first wall has no predecessor, so a virtual previous cell is placed on the side
			// given by firstDirection; only Left and Top are handled.
			if (previousWall == null)
			{
				switch (firstDirection)
				{
					case Side.Left: 
						previousPosition = new Vector3(GridPosition.X + 1, GridPosition.Y, GridPosition.Z); 
						break;
					case Side.Top: 
						previousPosition = new Vector3(GridPosition.X, GridPosition.Y, GridPosition.Z + 1); 
						break;
					default: 
						throw new NotImplementedException("NextWallOrientations treba doimplementat.");
				}
			}
			else
			{
				// Only GridPosition matters here; if it was not set on the previous wall, the
				// direction test reads a wrong offset.
				previousPosition = previousWall.GridPosition;
			}

			switch (Orientation)
			{
				case WallOrientation.DownLeft:
					// A DownLeft corner entered from +Z leaves towards -X; entered any other way,
					// it leaves towards +Z.
					if ((previousPosition - gridPosition).Z > 0)
					{
						xMove = -1;
						return new WallOrientation[] { WallOrientation.LeftRight, WallOrientation.TopRight };
					}
					else
					{
						zMove = 1;
						return new WallOrientation[] { WallOrientation.DownTop, WallOrientation.TopRight };
					}						
				case WallOrientation.DownRight:
					if ((previousPosition - gridPosition).Z > 0)
					{
						xMove = 1;
						return new WallOrientation[] { WallOrientation.LeftRight, WallOrientation.TopLeft };
					}
					else
					{
						zMove = 1;
						return new WallOrientation[] { WallOrientation.DownTop, WallOrientation.TopLeft };
					}
				case WallOrientation.DownTop:
					if ((previousPosition - gridPosition).Z > 0)
					{
						zMove = -1;
						return new WallOrientation[] { WallOrientation.DownTop, WallOrientation.DownLeft, WallOrientation.DownRight };
					}
					else
					{
						zMove = 1;
						return new WallOrientation[] { WallOrientation.DownTop, WallOrientation.TopLeft, WallOrientation.TopRight };
					}
				case WallOrientation.LeftRight: 
					// A straight LeftRight wall keeps going in X, away from the previous cell.
					if ((previousPosition - gridPosition).X < 0)
					{
						xMove = 1;
						return new WallOrientation[] { WallOrientation.LeftRight, WallOrientation.TopLeft, WallOrientation.DownLeft };
					}
					else
					{
						xMove = -1;
						return new WallOrientation[] { WallOrientation.LeftRight, WallOrientation.DownRight, WallOrientation.TopRight };
					}					
				case WallOrientation.TopLeft: 
					if ((previousPosition - gridPosition).X < 0)
					{
						zMove = -1;
						return new WallOrientation[] { WallOrientation.DownTop, WallOrientation.DownRight };
					}
					else
					{
						xMove = -1;
						return new WallOrientation[] { WallOrientation.LeftRight, WallOrientation.DownRight };
					}
				case WallOrientation.TopRight: 
					if ((previousPosition - gridPosition).X > 0)
					{
						zMove = -1;
						return new WallOrientation[] { WallOrientation.DownTop, WallOrientation.DownLeft };
					}
					else
					{
						xMove = 1;
						return new WallOrientation[] { WallOrientation.LeftRight, WallOrientation.DownLeft };
					}
				// Reached only for orientation values not listed above.
				default: throw new MemberAccessException();
			}
		}

		/// <summary>
		/// Depth-first search for a wall path ending at toPoint; recursionDepth counts down, and the
		/// branch gives up once it equals zvlnenie, so zvlnenie sets how many steps may be spent.
		/// </summary>
		private List<WallGameObject> BuildWallsTo(WallGameObject startWall, Game game, Side firstDirection, int recursionDepth, Vector3 toPoint, int zvlnenie, ExteriorType exteriorType, Func<WallGameObject, WallGameObject, bool> isLastWallCorrectPredicate, Texture2D texture)
		{
			// The public overload starts the depth at the Manhattan distance, and each level
			// subtracts one. With distance 4 and zvlnenie -3, walls are created at depths 4 down
			// to -2, which is seven walls, three more than the distance.
			if (recursionDepth == zvlnenie)
			{
				return null;
			}
			WallGameObject newWall;
			int xMove = 0; int zMove = 0;
			WallOrientation[] orientations = startWall.NextWallOrientations(firstDirection, out xMove, out zMove);
			// Random order, so repeated runs produce different routes and different end
			// orientations.
			orientations = ArrayTools.Shuffle<WallOrientation>(GameObject.rnd, orientations);
			for (int i = 0; i < orientations.Length; i++)
			{
				newWall = new WallGameObject(game, exteriorType, startWall, orientations[i], texture);
				// The position is set after construction, because NextWallOrientations on the next
				// level reads it.
				newWall.GridPosition = startWall.gridPosition + new Vector3(xMove, 0, zMove);
				// The predicate receives the previous wall and the candidate last wall, so the
				// caller can reject an end piece that does not join its target.
				if (newWall.GridPosition == toPoint && isLastWallCorrectPredicate.Invoke(newWall.previousWall, newWall))
				{
					return new List<WallGameObject> { newWall };
				}
				// The recursion works only on its arguments; this instance's own state is not
				// used.
				List<WallGameObject> toPointIsExist = this.BuildWallsTo(newWall, game, firstDirection, recursionDepth - 1, toPoint, zvlnenie, exteriorType, isLastWallCorrectPredicate, texture);
				if (toPointIsExist != null)
				{
					// Prepending as the recursion unwinds leaves the list ordered from the first
					// new wall to the wall at toPoint. startWall is not included.
					toPointIsExist.Insert(0, newWall);
					return toPointIsExist;
				}
			}
			return null;
		}

		public List<WallGameObject> BuildWallsTo(WallGameObject startWall, Game game, Side firstDirection, Vector3 toPoint, int zvlnenie, ExteriorType exteriorType, Func<WallGameObject, WallGameObject, bool> isLastWallCorrectPredicate, Texture2D texture)
		{
			// Grid distance over X and Z, truncated to int. For example, (0,0,0) to (3,0,-2) gives
			// 5.
			int manhattanLastDist = Math.Abs((int)startWall.GridPosition.X - (int)toPoint.X) + Math.Abs((int)startWall.GridPosition.Z - (int)toPoint.Z);

			List<WallGameObject> result = this.BuildWallsTo(startWall, game, firstDirection, manhattanLastDist, toPoint, zvlnenie, exteriorType, isLastWallCorrectPredicate, texture);
			if (result == null)
			{
				// Raised when every shuffled branch failed within the allowed depth.
				throw new WorldGenerationException("Unable to start game. Please restart application and try run game again.");
			}

			return result;
		}
	}
}
