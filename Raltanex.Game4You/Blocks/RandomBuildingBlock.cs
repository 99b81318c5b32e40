/*
 * Builds a rectangular building on a grid of cells. The constructor lays perimeter walls in the
 * order left, top, right, down. Each side gets a fixed pair of straight walls near its middle, and
 * the index of the first of that pair is recorded as a door slot. It then fills the interior with
 * floor tiles traced inward from every wall, adds a roof for InDoor exteriors and computes a
 * shrunken inner box. Walls fill the leading entries of GameObjects as four consecutive side runs
 * whose lengths are stored; floors, roofs and keys are appended after them. Doors and windows
 * replace walls at the same index, so the runs and recorded slots stay valid for later calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Raltanex.Game4You.GameObjects;
using Raltanex.Game4You.Common.Enums;
using Raltanex.Game4You.Common.Types;
using Raltanex.Utils;
using Raltanex.Game4You.Logic;

namespace Raltanex.Game4You.Blocks
{
    public class RandomBuildingBlock : Block
    {
        /// <summary>
        /// These four limits are passed, in this order, to RandomSizeGroup.GenerateRandomSizeGroups
        /// in CreateWindows: the smallest and largest number of groups, then the smallest and
        /// largest group size.
        /// </summary>
        private const int CN_MIN_WINDOWS_GROUPS = 1;
        private const int CN_MAX_WINDOWS_GROUPS = 5;
        private const int CN_MIN_WINDOWS_GROUP_SIZE = 2;
        private const int CN_MAX_WINDOWS_GROUP_SIZE = 3;

        /// <summary>
        /// Floor tiles stay out of GameObjects until all four sides are traced, because the
        /// BuildFloor predicates stop at any GameObject. BuildRoof and GetFreePosition also read
        /// this list.
        /// </summary>
        private List<GameObject> floorGameObjects = new List<GameObject>();
        private List<GameObject> roofGameObjects = new List<GameObject>();
        /// <summary>
        /// These are the lengths of the four wall runs at the start of GameObjects, in the order
        /// left, top, right, down. GetSideWalls turns them into ranges.
        /// </summary>
        private int leftWallsCount, topWallsCount, rightWallsCount, downWallsCount;

        /// <summary>
        /// Filled by CreateDoor. DoorsNeighbourIndices and CreateWindows find each door by its
        /// current index in GameObjects.
        /// </summary>
        public List<BuildingDoorGameObject> Doors = new List<BuildingDoorGameObject>();
        /// <summary>
        /// When set, its objects are also tested for overlap in GetFreePosition.
        /// </summary>
        public RandomWallsBlock WallsBlock { get; set; }
        public RandomBuildingBlock NextMainBuildingBlock { get; set; }
        public RandomBuildingBlock PrevMainBuildingBlock { get; set; }
        public int MainBuildingIndex { get; set; }
        public string BuildingText { get; set; }
        public List<RandomBuildingBlock> FirstSideSecondaryBlocks { get; set; }
        public List<RandomBuildingBlock> SecondSideSecondaryBlocks { get; set; }
        /// <summary>
        /// Chosen at random for the exterior type in the constructor. It supplies the wall, floor,
        /// roof and low-wall textures.
        /// </summary>
        public ContentProfile contentProfile;
        /// <summary>
        /// Filled once per side in the constructor, so only Left, Top, Right and Down have entries;
        /// any other side makes the dictionary lookup in CreateDoor throw.
        /// </summary>
        private Dictionary<EnumsConst.Side, int> wallIndicesForDoors = new Dictionary<EnumsConst.Side, int>();
        public Dictionary<EnumsConst.Side, int> WallsForDoors { get { return wallIndicesForDoors; } }
        /// <summary>
        /// Returns GameObjects indicies for each door as:
        /// {door}  {indexOfDoor - 1}  {indexOfDoor + 1}
        /// </summary>
        public List<int> DoorsNeighbourIndices
        {
            get
            {
                List<int> result = new List<int>();
                foreach (var door in this.Doors)
                {
                    // IndexOf returns -1 for a door that is no longer in GameObjects, which would
                    // yield -1, -2, 0.
                    result.Add(this.GameObjects.IndexOf(door));
                    result.Add(result.Last() - 1);
                    // Last() is index - 1 at this point, so adding 2 gives index + 1; a door at 7
                    // yields 7, 6, 8.
                    result.Add(result.Last() + 2);
                }

                return result;
            }
        }

        WallGameObject LastWall
        {
            // The cast only succeeds while the last entry is a wall, which holds during the
            // constructor's wall phase, before floors and roofs are appended.
            get { return (WallGameObject)this.GameObjects.Last(); }
        }
        public RandomBuildingBlock(Microsoft.Xna.Framework.Game game, Vector3 startGridPosition, Vector3 gridSize, int zvlnenie, EnumsConst.ExteriorType exteriorType)
        {
            FirstSideSecondaryBlocks = new List<RandomBuildingBlock>();
            SecondSideSecondaryBlocks = new List<RandomBuildingBlock>();


            contentProfile = StaticContent.GetRandomProfile(exteriorType);

            this.game = game;


            #region hranice
            //lava stena - Left. Stavanie pozada smerom do povodnej hranicnej steny, ktora je na kraji
            WallGameObject firstWall = new WallGameObject(game, exteriorType, null, EnumsConst.WallOrientation.DownTop, contentProfile.WallTexture);
            // The first wall sits one cell past startGridPosition on Z; the left run then heads
            // toward smaller Z and ends at leftWallTo.
            firstWall.GridPosition = startGridPosition + new Vector3(0, 0, 1);


            Vector3 leftWallTo = new Vector3(startGridPosition.X, startGridPosition.Y, startGridPosition.Z - gridSize.Z);
            Vector3 leftWallMid = startGridPosition + (leftWallTo - startGridPosition) / 2;
            // Example: start Z 0 and gridSize.Z 10 give a midpoint Z of -5, so -4 after adding 1.
            // Math.Round sends halves to even, so -2.5 becomes -2.
            leftWallMid = new Vector3((float)Math.Round(leftWallMid.X), leftWallMid.Y, (float)Math.Round(leftWallMid.Z) + 1);
            leftWallMid.Y = startGridPosition.Y;

            // This predicate only tests whether the current wall is DownTop; how BuildWallsTo uses
            // it is decided inside BuildWallsTo.
            this.GameObjects.AddRange(firstWall.BuildWallsTo(
                firstWall,
                game,
                EnumsConst.Side.Top,
                leftWallMid,
                zvlnenie,
                exteriorType,
                (prevWall, currentWall) => { return currentWall.Orientation == EnumsConst.WallOrientation.DownTop; },
                contentProfile.WallTexture
                ));

            this.GameObjects.Add(new WallGameObject(game, exteriorType, LastWall, EnumsConst.WallOrientation.DownTop, contentProfile.WallTexture));
            LastWall.GridPosition = leftWallMid + new Vector3(0, 0, -1);
            // With the midpoint at Z -4, the two straight walls land at -5 and -6, and the -5 wall
            // is recorded as the left door slot.
            wallIndicesForDoors.Add(EnumsConst.Side.Left, this.GameObjects.IndexOf(LastWall));

            this.GameObjects.Add(new WallGameObject(game, exteriorType, LastWall, EnumsConst.WallOrientation.DownTop, contentProfile.WallTexture));
            LastWall.GridPosition = leftWallMid + new Vector3(0, 0, -2);

            this.GameObjects.AddRange(LastWall.BuildWallsTo(
                LastWall,
                game,
                EnumsConst.Side.Top,
                leftWallTo,
                zvlnenie,
                exteriorType,
                (prevWall, currentWall) =>
                {
                    // True when the current wall lies at a greater X than the previous one.
                    return (prevWall.GridPosition - currentWall.GridPosition).X < 0;
                },
                contentProfile.WallTexture
                ));

            // pretoze poslednym krokom je stavanie steny hranicnej a tam ma byt len jedensjeden blok
            //!!! Vzdy tam bude Last stena
            this.GameObjects.Remove(this.GameObjects.Last());
            // Only the left run is in GameObjects at this point, so its count is the run length
            // and the run starts at index 0.
            leftWallsCount = this.GameObjects.Count;
            // The cast requires every entry so far to be a WallGameObject.
            this.GameObjects.ForEach(go => ((WallGameObject)go).BuildingSide = EnumsConst.Side.Left);



            //top wall

            Vector3 TopTo = new Vector3(startGridPosition.X + gridSize.X, startGridPosition.Y, startGridPosition.Z - gridSize.Z);

            // The midpoint is half the width to the right of where the left run ended, less 1.
            // Example: last X 0 and width 10 give 4, so the slot wall sits at 5 and its partner at
            // 6.
            Vector3 topWallMid = new Vector3(LastWall.GridPosition.X + gridSize.X / 2, 0, LastWall.GridPosition.Z);
            topWallMid = new Vector3((float)Math.Round(topWallMid.X) - 1, topWallMid.Y, (float)Math.Round(topWallMid.Z));
            // Y was set to 0 above and is replaced by the start height here, as on the other
            // sides.
            topWallMid.Y = startGridPosition.Y;

            this.GameObjects.AddRange(LastWall.BuildWallsTo(
                LastWall,
                game,
                EnumsConst.Side.Right,
                topWallMid, zvlnenie,
                exteriorType,
                (prevWall, currentWall) => { return currentWall.Orientation == EnumsConst.WallOrientation.LeftRight; },
                contentProfile.WallTexture
                ));


            this.GameObjects.Add(new WallGameObject(game, exteriorType, LastWall, EnumsConst.WallOrientation.LeftRight, contentProfile.WallTexture));
            LastWall.GridPosition = topWallMid + new Vector3(1, 0, 0);
            wallIndicesForDoors.Add(EnumsConst.Side.Top, this.GameObjects.IndexOf(LastWall));
            this.GameObjects.Add(new WallGameObject(game, exteriorType, LastWall, EnumsConst.WallOrientation.LeftRight, contentProfile.WallTexture));
            LastWall.GridPosition = topWallMid + new Vector3(2, 0, 0);



            // The end predicate is true when the current wall has a greater Z than the previous
            // one.
            this.GameObjects.AddRange(LastWall.BuildWallsTo(
                LastWall,
                game,
                EnumsConst.Side.Right,
                TopTo,
                zvlnenie,
                exteriorType,
                (prevWall, currentWall) => { return (prevWall.GridPosition - currentWall.GridPosition).Z < 0; },
                contentProfile.WallTexture
                ));
            // Each side's count is the growth of GameObjects since the previous side, which keeps
            // the four ranges consecutive.
            topWallsCount = this.GameObjects.Count - leftWallsCount;
            this.GameObjects.GetRange(leftWallsCount, topWallsCount).ForEach(go => ((WallGameObject)go).BuildingSide = EnumsConst.Side.Top);

            //Right wall
            Vector3 rightTo = new Vector3(startGridPosition.X + gridSize.X, startGridPosition.Y, startGridPosition.Z);

            Vector3 rightWallmid = new Vector3(LastWall.GridPosition.X, 0, LastWall.GridPosition.Z + gridSize.Z / 2);
            // Z goes half the depth toward larger Z, less 1, so the slot at +1 sits at that
            // midpoint while the right run moves toward larger Z.
            rightWallmid = new Vector3((float)Math.Round(rightWallmid.X), rightWallmid.Y, (float)Math.Round(rightWallmid.Z) - 1);
            rightWallmid.Y = startGridPosition.Y;
            this.GameObjects.AddRange(LastWall.BuildWallsTo(
                LastWall,
                game,
                EnumsConst.Side.Down,
                rightWallmid, zvlnenie,
                exteriorType,
                (prevWall, currentWall) => { return currentWall.Orientation == EnumsConst.WallOrientation.DownTop; },
                contentProfile.WallTexture
                ));
            this.GameObjects.Add(new WallGameObject(game, exteriorType, LastWall, EnumsConst.WallOrientation.DownTop, contentProfile.WallTexture));
            LastWall.GridPosition = rightWallmid + new Vector3(0, 0, 1);
            wallIndicesForDoors.Add(EnumsConst.Side.Right, this.GameObjects.IndexOf(LastWall));
            this.GameObjects.Add(new WallGameObject(game, exteriorType, LastWall, EnumsConst.WallOrientation.DownTop, contentProfile.WallTexture));
            LastWall.GridPosition = rightWallmid + new Vector3(0, 0, 2);

            // The end predicate is true when the current wall has a smaller X than the previous
            // one.
            this.GameObjects.AddRange(LastWall.BuildWallsTo(
                LastWall,
                game,
                EnumsConst.Side.Down,
                rightTo,
                zvlnenie,
                exteriorType,
                (prevWall, currentWall) => { return (prevWall.GridPosition - currentWall.GridPosition).X > 0; },
                contentProfile.WallTexture));

            rightWallsCount = this.GameObjects.Count - leftWallsCount - topWallsCount;
            this.GameObjects.GetRange(leftWallsCount + topWallsCount, rightWallsCount).ForEach(go => ((WallGameObject)go).BuildingSide = EnumsConst.Side.Right);

            //Bottom wall

            Vector3 bottomTo = new Vector3(startGridPosition.X, startGridPosition.Y, startGridPosition.Z);


            Vector3 bottomWallMid = new Vector3(LastWall.GridPosition.X - gridSize.X / 2, 0, LastWall.GridPosition.Z);
            // Mirrors the top side. Example: last X 10 and width 10 give 5, then 6 after adding 1,
            // so the slot is at 5 and its partner at 4.
            bottomWallMid = new Vector3((float)Math.Round(bottomWallMid.X) + 1, bottomWallMid.Y, (float)Math.Round(bottomWallMid.Z));
            bottomWallMid.Y = startGridPosition.Y;

            this.GameObjects.AddRange(LastWall.BuildWallsTo(
                LastWall,
                game,
                EnumsConst.Side.Left,
                bottomWallMid, zvlnenie,
                exteriorType,
                (prevWall, currentWall) => { return currentWall.Orientation == EnumsConst.WallOrientation.LeftRight; },
                contentProfile.WallTexture));
            this.GameObjects.Add(new WallGameObject(game, exteriorType, LastWall, EnumsConst.WallOrientation.LeftRight, contentProfile.WallTexture));
            LastWall.GridPosition = bottomWallMid + new Vector3(-1, 0, 0);
            wallIndicesForDoors.Add(EnumsConst.Side.Down, this.GameObjects.IndexOf(LastWall));
            this.GameObjects.Add(new WallGameObject(game, exteriorType, LastWall, EnumsConst.WallOrientation.LeftRight, contentProfile.WallTexture));
            LastWall.GridPosition = bottomWallMid + new Vector3(-2, 0, 0);
            // The end predicate is true when the current wall has a smaller Z than the previous
            // one.
            this.GameObjects.AddRange(LastWall.BuildWallsTo(
                LastWall,
                game,
                EnumsConst.Side.Left,
                bottomTo,
                zvlnenie,
                exteriorType,
                (prevWall, currentWall) => { return (prevWall.GridPosition - currentWall.GridPosition).Z > 0; },
                contentProfile.WallTexture));

            // The down run takes the remainder; after this point GameObjects holds walls only.
            downWallsCount = this.GameObjects.Count - leftWallsCount - topWallsCount - rightWallsCount;
            this.GameObjects.GetRange(leftWallsCount + topWallsCount + rightWallsCount, downWallsCount).ForEach(go => ((WallGameObject)go).BuildingSide = EnumsConst.Side.Down);

            #endregion

            //---------------BUILDING FLOOR

            int textureIndex = rnd.Next(2);

            // The left side steps +X from each wall, top steps +Z, right steps -X and down steps
            // -Z. Each predicate stays true while no GameObject sits in the next cell, and at this
            // stage only walls do, so tracing stops at the opposite wall. The loop therefore needs
            // a closed perimeter at whole-number grid positions to end.
            BuildFloor(textureIndex, EnumsConst.Side.Left, new Func<GameObject, int, bool>((startWall, offset) => { return this.GameObjects.Where(go => go.GridPosition.X == startWall.GridPosition.X + offset && go.GridPosition.Z == startWall.GridPosition.Z).Count() == 0; }),
                new Action<GameObject, Vector3, int>((floorGameObject, currentWallPosition, offset) => { floorGameObject.GridPosition = new Vector3(currentWallPosition.X + offset, currentWallPosition.Y, currentWallPosition.Z); }),
                exteriorType
                );
            BuildFloor(textureIndex, EnumsConst.Side.Top, new Func<GameObject, int, bool>((currentWall, offset) => { return this.GameObjects.Where(go => go.GridPosition.Z == currentWall.GridPosition.Z + offset && go.GridPosition.X == currentWall.GridPosition.X).Count() == 0; }),
                new Action<GameObject, Vector3, int>((floorGameObject, currentWallPosition, offset) => { floorGameObject.GridPosition = new Vector3(currentWallPosition.X, currentWallPosition.Y, currentWallPosition.Z + offset); }),
                exteriorType
                );
            BuildFloor(textureIndex, EnumsConst.Side.Right, new Func<GameObject, int, bool>((startWall, offset) => { return this.GameObjects.Where(go => go.GridPosition.X == startWall.GridPosition.X - offset && go.GridPosition.Z == startWall.GridPosition.Z).Count() == 0; }),
               new Action<GameObject, Vector3, int>((floorGameObject, currentWallPosition, offset) => { floorGameObject.GridPosition = new Vector3(currentWallPosition.X - offset, currentWallPosition.Y, currentWallPosition.Z); }),
               exteriorType
               );
            BuildFloor(textureIndex, EnumsConst.Side.Down, new Func<GameObject, int, bool>((currentWall, offset) => { return this.GameObjects.Where(go => go.GridPosition.Z == currentWall.GridPosition.Z - offset && go.GridPosition.X == currentWall.GridPosition.X).Count() == 0; }),
                new Action<GameObject, Vector3, int>((floorGameObject, currentWallPosition, offset) => { floorGameObject.GridPosition = new Vector3(currentWallPosition.X, currentWallPosition.Y, currentWallPosition.Z - offset); }),
                exteriorType
                );



            // Appended only now, because floor tiles already in GameObjects would stop the
            // predicates of the sides traced later.
            this.GameObjects.AddRange(floorGameObjects);

            // Only InDoor exteriors get a roof, and it has one tile above each floor cell.
            if (exteriorType == EnumsConst.ExteriorType.InDoor)
            {
                BuildRoof(textureIndex, exteriorType);
                this.GameObjects.AddRange(roofGameObjects);
            }
          // Init receives the start position only after walls, floors and roofs are all in
          // GameObjects. The corner grid positions used next are read after this call.
          Init(startGridPosition);
            // The box drops two cells from each X and Z edge and spans from the lower-left height
            // to one cell above the top corner, scaled by CN_CUBE_UNIT_SIZE. Example: X corners 0
            // and 10 give 2 to 8 units.
            InnerBoundingBox = new Microsoft.Xna.Framework.BoundingBox(new Vector3((LeftDownGridPosition.X + 2) * EnumsConst.CN_CUBE_UNIT_SIZE, (LeftDownGridPosition.Y) * EnumsConst.CN_CUBE_UNIT_SIZE, (LeftTopGridPosition.Z + 2) * EnumsConst.CN_CUBE_UNIT_SIZE), 
                new Vector3((RightTopGridPosition.X - 2) * EnumsConst.CN_CUBE_UNIT_SIZE, (RightTopGridPosition.Y + 1) * EnumsConst.CN_CUBE_UNIT_SIZE, (RightDownGridPosition.Z - 2) * EnumsConst.CN_CUBE_UNIT_SIZE));
        }

        public BoundingBox InnerBoundingBox
        {
            get;
            set;
        }

        /// <summary>
        /// Only doors that already exist are kept clear, so CreateDoor must run first for windows
        /// to avoid the doors.
        /// </summary>
        public void CreateWindows()
        {
            List<int> unusableWalls = new List<int>(); //doors
            foreach (var door in Doors)
            {
                int doorIndex = GameObjects.IndexOf(door);
                // A door at index 20 excludes indices 18 to 22, so a window never lands on a door
                // or within two entries of it.
                unusableWalls.Add(doorIndex - 2);
                unusableWalls.Add(doorIndex - 1);
                unusableWalls.Add(doorIndex);
                unusableWalls.Add(doorIndex + 1);
                unusableWalls.Add(doorIndex + 2);
            }

            // Every LeftRight wall, from either horizontal side, goes into the list tagged Top,
            // and every DownTop wall into the list tagged Left. The tag becomes the low wall's
            // side. Where keeps the GameObjects order, which the adjacency test relies on.
            var dirWalls = new[]
                {             
                        Tuple.Create(EnumsConst.Side.Top,this.GameObjects.Where(
                        go => (go is WallGameObject) && ((WallGameObject)go).Orientation == EnumsConst.WallOrientation.LeftRight 
                        && !unusableWalls.Contains(this.GameObjects.IndexOf(go))).Select(go => go as WallGameObject).ToList())
                        ,
                        Tuple.Create(EnumsConst.Side.Left,this.GameObjects.Where(
                        go => (go is WallGameObject) && ((WallGameObject)go).Orientation == EnumsConst.WallOrientation.DownTop 
                        && !unusableWalls.Contains(this.GameObjects.IndexOf(go))).Select(go => go as WallGameObject).ToList())
                        ,
                };

            // Each group tries whichever list the shuffle puts first, then the other. If neither
            // list has a long enough run, the group is dropped without a retry.
            foreach (var windowGroup in RandomSizeGroup.GenerateRandomSizeGroups(CN_MIN_WINDOWS_GROUPS, CN_MAX_WINDOWS_GROUPS, CN_MIN_WINDOWS_GROUP_SIZE, CN_MAX_WINDOWS_GROUP_SIZE))
            {   
                bool createOk;

                ArrayTools.Shuffle<Tuple<EnumsConst.Side, List<WallGameObject>>>(rnd, dirWalls);

                createOk = CreateWindows(windowGroup, dirWalls[0].Item2, dirWalls[0].Item1);

                if (!createOk)
                    createOk = CreateWindows(windowGroup, dirWalls[1].Item2, dirWalls[1].Item1);
                //Najdi dostatocnu skupinu stien
            }
        }

        private bool CreateWindows(RandomSizeGroup windowGroup, List<WallGameObject> wallsForWindows, EnumsConst.Side lowWallSide)
        {
            // A window of Size entries slides along the list. Example: size 3 over indices 10, 11,
            // 13, 14, 15 fails at 10 and at 11, then succeeds at 13, 14, 15. A list shorter than
            // Size returns false at once.
            for (int i = 0; i <= wallsForWindows.Count - windowGroup.Size; i++)
            {
                var goodWalls = new List<WallGameObject>();
                bool createOk = true;

                for (int j = 0; j < windowGroup.Size; j++)
                {
                    goodWalls.Add(wallsForWindows[i + j]);
                    // A run counts only if every neighbour pair is consecutive in GameObjects; a
                    // gap left by a removed or excluded wall makes the difference exceed 1.
                    if (j > 0 && this.GameObjects.IndexOf(wallsForWindows[i + j]) - this.GameObjects.IndexOf(wallsForWindows[i + j - 1]) > 1)
                    {
                        createOk = false;
                        break;
                    }
                }

                if (createOk)
                {
                    foreach (var goodWall in goodWalls)
                    {
                        LowWallGameObject newWall = new LowWallGameObject(game, EnumsConst.ExteriorType.InDoor, lowWallSide,contentProfile.LowWallTexture);

                        newWall.GridPosition = goodWall.GridPosition;
                        // Replacing the wall at the same index keeps the side ranges, door slots
                        // and door indices valid. Removing it from the candidate list stops later
                        // groups from reusing it.
                        this.GameObjects[this.GameObjects.IndexOf(goodWall)] = newWall;
                        wallsForWindows.Remove(goodWall);
                    }
                    return true;
                }
            }
            return false;
        }

        private void BuildRoof(int textureIndex, EnumsConst.ExteriorType exteriorType)
        {
            // This reads floorGameObjects, so it must run after all four BuildFloor calls.
            foreach (var floor in floorGameObjects)
            {
                var roof = new RoofGameObject(game, exteriorType,contentProfile.RoofTexture);
                roof.GridPosition = floor.GridPosition;
                roofGameObjects.Add(roof);
            }
        }

        private System.Collections.Generic.List<GameObject> GetSideWalls(EnumsConst.Side buildingSide)
        {
            switch (buildingSide)
            {
                case EnumsConst.Side.Left:
                    // GetRange returns a new list over the given index range, and the four ranges
                    // follow each other in side order. Any other side returns null.
                    return this.GameObjects.GetRange(0, leftWallsCount);
                case EnumsConst.Side.Top:
                    return this.GameObjects.GetRange(leftWallsCount, topWallsCount);
                case EnumsConst.Side.Right:
                    return this.GameObjects.GetRange(leftWallsCount + topWallsCount, rightWallsCount);
                case EnumsConst.Side.Down:
                    return this.GameObjects.GetRange(leftWallsCount + topWallsCount + rightWallsCount, downWallsCount);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Method builds floor according where predicate.
        /// </summary>
        /// <param name="textureIndex">Index of texture for building floor.</param>
        /// <param name="buildingSide">On which side must floor be built.</param>
        /// <param name="wherePredicate">Lambda predicate to decide where to build floor.</param>
        /// <param name="setGridPosition">Aciton to appointment floor's GridPosition.</param>
        private void BuildFloor(int textureIndex, EnumsConst.Side buildingSide, Func<GameObject, int, bool> wherePredicate, Action<GameObject, Vector3, int> setGridPosition, EnumsConst.ExteriorType exteriorType)
        {
            var sideWalls = GetSideWalls(buildingSide);

            foreach (var currentWall in sideWalls)
            {
                floorGameObjects.Add(new FloorGameObject(game,  exteriorType, contentProfile.FloorTexture));
                // The tile under the wall itself is added without a duplicate check.
                floorGameObjects.Last().GridPosition = new Vector3(currentWall.GridPosition.X, currentWall.GridPosition.Y, currentWall.GridPosition.Z);
                int offset;

                for (offset = 1; wherePredicate(currentWall, offset); offset++)
                {
                    FloorGameObject newFloor = new FloorGameObject(game,  exteriorType, contentProfile.FloorTexture);
                    setGridPosition(newFloor, currentWall.GridPosition, offset);

                    // Traces from different sides cross the same interior cells, so a tile is
                    // added only when no floor already has that grid position.
                    if (floorGameObjects.Where(fgo => fgo.GridPosition == newFloor.GridPosition).Count() == 0)
                        floorGameObjects.Add(newFloor);
                }
            }

        }

        /// <summary>
        /// The door replaces the wall at the recorded slot in place, keeping its index and
        /// position. DoorsNeighbourIndices and CreateWindows read the neighbours from that index.
        /// </summary>
        public BuildingDoorGameObject CreateDoor(EnumsConst.Side buildingSide)
        {
            // Only the four sides filled in the constructor are present; any other side throws
            // here.
            int doorIndex = WallsForDoors[buildingSide];
            BuildingDoorGameObject doorGameObject = new BuildingDoorGameObject(game, EnumsConst.ExteriorType.InDoor, buildingSide);
            // The door takes the wall's grid position and its index, so side ranges and neighbour
            // indices stay valid.
            doorGameObject.GridPosition = this.GameObjects[doorIndex].GridPosition;
            this.GameObjects[doorIndex] = doorGameObject;
            Doors.Add(doorGameObject);
            return doorGameObject;
        }

        public DoorKeyGameObject CreateKey()
        {
            DoorKeyGameObject keyGameObject = new DoorKeyGameObject(game, EnumsConst.ExteriorType.InDoor, this);
            // The key sits one unit above a free floor tile and is appended after the side runs,
            // floors and roofs, so it leaves their indices unchanged.
            keyGameObject.Position = GetFreePosition(1);
            this.GameObjects.Add(keyGameObject);
            return keyGameObject;
        }

        public Vector3 GetFreePosition(float yAddition)
        {
            BoundingBox bb = new BoundingBox();
            int indexOfRightFloor;
            bool hasCollidedObjects = false;
            // This copy is taken before the loop, so objects from WallsBlock count as obstacles
            // while its own list is not changed.
            var forAllCheckers = new List<GameObject>(GameObjects);
            if (WallsBlock != null)
                forAllCheckers.AddRange(WallsBlock.GameObjects);
            do
            {
                hasCollidedObjects = false;
                // rnd.Next(0, n) picks from 0 to n - 1, one floor tile per try.
                indexOfRightFloor = rnd.Next(0, floorGameObjects.Count);
                //key
                bb.Min = floorGameObjects[indexOfRightFloor].ThisBoundingBox.Min + new Vector3(-5, 1, -5);
                bb.Max = floorGameObjects[indexOfRightFloor].ThisBoundingBox.Max + new Vector3(5, 2, 5);

                foreach (var go in forAllCheckers)
                {
                    // Any object that is not disjoint, whether intersecting or contained, forces a
                    // new pick. The loop has no try limit and ends only when a clear tile is
                    // found.
                    if (bb.Contains(go.ThisBoundingBox) != ContainmentType.Disjoint)
                    {
                        hasCollidedObjects = true;
                        break;
                    }
                }
            }
            while (hasCollidedObjects);
            // This returns the tile's Position rather than its grid position, raised by yAddition
            // on Y.
            return floorGameObjects[indexOfRightFloor].Position + new Vector3(0, yAddition, 0);
        }
    }
}
