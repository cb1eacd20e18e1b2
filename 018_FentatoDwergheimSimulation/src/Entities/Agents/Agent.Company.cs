using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Entities.Agents
{
    /// <summary>
    /// How a settler takes to the company and the place it idles or entertains in.
    /// </summary>
    internal partial class Agent
    {
        /// <summary>
        /// How far this settler's feeling toward another lies above indifference, as a factor of
        /// RateDenominator: 0 for a stranger or when indifferent, about 0.9 at love and negative
        /// below indifference.
        /// </summary>
        internal FixedPoint Likes(Agent other)
        {
            Relationship relationship = relationships.Find(r => r.Agent == other);
            FixedPoint value = relationship?.Value ?? Relationship.Indifferent;
            return (value - Relationship.Indifferent) / FixedPoint.FromInt(RateDenominator);
        }

        public string MeleeAttackDescription()
        {
            return "Attacked by " + Name + "!";
        }

        /// <summary>
        /// A small lift from entertaining or being entertained.
        /// </summary>
        private void ImproveMood()
        {
            ImproveMood(Mood.SmallChange, ThingId.ScienceEntertain);
        }

        /// <summary>
        /// A lift from the settler's own idle thoughts.
        /// </summary>
        private void ImproveMood(FixedPoint improvement)
        {
            ImproveMood(improvement, ThingId.ActivityIdle);
        }

        /// <summary>
        /// Whether the settler likes the building it stands in or on.
        /// </summary>
        private bool LikesVicinity(ActivityInteractable world)
        {
            var building = world.BuildingAt(Location);
            return building != null && Likes(building.Id);
        }

        private bool LikesCompany()
        {
            return Likes(ThingId.NeedSocialising);
        }

        /// <summary>
        /// Whether the facet is one of those that describe the settler's personality.
        /// </summary>
        private bool Is(ThingId facet)
        {
            return Personality.Facets.Contains(facet);
        }
    }
}
