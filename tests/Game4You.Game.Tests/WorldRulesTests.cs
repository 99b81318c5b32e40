/*
 * Builds single blocks, doors and movements directly on the shared game and checks the rules the
 * world generator relies on. The fixture's loaded pack is used only for textures and player data.
 * The rules are these: pictures need walls, a full-circle flight ends, top and left corridors keep
 * floor under every wall, and an elevator ends on whole grid coordinates. Doors and pictures must
 * also sit on their side of a building, facing in.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Raltanex.Game4You.Beings;
using Raltanex.Game4You.Blocks;
using Raltanex.Game4You.GameObjects;
using Raltanex.Game4You.Logic;
using Raltanex.GameCore.Cameras;
using Xunit;
using static Raltanex.Game4You.Common.Enums.EnumsConst;

namespace Game4You.Game.Tests
{
    /// <summary>
    /// The rules the generated world rests on, in the frame Top = -Z, Left = -X.
    /// </summary>
    [Collection("game")]
    public class WorldRulesTests
    {
        readonly Microsoft.Xna.Framework.Game game;
        readonly GameFixture fixture;

        public WorldRulesTests(GameFixture fixture)
        {
            game = fixture.Game;
            this.fixture = fixture;
        }

        [Fact]
        public void PicturesFindingNoWallAreLeftOut()
        {
            var building = new RandomBuildingBlock(game, Vector3.Zero, new Vector3(10, 1, 10), -2, ExteriorType.InDoor);
            // With every wall removed, the picture block has nowhere to hang the pack's pictures
            // and must add no objects.
            building.GameObjects.RemoveAll(go => go is WallGameObject);

            var photos = new PhotoPictureBlock(game, building, fixture.Data.Content[0].BuildingTextures, ExteriorType.InDoor);
            Assert.Empty(photos.GameObjects);
        }

        [Fact]
        public void AFlightOfAFullCircleEnds()
        {
            var flight = new CosMovement(new Player(game, new FirstPersonCamera(game), fixture.Data));
            flight.IntroMovement(new Vector3(0, 100, 800), new Vector3(0, 4, -10), 0, 360, 0.16f, 60);
            // The 10000-frame cap makes a flight that never stops fail the assertion instead of
            // hanging the run.
            for (int frame = 0; frame < 10000 && flight.Working; frame++)
                flight.Move();
            Assert.False(flight.Working);
        }

        [Theory]
        [InlineData(Side.Top, 0, -12)]
        [InlineData(Side.Left, -12, 0)]
        public void TopAndLeftCorridorsHaveFloorUnderEveryWall(Side side, int x, int z)
        {
            var passage = new PassageBlock(game, side, Vector3.Zero, new Vector3(x, 0, z), 0, 2, ExteriorType.InDoor, StaticContent.GetRandomProfile(ExteriorType.InDoor));

            var walls = passage.GameObjects.Where(go => go is WallGameObject || go is PylonGameObject).ToList();
            var floors = passage.GameObjects.OfType<FloorGameObject>().Select(f => f.GridPosition).ToList();
            // The end lies 12 cells away, so two sides of walls or pylons along the run give at
            // least 24 objects.
            Assert.True(walls.Count >= 2 * 12);
            Assert.All(walls, w => Assert.Contains(w.GridPosition, floors));
            // The floor spans the corridor between its two walls.
            Assert.True(floors.Count >= walls.Count / 2 * 3);
        }

        [Fact]
        public void AnElevatorEndsOnAWholeGridCell()
        {
            // Turned for Bottom, this start ends a float error away from -3 unless it is rounded,
            // and the corridor from it would never meet its opposite wall.
            var elevator = new ElevatorBlock(game, Side.Down, new Vector3(-4, 0, -40), new Vector3(-4, 2, -40), 0, 2, ExteriorType.InDoor);

            Assert.Equal(new Vector3(-3, 2, -38), elevator.EndGridPosition);
        }

        [Fact]
        public void DoorsAndPicturesSitOnTheirSideOfTheBuildingFacingIn()
        {
            var building = new RandomBuildingBlock(game, Vector3.Zero, new Vector3(12, 0, 12), -2, ExteriorType.InDoor);
            var center = building.CenterPosition;

            foreach (Side side in new[] { Side.Left, Side.Top, Side.Right, Side.Down })
            {
                // WallsForDoors maps each side to an index into GameObjects, so the picture hangs
                // on the same wall the door uses.
                var wall = (WallGameObject)building.GameObjects[building.WallsForDoors[side]];
                var picture = new PhotoPictureGameObject(game, wall, new[] { StaticContent.Texture_Black }, ExteriorType.InDoor, building.contentProfile);
                var door = building.CreateDoor(side);

                Vector3 outward = door.Position - center;
                // The door must lie more than 20 units from the centre along its side's axis:
                // negative X for Left, positive X for Right, negative Z for Top and positive Z for
                // Down.
                Assert.True(side == Side.Left ? outward.X < -20 : side == Side.Right ? outward.X > 20 : side == Side.Top ? outward.Z < -20 : outward.Z > 20, side + " door");
                // A positive dot product means the picture is offset from the wall toward the
                // centre, that is, onto the wall's inner face.
                Assert.True(Vector3.Dot(picture.Position - wall.Position, center - wall.Position) > 0, side + " picture");
            }
        }
    }
}
