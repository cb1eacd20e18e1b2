/*
 * Converts a ThingId in the range FirstResponsibility to LastResponsibility into a single
 * ResponsibilityFlags bit. It also counts how many bits a flag set has, and it adds static alias
 * names to the enum type through an extension block. FromId and Count both treat the flags as a
 * uint bit mask, so each responsibility is one bit and a combination is their OR.
 */
using System.Numerics;

namespace Fentato.Dwergheim.Models
{
    public static class ResponsibilityExtensions
    {
        /// <summary>
        /// The flag of a responsibility id: the ids from FirstResponsibility run in the order of
        /// the flag bits. Any other id gives None.
        /// </summary>
        public static ResponsibilityFlags FromId(this ThingId id)
        {
            // Both ends are inclusive. An id below or above the range gives None rather than a
            // shifted bit.
            if (id < ThingId.FirstResponsibility || id > ThingId.LastResponsibility)
            {
                return ResponsibilityFlags.None;
            }
            // The offset from the first id is the bit position. For example, FirstResponsibility
            // gives 1u << 0 = 1, and FirstResponsibility + 2 gives 1u << 2 = 4.
            return (ResponsibilityFlags)(1u << (id - ThingId.FirstResponsibility));
        }

        /// <summary>
        /// How many responsibilities are set.
        /// </summary>
        public static int Count(this ResponsibilityFlags responsibilities)
        {
            // Counts the set bits. For example, a set of two OR-ed flags gives 2, and None gives
            // 0.
            return BitOperations.PopCount((uint)responsibilities);
        }

        /// <summary>
        /// Other names the callers give the flags. They stand outside the enum so that its values
        /// (Enum.GetValues) hold each responsibility once.
        /// </summary>
        extension(ResponsibilityFlags)
        {
            // Each alias returns an existing flag value, so a comparison cannot tell an alias from
            // the flag it names. For example, Mine, Mining and Miner are all equal, and several
            // aliases share Farmer, Forester or Hauler.
            public static ResponsibilityFlags Nothing => ResponsibilityFlags.None;
            public static ResponsibilityFlags Construction => ResponsibilityFlags.Builder;
            public static ResponsibilityFlags Leading => ResponsibilityFlags.Builder;
            public static ResponsibilityFlags Mine => ResponsibilityFlags.Miner;
            public static ResponsibilityFlags Mining => ResponsibilityFlags.Miner;
            public static ResponsibilityFlags Dig => ResponsibilityFlags.Farmer;
            public static ResponsibilityFlags Woodcutting => ResponsibilityFlags.Forester;
            public static ResponsibilityFlags IsWoodworker => ResponsibilityFlags.Forester;
            public static ResponsibilityFlags GatherWood => ResponsibilityFlags.Forester;
            public static ResponsibilityFlags Agriculture => ResponsibilityFlags.Farmer;
            public static ResponsibilityFlags Cultivating => ResponsibilityFlags.Farmer;
            public static ResponsibilityFlags Vivifying => ResponsibilityFlags.Farmer;
            public static ResponsibilityFlags Gather => ResponsibilityFlags.Farmer;
            public static ResponsibilityFlags Stocks => ResponsibilityFlags.Hauler;
            public static ResponsibilityFlags GatherItem => ResponsibilityFlags.Builder;
            public static ResponsibilityFlags Prospecting => ResponsibilityFlags.Hauler;
            public static ResponsibilityFlags CraftMeal => ResponsibilityFlags.Crafter;
            public static ResponsibilityFlags CraftBag => ResponsibilityFlags.Stoker;
            public static ResponsibilityFlags CraftExoticItem => ResponsibilityFlags.Butcher;
            public static ResponsibilityFlags Arming => ResponsibilityFlags.Crafter;
            public static ResponsibilityFlags Pyrotechnician => ResponsibilityFlags.Stoker;
            public static ResponsibilityFlags Tailoring => ResponsibilityFlags.Butcher;
            public static ResponsibilityFlags Clear => ResponsibilityFlags.Hauler;
        }
    }
}
