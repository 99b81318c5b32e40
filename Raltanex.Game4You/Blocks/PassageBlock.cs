/*
 * Builds a corridor block between two grid positions out of wall, floor, roof and pylon objects.
 * The constructor lays the first wall row in two halves through a rounded midpoint. It copies that
 * row to a parallel second row offset by the passage width, and for Top and Left it slides the
 * copy along the passage. Floor is filled by scanning across from each first-side wall until
 * another object is hit, and roof pieces repeat the floor cells for InDoor corridors. Random
 * groups of walls are then swapped for pylons. Everything ends up in the inherited GameObjects
 * list, which the floor scan and the pylon swap both read, so the order walls, floor, roof, pylons
 * matters.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Raltanex.Game4You.GameObjects;
using System.Linq;
using Raltanex.Game4You.Common.Enums;
using Raltanex.Game4You.Logic;
using Raltanex.Utils;
using Raltanex.Game4You.Common;
using Raltanex.Game4You.Common.Types;

namespace Raltanex.Game4You.Blocks
{
    public class PassageBlock : Block
    {
        #region Constant

        /// <summary>
        /// Number of walls left out at each end of each side when choosing pylon cells.
        /// </summary>
        private const int CN_PYLONS_DEATH_ZONE = 2;
        /// <summary>
        /// These four limits are passed unchanged to RandomSizeGroup.GenerateRandomSizeGroups.
        /// </summary>
        private const int CN_MIN_PYLONS_GROUPS = 1;
        private const int CN_MAX_PYLONS_GROUPS = 6;
        private const int CN_MIN_PYLONS_GROUP_SIZE = 2;
        private const int CN_MAX_PYLONS_GROUP_SIZE = 4;

        #endregion

        /// <summary>
        /// Supplies the wall, floor, roof and pylon textures for every piece this block creates.
        /// </summary>
        private ContentProfile contentProfile;

        /// <summary>
        /// Floor cells collected by BuildFloor; the scan loop skips a position already in the list.
        /// </summary>
        private List<GameObject> floorGameObjects = new List<GameObject>();
        private List<GameObject> roofGameObjects = new List<GameObject>();

        private List<GameObject> firstSideWalls = new List<GameObject>();
        private List<GameObject> secondSideWalls = new List<GameObject>();

		public PassageBlock(Microsoft.Xna.Framework.Game game,
			EnumsConst.Side goToSide, 
			Vector3 startGridPosition, Vector3 endGridPosition, int zvlnenie, int passageWidth, 
			EnumsConst.ExteriorType exteriorType, ContentProfile contentProfile)
        {
            this.game = game;
            ExteriorType = exteriorType;
            this.contentProfile = contentProfile;

            // Only the end is snapped to whole cells; startGridPosition is used as given.
            endGridPosition.X = (float)Math.Round(endGridPosition.X);
            endGridPosition.Y = (float)Math.Round(endGridPosition.Y);
            endGridPosition.Z = (float)Math.Round(endGridPosition.Z);

			// Math.Round rounds halves to even, so start (0,0,0) and end (7,0,5) give half
			// (3.5,0,2.5), which becomes (4,0,2); Y keeps its fraction.
			var halfGridPosition = startGridPosition + (endGridPosition - startGridPosition) / 2;
			halfGridPosition = new Vector3((float)Math.Round(halfGridPosition.X), halfGridPosition.Y, (float)Math.Round(halfGridPosition.Z));

			CreatePassageSide(goToSide, startGridPosition, halfGridPosition, zvlnenie, exteriorType);
			// The second half starts with its own wall at halfGridPosition, so the last wall of
			// the first half is dropped first.
			firstSideWalls.RemoveAt(firstSideWalls.Count - 1);
			CreatePassageSide(goToSide, halfGridPosition, endGridPosition, zvlnenie, exteriorType);

			// One second-side wall per first-side wall, with the same orientation, so both rows
			// have the same count.
			foreach (var firstSideWall in firstSideWalls)
			{
				var tempPassageWidth = passageWidth;
				var newWall = new WallGameObject(game, exteriorType, null, ((WallGameObject)firstSideWall).Orientation, contentProfile.WallTexture);
				if(goToSide == EnumsConst.Side.Left)
				{
					if (endGridPosition.Z > startGridPosition.Z)
					{
						tempPassageWidth = -passageWidth;
					}
					// Z always moves by -passageWidth; with width 3, X moves by -3 when the
					// passage runs toward +Z, else by +3.
					newWall.GridPosition = firstSideWall.GridPosition + new Vector3(tempPassageWidth, 0, -passageWidth);
				}
				else 
				{
					if (endGridPosition.X > startGridPosition.X)
					{
						tempPassageWidth = -passageWidth;
					}
					// Used for every side other than Left: X moves by +passageWidth, and Z moves
					// by +passageWidth when the passage runs toward +X, else by -passageWidth.
					newWall.GridPosition = firstSideWall.GridPosition + new Vector3(passageWidth, 0, -tempPassageWidth);
				}
				secondSideWalls.Add(newWall);
			}

			// Each CorrectSecondSide call shifts the copied row one cell and keeps its length, so
			// passageWidth calls shift it passageWidth cells; Down and Right keep the unshifted
			// copy.
			switch (goToSide)
			{
				case EnumsConst.Side.Top:
					if (endGridPosition.X > startGridPosition.X)
					{
						for (int i = 0; i < passageWidth; i++)
						{
							CorrectSecondSide((WallGameObject)secondSideWalls.Last(), false, new Vector3(0, 0, -1), secondSideWalls);
						}
					}
					else
					{
						for (int i = 0; i < passageWidth; i++)
						{
							CorrectSecondSide((WallGameObject)secondSideWalls.First(), true, new Vector3(0, 0, 1), secondSideWalls);
						}
					}
					break;
				case EnumsConst.Side.Left:
					if (endGridPosition.Z > startGridPosition.Z)
					{
						for (int i = 0; i < passageWidth; i++)
						{
							CorrectSecondSide((WallGameObject)secondSideWalls.First(), true, new Vector3(1, 0, 0), secondSideWalls);
						}
					}
					else
					{
						for (int i = 0; i < passageWidth; i++)
						{
							CorrectSecondSide((WallGameObject)secondSideWalls.Last(), false, new Vector3(-1, 0, 0), secondSideWalls);
						}
					}
					break;
			}

            // Walls must be in GameObjects before the floor is built, because the floor scan stops
            // at them.
            GameObjects.AddRange(firstSideWalls);
            GameObjects.AddRange(secondSideWalls);

            switch (goToSide)
            {                
                case EnumsConst.Side.Top:
                    // Top scans +X at the wall's Z and stops at the first offset where any
                    // GameObject has that X and Z; Y is not compared.
                    BuildFloor(firstSideWalls, (startWall, offset) => GameObjects.Where(go => go.GridPosition.X == startWall.GridPosition.X + offset && go.GridPosition.Z == startWall.GridPosition.Z).Count() == 0,
                        (floorGameObject, currentWallPosition, offset) =>
                        {
                            floorGameObject.GridPosition = new Vector3(currentWallPosition.X + offset, currentWallPosition.Y, currentWallPosition.Z);
                        }, exteriorType);
                    break;
                case EnumsConst.Side.Left:
                    // Same as the Top case, but the floor grows along -Z.
                    BuildFloor(firstSideWalls, (startWall, offset) => GameObjects.Where(go => go.GridPosition.X == startWall.GridPosition.X && go.GridPosition.Z == startWall.GridPosition.Z - offset).Count() == 0,
                        (floorGameObject, currentWallPosition, offset) =>
                        {
                            floorGameObject.GridPosition = new Vector3(currentWallPosition.X, currentWallPosition.Y, currentWallPosition.Z - offset);
                        }, exteriorType);
                    break;
                default:
                    break;
            }

            // Floor is added only after BuildFloor, so new floor pieces never stop the scan.
            GameObjects.AddRange(floorGameObjects);

            // Only InDoor corridors get a roof, one piece above each floor cell.
            if (exteriorType == EnumsConst.ExteriorType.InDoor)
            {
                BuildRoof(0, exteriorType);
                GameObjects.AddRange(roofGameObjects);
            }
            // Pylons come last because they replace walls inside GameObjects by index.
            CreatePylons();
            Init(startGridPosition);
        }

		/// <summary>
		/// Picks random groups of neighbouring walls on both sides and turns each group into
		/// pylons.
		/// </summary>
		private void CreatePylons()
		{
			// The first two and last two walls of each side are skipped (CN_PYLONS_DEATH_ZONE
			// cells), so each side needs at least four walls or GetRange throws. Vertical walls
			// are pooled under Top and horizontal walls under Left, across both sides.
			var allWalls = new Tuple<EnumsConst.Side, List<WallGameObject>>[]
			{
				new Tuple<EnumsConst.Side,List<WallGameObject>>(
					EnumsConst.Side.Top,
					firstSideWalls
						.GetRange(CN_PYLONS_DEATH_ZONE, firstSideWalls.Count - 2 * CN_PYLONS_DEATH_ZONE)
						.Where(go => go is WallGameObject && (go as WallGameObject).Orientation == EnumsConst.WallOrientation.LeftRight)
						.Select(go => go as WallGameObject)
						.ToList()),
				new Tuple<EnumsConst.Side,List<WallGameObject>>(
					EnumsConst.Side.Left,
					firstSideWalls
						.GetRange(CN_PYLONS_DEATH_ZONE, firstSideWalls.Count - 2 * CN_PYLONS_DEATH_ZONE)
						.Where(go => go is WallGameObject && (go as WallGameObject).Orientation == EnumsConst.WallOrientation.DownTop)
						.Select(go => go as WallGameObject)
						.ToList()),
			};

			// Second-side walls join the same two orientation pools, so a group may land on either
			// side.
			allWalls[0].Item2.AddRange(secondSideWalls
						.GetRange(CN_PYLONS_DEATH_ZONE, secondSideWalls.Count - 2 * CN_PYLONS_DEATH_ZONE)
						.Where(go => go is WallGameObject && (go as WallGameObject).Orientation == EnumsConst.WallOrientation.LeftRight)
						.Select(go => go as WallGameObject)
						.ToList());
			allWalls[1].Item2.AddRange(secondSideWalls
						.GetRange(CN_PYLONS_DEATH_ZONE, secondSideWalls.Count - 2 * CN_PYLONS_DEATH_ZONE)
						.Where(go => go is WallGameObject && (go as WallGameObject).Orientation == EnumsConst.WallOrientation.DownTop)
						.Select(go => go as WallGameObject)
						.ToList());

			var randomSizeGroups = RandomSizeGroup.GenerateRandomSizeGroups(CN_MIN_PYLONS_GROUPS, CN_MAX_PYLONS_GROUPS, CN_MIN_PYLONS_GROUP_SIZE, CN_MAX_PYLONS_GROUP_SIZE);

			foreach (var pylonGroup in randomSizeGroups)
			{
				// Shuffling the two-element array randomly decides which orientation pool is tried
				// first; a group is dropped if neither pool holds enough walls.
				ArrayTools.Shuffle(Block.rnd, allWalls);

				//Create pylons...
				var isPylonsCreated = CreatePylons(pylonGroup, allWalls[0].Item2, allWalls[0].Item1);
				if (!isPylonsCreated)
					isPylonsCreated = CreatePylons(pylonGroup, allWalls[1].Item2, allWalls[1].Item1);
			}
		}

		/// <summary>
		/// Returns false without changes when the pool is smaller than the group; otherwise
		/// replaces Size consecutive pool walls with pylons.
		/// </summary>
		private bool CreatePylons(RandomSizeGroup pylonGroup, List<WallGameObject> wallsForPylons, EnumsConst.Side side)
		{
			if (wallsForPylons.Count < pylonGroup.Size)
				return false;

			// The upper bound of Random.Next is exclusive, so with 10 walls and size 3 the start
			// is 0 to 6; when Count equals Size the start is 0.
			var tempIndex = Block.rnd.Next(0, wallsForPylons.Count - pylonGroup.Size);
			var tempWalls = wallsForPylons.GetRange(tempIndex, pylonGroup.Size);

			for (int i = 0; i < tempWalls.Count; i++)
			{
				// Every pylon is created as InDoor whatever the block's ExteriorType, and takes
				// the pool's side (Top for LeftRight walls, Left for DownTop).
				var newPylon = new PylonGameObject(game, EnumsConst.ExteriorType.InDoor, side, contentProfile.PylonTexture);
				newPylon.GridPosition = tempWalls[i].GridPosition;
				// The pylon takes the wall's slot in GameObjects; firstSideWalls and
				// secondSideWalls still hold the old wall.
				this.GameObjects[this.GameObjects.IndexOf(tempWalls[i])] = newPylon;
				// Removing the wall from the pool keeps later groups from reusing the same cell.
				wallsForPylons.Remove(tempWalls[i]);
			}

			return true;
		}

        /// <summary>
        /// Adds a wall one step past the given end wall and drops one from the opposite end; the
        /// list parameter hides the field of the same name.
        /// </summary>
        private void CorrectSecondSide(WallGameObject firstLastWall, bool isFirstWall, Vector3 appendPosition, List<GameObject> secondSideWalls)
		{
			// The new wall copies the end wall's orientation, so the shifted row keeps a uniform
			// look.
			var newTempWall = new WallGameObject(game, ExteriorType, null, firstLastWall.Orientation, contentProfile.WallTexture);
			newTempWall.GridPosition = firstLastWall.GridPosition + appendPosition;
			if (isFirstWall)
			{
				secondSideWalls.Insert(0, newTempWall);
				secondSideWalls.Remove(secondSideWalls.Last());
			}
			else 
			{
				secondSideWalls.Add(newTempWall);
				secondSideWalls.RemoveAt(0);
			}
		}

		/// <summary>
		/// Top and Down rows start with a DownTop wall, Left and Right with a LeftRight wall; any
		/// other side throws.
		/// </summary>
		private void CreatePassageSide(EnumsConst.Side goToSide, Vector3 startGridPosition, Vector3 endGridPosition, int zvlnenie, EnumsConst.ExteriorType exteriorType)
		{
			EnumsConst.WallOrientation firstLastWallOrientation;
			switch (goToSide)
			{
				case EnumsConst.Side.Top:
				case EnumsConst.Side.Down:
					firstLastWallOrientation = EnumsConst.WallOrientation.DownTop;
					break;
				case EnumsConst.Side.Left:
				case EnumsConst.Side.Right:
					firstLastWallOrientation = EnumsConst.WallOrientation.LeftRight;
					break;
				default:
					throw new NotImplementedException("CreatePassageSide - side is not implemented.");
			}
			var firstWall = new WallGameObject(game, exteriorType, null, firstLastWallOrientation, contentProfile.WallTexture);
			firstWall.GridPosition = startGridPosition;
			firstSideWalls.Add(firstWall);
			// BuildWallsTo gets a predicate comparing each wall's orientation with the orientation
			// of the start wall.
			firstSideWalls.AddRange(firstWall.BuildWallsTo(firstWall, game, goToSide, new Vector3(endGridPosition.X, endGridPosition.Y, endGridPosition.Z), zvlnenie, exteriorType, (prevWall, currentNestedWall) => currentNestedWall.Orientation == firstLastWallOrientation, contentProfile.WallTexture));
		}

		/// <summary>
		/// The predicate reports whether the cell at a given offset from a wall is still empty, and
		/// setGridPosition places a floor piece at that offset.
		/// </summary>
		private void BuildFloor(List<GameObject> firstSideWalls, Func<GameObject, int, bool> wherePredicate,
			Action<GameObject, Vector3, int> setGridPosition, EnumsConst.ExteriorType exteriorType)
		{
			// Each second-side wall gets a floor piece; the scans from the first side stop just
			// before that wall, which is already in GameObjects.
			foreach (var secondSideWall in secondSideWalls)
			{
				floorGameObjects.Add(new FloorGameObject(game, exteriorType, contentProfile.FloorTexture));
				floorGameObjects.Last().GridPosition = secondSideWall.GridPosition;
			}

			foreach (var firstSideWall in firstSideWalls)
			{
				floorGameObjects.Add(new FloorGameObject(game, exteriorType, contentProfile.FloorTexture));
				floorGameObjects.Last().GridPosition = new Vector3(firstSideWall.GridPosition.X, firstSideWall.GridPosition.Y, firstSideWall.GridPosition.Z);
				// Offsets run 1, 2, 3 and so on until the predicate finds an occupied cell.
				for (int i = 1; wherePredicate.Invoke(firstSideWall, i); i++)
				{
					var newFloor = new FloorGameObject(game, exteriorType, contentProfile.FloorTexture);
					setGridPosition.Invoke(newFloor, firstSideWall.GridPosition, i);
					// Vector3 equality is exact, so positions match only when all three components
					// are identical.
					if (floorGameObjects.Where(fgo => fgo.GridPosition == newFloor.GridPosition).Count() == 0)
                    {
                        floorGameObjects.Add(newFloor);
                    }
				}
			}
		}

		/// <summary>
		/// One roof piece per floor cell at the same grid position; the constructor calls this only
		/// for InDoor corridors.
		/// </summary>
		private void BuildRoof(int textureIndex, EnumsConst.ExteriorType exteriorType)
		{
			foreach (var floorGameObject in floorGameObjects)
			{
				RoofGameObject roofGameObject = new RoofGameObject(game, exteriorType, contentProfile.RoofTexture);
				roofGameObject.GridPosition = floorGameObject.GridPosition;
				roofGameObjects.Add(roofGameObject);
			}
		}
	}
}
