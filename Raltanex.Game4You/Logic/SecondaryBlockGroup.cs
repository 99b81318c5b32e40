/*
 * Holds secondary block counts for two sides of a main building block.
 */
using System;

namespace Raltanex.Game4You.Logic
{
    public class SecondaryBlockGroup
    {
        public SecondaryBlockGroup() { }

        public SecondaryBlockGroup(Random rnd, int min, int max)
        {
            // max + 1 makes max reachable. Dividing by 100 truncates, so min 50 and max 250 give
            // 0, 1 or 2.
            FirstSideSecondaryBlocks = rnd.Next(min, max + 1) / 100;
            SecondSideSecondaryBlocks = rnd.Next(min, max + 1) / 100;
        }

        public int MainBuildingBlockIndex { get; set; }

        public int FirstSideSecondaryBlocks { get; set; }

        public int SecondSideSecondaryBlocks { get; set; }

        public int TotalSecondaryBlocks { get { return FirstSideSecondaryBlocks + SecondSideSecondaryBlocks; } }
    }
}
