/*
 * Builds a job that fetches a tool with the required equipment flags. The agent locates a matching
 * item near the given location, routes to it and walks there, drops surplus tools, then picks up
 * the match. Unlike the other factories it does not implement JobCreating. Callers use the shared
 * Instance and pass the tribe id and flags directly.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Jobs.JobFactories
{
    internal class FetchToolJobFactory
    {
        internal static readonly FetchToolJobFactory Instance = new FetchToolJobFactory();

        public Workable MakeJob(string tribeId, ItemFlags requiredEquipment, Location at, int priority,
            ActivityInteractable world)
        {
            // Matches items for which Can(requiredEquipment) holds; it is used both to find and to
            // pick up, so the item sought is the item taken.
            bool ItemRequired(Item item)
            {
                return item.Can(requiredEquipment);
            }

            var provision = Provision.ForTool(requiredEquipment);
            var locateItem = new LocateItem(ItemRequired, provision, at);
            var routeToTool = new FindRoute(() => locateItem.GoalLocation);
            var followRoute = new TraverseRoute(() => locateItem.GoalLocation, () => routeToTool.Route);
            // Dropping is ordered after arrival and just before the pickup, so excess tools are
            // left at the tool's location.
            var dropOtherTools = new DropExcessTools();
            var takeTool = new PickupItem(ItemRequired, ItemFlags.Tool);
            var activities = new List<Activity>
            {
                locateItem,
                routeToTool,
                followRoute,
                dropOtherTools,
                takeTool
            };
            // Any agent meets the requirements, and the job is pinned to the requested location.
            return new Job(
                tribeId,
                "Find tool",
                "Failed to find a tool",
                priority,
                activities,
                maxRetries: 3,
                jobIndicator: JobIndicatorId.Tool,
                (_, __) => true,
                location: at);
        }
    }
}
