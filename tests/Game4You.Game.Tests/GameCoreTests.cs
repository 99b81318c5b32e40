/*
 * Checks two pieces of the core engine against the single game shared through the "game"
 * collection. A first-person camera must end with the same direction and position whether a turn
 * and a step are confirmed together or one at a time. Each listed element's initial bounding box
 * must follow from its position and size.
 */
using System;
using Microsoft.Xna.Framework;
using Raltanex.GameCore.Cameras;
using Raltanex.GameCore.Elements3D;
using Xunit;

namespace Game4You.Game.Tests
{
    /// <summary>
    /// The camera and the 3D elements' boxes that movement and collisions rest on.
    /// </summary>
    [Collection("game")]
    public class GameCoreTests
    {
        readonly Microsoft.Xna.Framework.Game game;

        public GameCoreTests(GameFixture fixture)
        {
            game = fixture.Game;
        }

        [Fact]
        public void ATurnFollowedByAStepBeforeTheConfirmIsKept()
        {
            // Both cameras start from the same game, so any difference can only come from where
            // ConfirmMove is called.
            var together = new FirstPersonCamera(game);
            together.RotateY(0.5f);
            together.MoveZ(-1);
            together.ConfirmMove();
            var apart = new FirstPersonCamera(game);
            apart.RotateY(0.5f);
            apart.ConfirmMove();
            apart.MoveZ(-1);
            apart.ConfirmMove();

            // The precision of 4 compares to four decimal places, which leaves room for float
            // rounding between the two paths.
            Assert.Equal(apart.LookAtDirection.X, together.LookAtDirection.X, 4);
            Assert.Equal(apart.Position.X, together.Position.X, 4);
        }

        [Fact]
        public void EachElementsBoxRunsFromItsLeastToItsGreatestCorner()
        {
            Vector3 position = new Vector3(10, 20, 30), size = new Vector3(1, 2, 3);
            foreach (BaseElement3D cube in new BaseElement3D[] { new CubeColored(game, position, size, Color.White), new CubeTextured(game, position, size, null), new WallCubeTextured(game, position, size, null, false) })
            {
                // Size works as a half-extent: with position (10,20,30) and size (1,2,3) the box
                // runs from (9,18,27) to (11,22,33).
                Assert.Equal(position - size, cube.InitBoundingBox.Min);
                Assert.Equal(position + size, cube.InitBoundingBox.Max);
            }

            // A base of side 2 is sqrt(3) deep: its front vertex lies two thirds of that in front of the centre.
            var tetrahedron = new TetrahedronColoredElement3D(game, Vector3.Zero, 2, 3, Color.White, Color.White, Color.White, Color.White);
            Assert.Equal(2 * Math.Sqrt(3) / 3, tetrahedron.InitBoundingBox.Max.Z, 4);
            Assert.Equal(-Math.Sqrt(3) / 3, tetrahedron.InitBoundingBox.Min.Z, 4);
        }
    }
}
