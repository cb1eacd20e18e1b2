using System.Collections.Generic;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation
{
    /// <summary>
    /// The body parts each piece of worn armour covers and its armour type (which sets its
    /// protection in ProtectionVsDamage). Every item ItemTemplate flags as armour has an entry.
    /// Placeholder coverage: a piece covers its parts whole, except boots and hand pieces, which
    /// cover less so they can be worn with leggings and sleeves.
    /// </summary>
    internal class ArmourTraits
    {
        internal static readonly Dictionary<ThingId, ArmourTraits> Traits = CreateTraits();

        internal readonly List<Coverage> Coverage;
        internal readonly ThingId ArmourType;

        private ArmourTraits(ThingId armourType, int percentage, params ThingId[] bodyParts)
        {
            ArmourType = armourType;
            Coverage = new List<Coverage>();
            foreach (var bodyPart in bodyParts)
            {
                Coverage.Add(new Coverage(bodyPart, percentage));
            }
        }

        private static Dictionary<ThingId, ArmourTraits> CreateTraits()
        {
            var head = new[] { ThingId.BodyPartHead };
            var torso = new[] { ThingId.BodyPartTorso, ThingId.BodyPartNeck };
            var arms = new[] { ThingId.BodyPartLeftArm, ThingId.BodyPartRightArm };
            var legs = new[] { ThingId.BodyPartLeftLeg, ThingId.BodyPartRightLeg };
            return new Dictionary<ThingId, ArmourTraits>
            {
                [ThingId.Helmet] = new ArmourTraits(ThingId.Plate, 100, head),
                [ThingId.GreatHelm] = new ArmourTraits(ThingId.Plate, 100, head),
                [ThingId.ChainHood] = new ArmourTraits(ThingId.Chain, 100, head),
                [ThingId.Cap] = new ArmourTraits(ThingId.Fibre, 100, head),
                [ThingId.Breastplate] = new ArmourTraits(ThingId.Plate, 100, torso),
                [ThingId.ChainShirt] = new ArmourTraits(ThingId.Chain, 100, torso),
                [ThingId.Coat] = new ArmourTraits(ThingId.Fibre, 100, torso),
                [ThingId.PlateLeggings] = new ArmourTraits(ThingId.Plate, 70, legs),
                [ThingId.ChainLeggings] = new ArmourTraits(ThingId.Chain, 70, legs),
                [ThingId.Trousers] = new ArmourTraits(ThingId.Fibre, 70, legs),
                [ThingId.PlateBoots] = new ArmourTraits(ThingId.Plate, 25, legs),
                [ThingId.Boots] = new ArmourTraits(ThingId.Fibre, 25, legs),
                [ThingId.PlateGauntlets] = new ArmourTraits(ThingId.Plate, 25, arms),
                [ThingId.ChainMittens] = new ArmourTraits(ThingId.Chain, 25, arms),
                [ThingId.Gloves] = new ArmourTraits(ThingId.Fibre, 25, arms),
            };
        }
    }
}
