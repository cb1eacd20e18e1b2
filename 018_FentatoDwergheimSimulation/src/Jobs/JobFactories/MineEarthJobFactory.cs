/*
 * Builds mining jobs and judges how risky a dig is. MakeJob takes an optional building from the
 * group's first provision, then routes to a tile next to the target and walks there. It inserts a
 * call-off step when MiningHazardAt reports a hazard or tunnel, checks pockets for a mining item
 * and then mines. The building also sets the job's name, failure text and icon. MiningHazardAt is
 * static and inspects the target's in-bounds neighbours.
 */
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.Dwergheim.Simulation.Tools;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Jobs.JobFactories
{
    internal class MineEarthJobFactory : JobCreating
    {
        public bool IsPerformedFromAdjacent => true;

        public Workable MakeJob(JobGroup jobGroup, Location at, int priority, ActivityInteractable world)
        {
            // Only agents with the Mine responsibility and a Speed of at least one qualify; the
            // location is ignored.
            bool meetsRequirementsFunc(Entities.Agents.Agent agent, Location _) =>
                agent.HasResponsibility(ResponsibilityFlags.Mine) &&
                agent.Speed >= FixedPoint.One;

            var activities = new List<Activity>();

            _ = Tool.Tools[(int)jobGroup.ToolId];
            var building = ThingId.Undefined;
            // A provision counts as a building only when its id lies in the ThingId range Floor to
            // LiftDown inclusive, so this relies on the enum's ordering. An empty list or an id
            // outside that range leaves building Undefined.
            if (jobGroup.Provisions.Count > 0 &&
                jobGroup.Provisions[0].Item >= ThingId.Floor &&
                jobGroup.Provisions[0].Item <= ThingId.LiftDown)
            {
                building = jobGroup.Provisions[0].Item;
            }

            // The group's WillBlockNavigation flag is passed through to the route finder.
            var routeFinder = new FindFirstRouteToJobAdjacent(
                () => at, jobGroup.WillBlockNavigation);
            var followRoute =
                new TraverseRoute(() => at, () => routeFinder.Route);

            var miningHazard = MiningHazardAt(at, building, world);
            var mineIt = new MineEarth(at, jobGroup.ToolId, building);
            var checkPockets =
                new CheckPockets(
                    item => item.CanMineEarth,
                    mineIt);
            // The value is 3 when the dig is clear and 1 when MiningHazardAt found a hazard or a
            // tunnel; it is passed to Job in the sixth position.
            var maxAgents = miningHazard == ThingId.Undefined ? 3 : 1;

            activities.Add(routeFinder);
            activities.Add(followRoute);
            // The call-off step sits after arrival and before the pocket check, so it only runs
            // once the agent is on site.
            if (miningHazard != ThingId.Undefined)
            {
                activities.Add(new CallOffHazardousMining(at, building));
            }

            activities.Add(checkPockets);
            activities.Add(mineIt);

            var failureReason = "Failed to mine the earth";
            var jobName = "Mine";
            var iconId = JobIndicatorId.Pickaxe;
            // Floor and Undefined keep the generic texts. Other buildings get a name and failure
            // text built from Words, and stairs down, holes and ladders switch to the Ladder icon.
            if (building != ThingId.Floor && building != ThingId.Undefined)
            {
                string article = Words.IndefiniteArticleFor(building).ToLower();
                string name = Words.NameOf(building).ToLower();
                failureReason = $"Failed to mine {article} {name}";
                jobName = $"Mine {name}";
                iconId = building == ThingId.StairsDown ||
                         building == ThingId.Hole ||
                         building == ThingId.Ladder
                    ? JobIndicatorId.Ladder
                    : JobIndicatorId.Pickaxe;
            }

            return new Job(
                jobGroup.TribeId,
                jobName,
                failureReason,
                priority,
                activities,
                maxAgents,
                jobIndicator: iconId,
                meetsRequirementsFunc,
                location: at,
                requiredEquipment: ItemFlags.Mining);
        }

        /// <summary>
        /// Returns Undefined, HazardousMining or Tunnel. If the target's own hazard type is Air, it
        /// returns Undefined without looking at any neighbours.
        /// </summary>
        internal static ThingId MiningHazardAt(Location at, ThingId building, ActivityInteractable world)
        {
            if (world.MiningHazardTypeAt(at) == ThingId.Air)
            {
                return ThingId.Undefined;
            }

            var neighbouringLocations = new List<Location>();

            // Vertical neighbours depend on the building. A Ladder adds the tile above and the
            // tile below, a Hole or ShaftUp only the one above, and StairsDown or ShaftDown only
            // the one below, each only if it stays within the world's depth.
            if (building == ThingId.Ladder || building == ThingId.Hole || building == ThingId.ShaftUp)
            {
                if (at.Z < world.Size.Depth - 1)
                {
                    neighbouringLocations.Add(at.Above());
                }
            }

            if (building == ThingId.Ladder || building == ThingId.StairsDown || building == ThingId.ShaftDown)
            {
                if (at.Z > 0)
                {
                    neighbouringLocations.Add(at.Below());
                }
            }

            // Horizontal neighbours are added only inside the world's width and height. For
            // example, a tile at X=0, Y=0 with no building gets just South and East.
            if (at.Y > 0)
            {
                neighbouringLocations.Add(at.North());
            }

            if (at.Y < world.Size.Height - 1)
            {
                neighbouringLocations.Add(at.South());
            }

            if (at.X > 0)
            {
                neighbouringLocations.Add(at.West());
            }

            if (at.X < world.Size.Width - 1)
            {
                neighbouringLocations.Add(at.East());
            }

            // ToList calls TerrainFlagsAt once per neighbour, because the flags are scanned twice
            // below.
            var terrainFlagsAround =
                neighbouringLocations.Select(neighbour => world.TerrainFlagsAt(neighbour)).ToList();
            // A MiningHazard neighbour takes precedence over a Tunnel one. Each test requires
            // every bit of its flag to be set.
            if (terrainFlagsAround.Any(flag => (flag & TerrainFlags.MiningHazard) == TerrainFlags.MiningHazard))
            {
                return ThingId.HazardousMining;
            }

            return terrainFlagsAround.Any(flag => (flag & TerrainFlags.Tunnel) == TerrainFlags.Tunnel)
                ? ThingId.Tunnel
                : ThingId.Undefined;
        }
    }
}
