namespace Fentato.Dwergheim.Models
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Text;

    /// <summary>
    /// English words for things, in title case ("Wood Stove"); callers lower-case them for
    /// sentences. An id not in Names is named from its enum member, so every id has a word: of
    /// the members sharing a value the first declared real one is read ("Loam" for Soil,
    /// SoilBlock and MATERIAL_SOIL), and "NeedHunger" reads "Hunger", "BUILDING_WALL_ID" "Wall".
    /// The names and mass nouns below are placeholders of the plainest kind.
    /// </summary>
    public static class Words
    {
        /// <summary>
        /// Names that replace the member's: a workshop is named for the piece it is built around
        /// (the forge's is the anvil), and so is that piece.
        /// </summary>
        private static readonly Dictionary<ThingId, string> Names = new Dictionary<ThingId, string>
        {
            [ThingId.WORKSHOP_BASICCONSTRUCTION] = "Construction Bench",
            [ThingId.WORKSHOP_KILN] = "Kiln",
            [ThingId.WORKSHOP_GRISTMILL] = "Gristmill",
            [ThingId.WORKSHOP_CHOPPINGBLOCK] = "Chopping Block",
            [ThingId.WORKSHOP_CARPENTRY] = "Carpentry Bench",
            [ThingId.WORKSHOP_TANNING] = "Tannery",
            [ThingId.WORKSHOP_MASONRY] = "Masonry Bench",
            [ThingId.WORKSHOP_COOKING] = "Kitchen Stove",
            [ThingId.WORKSHOP_FORGE] = "Forge",
        };

        /// <summary>
        /// Ids named by a mass noun, whose plural is the name itself.
        /// </summary>
        private static readonly HashSet<ThingId> Uncountable = new HashSet<ThingId>
        {
            ThingId.Nothing, ThingId.Oak, ThingId.Pine, ThingId.Loam, ThingId.Leather, ThingId.LavaMaterial, ThingId.WaterMaterial,
            ThingId.Granite, ThingId.Sandstone, ThingId.GrassMaterial, ThingId.Iron, ThingId.Flesh, ThingId.Flint, ThingId.Copper,
            ThingId.Tin, ThingId.Bronze, ThingId.CopperOre, ThingId.TinOre, ThingId.Salt, ThingId.Bone, ThingId.Hide, ThingId.Chitin,
            ThingId.Coal, ThingId.Leaves, ThingId.Grass, ThingId.Timber,
            ThingId.Bladder, ThingId.Thirst, ThingId.Hunger, ThingId.Sleep, ThingId.Hygeine, ThingId.Social, ThingId.Joy,
            ThingId.Knowledge, ThingId.Music, ThingId.History, ThingId.Health, ThingId.Entertainment,
        };

        private static readonly string[] MarkerPrefixes = { "First", "Last", "Min", "Max", "Minimum", "Maximum", "All", "Any" };

        private static readonly string[] DroppedWords = { "BUILDING", "MATERIAL", "WORKSHOP", "RESPONSIBILITY", "SKILL", "CHARACTERISTIC", "WORK", "ID" };

        private static readonly string[] DroppedPrefixes = { "BodyPart", "Need", "Responsibility", "Skill" };

        private static readonly string[] DroppedSuffixes = { "Characteristic", "Material", "Skill" };

        private static readonly Dictionary<ThingId, string> MemberNames = NameMembers();

        public static string NameOf(this ThingId id) =>
            Names.TryGetValue(id, out var name) || MemberNames.TryGetValue(id, out name) ? name : ((int)id).ToString();

        public static string NameOf(ItemFlags flag) => Humanise(flag.ToString());

        public static string PluralOf(ThingId id)
        {
            var name = NameOf(id);
            return Uncountable.Contains(id) ? name : Pluralise(name);
        }

        /// <summary>
        /// "An" before a name starting with a vowel, otherwise "A".
        /// </summary>
        public static string IndefiniteArticleFor(ThingId id)
        {
            var name = NameOf(id);
            return name.Length > 0 && "AEIOUaeiou".IndexOf(name[0]) >= 0 ? "An" : "A";
        }

        public static string AboutClause(ThingId about) => "about " + PluralOf(about).ToLower();

        /// <summary>
        /// Names joined as a list: "Oak", "Oak and Iron", "Oak, Iron and Stone".
        /// </summary>
        public static string ListedNames(IEnumerable<ThingId> ids)
        {
            var names = ids.Select(id => NameOf(id)).ToList();
            if (names.Count == 0)
            {
                return "Nothing";
            }
            if (names.Count == 1)
            {
                return names[0];
            }
            return string.Join(", ", names.Take(names.Count - 1)) + " and " + names[names.Count - 1];
        }

        /// <summary>
        /// Words for PlantTemplate.MinimumSoilFertility, 0 to 3.
        /// </summary>
        public static string SoilFertility(int fertility) => Graded(fertility, "Any", "Poor", "Average", "Rich");

        /// <summary>
        /// Words for PlantTemplate.DiseaseResistance, 0 to 3.
        /// </summary>
        public static string PlantDiseaseResistance(int resistance) => Graded(resistance, "None", "Low", "Medium", "High");

        private static string Graded(int grade, params string[] words) => words[Math.Clamp(grade, 0, words.Length - 1)];

        private static string Pluralise(string name)
        {
            if (name.EndsWith("s") || name.Length == 0)
            {
                return name;
            }
            if (name.EndsWith("x") || name.EndsWith("z") || name.EndsWith("ch") || name.EndsWith("sh"))
            {
                return name + "es";
            }
            if (name.Length > 1 && "aeiou".IndexOf(name[name.Length - 2]) < 0)
            {
                if (name.EndsWith("y"))
                {
                    return name.Substring(0, name.Length - 1) + "ies";
                }
                if (name.EndsWith("o"))
                {
                    return name + "es";
                }
            }
            return name + "s";
        }

        /// <summary>
        /// One name for each value of ThingId, from the member that reads best: range markers
        /// (FirstMaterial, LastSkill) and names with underscores or digits only when there is no
        /// other, and otherwise the first declared.
        /// </summary>
        private static Dictionary<ThingId, string> NameMembers()
        {
            var chosen = new Dictionary<ThingId, (int Rank, string Member)>();
            var members = typeof(ThingId).GetFields(BindingFlags.Public | BindingFlags.Static);
            for (int i = 0; i < members.Length; i++)
            {
                var id = (ThingId)members[i].GetValue(null);
                int rank = Rank(members[i].Name) + i;
                if (!chosen.TryGetValue(id, out var current) || rank < current.Rank)
                {
                    chosen[id] = (rank, members[i].Name);
                }
            }
            return chosen.ToDictionary(pair => pair.Key, pair => Humanise(pair.Value.Member));
        }

        private static int Rank(string member)
        {
            int rank = 0;
            if (MarkerPrefixes.Any(prefix => member.StartsWith(prefix) && member.Length > prefix.Length && char.IsUpper(member[prefix.Length])))
            {
                rank += 1000000;
            }
            if (member.Contains('_'))
            {
                rank += 100000;
            }
            if (member.Any(char.IsDigit))
            {
                rank += 10000;
            }
            return rank;
        }

        private static string Humanise(string member)
        {
            List<string> words;
            if (member.Contains('_') || member.ToUpper() == member)
            {
                words = member.Split('_', StringSplitOptions.RemoveEmptyEntries).ToList();
                if (words.Count > 1)
                {
                    words.RemoveAll(word => DroppedWords.Contains(word));
                }
            }
            else
            {
                words = SplitCamelCase(member);
                if (words.Count > 1)
                {
                    foreach (var prefix in DroppedPrefixes)
                    {
                        var prefixWords = SplitCamelCase(prefix);
                        if (words.Count > prefixWords.Count && words.Take(prefixWords.Count).SequenceEqual(prefixWords))
                        {
                            words.RemoveRange(0, prefixWords.Count);
                            break;
                        }
                    }
                }
                if (words.Count > 1 && DroppedSuffixes.Contains(words[words.Count - 1]))
                {
                    words.RemoveAt(words.Count - 1);
                }
            }
            if (words.Count == 0)
            {
                return member;
            }
            return string.Join(" ", words.Select(word => char.ToUpper(word[0]) + word.Substring(1).ToLower()));
        }

        private static List<string> SplitCamelCase(string member)
        {
            var words = new List<string>();
            var word = new StringBuilder();
            for (int i = 0; i < member.Length; i++)
            {
                char c = member[i];
                bool startsWord = i > 0 && (char.IsUpper(c) || (char.IsDigit(c) && !char.IsDigit(member[i - 1])));
                if (startsWord && word.Length > 0)
                {
                    words.Add(word.ToString());
                    word.Clear();
                }
                word.Append(c);
            }
            if (word.Length > 0)
            {
                words.Add(word.ToString());
            }
            return words;
        }
    }
}
