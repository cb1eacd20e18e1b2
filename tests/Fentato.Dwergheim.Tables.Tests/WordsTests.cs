/*
 * Checks the word table against the text the screens show. It covers the plural form for a sample
 * of ids and the indefinite article chosen by a word's first sound. It also checks that every
 * ThingId value has a non-blank name.
 */
using Fentato.Dwergheim.Models;
using Xunit;

namespace Fentato.Dwergheim.Tables.Tests
{
    public class WordsTests
    {
        /// <summary>
        /// Iron and Hunger expect their singular form back, with no plural ending added.
        /// </summary>
        [Theory]
        [InlineData(ThingId.Potato, "Potatoes")]
        [InlineData(ThingId.Blueberry, "Blueberries")]
        [InlineData(ThingId.Axe, "Axes")]
        [InlineData(ThingId.BUILDING_WALL_ID, "Walls")]
        [InlineData(ThingId.WORKSHOP_GRISTMILL, "Gristmills")]
        [InlineData(ThingId.Iron, "Iron")]
        [InlineData(ThingId.NeedHunger, "Hunger")]
        public void PluralsReadAsTheScreensShowThem(ThingId id, string plural)
        {
            Assert.Equal(plural, Words.PluralOf(id));
        }

        [Theory]
        [InlineData(ThingId.Axe, "An")]
        [InlineData(ThingId.Oak, "An")]
        [InlineData(ThingId.Wall, "A")]
        [InlineData(ThingId.Deer, "A")]
        public void ArticlesFollowTheFirstSound(ThingId id, string article)
        {
            Assert.Equal(article, Words.IndefiniteArticleFor(id));
        }

        [Fact]
        public void EveryIdHasAWord()
        {
            foreach (ThingId id in System.Enum.GetValues(typeof(ThingId)))
            {
                // Walks every declared enum value, so a ThingId added without a name fails here.
                Assert.False(string.IsNullOrWhiteSpace(id.NameOf()));
            }
        }
    }
}
