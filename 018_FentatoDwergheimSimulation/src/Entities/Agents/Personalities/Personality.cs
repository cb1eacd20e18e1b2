using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.MathExtensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fentato.Dwergheim.Simulation.Entities.Agents.Personalities
{
    /// <summary>
    /// A character's own archetype plus a beloved and a hated archetype, which set the kinds of
    /// people it likes and dislikes.
    /// </summary>
    internal class Personality : Archetype
    {

        /// <summary>
        /// Creates a completely random archetype with a beloved and a hated.
        /// </summary>
        /// <param name="random"></param>
        /// <returns></returns>
        internal static Personality CreateRandom(Random random)
        {
            // Create the whole personality
            var me = Archetype.CreateRandom(random);
            var bh = BelovedAndHated(me, random);
            var beloved = bh.Item1;
            var hated = bh.Item2;
            return new Personality(me, beloved, hated);
        }

        /// <summary>
        /// For generating an archetype that is very similar to another one.
        /// </summary>
        /// <param name="random"></param>
        /// <param name="friend">The agent to be a friend of.</param>
        /// <param name="friendPortion">The proportion of similarity, [0, 1].</param>
        /// <returns></returns>
        internal static Personality CreateFriendByDistance(Random random, Personality friend, double friendPortion)
        {
            // So, if friendPortion is closer to 1, we want stricter values (a & b closer to one)
            var notAFriend = 1.0 - friendPortion;
            // With friendPortion 0.75, notAFriend is 0.25, so a is 0.0625 and b is 1.0. At
            // friendPortion 1 both bounds are 0.
            var a = notAFriend / 4.0;
            var b = notAFriend * 4.0;
            // We can't just take the beloved directly, or their own beloved and hated would be all the same. They're similar but not as friendly as they could be.
            var archetype = Archetype.CreateRandom(friend.Beloved, random, a, b);
            var beloved = Archetype.CreateRandom(friend, random, a, b);
            var hated = CreateHated(archetype, random);
            return new Personality(archetype, beloved, hated);
        }

        /// <summary>
        /// Creates a completely new agent, but with specified number of one of their friend's favorite facets.
        /// </summary>
        /// <param name="random"></param>
        /// <param name="friend">The agent whose personality to copy.</param>
        /// <param name="minCommonFacets">The minimum number of overlapping favorite facets.</param>
        /// <param name="maxCommonFacets">The maximum number of overlapping favorite facets.</param>
        /// <returns></returns>
        internal static Personality CreateFriendByCommonFacets(Random random, Personality friend, int minCommonFacets, int maxCommonFacets)
        {
            // No more than five shared facets, and always at least one unless maxCommonFacets is
            // below one.
            maxCommonFacets = Math.Min(5, maxCommonFacets);
            minCommonFacets = minCommonFacets.Clamp(1, maxCommonFacets);
            // The archetype takes some of the friend's beloved facets
            var archetypeCount = random.Next(minCommonFacets, maxCommonFacets + 1);
            // Capped by the friend's beloved facet count, so Take never asks for more facets than
            // exist.
            archetypeCount = Math.Min(archetypeCount, friend.Beloved.Facets.Count);
            var belovedFacets = new List<ThingId>(friend.Beloved.Facets);
            Shuffler.Shuffle(belovedFacets);
            var archetype = Archetype.EasedDescription(belovedFacets.Take(archetypeCount).ToArray());
            // The beloved takes some of the friend's own facets
            var lovedCount = random.Next(minCommonFacets, maxCommonFacets + 1);
            // Also capped, this time by the friend's own facet count.
            lovedCount = Math.Min(lovedCount, friend.Facets.Count);
            var friendFacets = new List<ThingId>(friend.Facets);
            Shuffler.Shuffle(friendFacets);
            var lovedArchetype = Archetype.EasedDescription(friendFacets.Take(lovedCount).ToArray());
            // Now hated:
            var hatedArchetype = CreateHated(archetype, random);

            return new Personality(archetype, lovedArchetype, hatedArchetype);
        }

        private static Tuple<Archetype, Archetype> BelovedAndHated(Archetype me, Random random)
        {
            // Hated
            var hated = CreateHated(me, random);

            // The loop below lowers a and raises b by 0.01 per retry, so it ends after about 140
            // tries even if some facets stay shared.
            var a = 1.4;
            var b = 1.6;
            var beloved = Archetype.CreateRandom(me, random, a, b);

            // Curiosity makes us love things that share a few of our own facets.
            if (me.Is(ThingId.Curiosity))
            {
                // Curious characters keep retrying until between two and four facets match their
                // own.
                var intersection = new HashSet<ThingId>(me.Facets).Intersect(beloved.Facets).ToList();
                var aInter = 0.165555;
                var bInter = 0.333333;
                // bInter goes up from about 0.333 in steps of 0.01 and stops once it reaches 0.6.
                // That gives about 27 retries at most, and the intersection may still be out of
                // range after them.
                while (bInter < 0.6 && !(intersection.Count <= 4 && intersection.Count >= 2))
                {
                    beloved = Archetype.CreateRandom(me, random, aInter, bInter);
                    intersection = new HashSet<ThingId>(me.Facets).Intersect(beloved.Facets).ToList();
                    aInter -= 0.01;
                    // aInter is kept from going below zero when more retries come after it reaches
                    // zero.
                    aInter = aInter < 0 ? 0 : aInter;
                    bInter += 0.01;
                }
            }

            // Ensure beloved and hated share no facets
            while (new HashSet<ThingId>(beloved.Facets).Intersect(hated.Facets).Count() > 0 && a > 0)
            {
                beloved = Archetype.CreateRandom(me, random, a, b);
                a -= 0.01;
                b += 0.01;
            }
            return new Tuple<Archetype, Archetype>(beloved, hated);
        }

        /// <summary>
        /// The hated archetype is built as an inverse of the character's own archetype.
        /// </summary>
        private static Archetype CreateHated(Archetype me, Random random)
        {
            var a = 0.6;
            var b = 0.8;
            var hated = Archetype.CreateInverse(me, random, a, b);

            // Interest in anything will make us not want to hate anything in it
            if (me.Is(ThingId.Interest))
            {
                // A characters with Interest keep retrying until the hated shares none of their
                // facets. That takes at most about 60 tries, since a starts at 0.6, and an overlap
                // may remain.
                while (new HashSet<ThingId>(me.Facets).Intersect(hated.Facets).Count() > 0 && a > 0)
                {
                    hated = Archetype.CreateInverse(me, random, a, b);
                    a -= 0.01;
                    b += 0.01;
                }
            }

            return hated;
        }

        /// <summary>
        /// A fixed seed of 0 makes the default beloved and hated the same every time.
        /// </summary>
        internal Personality() : this(new Archetype(), new Random(0)) { }

        internal Personality(PersonalityDimensions dimensions, Random random) : this(new Archetype(dimensions), random) { }

        internal Personality(Archetype archetype, Random random) : base(archetype)
        {
            var bh = BelovedAndHated(archetype, random);
            Beloved = bh.Item1;
            Hated = bh.Item2;
        }

        internal Personality(Archetype archetype, Archetype beloved, Archetype hated) : base(archetype)
        {
            Beloved = beloved;
            Hated = hated;
        }

        /// <summary>
        /// Rebuilt from saved state with no randomness, so loading gives back the same beloved and
        /// hated that State wrote.
        /// </summary>
        internal Personality(PersonalityState state) : base(state.Archetype)
        {
            Beloved = new Archetype(state.Beloved);
            Hated = new Archetype(state.Hated);
        }

        internal PersonalityState State()
        {
            return new PersonalityState
            {
                Archetype = base.State(),
                Beloved = Beloved.State(),
                Hated = Hated.State()
            };
        }

        internal readonly Archetype Beloved;
        internal readonly Archetype Hated;
    }
}
