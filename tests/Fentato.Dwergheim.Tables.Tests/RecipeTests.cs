/*
 * Checks the craft tables against each other, then checks the slab and leather recipes against
 * particular inputs.
 */
using System.Linq;
using Fentato.Dwergheim.Models;
using Xunit;

namespace Fentato.Dwergheim.Tables.Tests
{
    public class RecipeTests
    {
        [Fact]
        public void EveryItemAWorkshopOffersHasARecipeInItsMaterials()
        {
            // For every workshop and each item it offers, each recipe part needs at least one
            // option the workshop can supply. A SubType part is checked against CraftSubTypes, any
            // other part against CraftMaterials.
            foreach (var workshop in WorkshopTemplate.Templates.Values)
            {
                foreach (var item in workshop.CraftItems)
                {
                    // The indexer throws if an offered item has no recipe, which fails the test.
                    var recipe = CraftItemTemplate.Templates[item];
                    Assert.All(recipe.MadeFrom, part => Assert.Contains(part.Options, option =>
                        part.Variant == ProvisionVariant.SubType ? workshop.CraftSubTypes.Contains(option.SubType) : workshop.CraftMaterials.Contains(option.Material)));
                }
            }
        }

        [Theory]
        [InlineData(ThingId.Timber, ThingId.Oak, true)]
        [InlineData(ThingId.Rubble, ThingId.Granite, true)]
        [InlineData(ThingId.Pile, ThingId.Loam, true)]
        [InlineData(ThingId.Rubble, ThingId.Oak, false)]
        [InlineData(ThingId.Timber, ThingId.Granite, false)]
        public void SlabsAreMadeFromWhatMiningDiggingAndFellingYield(ThingId item, ThingId material, bool isMet)
        {
            // Single() also asserts the slab recipe has exactly one part.
            var part = CraftItemTemplate.Templates[ThingId.Slab].MadeFrom.Single();
            // Flags come from the item and material tables, just as they would for a real item.
            bool met = part.Options.Any(option => option.IsMetBy(item, material, ItemTemplate.Templates[item].Flags, Material.Materials[(int)material].Flags, ThingId.Nothing));
            Assert.Equal(isMet, met);
        }

        [Theory]
        [InlineData(ThingId.Deer, true)]
        [InlineData(ThingId.Bear, true)]
        [InlineData(ThingId.Nothing, false)]
        public void LeatherIsTannedFromTheSkinOfACreature(ThingId creature, bool isMet)
        {
            var part = CraftItemTemplate.Templates[ThingId.Leather].MadeFrom.Single();
            // Only the last argument, the creature, varies. Hide from a deer or bear qualifies,
            // and with Nothing as the creature the option is not met.
            Assert.Equal(isMet, part.Options.Any(option => option.IsMetBy(ThingId.Skin, ThingId.Hide, ItemFlags.None, MaterialFlags.None, creature)));
        }
    }
}
