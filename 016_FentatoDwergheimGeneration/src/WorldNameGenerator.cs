/*
 * Builds a random world title from an adjective, a noun chosen by how much the height map varies,
 * and an optional "of" suffix, giving titles such as "The Bleak Hills of Doom".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Generation
{
    public class WorldNameGenerator
    {     
        public static readonly string[] FlatNouns = new[]
        {
            "Plains",
            "Flats"
        };
        
        internal static readonly string[] HillyNouns = new[]
        {
            "Downs",
            "Hills",
            "Valley"
        };

        internal static readonly string[] Adjectives = new[]
        {
            "Fertile",
            "Infertile",
            "Desolate",
            "Dark",
            "Bright",
            "Sleepy",
            "Rough",
            "Rolling",
            "Bleak",
            "Happy",
            "Thunderous",
            "Quiet"
        };

        internal static readonly string[] Suffixes = new[]
        {
            "Opportunity",
            "Death",
            "Thunder",
            "Doom",
            "Solitude",
            "Happiness"
        };
        
        private readonly int heightDifference;

        public WorldNameGenerator(Size size, IReadOnlyCollection<byte> heightMap)
        {
            // This is the spread between the lowest and highest heights. LINQ Min and Max throw on
            // an empty collection.
            heightDifference = Math.Abs(heightMap.Min() - heightMap.Max());
        }
        
        public string Generate()
        {
            // A new unseeded Random is created on every call, so names are not reproducible and
            // repeated calls can differ.
            var rnd = new Random();
            
            int adjectiveIndex = rnd.Next(0, Adjectives.Length);
            var nameComponents = $"The {Adjectives[adjectiveIndex]}";
            
            // A spread of 0 or 1 counts as flat land. Any larger spread picks a hilly noun.
            if (heightDifference < 2)
            {
                int nounIndex = rnd.Next(0, FlatNouns.Length);
                nameComponents += $" {FlatNouns[nounIndex]}";
            }
            else
            {
                int nounIndex = rnd.Next(0, HillyNouns.Length);
                nameComponents += $" {HillyNouns[nounIndex]}"; 
            }

            // NextDouble is in [0, 1), so a little under half of the names get a suffix.
            if (rnd.NextDouble() > 0.5)
            {
                int suffixIndex = rnd.Next(0, Suffixes.Length);
                nameComponents += $" of {Suffixes[suffixIndex]}";
            }

            return nameComponents;
        }
    }
}
