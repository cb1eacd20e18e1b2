/*
 * Describes what a tool job is for: the tribe, the user tool and an ordered list of provisions
 * whose first entry may name a site building. A group is built directly, derived from another
 * group with a different tool or building, or rebuilt from a saved JobGroupState, which converts
 * legacy tool ids and detail lists. State writes a group back to a JobGroupState. MakeJob hands
 * the group to the tool registered for ToolId, and equality compares tribe, tool and provisions in
 * order.
 */
using Fentato.Dwergheim.Simulation.Tools;
using Fentato.Dwergheim.Models;
using System;
using System.Collections.Generic;

using System.Linq;

namespace Fentato.Dwergheim.Simulation.Jobs
{
    internal class JobGroup
    {
        internal string TribeId { get; }
        internal UserToolId ToolId { get; }
        internal List<Provision> Provisions { get; }

        internal bool WillBlockNavigation
        {
            get
            {
                // Walls and doors block regardless of provisions.
                if (ToolId == UserToolId.Wall || ToolId == UserToolId.Door)
                    return true;

                if (ToolId == UserToolId.Site)
                {
                    // For a site, the first provision names the building and its template's Solid
                    // terrain flag decides; a building with no template does not block.
                    var building = Provisions.FirstOrDefault()?.Item ?? ThingId.Nothing;
                    if(BuildingTemplate.Templates.TryGetValue(building, out var template))
                        return ((TerrainFlags)template.Template.TerrainFlags & TerrainFlags.Solid) == TerrainFlags.Solid;
                }


                return false;
            }
        }

        internal JobGroup(string tribeId, UserToolId toolId)
            : this(tribeId, toolId, new List<Provision>())
        {
            
        }

        internal JobGroup(string tribeId, UserToolId toolId, List<Provision> provisions)
        {
            TribeId = tribeId;
            ToolId = toolId;
            Provisions = provisions;
        }

        internal JobGroup(JobGroupState state)
        {
            TribeId = state.TribeId;

            // A legacy tool id yields both a tool and a building; the tool part is kept here and
            // the building part is used below.
            var oldToolId = UserToolIdExtensions.LegacyIdToToolBuilding(state.ToolId);
            ToolId = oldToolId.Tool;

            var oldDetail1 = state.LegacyDetails.FirstOrDefault();
            var building = state.Provisions.FirstOrDefault()?.Item ?? ThingId.Nothing;
            // Takes the building from the legacy id only when the first legacy detail is not
            // itself a site building and the saved provisions name no item first.
            if (oldToolId.Building != ThingId.Nothing && (oldDetail1 < ThingId.Site_Bench || oldDetail1 > ThingId.Site_Wall) && building == ThingId.Nothing)
            {
                Provisions = new List<Provision>{ Provision.ForItem(oldToolId.Building) };
                if (state.LegacyDetails?.Count > 0)
                {
                    // Every legacy detail becomes a blueprint material after the building
                    // provision.
                    Provisions.AddRange(state.LegacyDetails.Select(material => new Provision(ItemFlags.Blueprint, material)));
                }
                else 
                {
                    Provisions.AddRange(state.Provisions);
                }
                   
            }
            else
            {
                if (state.LegacyDetails?.Count > 0)
                {
                    // The first legacy detail becomes the item and the rest become blueprint
                    // materials: details [X, stone, wood] give X, then stone and wood as
                    // blueprints.
                    Provisions = new List<Provision>{ Provision.ForItem(state.LegacyDetails[0])};
                    Provisions.AddRange(state.LegacyDetails.Skip(1).Select(material => new Provision(ItemFlags.Blueprint, material)).ToList());
                }
                else
                {
                    Provisions = state.Provisions;
                }
            }
        }

        internal JobGroupState State()
        {
            // Only the current tool id and provisions are written; LegacyDetails is not filled
            // here.
            var result = new JobGroupState { TribeId = TribeId, ToolId = ToolId };
            result.Provisions.AddRange(Provisions);
            return result;
        }

        internal JobGroup CreateWithTool(UserToolId toolId)
        {
            // The same Provisions list instance is passed on, so adding to one group's provisions
            // changes the other's too.
            return new JobGroup(TribeId, toolId, Provisions);
        }

        internal JobGroup CreateWithToolAndBuilding(UserToolId toolId, ThingId building)
        {
            var jobGroup = new JobGroup(TribeId, toolId);
            jobGroup.Provisions.Add(Provision.ForItem(building));

            var buildingP = Provisions.FirstOrDefault()?.Item ?? ThingId.Nothing;
            // If this group's first provision is already a site building it is replaced:
            // [Site_Bench, stone] with building X becomes [X, stone], while [stone] becomes [X,
            // stone].
            if (buildingP >= ThingId.Site_Bench && buildingP <= ThingId.Site_Wall)
            {
                jobGroup.Provisions.AddRange(Provisions.Skip(1));
            }
            else
            {
                jobGroup.Provisions.AddRange(Provisions);
            }

            return jobGroup;
        }

        internal Workable MakeJob(Location at, int priority, AgentInteractable world)
        {
            // The tool is looked up by the numeric value of ToolId, so Tool.Tools must be ordered
            // to match the enum.
            return Tool.Tools[(int)ToolId].MakeJob(this, at, priority, world);
        }

        internal static ThingId BuildingFromProvisions(List<Provision> provisions)
        {
            var building = provisions.FirstOrDefault()?.Item ?? ThingId.Nothing;
            // Only items from Site_Bench to Site_Wall inclusive count as buildings; an empty list
            // or any other first item gives Nothing.
            if (building < ThingId.Site_Bench || building > ThingId.Site_Wall)
                building = ThingId.Nothing;

            return building;
        }
        
        public override bool Equals(object obj)
        {
            // Provisions are compared in order, so the same provisions in a different order make
            // the groups unequal.
            return obj is JobGroup group &&
                   TribeId == group.TribeId &&
                   ToolId == group.ToolId &&
                   Provisions.SequenceEqual(group.Provisions);
        }

        public override int GetHashCode()
        {
            // Combines the same fields Equals compares, in the same order, so equal groups hash
            // alike.
            var hashCode = -227828787;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(TribeId);
            hashCode = hashCode * -1521134295 + ToolId.GetHashCode();
            if (Provisions != null)
            {
                foreach (var provision in Provisions)
                    hashCode = hashCode * -1521134295 + EqualityComparer<Provision>.Default.GetHashCode(provision);
            }
            return hashCode;
        }
    }
}
