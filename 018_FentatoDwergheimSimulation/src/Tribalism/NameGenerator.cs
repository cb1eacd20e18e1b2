/*
 * Builds random tribe names of the form "The", one or two distinct adjectives, then one collective
 * noun, such as "The Deep Brave Dwergs". The word lists are fixed at construction and each
 * instance owns its own random source.
 */
using System.Collections.Generic;

namespace Fentato.Dwergheim.Simulation.Tribalism
{
    class NameGenerator
    {
        private readonly List<string> adjectives;
        private readonly List<string> collectives;
        private readonly System.Random random;

        internal NameGenerator() : 
            this(new List<string>()
                {
                    "Glorious",
                    "Adventurous",
                    "Durable",
                    "Eager",
                    "Granite",
                    "Deep",
                    "Blue",
                    "Stolid",
                    "Grandiose",
                    "Brave"
                },
                new List<string>()
                {
                    "Gardeners",
                    "Archers",
                    "Delvers",
                    "Egrets",
                    "Grouses",
                    "Dwergs",
                    "Builders",
                    "Stalwarts",
                    "Grouches",
                    "Buccaneers"
                }) {}

        internal NameGenerator(List<string> adjectives, List<string> collectives)
        {
            this.adjectives = adjectives;
            this.collectives = collectives;
            // Seeded from the low 32 bits of the current clock ticks, so each new instance starts
            // from a time-dependent sequence.
            this.random = new System.Random((int)System.DateTime.Now.Ticks);
        }

        internal string Generate()
        {
            string name = "The ";
            // NextDouble is in [0, 1), so about 40% of names get two adjectives and the rest get
            // one.
            int numWords = (this.random.NextDouble() > 0.6) ? 2 : 1;

            List<string> chosenWords = new List<string>(numWords);
            // Draws repeat until the required number of different adjectives is found; a repeated
            // pick is discarded and adds nothing to the name.
            while (chosenWords.Count < numWords)
            {
                int index = this.random.Next(0, this.adjectives.Count);
                string chosenWord = this.adjectives[index];
                if (!chosenWords.Contains(chosenWord))
                {
                    chosenWords.Add(chosenWord);
                    name += chosenWord + " ";
                }
            }

            int colIndex = this.random.Next(0, this.collectives.Count);
            string collective = this.collectives[colIndex];

            name += collective;
            return name;
        }
    }
}
