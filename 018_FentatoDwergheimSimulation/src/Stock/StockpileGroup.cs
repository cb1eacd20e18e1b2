/*
 * Holds one stockpile category's colour and its list of provisions. It tests an item id or a
 * material id against them, and a match on any one provision is enough.
 */
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation.Stock
{
    internal class StockpileGroup
    {
        internal readonly List<Provision> Provisions;
        internal readonly ColorPalette Color;
        
        internal StockpileGroup(List<Provision> provisions, ColorPalette color)
        {
            this.Provisions = provisions;
            this.Color = color;
        }
        
        internal bool IsItemInGroup(ThingId item)
        {
            // Only the item side is filled in. The material is set to NO_MATERIAL with zero
            // material flags, and the last argument is NO_ITEM.
            var template = ItemTemplate.Templates[item];
            var itemFlags = template.Flags;
            return Provisions.Any(provision => provision.IsMetBy(item, ThingId.NO_MATERIAL, itemFlags, 0, ThingId.NO_ITEM));
        }

        internal bool IsMaterialInGroup(ThingId material)
        {
            // The mirror of the item test: NO_ITEM with zero item flags, and the material's own
            // flags from its table entry.
            var template = Material.Materials[(int)material];
            var materialFlags = template.Flags;
            return Provisions.Any(provision => provision.IsMetBy(ThingId.NO_ITEM, material, 0, materialFlags, ThingId.NO_ITEM));
        }
    }
}
