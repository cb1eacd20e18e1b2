namespace Fentato.Dwergheim.Models
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// A recipe: the parts an item is made from and how many it yields. The workshops that make
    /// each item list it in WorkshopTemplate.CraftItems, and each offers the options in the
    /// materials or creatures it handles (a slab is cut from timber at the chopping block, from
    /// rubble at the masonry bench and fired from soil at the kiln). The recipes are placeholders,
    /// one or two parts each, in the items mining, digging and felling yield.
    /// </summary>
    public class CraftItemTemplate
    {
        /// <summary>
        /// The creatures whose corpses and skins the tannery takes.
        /// </summary>
        public static readonly ThingId[] Creatures = { ThingId.Deer, ThingId.Mouse, ThingId.DireWolf, ThingId.Bear, ThingId.Flintworm, ThingId.Copperpede };

        public readonly List<Part> MadeFrom;
        public readonly int ProductCount;

        public static readonly Dictionary<ThingId, CraftItemTemplate> Templates = CreateTemplates();

        private CraftItemTemplate(int productCount, params Part[] madeFrom)
        {
            ProductCount = productCount;
            MadeFrom = madeFrom.ToList();
        }

        private static Part Of(ThingId item, params ThingId[] materials) =>
            new Part(ProvisionVariant.Material, materials.Select(material => new Provision(item, material)).ToList());

        private static Part FromCreatures(ThingId item, ThingId material) =>
            new Part(ProvisionVariant.SubType, Creatures.Select(creature => new Provision(item, material) { SubType = creature }).ToList());

        private static Dictionary<ThingId, CraftItemTemplate> CreateTemplates()
        {
            var woods = new[] { ThingId.Oak, ThingId.Pine, ThingId.Tree };
            var toolStones = new[] { ThingId.Flint, ThingId.Granite };
            var grains = new[] { ThingId.Oat };
            return new Dictionary<ThingId, CraftItemTemplate>
            {
                [ThingId.Pick] = new CraftItemTemplate(1, Of(ThingId.Timber, woods), Of(ThingId.Rubble, toolStones)),
                [ThingId.Axe] = new CraftItemTemplate(1, Of(ThingId.Timber, woods), Of(ThingId.Rubble, toolStones)),
                [ThingId.Hammer] = new CraftItemTemplate(1, Of(ThingId.Timber, woods), Of(ThingId.Rubble, toolStones)),
                [ThingId.Club] = new CraftItemTemplate(1, Of(ThingId.Timber, woods)),
                [ThingId.Shield] = new CraftItemTemplate(1, Of(ThingId.Timber, woods)),
                [ThingId.Spade] = new CraftItemTemplate(1, Of(ThingId.Timber, woods)),
                [ThingId.Slab] = new CraftItemTemplate(1, new Part(ProvisionVariant.Material, Of(ThingId.Timber, woods).Options
                    .Concat(Of(ThingId.Rubble, ThingId.Granite, ThingId.Sandstone, ThingId.Flint, ThingId.Salt).Options)
                    .Concat(Of(ThingId.Pile, ThingId.Loam).Options).ToList())),
                [ThingId.Bread] = new CraftItemTemplate(1, Of(ThingId.Grain, grains)),
                [ThingId.Beer] = new CraftItemTemplate(1, Of(ThingId.Grain, grains)),
                [ThingId.Bar] = new CraftItemTemplate(1, Of(ThingId.Ore, ThingId.Copper, ThingId.Tin, ThingId.Bronze, ThingId.Iron)),
                [ThingId.CorpseAnimal] = new CraftItemTemplate(1, FromCreatures(ThingId.Corpse, ThingId.Anything)),
                [ThingId.Leather] = new CraftItemTemplate(1, FromCreatures(ThingId.Skin, ThingId.Hide)),
            };
        }
    }
}
