using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation
{
    /// <summary>
    /// The body parts of a kind of body, keyed by body template (ThingId.BodyTemplateDwarf) and by
    /// each creature. Placeholder bodies: upright ones with a head, neck, torso, two arms and two
    /// legs in flesh; four-legged ones the same plus a tail, in hide; crawling ones a head, torso
    /// and tail in chitin.
    /// </summary>
    internal class SkeletonTemplate
    {
        internal static readonly Dictionary<ThingId, SkeletonTemplate> Skeletons = CreateSkeletons();

        internal readonly List<SkeletonTemplatePart> Parts;

        private SkeletonTemplate(ThingId armourType, ThingId armourMaterial, params ThingId[] bodyParts)
        {
            Parts = bodyParts.Select(bodyPart => new SkeletonTemplatePart(bodyPart, armourType, armourMaterial)).ToList();
        }

        private static Dictionary<ThingId, SkeletonTemplate> CreateSkeletons()
        {
            var limbs = new[] { ThingId.BodyPartHead, ThingId.BodyPartNeck, ThingId.BodyPartTorso,
                ThingId.BodyPartLeftArm, ThingId.BodyPartRightArm, ThingId.BodyPartLeftLeg, ThingId.BodyPartRightLeg };
            var upright = new SkeletonTemplate(ThingId.Fibre, ThingId.Flesh, limbs);
            var fourLegged = new SkeletonTemplate(ThingId.Fibre, ThingId.Hide, limbs.Append(ThingId.BodyPartTail).ToArray());
            var crawling = new SkeletonTemplate(ThingId.Plate, ThingId.Chitin, ThingId.BodyPartHead, ThingId.BodyPartTorso, ThingId.BodyPartTail);
            return new Dictionary<ThingId, SkeletonTemplate>
            {
                [ThingId.BodyTemplateDwarf] = upright,
                [ThingId.Deer] = fourLegged,
                [ThingId.Mouse] = fourLegged,
                [ThingId.DireWolf] = fourLegged,
                [ThingId.Bear] = fourLegged,
                [ThingId.PlaceholderAnimal] = fourLegged,
                [ThingId.CreatureSkinnableFriendly] = fourLegged,
                [ThingId.Flintworm] = crawling,
                [ThingId.Copperpede] = crawling,
            };
        }
    }
}
