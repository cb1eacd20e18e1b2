using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation
{
    /// <summary>
    /// How much of one body part a piece of armour covers, in percent.
    /// </summary>
    internal readonly struct Coverage
    {
        internal readonly ThingId BodyPart;
        internal readonly int PercentageOfBodyPartCovered;

        internal Coverage(ThingId bodyPart, int percentageOfBodyPartCovered)
        {
            BodyPart = bodyPart;
            PercentageOfBodyPartCovered = percentageOfBodyPartCovered;
        }
    }
}
