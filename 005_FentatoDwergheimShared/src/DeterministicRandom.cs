/*
 * Wraps a seeded System.Random so that a run started from the same seed draws the same values.
 * InitialSeed keeps the first seed, Seed follows each reset, and TickRandom holds one draw per
 * tick.
 */
using System;

namespace Fentato.Dwergheim.Shared
{
    public class DeterministicRandom
    {
        public int Seed { get; private set; }
        public readonly int InitialSeed;
        public int TickRandom { get; private set; }

        private Random random;

        public DeterministicRandom(int seed) : this(seed, seed) { }
        public DeterministicRandom(int initialSeed, int seed)
        {
            InitialSeed = initialSeed;
            Seed = seed;
            random = new Random(seed);
            TickRandom = seed;
        }

        /// <summary>
        /// Each call uses one value, so any other Next call between ticks shifts every later
        /// TickRandom.
        /// </summary>
        public void GenerateForTick()
        {
            TickRandom = Next();
        }

        /// <summary>
        /// Takes the new seed from the current generator, so the chain of seeds follows from the
        /// first one. TickRandom is left as it is.
        /// </summary>
        public int ResetWithNewSeed() 
        {
            return ResetWithNewSeed(random.Next());
        }

        public int ResetWithNewSeed(int newSeed) 
        {
            Seed = newSeed;
            random = new Random(Seed);
            return Seed;
        }

        public int Next()
        {
            return random.Next();
        }
    }
}
