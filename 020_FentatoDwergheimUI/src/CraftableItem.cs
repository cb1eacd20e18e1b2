/*
 * Plain data for one craftable thing: its id and a list of parts, each pairing a provision variant
 * with selectable options.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.UI
{
    internal class CraftableItem
    {
        internal readonly ThingId Item;
        /// <summary>
        /// Kept in order; CraftableItemCell pairs part i with drop-down i by index.
        /// </summary>
        internal readonly List<CraftableItemPart> Parts;

        internal CraftableItem(ThingId item)
        {
            Item = item;
            Parts = new List<CraftableItemPart>();
        }
    }

    internal class CraftableItemPart
    {
        internal readonly ProvisionVariant Variant;
        internal readonly List<Provision> Options;

        internal CraftableItemPart(ProvisionVariant variant, List<Provision> options)
        {
            Variant = variant;
            Options = options;
        }
    }
}
