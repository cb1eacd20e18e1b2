namespace Fentato.Dwergheim.Models
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The skill each responsibility is done with. Every ResponsibilityFlags value has an entry;
    /// those with no skill of their own (hauling) map to ThingId.Undefined.
    /// </summary>
    public static class ResponsibilityToSkillMap
    {
        public static readonly Dictionary<ResponsibilityFlags, ThingId> Values = CreateValues();

        private static Dictionary<ResponsibilityFlags, ThingId> CreateValues()
        {
            var values = new Dictionary<ResponsibilityFlags, ThingId>();
            foreach (ResponsibilityFlags responsibility in Enum.GetValues(typeof(ResponsibilityFlags)))
            {
                values[responsibility] = ThingId.Undefined;
            }
            values[ResponsibilityFlags.Builder] = ThingId.Building;
            values[ResponsibilityFlags.Miner] = ThingId.Mining;
            values[ResponsibilityFlags.Forester] = ThingId.Forestry;
            values[ResponsibilityFlags.Farmer] = ThingId.Farming;
            values[ResponsibilityFlags.Crafter] = ThingId.Crafting;
            values[ResponsibilityFlags.Stoker] = ThingId.Crafting;
            values[ResponsibilityFlags.Butcher] = ThingId.Butchering;
            return values;
        }
    }
}
