/*
 * Builds a random world of buildings and the passages between them, then runs its per-frame update
 * and drawing. The constructor first plans how many secondary buildings each group gets. It then
 * chains the main buildings one after another, each placed by a collision-checked search around
 * the previous one or raised a floor with an elevator. Next it hangs each group's secondary chains
 * off the two sides left free, and finally adds windows, door keys, the finish pedestal, enemies
 * and the pack's songs, pictures, texts and door questions. Every block goes into GameBlocks,
 * which the placement search tests for collisions and which Update and Draw walk each frame; Draw
 * rebuilds the culling frustum that Update then hands to the blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

using Raltanex.GameCore;
using Raltanex.GameCore.Cameras;
using Raltanex.GameCore.GameUtils;
using Raltanex.GameCore.Particle;

using Raltanex.Utils;

using Raltanex.Game4You.Blocks;
using Raltanex.Game4You.Beings;
using Raltanex.Game4You.Common;
using Raltanex.Game4You.Common.Enums;
using Raltanex.Game4You.Common.Exceptions;
using Raltanex.Game4You.Common.Types;
using Raltanex.Game4You.GameObjects;

namespace Raltanex.Game4You.Logic
{
    /// <summary>
    /// Tato třída vytvoří a drží veškerý svět, s kterým hráč může pracovat
    /// </summary>    
    public class WorldContainer : GameComponent
    {
        #region Private Const

        /// <summary>
        /// Keep-out margin in grid cells around a new building in FindNextBlockPosition.
        /// </summary>
        private const int CN_DEATH_ZONE = 6;
        /// <summary>
        /// Upper limit for the radius in FindNextBlockPosition.
        /// </summary>
        private const int CN_MAX_BUILDINGS_DISTANCE = 30;

        /// <summary>
        /// Grid units by which a building made by BuildTopBuilding sits above the previous main
        /// building; FindNextTopBlockPosition adds it to the previous start Y.
        /// </summary>
        private const int CN_NEXT_FLOOR_Y = 9;
        /// <summary>
        /// Gap in grid cells between the facing edges of the previous main building and a raised
        /// one, on whichever side it goes; the elevator and its passage span this gap. Example: a
        /// previous building at X 0 that is 12 wide, built to the Right, puts the new start at X 12
        /// + 13 = 25.
        /// </summary>
        private const float CN_NEXT_TOP_BLOCK_OFFSET = 13f;

        /// <summary>
        /// Shoot-on-frame value handed to every EnemyBeing that CreateEnemies makes.
        /// </summary>
        private const int CN_ENEMYBEING_SHOOT_ON_FRAME = 90;
        /// <summary>
        /// Shoot-on-frame value for the single RotateEnemyBeing that CreateEnemies places in a
        /// building whose enemy group reached CN_MAX_ENEMIES_IN_BUILDING.
        /// </summary>
        private const int CN_ROTATEENEMYBEING_SHOOT_ON_FRAME = 120;        

        /// <summary>
        /// About 15 main buildings in 100 are built one floor higher and reached by an elevator.
        /// </summary>
        private const int CN_ELEVATOR_OCCURENCE = 15;
        /// <summary>
        /// Chance in 100 that JoinBlocks links two buildings with a JumpPassageBlock instead of a
        /// PassageBlock: rnd.Next(100) &lt; 15 holds for the 15 values 0 to 14.
        /// </summary>
        private const int CN_JUMPPASSAGEBLOCK_OCCURENCE = 15;
        /// <summary>
        /// About 30 buildings in 100 get no RandomWallsBlock.
        /// </summary>
        private const int CN_NO_RANDOMWALLSBLOCK_OCCURENCE = 30;

        /// <summary>
        /// Cap passed to RandomSizeGroup.GenerateRandomSizeGroups; a building whose group reaches
        /// it gets one RotateEnemyBeing at its centre and the rest as EnemyBeing.
        /// </summary>
        public const int CN_MAX_ENEMIES_IN_BUILDING = 3;

        // Nastavení zvlnění jednotlivých bloků podle požadovaných hodnot v blocích
        private const int CN_terrainOverBuildings = 1;
        /// <summary>
        /// Passed to each RandomBuildingBlock, raised ones included, as it is created.
        /// </summary>
        private const int CN_buildingsZvlnenie = -2;
        /// <summary>
        /// Passed to each RandomWallsBlock.
        /// </summary>
        private const int CN_randomWallsMaxZvlnenie = -3;
        /// <summary>
        /// Width handed to every walkway PassageBlock and ElevatorBlock; JumpPassageBlock takes no
        /// width.
        /// </summary>
        private const int CN_passageWidth = 2;
        /// <summary>
        /// Passed with CN_passageWidth to every PassageBlock and ElevatorBlock.
        /// </summary>
        private const int CN_passagesZvlnenie = 0;

        #endregion Private Const

        #region Public Properties

        /// <summary>
        /// Every block of the world: buildings, passages, elevators, random walls, the pedestal,
        /// and the sound and picture blocks. FindNextBlockPosition tests new buildings against it,
        /// and it is handed to CurrentPlayer.Update and to each enemy's Update.
        /// </summary>
        public List<Block> GameBlocks { get; private set; }
        /// <summary>
        /// Enemies only; Enemy_HealthChanged removes one when its Health reaches 0.
        /// </summary>
        public List<Being> Beings { get; private set; }
        /// <summary>
        /// Holds just the current player, so each enemy's Update receives the player as a list.
        /// </summary>
        public List<Being> Players { get; private set; }
        /// <summary>
        /// Live particles; Update drops any whose TTL falls below 0.
        /// </summary>
        public List<Particle> Particles { get; private set; }

        /// <summary>
        /// Filled by ApplyUserContent; each frame Update adjusts their volume and lets them pick
        /// which one plays.
        /// </summary>
        public List<SoundBlock> SoundBlocks { get; private set; }
        public List<PhotoPictureBlock> PhotoPictureBlocks { get; private set; }
        /// <summary>
        /// Main and secondary buildings. Main ones are added in chain order and secondary ones
        /// inserted before the last entry, so the final main building always stays last for the
        /// finish pedestal, and main ones keep chain order for ApplyUserContent.
        /// </summary>
        public List<RandomBuildingBlock> BuildingBlocks { get; private set; }
        public List<PassageBlock> Passages { get; private set; }

        /// <summary>
        /// Count of game objects over all GameBlocks, taken at the end of construction after the
        /// user content is added.
        /// </summary>
        public int TotalGameObjects { get; set; }
        public Vector3 WorldGridSize { get; private set; }

        /// <summary>
        /// Read from Game on each access, so Game must be a Game4YouClass whose CurrentPlayer
        /// already exists when the constructor runs, as it subscribes to the player's events.
        /// </summary>
        public Player CurrentPlayer 
        { 
            get { return ((Game4YouClass)Game).CurrentPlayer; }
        }

        /// <summary>
        /// The pack being played: building, secondary-building and enemy counts, the finish file
        /// path and the per-building content.
        /// </summary>
        public WorldContainerData ContainerData { get; private set; }

        public GameSettings Settings { get; private set; }

        #endregion Public Properties

        #region Private properties

        /// <summary>
        /// One generator drives every random choice of generation; it is created without a seed.
        /// </summary>
        private Random rnd;

        /// <summary>
        /// Only X and Z are read by GetRandomBuildingSize; Y is 0.
        /// </summary>
        private readonly Vector3 CN_minBuildingSize; // Minimální šířka jednoho budovy podle X v Gridu
        private readonly Vector3 CN_maxBuildingSize; // Maximální šířka jednoho budovy podle X v GridU

        public WallGameObject SecretWall;

        /// <summary>
        /// Scratch box rewritten on each try of FindNextBlockPosition: the candidate footprint
        /// grown by CN_DEATH_ZONE on every side, in world units.
        /// </summary>
        private BoundingBox blockCollisionBB;
        /// <summary>
        /// Rebuilt in Draw from the camera and then passed to every block's Update, so Update sees
        /// the frustum of the last Draw, the identity one before the first.
        /// </summary>
        private BoundingFrustum playerFrustum;

        #endregion Private properties

        #region Constructor

        /// <summary>
        /// Generates the world from the pack: the chain of main buildings, each group's secondary
        /// buildings, then windows, keys, the finish, enemies and the pack's content.
        /// </summary>
        public WorldContainer(Game game, WorldContainerData containerData, GameSettings settings)
            : base(game)
        {
            this.ContainerData = containerData;
            this.Settings = settings;
            this.rnd = new Random();
            // 2.2 x 13 stays under CN_MAX_BUILDINGS_DISTANCE; below about 10 cells the 6-cell margin
            // of FindNextBlockPosition rarely clears the previous building.
            this.CN_minBuildingSize = new Vector3(10, 0, 10);
            this.CN_maxBuildingSize = new Vector3(13, 0, 13);
            this.GameBlocks = new List<Block>();
            this.Beings = new List<Being>();
            // CurrentPlayer comes from Game, which base(game) has already stored.
            this.Players = new List<Being> { this.CurrentPlayer };
            this.Particles = new List<Particle>();
            this.SoundBlocks = new List<SoundBlock>();
            this.PhotoPictureBlocks = new List<PhotoPictureBlock>();
            this.BuildingBlocks = new List<RandomBuildingBlock>();
            this.Passages = new List<PassageBlock>();
            this.playerFrustum = new BoundingFrustum(Matrix.Identity);

            // Yields buildingsCount - 1 groups, the last with no secondary buildings. The loop
            // below builds one main building per group after the first one, so a pack of 5
            // buildings gives 4 groups and 5 main buildings.
            List<SecondaryBlockGroup> secondaryBlockGroups = GenerateSecondaryBlockGroups();

            // The next main building goes Left, Top or Right, never on the side just entered by.
            Func<EnumsConst.Side?, EnumsConst.Side> randomExitSide = entranceSide => (EnumsConst.Side)ArrayTools.Shuffle(rnd, new[] { 0, 1, 2, 0 }).First(s => (EnumsConst.Side)s != entranceSide);

            // The main buildings are placed first: a main building that finds no room ends the
            // generation, while a secondary one is only moved (MoveSecondaryBlock).
            var mainBlocksFreeSides = new List<Tuple<RandomBuildingBlock, EnumsConst.Side[]>>();
            int mainBuildingIndex = 0;
            // The first main building sits at the origin; with no previous building JoinBlocks
            // adds no doors or passage, and no group hangs secondary buildings on it.
            RandomBuildingBlock prevMainBlock = BuildBuilding(new Vector4(), null, GetRandomBuildingSize(), GetRandomExteriorType(), false);
            prevMainBlock.MainBuildingIndex = mainBuildingIndex++;
            this.BuildingBlocks.Add(prevMainBlock);
            // Nothing is excluded yet; 0 is listed twice in the choice array, so it has two
            // chances to come first. With one value excluded, First still finds one of the other
            // two, so it does not throw.
            EnumsConst.Side exitSide = randomExitSide(null);

            foreach (var blockGroup in secondaryBlockGroups)
            {
                Vector3 buildingSize = GetRandomBuildingSize();
                RandomBuildingBlock mainBlock;

                // Values 0 to 14 of rnd.Next(100) raise the building a floor. Its position is a
                // fixed offset with no collision test, so the returned value is never null.
                if (rnd.Next(100) < CN_ELEVATOR_OCCURENCE)
                {
                    mainBlock = BuildTopBuilding(FindNextTopBlockPosition(exitSide, buildingSize, prevMainBlock).Value, prevMainBlock, buildingSize, GetRandomExteriorType(), false, exitSide);
                }
                else
                {
                    // W of the start point carries no angle here; FindNextBlockPosition returns
                    // the angle it chose in W, which JoinBlocks uses to pick the door sides.
                    Vector4? position = FindNextBlockPosition(exitSide, buildingSize, new Vector4(prevMainBlock.StartGridPosition.X, prevMainBlock.StartGridPosition.Y, prevMainBlock.StartGridPosition.Z, 0));
                    if (position == null)
                    {
                        // A main building with no free spot after the 100 tries of
                        // FindNextBlockPosition aborts the whole world.
                        throw new WorldGenerationException("Unable to start game. Please restart application and try run game again.");
                    }
                    mainBlock = BuildBuilding(position.Value, prevMainBlock, buildingSize, GetRandomExteriorType(), false);
                }

                // These links form the main path that CreateDoorKeys follows to find the door a
                // building's keys open.
                prevMainBlock.NextMainBuildingBlock = mainBlock;
                mainBlock.PrevMainBuildingBlock = prevMainBlock;
                mainBlock.MainBuildingIndex = mainBuildingIndex++;
                this.BuildingBlocks.Add(mainBlock);

                // Each side has one door slot: the entrance, the exit and the two secondary chains
                // take one side each.
                EnumsConst.Side entranceSide = EnumsConst.SideOpposite(exitSide);
                exitSide = randomExitSide(entranceSide);
                // The exit is never the entrance, so removing both from the four sides always
                // leaves exactly two, used below as Item2[0] and Item2[1].
                mainBlocksFreeSides.Add(Tuple.Create(mainBlock, new[] { EnumsConst.Side.Left, EnumsConst.Side.Top, EnumsConst.Side.Right, EnumsConst.Side.Down }.Where(s => s != entranceSide && s != exitSide).ToArray()));
                prevMainBlock = mainBlock;
            }

            // Runs only after the whole main chain exists, so secondary searches also avoid every
            // main building and passage. Group i hangs off the main building made in iteration i,
            // which is main building i + 1.
            for (int i = 0; i < secondaryBlockGroups.Count; i++)
            {
                BuildSecondaryBlocks(secondaryBlockGroups[i], mainBlocksFreeSides[i].Item1, mainBlocksFreeSides[i].Item2[0], true, secondaryBlockGroups);
                BuildSecondaryBlocks(secondaryBlockGroups[i], mainBlocksFreeSides[i].Item1, mainBlocksFreeSides[i].Item2[1], false, secondaryBlockGroups);
            }

            // Runs once every building has all its doors.
            CreateWindows();
            // Relies on the door path types that SetDoorPathDirection set during the joins.
            CreateDoorKeys();
            CreateFinishPedestal();
            CreateEnemies();
            // Comes before the count below, so the sound and picture blocks it adds are counted.
            ApplyUserContent();

            this.TotalGameObjects = this.GameBlocks.Sum(block => block.GameObjects.Count);

            this.CurrentPlayer.ShootIntersect += new EventHandler(CurrentPlayer_ShootIntersect);
            this.CurrentPlayer.PlayerReseted += new EventHandler(CurrentPlayer_PlayerReseted);
            // The first entry of BuildingBlocks is the main building at the origin.
            this.CurrentPlayer.CurrentBuilding = this.BuildingBlocks.First();
        }

        /// <summary>
        /// Builds one side's chain of secondary buildings, each joined to the one before it; a
        /// building that finds no position is moved by MoveSecondaryBlock.
        /// </summary>
        private void BuildSecondaryBlocks(SecondaryBlockGroup blockGroup, RandomBuildingBlock mainBlock, EnumsConst.Side side, bool firstSide, List<SecondaryBlockGroup> secondaryBlockGroups)
        {
            // Each secondary building is placed off the one before it, starting at the main
            // building, so one side's buildings form a chain leading away in the same direction.
            RandomBuildingBlock prevBlock = mainBlock;

            // The bound is read on every pass. While the first side is built, MoveSecondaryBlock
            // may raise this group's second-side count, and that side's loop runs afterwards, so
            // the moved building is still built.
            for (int i = 0; i < (firstSide ? blockGroup.FirstSideSecondaryBlocks : blockGroup.SecondSideSecondaryBlocks); i++)
            {
                Vector3 buildingSize = GetRandomBuildingSize();
                Vector4? position = FindNextBlockPosition(side, buildingSize, new Vector4(prevBlock.StartGridPosition.X, prevBlock.StartGridPosition.Y, prevBlock.StartGridPosition.Z, 0));
                if (position == null)
                {
                    // The failed building is not retried here; it is handed to another side or
                    // group, or dropped if all are full.
                    MoveSecondaryBlock(blockGroup, firstSide, secondaryBlockGroups);
                    continue;
                }

                // Passing true makes SetDoorPathDirection mark both new doors SecondaryPath, so
                // these joins never carry a door question.
                prevBlock = BuildBuilding(position.Value, prevBlock, buildingSize, GetRandomExteriorType(), true);
                (firstSide ? mainBlock.FirstSideSecondaryBlocks : mainBlock.SecondSideSecondaryBlocks).Add(prevBlock);
                // Inserted before the final main building, which stays last (the finish goes there).
                this.BuildingBlocks.Insert(this.BuildingBlocks.Count - 1, prevBlock);
            }
        }

        /// <summary>
        /// InDoor themes have a roof, OutDoor themes have none (StaticContent's profiles).
        /// </summary>
        private EnumsConst.ExteriorType GetRandomExteriorType()
        {
            // rnd.Next(2) gives 0 or 1, so each type has the same chance.
            return rnd.Next(2) == 0 ? EnumsConst.ExteriorType.InDoor : EnumsConst.ExteriorType.OutDoor;
        }

        #endregion Constructor

        #region Event Handlers
        /// <summary>
        /// Raised by the player's shot; sender must be the ShootGameObject that hit, and a burst of
        /// white particles is spawned at the centre of its box.
        /// </summary>
        void CurrentPlayer_ShootIntersect(object sender, EventArgs e)
        {
            ShootGameObject shootObject = (ShootGameObject)sender;
            Vector3 middlePointOfTheShootBBox = Game3DUtils.CenterOfBoundingBox(shootObject.ThisBoundingBox);

            // Size grows linearly with the hit's distance from the camera: 0.01 right at the
            // camera, 0.01 + 0.01 * 50 / 10 = 0.06 at 50 units.
            float particleSize = 0.01f + 0.01f * Vector3.Distance(middlePointOfTheShootBBox, this.CurrentPlayer.Camera.Position) / 10;

            Color colorDelimiter = Color.FromNonPremultiplied(190, 190, 190, 250);
            Color colorBase = Color.FromNonPremultiplied(245, 245, 245, 250);
            Color colorTop = Color.FromNonPremultiplied(255, 255, 255, 250);

            Particles.AddRange(Particle.GenerateTetraHedronParticles(Game, colorDelimiter,
                                                                     colorBase,
                                                                     colorTop,
                                                                     middlePointOfTheShootBBox,
                                                                     particleSize, 0.03f, 15, 70));
        }

        /// <summary>
        /// Calls MoveToPlayer on every ElevatorBlock in GameBlocks with the camera position after
        /// the reset; other blocks are left as they are.
        /// </summary>
        void CurrentPlayer_PlayerReseted(object sender, EventArgs e)
        {
            foreach (var block in this.GameBlocks)
            {
                if (block is ElevatorBlock)
                {
                    ((ElevatorBlock)block).MoveToPlayer(this.CurrentPlayer.Camera.Position);
                }
            }
        }

        /// <summary>
        /// Takes over one secondary building that found no room. From the first side it goes to
        /// this group's second side if that holds fewer than 2, since that side is built next.
        /// Otherwise it goes to the first later group with a side below 2, first side before
        /// second; only later groups are tried because earlier ones are already built. If none has
        /// room, the building is dropped.
        /// </summary>
        private void MoveSecondaryBlock(SecondaryBlockGroup currentBlockGroup, bool allowAddToSecondSideBlocks, List<SecondaryBlockGroup> secondaryBlockGroups)
        {
            int currentGroupIndex = secondaryBlockGroups.IndexOf(currentBlockGroup);

            if (allowAddToSecondSideBlocks && currentBlockGroup.SecondSideSecondaryBlocks < 2)
            {
                currentBlockGroup.SecondSideSecondaryBlocks++;
                return;
            }

            for (int j = currentGroupIndex + 1; j < secondaryBlockGroups.Count; j++)
            {
                if (secondaryBlockGroups[j].FirstSideSecondaryBlocks < 2)
                {
                    secondaryBlockGroups[j].FirstSideSecondaryBlocks++;
                    return;
                }

                if (secondaryBlockGroups[j].SecondSideSecondaryBlocks < 2)
                {
                    secondaryBlockGroups[j].SecondSideSecondaryBlocks++;
                    return;
                }
            }
        }

        /// <summary>
        /// Splits enemiesCount into groups capped at CN_MAX_ENEMIES_IN_BUILDING and gives group i
        /// to BuildingBlocks[i], so there must be no more groups than buildings. A group of 3
        /// becomes one RotateEnemyBeing at the building centre plus 2 EnemyBeing at free spots;
        /// smaller groups are all EnemyBeing.
        /// </summary>
        private void CreateEnemies()
        {
            RandomSizeGroup[] randomSizeGroups = RandomSizeGroup.GenerateRandomSizeGroups(this.BuildingBlocks.Count, WorldContainer.CN_MAX_ENEMIES_IN_BUILDING, this.ContainerData.enemiesCount);

            for (int cycleIndex = 0; cycleIndex < randomSizeGroups.Length; cycleIndex++)
            {
                if (randomSizeGroups[cycleIndex].Size == CN_MAX_ENEMIES_IN_BUILDING)
                {
                    this.Beings.Add(new RotateEnemyBeing(Game,
                        BuildingBlocks[cycleIndex],
                        BuildingBlocks[cycleIndex].CenterGridPosition,
                        CN_ROTATEENEMYBEING_SHOOT_ON_FRAME));

                    this.Beings.Last().HealthChanged += new EventHandler(Enemy_HealthChanged);
                    // The rotating enemy counts as one of the group, so the loop below adds one
                    // fewer.
                    randomSizeGroups[cycleIndex].Size--;
                }
                
                for (int generateCycleIndex = 0; generateCycleIndex < randomSizeGroups[cycleIndex].Size; generateCycleIndex++)
                {
                    this.Beings.Add(new EnemyBeing(Game,
                        BuildingBlocks[cycleIndex],
                        BuildingBlocks[cycleIndex].GetFreePosition(2f),
                        CN_ENEMYBEING_SHOOT_ON_FRAME));

                    // Every enemy reports its health changes to Enemy_HealthChanged.
                    this.Beings.Last().HealthChanged += new EventHandler(Enemy_HealthChanged);
                }
            }
        }

        /// <summary>
        /// At Health 0 it plays the explosion sound, drops the enemy from Beings and spawns a large
        /// bluish burst (size 0.6); any other change gives a smaller pale burst (size 0.2). Both
        /// bursts start at the centre of the enemy's box.
        /// </summary>
        private void Enemy_HealthChanged(object sender, EventArgs e)
        {
            Being enemyBeing = (Being)sender;

            if (enemyBeing.Health == 0)
            {
                StaticContent.ContentCommon.Sound_EnemyExplosion.Play();
                this.Beings.Remove(enemyBeing);
                Particles.AddRange(Particle.GenerateTetraHedronParticles(Game, Color.FromNonPremultiplied(105, 125, 144, 250),
                                                                         Color.FromNonPremultiplied(145, 165, 184, 250),
                                                                         Color.FromNonPremultiplied(185, 205, 224, 250),
                                                                         Game3DUtils.CenterOfBoundingBox(enemyBeing.BeingGameObject.ThisBoundingBox),
                                                                         0.6f, 1f, 60, 200));
            }
            else
            {
                Particles.AddRange(Particle.GenerateTetraHedronParticles(Game, Color.FromNonPremultiplied(200, 190, 170, 250),
                                                                         Color.FromNonPremultiplied(245, 230, 220, 250),
                                                                         Color.FromNonPremultiplied(255, 255, 250, 250),
                                                                         Game3DUtils.CenterOfBoundingBox(enemyBeing.BeingGameObject.ThisBoundingBox),
                                                                         0.2f, 2f, 20, 100));
            }
        }

        /// <summary>
        /// Calls CreateWindows on every RandomBuildingBlock in GameBlocks, which by now holds all
        /// buildings, raised ones included.
        /// </summary>
        private void CreateWindows()
        {
            foreach (var block in this.GameBlocks)
            {
                if (block is RandomBuildingBlock)
                {
                    ((RandomBuildingBlock)block).CreateWindows();
                }
            }
        }

        /// <summary>
        /// For each main building that has a next one, every secondary building on either side
        /// makes a key, and all those keys go onto the next building's FromNextMainPath door, the
        /// door reached from this building. Example: two secondary buildings on one side and one on
        /// the other give that door three keys. The final main building has no next, so its
        /// secondary buildings make no keys here.
        /// </summary>
        private void CreateDoorKeys()
        {
            foreach (var bBlock in this.BuildingBlocks)
            {
                if (!bBlock.IsSecondaryBlock)
                {
                    if (bBlock.NextMainBuildingBlock != null)
                    {
                        foreach (var sBlock in bBlock.FirstSideSecondaryBlocks)
                        {
                            DoorKeyGameObject doorKey = sBlock.CreateKey();
                            // First throws if the next building had no FromNextMainPath door;
                            // every main building after the first gets one when BuildBuilding or
                            // BuildTopBuilding joins it.
                            bBlock.NextMainBuildingBlock.Doors.Where(d => d.Type == BuildingDoorGameObject.PathDirection.FromNextMainPath).First().Keys.Add(doorKey);
                        }

                        foreach (var sBlock in bBlock.SecondSideSecondaryBlocks)
                        {
                            DoorKeyGameObject doorKey = sBlock.CreateKey();
                            bBlock.NextMainBuildingBlock.Doors.Where(d => d.Type == BuildingDoorGameObject.PathDirection.FromNextMainPath).First().Keys.Add(doorKey);
                        }
                    }
                }
            }
        }

		/// <summary>
		/// Puts the pedestal at a free spot of the last entry of BuildingBlocks, the final main
		/// building; a pack with a finish file shows the floppy texture, otherwise the finish
		/// texture.
		/// </summary>
		private void CreateFinishPedestal() 
		{
			PedestalBlock pedestalBlock;
			
			if (!String.IsNullOrEmpty(this.ContainerData.FinishFilePath))
			{
				pedestalBlock = new PedestalBlock( Game, BuildingBlocks.Last().GetFreePosition(0), CurrentPlayer, StaticContent.Texture_Floppy );
			}
			else
			{
				pedestalBlock = new PedestalBlock(Game, BuildingBlocks.Last().GetFreePosition(0), CurrentPlayer, StaticContent.Texture_Finish);
			}
			
			this.GameBlocks.Add(pedestalBlock );
		}

        /// <summary>
        /// Pairs the pack's content with buildings by kind: main-building content goes to main
        /// buildings in chain order and secondary content to secondary buildings in the order they
        /// were inserted. The resulting sound and picture blocks are then added to GameBlocks so
        /// they update and draw with the rest.
        /// </summary>
        private void ApplyUserContent()
        {
			var mainBuildingBlocks = this.BuildingBlocks.Where(b => !b.IsSecondaryBlock).ToList();
			var secondaryBuildingBlocks = this.BuildingBlocks.Where(b => b.IsSecondaryBlock).ToList();

			var mainBuildingContentGroup = this.ContainerData.Content.Where(cbcg => !cbcg.IsSecondaryBuilding).ToList();
			var secondaryBuildingContentGroup = this.ContainerData.Content.Where(cbcg => cbcg.IsSecondaryBuilding).ToList();

            SetBuildings(mainBuildingBlocks, mainBuildingContentGroup);
			SetBuildings(secondaryBuildingBlocks, secondaryBuildingContentGroup);

            this.GameBlocks.AddRange(this.SoundBlocks);
            this.GameBlocks.AddRange(this.PhotoPictureBlocks);
        }

		/// <summary>
		/// Content k goes to building k; buildings past the end of the content get none, and extra
		/// content is ignored. Each paired building gets a picture block and its text, a sound
		/// block at its centre if it has a song path, and, for a main building, a question on its
		/// ToNextMainPath door when both question and answer are set.
		/// </summary>
		private void SetBuildings(List<RandomBuildingBlock> buildings, List<CustomBuildingContentGroup> buildingContentGroup)
		{
			for (int cycleIndex = 0; cycleIndex < buildings.Count; cycleIndex++)
			{
				if (cycleIndex < buildingContentGroup.Count)
				{
					var building = buildings[cycleIndex];

					if (!String.IsNullOrEmpty(buildingContentGroup[cycleIndex].SongPath))
					{
						// Uri(string) throws for a relative or malformed path, so SongPath must be
						// absolute.
						var songPath = new Uri(buildingContentGroup[cycleIndex].SongPath);
						this.SoundBlocks.Add(new SoundBlock(Game, Game3DUtils.CenterOfBoundingBox(building.ThisBoundingBox.Value), building.GridSize, EnumsConst.ExteriorType.OutDoor, songPath));
					}

					this.PhotoPictureBlocks.Add(new PhotoPictureBlock(Game, building, buildingContentGroup[cycleIndex].BuildingTextures, EnumsConst.ExteriorType.InDoor));
					building.BuildingText = buildingContentGroup[cycleIndex].BuildingText;

					foreach (var door in building.Doors)
					{
						if (!building.IsSecondaryBlock)
						{
							// Only the door leading to the next main building takes the question,
							// so the final main building, which has no such door, shows none.
							if (door.Type == BuildingDoorGameObject.PathDirection.ToNextMainPath && !String.IsNullOrEmpty(buildingContentGroup[cycleIndex].DoorQuestion) && !String.IsNullOrEmpty(buildingContentGroup[cycleIndex].DoorAnswer))
							{
								door.Questions.Add( new BuildingDoorGameObject.DoorQuestion()
									{
										Question = buildingContentGroup[cycleIndex].DoorQuestion,
										Answer = buildingContentGroup[cycleIndex].DoorAnswer
									}
								);
							}
						}
					}
				}
			}
		}

        #endregion Event Handlers

        #region Public Methods

        /// <summary>
        /// Culls with a frustum built from the camera view and cullingProjection, while drawing
        /// uses projection. The extra translation of -12 along view Z moves everything 12 units
        /// further from the camera before the test, so objects up to 12 units behind the camera
        /// still count as visible.
        /// </summary>
        public void Draw(Matrix projection, Matrix cullingProjection, bool drawUser)
        {
            this.playerFrustum.Matrix = CurrentPlayer.Camera.ViewMatrix *
                                         Matrix.CreateTranslation(0f, 0f, -12f)*
                                          cullingProjection;

            foreach (var block in this.GameBlocks)
            {
                // Blocks without a bounding box are never culled.
                if (block.ThisBoundingBox != null)
                {
                    if (playerFrustum.Contains(block.ThisBoundingBox.Value) == ContainmentType.Disjoint)
                    {
                        continue;
                    }
                }
                
                block.Draw(playerFrustum, projection);
            }

            foreach (var b in Beings)
            {
                // Beings are drawn only when their box Min is within 150 units of the camera;
                // Update uses the same test.
                if (Vector3.Distance(b.BeingBoundingBox.Min, this.CurrentPlayer.Camera.Position) < 150)
                {
                    b.Draw(playerFrustum, projection);
                }
            }

            // With drawUser false the player's own model is left out.
            if (drawUser)
            {
                this.CurrentPlayer.Draw(playerFrustum, projection);
            }

            // Particles are drawn last, with the current view matrix.
            Particles.ForEach(delegate(Particle p) { p.Draw(projection, CurrentPlayer.Camera.ViewMatrix); });
        }

        /// <summary>
        /// Per-frame order: sound volumes, then the player with all blocks and enemies, then which
        /// sound block plays, then every block with the frustum of the last Draw, then nearby
        /// enemies, then particles.
        /// </summary>
        public void Update(GameTime gameTime, FirstPersonCamera camera, Keys[] FirstPlayerKeys)
        {
            SoundBlock.ToTargetVolume(this.SoundBlocks);

            this.CurrentPlayer.Update(gameTime, this.GameBlocks, this.Beings);

            foreach (var block in this.SoundBlocks)
            {
                // The pass stops at the first block whose SetAudio returns true; later blocks are
                // not asked this frame.
                if (block.SetAudio(CurrentPlayer.Camera.Position, this.SoundBlocks))
                {
                    break;
                }
            }

            foreach (var block in this.GameBlocks)
            {                
                block.Update(gameTime, playerFrustum);
            }

            foreach (var b in this.Beings)
            {
                // Beings 150 units or more from the camera are not updated until the player comes
                // near.
                if (Vector3.Distance(b.BeingBoundingBox.Min, this.CurrentPlayer.Camera.Position) < 150)
                {
                    b.Update(gameTime, this.GameBlocks, this.Players);
                }
            }

            // Walks backwards so RemoveAt does not shift particles not yet visited.
            for (int i = Particles.Count - 1; i >= 0; i--)
            {
                Particles[i].Update();
                if (Particles[i].TTL < 0) Particles.RemoveAt(i);
            }
        }

        /// <summary>
        /// Releases the static SoundBlock resources and the pack's data.
        /// </summary>
        public void Unload()
        {
            SoundBlock.Unload();
            ContainerData.Unload();
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// The upper bound of Random.Next is exclusive, hence the +1: X and Z are each 10 to 13
        /// cells, and Y is 0.
        /// </summary>
        private Vector3 GetRandomBuildingSize()
        {
            return new Vector3(rnd.Next((int)CN_minBuildingSize.X, (int)CN_maxBuildingSize.X+1), 0f, 
                               rnd.Next((int)CN_minBuildingSize.Z, (int)CN_maxBuildingSize.Z+1));
        }

        /// <summary>
        /// Makes buildingsCount - 2 groups and spreads secondaryBuildingsCount over them at random,
        /// at most 2 per side and so at most 4 per group, then adds a final empty group for the
        /// last main building. The while loop ends only once every secondary building is placed, so
        /// the count must not exceed four times buildingsCount - 2.
        /// </summary>
        private List<SecondaryBlockGroup> GenerateSecondaryBlockGroups()
        {
            List<SecondaryBlockGroup> secondaryBlockGroups = new List<SecondaryBlockGroup>();

            // Nejprve se vytvoří tolik skupin, kolik je hlavních bloků
            for (int i = 0; i < this.ContainerData.buildingsCount - 2; i++)
            {
                secondaryBlockGroups.Add(new SecondaryBlockGroup());
                secondaryBlockGroups.Last().MainBuildingBlockIndex = i;
            }

            int currentSecondaryBlockCount = this.ContainerData.secondaryBuildingsCount;

            // Poté se nastaví daný počet sekundárních budov, nejvýše však 2 blokůna jednou hlavní budově
            // Následuje v 50% pravděpodobnost, na jakou stranu hlavní budovy bude přidáno
            while (currentSecondaryBlockCount > 0)
            {
                int groupIndex = rnd.Next(secondaryBlockGroups.Count);
                // rnd.Next(100) > 50 holds for 51 to 99, so the second side is picked 49 times in
                // 100. If the picked side is full the pass adds nothing and a new group is drawn.
                bool addToSecondSide = (rnd.Next(100) > 50);

                if (!addToSecondSide && secondaryBlockGroups[groupIndex].FirstSideSecondaryBlocks < 2)
                {
                    secondaryBlockGroups[groupIndex].FirstSideSecondaryBlocks++;
                    currentSecondaryBlockCount--;
                }

                if (addToSecondSide && secondaryBlockGroups[groupIndex].SecondSideSecondaryBlocks < 2)
                {
                    secondaryBlockGroups[groupIndex].SecondSideSecondaryBlocks++;
                    currentSecondaryBlockCount--;
                }
            }

            // A nakonec se přidá koncová budova, aby bylo možné dokončit úroveň
            secondaryBlockGroups.Add(new SecondaryBlockGroup());
            // Count is now buildingsCount - 1, so this group takes index buildingsCount - 2, right
            // after the others.
            secondaryBlockGroups.Last().MainBuildingBlockIndex = secondaryBlockGroups.Count - 1;

            return secondaryBlockGroups;
        }

        /// <summary>
        /// Builds a main building one floor up at the given start, with doors on the previous
        /// building's goToSide and on the new building's opposite side. An ElevatorBlock leaves
        /// from the lower door, and a PassageBlock, whose direction and offsets depend on goToSide,
        /// links the elevator's end to the upper door. W of the start point is not read.
        /// </summary>
        private RandomBuildingBlock BuildTopBuilding(Vector4 buildingStartPoint, RandomBuildingBlock prevBuildingBlock, Vector3 buildingSize, EnumsConst.ExteriorType exteriorType, bool isSecondaryBlock, EnumsConst.Side goToSide)
        {
            RandomBuildingBlock buildingBlock = new RandomBuildingBlock(Game,
                                                                        new Vector3(buildingStartPoint.X,
                                                                            buildingStartPoint.Y,
                                                                            buildingStartPoint.Z),
                                                                        buildingSize, CN_buildingsZvlnenie, exteriorType);

            buildingBlock.IsSecondaryBlock = isSecondaryBlock;
            this.GameBlocks.Add(buildingBlock);

            var prevBlockTopDoor = prevBuildingBlock.CreateDoor(goToSide);
            var topDoor = buildingBlock.CreateDoor(EnumsConst.SideOpposite(goToSide));

            // The door types follow the new building's IsSecondaryBlock exactly as in JoinBlocks,
            // so raised main buildings take part in keys and questions too.
            this.SetDoorPathDirection(buildingBlock, prevBlockTopDoor, topDoor);

            ElevatorBlock elevatorBlock = new ElevatorBlock(Game, goToSide,
                                                            prevBlockTopDoor.GridPosition,
                                                            topDoor.GridPosition + new Vector3(-1f, 0f, 1f),
                                                            CN_passagesZvlnenie, CN_passageWidth, exteriorType);

            this.GameBlocks.Add(elevatorBlock);

            switch (goToSide)
            {
                case EnumsConst.Side.Top:
                    {
                        GameBlocks.Add(new PassageBlock(Game, goToSide,
                                                        elevatorBlock.EndGridPosition + new Vector3(-1f, 0f, -1f),
                                                        topDoor.GridPosition + new Vector3(-1f, 0f, 1f),
                                                        CN_passagesZvlnenie, CN_passageWidth, exteriorType, buildingBlock.contentProfile));
                        break;
                    }
                case EnumsConst.Side.Down:
                    {
                        // Down and Right use the Top and Left passage kinds with start and end
                        // swapped, matching how JoinBlocks handles the same sides.
                        GameBlocks.Add(new PassageBlock(Game, EnumsConst.Side.Top,
                                                        topDoor.GridPosition + new Vector3(-1f, 0f, -1f),
                                                        elevatorBlock.EndGridPosition + new Vector3(-2f, 0f, 2f),
                                                        CN_passagesZvlnenie, CN_passageWidth, exteriorType, buildingBlock.contentProfile));

                        break;
                    }
                case EnumsConst.Side.Left:
                    {
                        GameBlocks.Add(new PassageBlock(Game, goToSide,
                                                        elevatorBlock.EndGridPosition + new Vector3(-2f, 0f, 1f),
                                                        topDoor.GridPosition + new Vector3(1f, 0f, 1f),
                                                        CN_passagesZvlnenie, CN_passageWidth, exteriorType, buildingBlock.contentProfile));

                        break;
                    }
                case EnumsConst.Side.Right:
                    {
                        GameBlocks.Add(new PassageBlock(Game, EnumsConst.Side.Left,
                                                        topDoor.GridPosition + new Vector3(-1f, 0f, 1f),
                                                        elevatorBlock.EndGridPosition + new Vector3(1f, 0f, 2f),
                                                        CN_passagesZvlnenie, CN_passageWidth, exteriorType, buildingBlock.contentProfile));

                        break;
                    }
            }

            // rnd.Next(100) > 30 holds for 31 to 99, so 69 buildings in 100 get random walls.
            if (rnd.Next(100) > CN_NO_RANDOMWALLSBLOCK_OCCURENCE)
            {
                GameBlocks.Add(new RandomWallsBlock(Game, buildingBlock, CN_randomWallsMaxZvlnenie, EnumsConst.ExteriorType.OutDoor));
            }

            return buildingBlock;
        }

        /// <summary>
        /// Creates the building, adds it to GameBlocks so later placement searches avoid it, joins
        /// it to the previous building by the angle in W, and may add random walls.
        /// </summary>
        private RandomBuildingBlock BuildBuilding(Vector4 buildingStartPoint, RandomBuildingBlock prevBuildingBlock, Vector3 buildingSize, EnumsConst.ExteriorType exteriorType, bool isSecondaryBlock)
        {
            int[] randomSides = { 0, 1, 2, 0 };

            ArrayTools.Shuffle(rnd, randomSides.ToArray());

            RandomBuildingBlock buildingBlock;
            buildingBlock = new RandomBuildingBlock(Game,
                    new Vector3(buildingStartPoint.X,
                                buildingStartPoint.Y,
                                buildingStartPoint.Z),
                                buildingSize, CN_buildingsZvlnenie, exteriorType);
            buildingBlock.IsSecondaryBlock = isSecondaryBlock;

            this.GameBlocks.Add(buildingBlock);

            // W is the angle FindNextBlockPosition chose; with a null previous building, as for
            // the very first, JoinBlocks does nothing.
            JoinBlocks(buildingBlock, prevBuildingBlock, buildingStartPoint.W, exteriorType);

            if (rnd.Next(100) > CN_NO_RANDOMWALLSBLOCK_OCCURENCE)
            {
                GameBlocks.Add(new RandomWallsBlock(Game, buildingBlock, CN_randomWallsMaxZvlnenie, EnumsConst.ExteriorType.OutDoor));
            }

            return buildingBlock;
        }

        /// <summary>
        /// Places a raised building straight off the chosen side of the previous one,
        /// CN_NEXT_FLOOR_Y higher, with no collision test; it never returns null. Buildings extend
        /// +X and -Z from their start, so Top and Right measure from the previous building's far
        /// edge, Left and Down subtract or add the new building's own size, and the facing edges
        /// end 13 cells apart. Example: previous start (0, 0, 0), 12 deep, side Top gives (0, 9,
        /// -25).
        /// </summary>
        private Vector4? FindNextTopBlockPosition(EnumsConst.Side buildOnSide, Vector3 buildingSize, RandomBuildingBlock prevBuildingBlock)
        {
            float nextTopBlockAngle;
            float nextBlockStartPointX = 0f;
            float nextBlockStartPointZ = 0f;

            switch (buildOnSide)
            {
                case EnumsConst.Side.Top:
                    {
                        nextTopBlockAngle = 45f;
                        nextBlockStartPointZ = -prevBuildingBlock.GridSize.Z - CN_NEXT_TOP_BLOCK_OFFSET;
                        break;
                    }
                case EnumsConst.Side.Down:
                    {
                        nextTopBlockAngle = 225f;
                        nextBlockStartPointZ = +CN_NEXT_TOP_BLOCK_OFFSET + buildingSize.Z;
                        break;
                    }
                case EnumsConst.Side.Left:
                    {
                        nextTopBlockAngle = 135f;
                        nextBlockStartPointX = -buildingSize.X - CN_NEXT_TOP_BLOCK_OFFSET;
                        break;
                    }
                case EnumsConst.Side.Right:
                    {
                        nextTopBlockAngle = 315f;
                        nextBlockStartPointX = prevBuildingBlock.GridSize.X + CN_NEXT_TOP_BLOCK_OFFSET;
                        break;
                    }
                default:
                    {
                        throw new System.NotImplementedException("CreatePassageSide - side is not implemented.");
                    }
            }

            return new Vector4(prevBuildingBlock.StartGridPosition.X + nextBlockStartPointX,
                               prevBuildingBlock.StartGridPosition.Y + CN_NEXT_FLOOR_Y,
                               prevBuildingBlock.StartGridPosition.Z + nextBlockStartPointZ,
                               nextTopBlockAngle);
        }

        /// <summary>
        /// Tries up to 100 random spots beside the previous building and returns the first whose
        /// footprint, grown by CN_DEATH_ZONE, touches no RandomBuildingBlock or PassageBlock, or
        /// null after 100 failures. Each try takes an angle in a 40-degree sector for the side and
        /// a distance of 2.2 to 2.5 times the new building's larger side, capped at
        /// CN_MAX_BUILDINGS_DISTANCE. W of the result holds the chosen angle.
        /// </summary>
        private Vector4? FindNextBlockPosition(EnumsConst.Side buildOnSide, Vector3 buildingSize, Vector4 prevBuildingStartPoint)
        {
            int startAngle = 0, endAngle = 0;
            int cycleCount = 100;
            float endBuildingAngle = 0.0f;

            // Vypočtě se úhlový prostor, kde by se další budova mohla objevit
            // Využívá se kružnicového vzorce, kdy body se nachází ve čtvrkružnících,
            // které jsou upravenovány podle vekliosti dané strany bloku
            switch (buildOnSide)
            {
                // O -45 7 90 kam lze umístit blovky, pokud aktuální blok je na TOP podél po směru Z+
                case EnumsConst.Side.Top:
                    {
                        startAngle = 25;
                        // The upper bound of rnd.Next is exclusive, so Top yields 25 to 64, inside
                        // the band above 0 and up to 90 that JoinBlocks reads as Top; Down gives
                        // 205 to 244, Left 115 to 154 and Right 295 to 334, each inside its own
                        // band.
                        endAngle = startAngle + 40;

                        break;
                    }
                // O 180 a -45 kam lze umístit blovky, pokud aktuální blok je na Bottom podél po směru Z-
                case EnumsConst.Side.Down:
                    {
                        startAngle = 205;
                        endAngle = startAngle + 40;

                        break;
                    }
                // O 90 a 135 kam lze umístit blovky, pokud aktuální blok je na Left podél po směru X-
                case EnumsConst.Side.Left:
                    {
                        startAngle = 115;
                        endAngle = startAngle + 40;

                        break;
                    }
                // O 270 a 315 kam lze umístit blovky, pokud aktuální blok je na Right podél po směru X+
                case EnumsConst.Side.Right:
                    {
                        startAngle = 295;
                        endAngle = startAngle + 40;

                        break;
                    }
                default:
                    {
                        throw new System.NotImplementedException("CreatePassageSide - side is not implemented.");
                    }
            }

            bool collisionOccured = false;
            int cycleIndex = 0;
            Vector3 nextStartPosition;

            do
            {
                if (cycleIndex == cycleCount)
                {
                    return null;
                }

                int biggerSide = (int)Math.Ceiling((Math.Abs(buildingSize.X) > Math.Abs(buildingSize.Z) ?
                                     buildingSize.X : buildingSize.Z));

                // Náhodně se vybere pozice v daném úhlovém rozmezí, kde se má další blok vygenerovat
                endBuildingAngle = rnd.Next(startAngle, endAngle);

                // Udělá se z pozice bloku kružnici, která ma poloměr dány vzdáleností od aktuálního budovy
                int randomDistances = rnd.Next((int)(biggerSide * 2.2), (int)(biggerSide * 2.5));

                // Example: a larger side of 12 gives rnd.Next(26, 30), so 26 to 29 cells; a larger
                // side of 13 gives 28 to 31, and 31 is cut to 30 here.
                if (randomDistances > CN_MAX_BUILDINGS_DISTANCE)
                {
                    randomDistances = CN_MAX_BUILDINGS_DISTANCE;
                }

                // Dále se z náhodně vybraného úhlu vypočtou souřadnice daného bodu v 2D prostoru
                Vector3 relativePosition = new Vector3((float)Math.Ceiling(((float)Math.Cos(MathHelper.ToRadians(endBuildingAngle + 45)) * randomDistances)), 0,
                                                       -(float)Math.Ceiling(((float)Math.Sin(MathHelper.ToRadians(endBuildingAngle + 45)) * randomDistances)));

                // The 45 added to the angle turns the sector so that Top points along -Z: angle 45
                // becomes 90 degrees, giving x 0 and z minus the distance. This half-size shift
                // and the one added in the next step cancel, so the start lands at the previous
                // start plus the circle point; distance 26 at angle 45 moves it 26 cells toward
                // -Z.
                relativePosition = relativePosition + new Vector3(-buildingSize.X / 2, 0, buildingSize.Z / 2);

                // Z relativní pozice se určí absolutní souřadnice v prostoru z hlediska hlavního světa,
                // ve kterém se pohybuje hráč
                // Absolutní pozice se vypočte z relativní (počátek O) + absolutní start pozice předchozího bloku
                // Z toho důvodu je potřeba referenční pozice + střed aktuální budovy
                nextStartPosition = new Vector3(prevBuildingStartPoint.X + buildingSize.X / 2,
                                         prevBuildingStartPoint.Y,
                                         prevBuildingStartPoint.Z - buildingSize.Z / 2) + relativePosition;

                // Reset on each try, so only the current candidate decides whether the loop goes
                // on.
                collisionOccured = false;

                // Nyní následuje výpočet kolize, zda daný blok, který je generován nebude narážet
                // do bloku jiného, který se nachází v herní mřížce

                blockCollisionBB.Min = Vector3.Multiply(
                        nextStartPosition + new Vector3(-CN_DEATH_ZONE, 0, CN_DEATH_ZONE),
                                                  EnumsConst.CN_CUBE_UNIT_SIZE);

                // The footprint runs +X and -Z from the start, so Max.Z ends below Min.Z; the swap
                // below puts Min under Max on every axis. Example: start (0, 0, 0), size 10 by 12
                // gives (-6, 0, 6) and (16, 0, -18) in cells before scaling by CN_CUBE_UNIT_SIZE.
                blockCollisionBB.Max = Vector3.Multiply(
                        (nextStartPosition + new Vector3(buildingSize.X, 0, -buildingSize.Z) + new Vector3(CN_DEATH_ZONE, 0, -CN_DEATH_ZONE)),
                                                  EnumsConst.CN_CUBE_UNIT_SIZE);

                float min_z = blockCollisionBB.Min.Z < blockCollisionBB.Max.Z ? blockCollisionBB.Min.Z : blockCollisionBB.Max.Z;
                float max_z = blockCollisionBB.Min.Z > blockCollisionBB.Max.Z ? blockCollisionBB.Min.Z : blockCollisionBB.Max.Z;

                blockCollisionBB.Min.Z = min_z;
                blockCollisionBB.Max.Z = max_z;

                foreach (var block in GameBlocks)
                {
                    // Blocks of other kinds are not tested; a tested block must have a bounding
                    // box, as Value is read directly.
                    if (block is RandomBuildingBlock || block is PassageBlock)
                    {
                        if (block.ThisBoundingBox.Value.Contains(blockCollisionBB) != ContainmentType.Disjoint)
                        {
                            collisionOccured = true;
                            break;
                        }
                    }
                }

                cycleIndex++;
            }
            while (collisionOccured);

            return new Vector4(nextStartPosition.X, nextStartPosition.Y, nextStartPosition.Z, endBuildingAngle);
        }

        #region JoinBlocks

        /// <summary>
        /// Joins a new building to the previous one by the angle its position was chosen at: above
        /// 0 up to 90 puts doors on the previous Top and new Down, up to 180 on Left and Right, up
        /// to 270 on Down and Top, up to 360 on Right and Left. The link is a JumpPassageBlock 15
        /// times in 100, else a PassageBlock. For Down and Right the passage runs from the new door
        /// to the previous one, so only the Top and Left passage kinds are used.
        /// </summary>
        private void JoinBlocks(RandomBuildingBlock currentBlock, RandomBuildingBlock prevBuildingBlock, float nextBlockAngle, EnumsConst.ExteriorType exteriorType)
        {
            if (prevBuildingBlock == null)
            {
                return;
            }

            bool makeJump = this.rnd.Next(100) < CN_JUMPPASSAGEBLOCK_OCCURENCE;

            if (nextBlockAngle > 0 && nextBlockAngle <= 90)
            {
                var prevDoor = prevBuildingBlock.CreateDoor(EnumsConst.Side.Top);
                var newDoor = currentBlock.CreateDoor(EnumsConst.Side.Down);

                // Door types must be set here, since CreateDoorKeys and SetBuildings look doors up
                // by type.
                SetDoorPathDirection(currentBlock, prevDoor, newDoor);

                if (makeJump)
                {
                    // Each end is moved one cell along Z, out of its door toward the other
                    // building.
                    this.GameBlocks.Add(new JumpPassageBlock(Game, prevDoor.GridPosition + new Vector3(0f, 0f, -1),
                                                             newDoor.GridPosition + new Vector3(0f, 0f, 1),
                                                             exteriorType, currentBlock.contentProfile));
                }
                else
                {
                    GameBlocks.Add(new PassageBlock(Game, EnumsConst.Side.Top,
                                                    prevDoor.GridPosition + new Vector3(-1f, 0f, -1f),
                                                    newDoor.GridPosition + new Vector3(-1f, 0f, 1f),
                                                    CN_passagesZvlnenie, CN_passageWidth, exteriorType, currentBlock.contentProfile));
                }
            }

            if (nextBlockAngle > 90 && nextBlockAngle <= 180)
            {
                var prevDoor = prevBuildingBlock.CreateDoor(EnumsConst.Side.Left);
                var newDoor = currentBlock.CreateDoor(EnumsConst.Side.Right);
                SetDoorPathDirection(currentBlock, prevDoor, newDoor);

                if (makeJump)
                {
                    // Each end is moved one cell along X, out of its door toward the other
                    // building.
                    this.GameBlocks.Add(new JumpPassageBlock(Game, prevDoor.GridPosition + new Vector3(-1f, 0f, 0f),
                                                             newDoor.GridPosition + new Vector3(1f, 0f, 0f),
                                                             exteriorType, currentBlock.contentProfile));
                }
                else
                {
                    GameBlocks.Add(new PassageBlock(Game, EnumsConst.Side.Left,
                                                    prevDoor.GridPosition + new Vector3(-1f, 0f, 1f),
                                                    newDoor.GridPosition + new Vector3(1f, 0f, 1f),
                                                    CN_passagesZvlnenie, CN_passageWidth, exteriorType, currentBlock.contentProfile));
                }
            }

            if (nextBlockAngle > 180 && nextBlockAngle <= 270)
            {
                var prevDoor = prevBuildingBlock.CreateDoor(EnumsConst.Side.Down);
                var newDoor = currentBlock.CreateDoor(EnumsConst.Side.Top);
                SetDoorPathDirection(currentBlock, prevDoor, newDoor);

                if (makeJump)
                {
                    this.GameBlocks.Add(new JumpPassageBlock(Game, newDoor.GridPosition + new Vector3(0f, 0f, -1),
                                                             prevDoor.GridPosition + new Vector3(0f, 0f, 1),
                                                             exteriorType, currentBlock.contentProfile));
                }
                else
                {
                    GameBlocks.Add(new PassageBlock(Game, EnumsConst.Side.Top,
                                                    newDoor.GridPosition + new Vector3(-1f, 0f, -1f),
                                                    prevDoor.GridPosition + new Vector3(-1f, 0f, 1f),
                                                    CN_passagesZvlnenie, CN_passageWidth, exteriorType, currentBlock.contentProfile));
                }
            }

            if (nextBlockAngle > 270 && nextBlockAngle <= 360)
            {
                var prevDoor = prevBuildingBlock.CreateDoor(EnumsConst.Side.Right);
                var newDoor = currentBlock.CreateDoor(EnumsConst.Side.Left);
                this.SetDoorPathDirection(currentBlock, prevDoor, newDoor);

                if (makeJump)
                {
                    this.GameBlocks.Add(new JumpPassageBlock(Game, newDoor.GridPosition + new Vector3(-1f, 0f, 0f),
                                                             prevDoor.GridPosition + new Vector3(1f, 0f, 0f),
                                                             exteriorType, currentBlock.contentProfile));
                }
                else
                {
                    this.GameBlocks.Add(new PassageBlock(Game, EnumsConst.Side.Left,
                                                         newDoor.GridPosition + new Vector3(-1f, 0f, 1f),
                                                         prevDoor.GridPosition + new Vector3(1f, 0f, 1f),
                                                         CN_passagesZvlnenie, CN_passageWidth, exteriorType, currentBlock.contentProfile));
                }
            }
        }

        /// <summary>
        /// Secondary joins mark both doors SecondaryPath; main joins mark the previous building's
        /// door ToNextMainPath and the new one's FromNextMainPath, the types that CreateDoorKeys
        /// and SetBuildings search for.
        /// </summary>
        private void SetDoorPathDirection(RandomBuildingBlock currentBlock, BuildingDoorGameObject prevDoor, BuildingDoorGameObject newDoor)
        {
            if (currentBlock.IsSecondaryBlock)
            {
                prevDoor.Type = BuildingDoorGameObject.PathDirection.SecondaryPath;
                newDoor.Type = BuildingDoorGameObject.PathDirection.SecondaryPath;
            }

            if (!currentBlock.IsSecondaryBlock)
            {
                prevDoor.Type = BuildingDoorGameObject.PathDirection.ToNextMainPath;
                newDoor.Type = BuildingDoorGameObject.PathDirection.FromNextMainPath;
            }
        }

        #endregion JoinBlocks

        #endregion Private Methods
    }
}
