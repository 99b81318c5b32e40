/*
 * Reads the world the shared fixture's game generated, without changing it. It checks the chain of
 * three main buildings and their doors, and how the two secondary buildings attach to the mains.
 * It also checks the keys secondaries hold for the next main's entrance, the finish pedestal and
 * where enemies stand. Last, it checks that each building's text, its pictures, the song and the
 * door question come from the pack.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Raltanex.Game4You.Beings;
using Raltanex.Game4You.Blocks;
using Raltanex.Game4You.GameObjects;
using Raltanex.Game4You.Logic;
using Xunit;
using PathDirection = Raltanex.Game4You.GameObjects.BuildingDoorGameObject.PathDirection;

namespace Game4You.Game.Tests
{
    /// <summary>
    /// The world WorldContainer generates from a pack of 3 main and 2 secondary buildings.
    /// </summary>
    [Collection("game")]
    public class WorldGenerationTests
    {
        readonly GameFixture fixture;

        public WorldGenerationTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        WorldContainer World { get { return fixture.World; } }

        /// <summary>
        /// The filter keeps the order of BuildingBlocks, and the chain test relies on that order
        /// matching MainBuildingIndex.
        /// </summary>
        List<RandomBuildingBlock> Mains { get { return World.BuildingBlocks.Where(b => !b.IsSecondaryBlock).ToList(); } }

        internal static bool Inside(BoundingBox box, Vector3 point)
        {
            // The comparisons are inclusive on every face, so a point lying exactly on the box's
            // boundary counts as inside.
            return point.X >= box.Min.X && point.X <= box.Max.X && point.Y >= box.Min.Y && point.Y <= box.Max.Y && point.Z >= box.Min.Z && point.Z <= box.Max.Z;
        }

        [Fact]
        public void MainBuildingsFormAChainAndCarryTheSecondaryBuildings()
        {
            var mains = Mains;
            Assert.Equal(3, mains.Count);
            Assert.Same(mains[0], World.BuildingBlocks.First());
            Assert.Same(mains[2], World.BuildingBlocks.Last());
            for (int i = 0; i < mains.Count; i++)
            {
                Assert.Equal(i, mains[i].MainBuildingIndex);
                Assert.Same(i > 0 ? mains[i - 1] : null, mains[i].PrevMainBuildingBlock);
                Assert.Same(i < 2 ? mains[i + 1] : null, mains[i].NextMainBuildingBlock);
                // Only the last main lacks a ToNextMainPath door and only the first lacks a
                // FromNextMainPath door, so with three mains the middle one has both.
                Assert.Equal(i < 2, mains[i].Doors.Any(d => d.Type == PathDirection.ToNextMainPath));
                Assert.Equal(i > 0, mains[i].Doors.Any(d => d.Type == PathDirection.FromNextMainPath));
            }

            var secondaries = mains.SelectMany(m => m.FirstSideSecondaryBlocks.Concat(m.SecondSideSecondaryBlocks)).ToList();
            Assert.Equal(2, secondaries.Count);
            // The set comparison requires the secondaries attached to mains to be exactly the
            // blocks flagged IsSecondaryBlock, with none left unattached.
            Assert.True(new HashSet<RandomBuildingBlock>(secondaries).SetEquals(World.BuildingBlocks.Where(b => b.IsSecondaryBlock)));
            Assert.All(secondaries, s => Assert.Contains(s.Doors, d => d.Type == PathDirection.SecondaryPath));
            // One door slot per side: no building has two doors on one side.
            Assert.All(World.BuildingBlocks, b => Assert.Equal(b.Doors.Count, b.Doors.Select(d => d.BuildingSide).Distinct().Count()));
        }

        [Fact]
        public void EachSecondaryBuildingHoldsAKeyForTheNextMainBuildingsEntrance()
        {
            int keys = 0;
            foreach (var main in Mains.Where(m => m.NextMainBuildingBlock != null))
            {
                var entrance = main.NextMainBuildingBlock.Doors.Single(d => d.Type == PathDirection.FromNextMainPath);
                var secondaries = main.FirstSideSecondaryBlocks.Concat(main.SecondSideSecondaryBlocks).ToList();
                Assert.Equal(secondaries.Count, entrance.Keys.Count);
                // Each key must both name its secondary as ParentBlock and be among that block's
                // GameObjects, so it is linked and also placed in that building.
                Assert.All(secondaries, s => Assert.Contains(entrance.Keys, k => k.ParentBlock == s && s.GameObjects.Contains(k)));
                keys += entrance.Keys.Count;
            }
            // Matching the total over all doors shows that no door other than these entrances
            // carries keys.
            Assert.Equal(keys, World.BuildingBlocks.SelectMany(b => b.Doors).Sum(d => d.Keys.Count));
            // This stops the test from passing with nothing checked if no main had secondaries.
            Assert.NotEqual(0, keys);
        }

        [Fact]
        public void TheFinishPedestalStandsInTheLastMainBuilding()
        {
            var pedestal = Assert.Single(World.GameBlocks.OfType<PedestalBlock>());
            Assert.True(Inside(World.BuildingBlocks.Last().ThisBoundingBox.Value, pedestal.GameObjects[0].Position));
            // Index 0 is taken as the placed object and index 1 as the one carrying the finish
            // texture, so reordering the pedestal's objects breaks this check.
            Assert.Same(StaticContent.Texture_Finish, pedestal.GameObjects[1].Texture);
        }

        [Fact]
        public void ThePacksEnemiesAreSpreadOverTheBuildings()
        {
            Assert.Equal(GameFixture.EnemiesCount, World.Beings.Count);
            Assert.All(World.Beings, b => Assert.True(b is EnemyBeing || b is RotateEnemyBeing));
            Assert.All(World.Beings, b => Assert.Contains(World.BuildingBlocks, building => Inside(building.ThisBoundingBox.Value, b.BeingGameObject.Position)));
        }

        [Fact]
        public void ThePacksTextsPicturesSongAndQuestionAreApplied()
        {
            var buildings = Mains.Concat(World.BuildingBlocks.Where(b => b.IsSecondaryBlock)).ToList();
            // Mains come first, then secondaries, so the texts line up with the pack's
            // BuildingIndex: 0 to 2 for mains and 3 to 4 for secondaries.
            Assert.Equal(Enumerable.Range(0, 5).Select(i => "Building " + i), buildings.Select(b => b.BuildingText));

            Assert.Equal(5, World.PhotoPictureBlocks.Count);
            for (int i = 0; i < 5; i++)
            {
                var photos = World.PhotoPictureBlocks[i].GameObjects.OfType<PhotoPictureGameObject>().ToList();
                Assert.NotEmpty(photos);
                // Each building's two pictures are PictureWidth(i) and one pixel wider, so for i =
                // 2 a width of 60 or 61 shows the picture came from building 2.
                Assert.All(photos, p => Assert.InRange(p.Texture.Width, GameFixture.PictureWidth(i), GameFixture.PictureWidth(i) + 1));
                Assert.Contains(World.PhotoPictureBlocks[i], World.GameBlocks);
            }

            var sound = Assert.Single(World.SoundBlocks);
            Assert.Equal(fixture.Data.Content[0].SongPath, sound.TrackUri.LocalPath);
            Assert.Contains(sound, World.GameBlocks);

            // Only the first content group was given a question, so exactly one question may
            // exist, and it must sit on the first main's exit door.
            var question = Assert.Single(buildings.SelectMany(b => b.Doors).SelectMany(d => d.Questions));
            Assert.Contains(question, buildings[0].Doors.Single(d => d.Type == PathDirection.ToNextMainPath).Questions);
            Assert.Equal("Two plus two?", question.Question);
            Assert.Equal("FOUR", question.Answer);
        }
    }
}
