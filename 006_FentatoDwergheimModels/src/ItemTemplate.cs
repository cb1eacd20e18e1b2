namespace Fentato.Dwergheim.Models
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// What kind of thing an item is (its flags), where it sorts in lists and how big it is.
    /// Every ThingId has an entry, so any id an item carries can be looked up; ids not listed get
    /// no flags and size 100. The values are placeholders: size is in hundredths of a standard
    /// load, and items sort in the order listed here, after the unlisted ids.
    /// </summary>
    public class ItemTemplate
    {
        public readonly ItemFlags Flags;
        public readonly int Order;
        public readonly int Size;

        public static readonly Dictionary<ThingId, ItemTemplate> Templates = CreateTemplates();

        private ItemTemplate(ItemFlags flags, int order, int size)
        {
            Flags = flags;
            Order = order;
            Size = size;
        }

        private static Dictionary<ThingId, ItemTemplate> CreateTemplates()
        {
            var templates = new Dictionary<ThingId, ItemTemplate>();
            foreach (ThingId id in Enum.GetValues(typeof(ThingId)))
            {
                templates[id] = new ItemTemplate(ItemFlags.None, 0, 100);
            }

            int order = 1;
            void Add(ItemFlags flags, int size, params ThingId[] ids)
            {
                foreach (var id in ids)
                {
                    templates[id] = new ItemTemplate(flags, order++, size);
                }
            }

            var material = ItemFlags.Raw | ItemFlags.Material | ItemFlags.IsMaterialForBuilding;
            var food = ItemFlags.Food | ItemFlags.Edible | ItemFlags.IsEdible;
            Add(material | ItemFlags.Fuel, 200, ThingId.Timber);
            Add(material, 200, ThingId.Rubble, ThingId.Pile, ThingId.Slab, ThingId.Ore, ThingId.Bar);
            Add(ItemFlags.Raw, 20, ThingId.Seed);
            Add(food | ItemFlags.Raw, 30, ThingId.Fruit, ThingId.Grain, ThingId.Tuber);
            Add(food, 40, ThingId.Bread);
            Add(ItemFlags.Potable, 40, ThingId.Beer);
            Add(ItemFlags.Tool | ItemFlags.Pick | ItemFlags.Mining | ItemFlags.CanMineEarth, 150, ThingId.Pick);
            Add(ItemFlags.Tool | ItemFlags.Axe | ItemFlags.CanChopTrees, 150, ThingId.Axe);
            Add(ItemFlags.Tool | ItemFlags.Hammer | ItemFlags.CanBuild, 100, ThingId.Hammer);
            Add(ItemFlags.Tool | ItemFlags.Planter | ItemFlags.Agricultural | ItemFlags.Plougheable, 120, ThingId.Spade, ThingId.Shovel);
            Add(ItemFlags.Tool | ItemFlags.Sickle, 60, ThingId.Shears);
            Add(ItemFlags.Tool | ItemFlags.Skinner, 60, ThingId.Cleaver, ThingId.Knife);
            Add(ItemFlags.Weapon, 150, ThingId.Spear, ThingId.BattleAxe, ThingId.Club, ThingId.Warhammer, ThingId.Dagger);
            Add(ItemFlags.Shield, 200, ThingId.Shield);
            Add(ItemFlags.Armour, 150, ThingId.Helmet, ThingId.GreatHelm, ThingId.Cap, ThingId.ChainHood,
                ThingId.Breastplate, ThingId.ChainShirt, ThingId.Coat,
                ThingId.PlateLeggings, ThingId.ChainLeggings, ThingId.Trousers,
                ThingId.PlateGauntlets, ThingId.ChainMittens, ThingId.Gloves,
                ThingId.PlateBoots, ThingId.Boots);
            Add(ItemFlags.Raw, 300, ThingId.Corpse, ThingId.AnimalCarcass, ThingId.Skin, ThingId.Leather);
            return templates;
        }
    }
}
