using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation
{
    /// <summary>
    /// How much of each kind of damage an armour type stops, in percent, indexed by (int)DamageType
    /// (one entry for every DamageType value). Placeholder figures: fibre stops little, chain
    /// stops cuts best, plate stops most of everything.
    /// </summary>
    internal static class ProtectionVsDamage
    {
        internal static readonly Dictionary<ThingId, int[]> ForArmourType = new Dictionary<ThingId, int[]>
        {
            [ThingId.Fibre] = Protection(piercing: 10, slashing: 20, bludgeoning: 20),
            [ThingId.Chain] = Protection(piercing: 40, slashing: 70, bludgeoning: 20),
            [ThingId.Plate] = Protection(piercing: 70, slashing: 80, bludgeoning: 50),
        };

        private static int[] Protection(int piercing, int slashing, int bludgeoning)
        {
            var types = Enum.GetValues(typeof(DamageType)).Cast<DamageType>().ToList();
            var protection = new int[types.Max(type => (int)type) + 1];
            protection[(int)DamageType.Piercing] = piercing;
            protection[(int)DamageType.Thrust] = piercing;
            protection[(int)DamageType.Slashing] = slashing;
            protection[(int)DamageType.Bludgeoning] = bludgeoning;
            return protection;
        }
    }
}
