using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation
{
    /// <summary>
    /// One kind of body part of a skeleton, how many the body has, and the natural armour over
    /// it: how much of the part it covers, its armour type and the material it is made of.
    /// </summary>
    internal class SkeletonTemplatePart
    {
        internal readonly ThingId BodyPart;
        internal readonly int CountOfParts;
        internal readonly int PercentageOfBodyPartCovered;
        internal readonly ThingId ArmourType;
        internal readonly ThingId ArmourMaterial;

        internal SkeletonTemplatePart(ThingId bodyPart, ThingId armourType, ThingId armourMaterial)
        {
            BodyPart = bodyPart;
            CountOfParts = 1;
            PercentageOfBodyPartCovered = 100;
            ArmourType = armourType;
            ArmourMaterial = armourMaterial;
        }
    }
}
