/*
 * Creates arrays of groups with random integer sizes. One overload picks a random number of groups
 * with sizes in a range. The other spreads a fixed total over a fixed number of groups without
 * going over a per-group cap. Both draw from one shared static Random.
 */
using System;

namespace Raltanex.Game4You.Logic
{
    public class RandomSizeGroup
    {
        private const int CN_MAX_CYCLES = 500000;
        private static Random rnd = new Random();

        public static RandomSizeGroup[] GenerateRandomSizeGroups(int minGroups, int maxGroups, int minGroupSize, int maxGroupSize)
        {
            // Random.Next excludes its upper bound, so the + 1 lets maxGroups, and below
            // maxGroupSize, be drawn.
            int groupsCount = rnd.Next(minGroups, maxGroups + 1);
            RandomSizeGroup[] myGroups = new RandomSizeGroup[groupsCount];
            for (int i = 0; i < groupsCount; i++)
            {
                myGroups[i] = new RandomSizeGroup(rnd.Next(minGroupSize, maxGroupSize + 1));
            }
            return myGroups;
        }

        /// <summary>
        /// Generate a given number of random size groups.
        /// </summary>
        /// <param name="groupsCount">Number of size groups to generate.</param>
        /// <param name="maxGroupSize">Max Group size of a group.</param>
        /// <param name="totalCount">Total count.</param>
        /// <returns>The array of generated groups.</returns>
        public static RandomSizeGroup[] GenerateRandomSizeGroups(int groupsCount, int maxGroupSize, int totalCount)
        {
            RandomSizeGroup[] myGroups = new RandomSizeGroup[groupsCount];
            // Lowers the total to what the groups can hold. For example, with 3 groups capped at
            // 4, a total of 20 becomes 12.
            while (groupsCount * maxGroupSize < totalCount)
            {
                totalCount--;
            }
            for (int i = 0; i < groupsCount; i++)
            {
                myGroups[i] = new RandomSizeGroup(0);
            }
            int lastGroup = -1;
            long cycleCount = 0;
            // Each cycle adds a random group's old size back to the remaining total and then takes
            // a new random size from it. After CN_MAX_CYCLES cycles every pick gets the cap, which
            // ends the loop because the clamped total fits. A total of 0 or less skips the loop
            // and leaves lastGroup at -1.
            while (totalCount > 0)
            {
                cycleCount++;
                lastGroup = rnd.Next(myGroups.Length);
                totalCount += myGroups[lastGroup].Size;
                if (cycleCount > CN_MAX_CYCLES)
                {
                    myGroups[lastGroup].Size = maxGroupSize;
                }
                else
                {
                    myGroups[lastGroup].Size = rnd.Next(maxGroupSize + 1);
                }
                totalCount -= myGroups[lastGroup].Size;
            }

            // Takes the excess back from the last group so the sizes add up exactly to the clamped
            // total. Example: with 2 left, a group of size 1 redrawn to 4 leaves -1, and 4 - 1 = 3
            // equals 1 + 2. The adjusted size therefore never falls below 0.
            if (totalCount < 0 && lastGroup != -1)
            {
                myGroups[lastGroup].Size -= (-totalCount);
            }

            return myGroups;
        }

        public RandomSizeGroup(int size)
        {
            Size = size;
        }

        public int Size { get; set; }
    }
}
