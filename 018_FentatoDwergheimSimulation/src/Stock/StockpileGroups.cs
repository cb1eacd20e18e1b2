/*
 * Fixed table mapping each stockpile work id to its StockpileGroup, that is, the provisions an
 * item or material can meet to belong there and the colour the group uses. Provisions are given by
 * item flags, by material flags, or by a single item or material through ForItem and ForMaterial.
 * Several flags can be combined with | in one provision.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation.Stock
{
    internal static class StockpileGroups
    {
        /// <summary>
        /// The collection initializer calls Add, so a repeated key throws when the class is first
        /// used. Groups may overlap: the FUEL, STONE and LEATHER material provision appears in both
        /// the general and the weapons groups, and LEATHER also appears in the animal group. An
        /// item or material can therefore test as in more than one group.
        /// </summary>
        internal static readonly Dictionary<ThingId, StockpileGroup> Groups = new Dictionary<ThingId, StockpileGroup>
        {
            {
                ThingId.WORK_STOCKPILE_BULK,
                new StockpileGroup(new List<Provision>
                {
                    new Provision(ItemFlags.BULK),
                    new Provision(ItemFlags.CONTAINED_SMALL),
                    new Provision(MaterialFlags.VERY_COMMON)
                }, ColorPalette.GREEN_PENCIL)
            },
            {
                ThingId.WORK_STOCKPILE_GEMS,
                new StockpileGroup(new List<Provision>
                {
                    Provision.ForItem(ThingId.GEM),
                    Provision.ForItem(ThingId.CONTAINER),
                    new Provision(MaterialFlags.GEM | MaterialFlags.STONE)
                }, ColorPalette.YELLOW_PENCIL)
            },
            {
                ThingId.WORK_STOCKPILE_FUEL,
                new StockpileGroup(new List<Provision>
                {
                    Provision.ForItem(ThingId.FUEL),
                    new Provision(MaterialFlags.FUEL)
                }, ColorPalette.YELLOW_43)
            },
            {
                ThingId.WORK_STOCKPILE_GENERAL,
                new StockpileGroup(new List<Provision>
                {
                    new Provision(ItemFlags.STOCK),
                    new Provision(MaterialFlags.FUEL | MaterialFlags.STONE | MaterialFlags.LEATHER)
                }, ColorPalette.GREEN_X11)
            },
            {
                ThingId.WORK_STOCKPILE_FURNITURE,
                new StockpileGroup(new List<Provision>
                {
                    Provision.ForItem(ThingId.ARMOUR),
                    Provision.ForMaterial(ThingId.STEEL)
                }, ColorPalette.BLUE_PENCIL)
            },
            {
                ThingId.WORK_STOCKPILE_ANIMAL,
                new StockpileGroup(new List<Provision>
                {
                    Provision.ForItem(ThingId.SEED_CAMEL),
                    Provision.ForItem(ThingId.SEED_MULE),
                    new Provision(MaterialFlags.FEATHER | MaterialFlags.LEATHER)
                }, ColorPalette.PURPLE_PENCIL)
            },
            {
                ThingId.WORK_STOCKPILE_WEAPONS,
                new StockpileGroup(new List<Provision>
                {
                    new Provision(ItemFlags.WEAPON_MELEE),
                    new Provision(ItemFlags.PROJECTILE),
                    new Provision(ItemFlags.AMMUNITION),
                    new Provision(MaterialFlags.FUEL | MaterialFlags.STONE | MaterialFlags.LEATHER),
                    Provision.ForMaterial(ThingId.STEEL),
                    Provision.ForMaterial(ThingId.IRON),
                    Provision.ForMaterial(ThingId.BRONZE)
                }, ColorPalette.RED_PENCIL)
            },
            {
                ThingId.WORK_STOCKPILE_FOOD,
                new StockpileGroup(new List<Provision>
                {
                    Provision.ForItem(ThingId.FOOD_RAW),
                    Provision.ForItem(ThingId.FOOD_COOKED),
                    Provision.ForItem(ThingId.FOOD_PRESERVED),
                    new Provision(MaterialFlags.EDIBLE)
                }, ColorPalette.ORANGE_PENCIL)
            }
        };
    }
}
