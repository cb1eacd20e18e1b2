/*
 * Drives a founded colony through job commands shaped the way the stockpile panel, filter tree,
 * remove jobs tool and workshop panel send them, then runs the simulation until hauling,
 * filtering, clearing or firing shows the expected result. The helpers find free stockpile cells
 * near the tribe, designate a pile under a guid with a colour provision, and gather items of one
 * kind and material from every item location. Each test founds its own colony, so nothing carries
 * over between tests. Within a test, a pile must be designated before any later command names its
 * guid. Each wait uses RunUntil with a limit and asserts its result, so a condition that is never
 * met fails the test instead of hanging it.
 */
using System.Linq;
using System.Reflection;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Xunit;

namespace Fentato.Dwergheim.Simulation.Tests
{
    /// <summary>
    /// The stockpile panel's priority, filter tree and copy/paste, the remove jobs tool, and a
    /// workshop's fuel and priority, each as the game sends them.
    /// </summary>
    public class WorkshopStockpileTests
    {
        /// <summary>
        /// Two free cells for stockpiles in the members' segment, the first nearer the first
        /// member than the second.
        /// </summary>
        private static (Location near, Location far) PileSpots(Colony colony)
        {
            // The near cell comes from the shared ToolJobTests helper. The far cell is then
            // searched only in the segment holding near, on the same z level, among cells the
            // stockpile tool accepts.
            var near = ToolJobTests.SpotNearTribe(colony, UserToolId.Stockpile, ThingId.None);
            // A squared distance above 16 means more than four cells apart, and ordering by
            // distance picks the closest cell past that ring. For example, a cell five east has 25
            // and qualifies, while one four east has exactly 16 and does not. First() throws if
            // the segment has no such cell, which fails the test during setup.
            var far = colony.World.RegionContaining(near).Segment.Regions.SelectMany(region => region.Locations)
                .Where(at => at.Z == near.Z && colony.World.ToolCanBeUsed(UserToolId.Stockpile, at, ThingId.None, at, at) && Location.EuclidDistanceSquared(at, near) > 16)
                .OrderBy(at => Location.EuclidDistanceSquared(at, near)).First();
            return (near, far);
        }

        /// <summary>
        /// As the stockpile tool sends it: a fresh guid, the box and the colour material.
        /// </summary>
        private static void Designate(Colony colony, string guid, Location at) => Designate(colony, guid, at, at);

        /// <summary>
        /// The box from..to is sent as two corners. Later commands find the pile only by the guid
        /// given here, so guids within a test must differ.
        /// </summary>
        private static void Designate(Colony colony, string guid, Location from, Location to)
        {
            var command = new JobCommand { Cmd = JobCommandId.StockpileCreate, Tool = UserToolId.STOCKPILE_BUILDING, TribeId = Colony.Peer, Stockpile = new StockpileState { Guid = guid }, LocationFrom = new ProtoLocation(from), LocationTo = new ProtoLocation(to) };
            // The colour material travels as the command's only provision, just as the tool adds
            // it.
            command.Provisions.Add(Provision.ForItem(ThingId.MATERIAL_COOL_GRASS));
            colony.Sim.HandleJobCommand(command, true, null);
        }

        /// <summary>
        /// Gathers matching items wherever they are, stockpiled or not, so callers check the
        /// Stockpiled flag or the location themselves.
        /// </summary>
        private static System.Collections.Generic.List<Item> Loose(Colony colony, ThingId id, ThingId material) =>
            colony.World.ItemLocations.SelectMany(at => colony.World.ItemsAt(at)).Where(item => item.Id == id && item.Material == material).ToList();

        [Fact]
        public void HaulersMoveStockToAPileRaisedAboveTheOneItLiesIn()
        {
            var colony = Colony.Found(new[] { ThingId.Hauler });
            var (_, far) = PileSpots(colony);
            // The first agent's cell becomes a one-cell pile. The bars supplied next must already
            // count as stockpiled there, so the later wait proves they were moved out of one pile
            // into another and not just picked up from the ground.
            var lying = colony.World.AllAgents.First().Location;
            ToolJobTests.Supply(colony, ThingId.Bar, ThingId.Iron, 3);
            Designate(colony, "lying", lying, lying);
            Assert.All(Loose(colony, ThingId.Bar, ThingId.Iron), item => Assert.True(item.Is(ItemFlags.Stockpiled)));

            // A roomy pile, then its priority as the stockpile panel sends it.
            Designate(colony, "far", far + new Location(-1, -1, 0), far + new Location(1, 1, 0));
            colony.Sim.HandleJobCommand(new JobCommand { Cmd = JobCommandId.StockpilePriority, Tool = UserToolId.Stockpile, TribeId = Colony.Peer, Stockpile = new StockpileState { Guid = "far", Priority = StockpilePriority.High } }, true, null);

            // The null-conditional guards cells with no pile. The wait ends only when all three
            // bars sit in "far" and still carry the Stockpiled flag.
            Assert.True(colony.RunUntil(() => Loose(colony, ThingId.Bar, ThingId.Iron).Count(item => colony.World.StockpileAt(item.Location)?.Guid == "far" && item.Is(ItemFlags.Stockpiled)) == 3, 1500));
        }

        [Fact]
        public void APileTakesOnlyTheItemsItsFilterAllows()
        {
            var colony = Colony.Found(new[] { ThingId.Hauler });
            var (near, _) = PileSpots(colony);
            ToolJobTests.Supply(colony, ThingId.Rubble, ThingId.Granite, 2);
            ToolJobTests.Supply(colony, ThingId.Bar, ThingId.Iron, 2);
            Designate(colony, "pile", near);
            // As the filter tree sends an unchecked leaf: "off", then the item.
            var toggle = new JobCommand { Cmd = JobCommandId.UpdateStockpileProvisions, Tool = UserToolId.Stockpile, TribeId = Colony.Peer, Stockpile = new StockpileState { Guid = "pile" } };
            // This must go first: it makes the next entry, rubble, a switch-off, so the filter
            // keeps everything except rubble.
            toggle.Provisions.Add(Provision.ForItem(ThingId.Nothing));
            toggle.Provisions.Add(Provision.ForItem(ThingId.Rubble));
            colony.Sim.HandleJobCommand(toggle, true, null);

            // near is a single cell, so the bars being allowed means both must end up on it.
            Assert.True(colony.RunUntil(() => Loose(colony, ThingId.Bar, ThingId.Iron).All(item => item.Location == near), 900));
            // The extra run gives haulers time to carry rubble too if the filter had let it
            // through. Only then can the absence of rubble on near show that the filter held.
            colony.Run(200);
            Assert.All(Loose(colony, ThingId.Rubble, ThingId.Granite), item => Assert.NotEqual(near, item.Location));
        }

        [Fact]
        public void APileWithAllButOneItemCheckedTakesAllButThatOne()
        {
            var colony = Colony.Found(new[] { ThingId.Hauler });
            var (near, _) = PileSpots(colony);
            ToolJobTests.Supply(colony, ThingId.Rubble, ThingId.Granite, 2);
            ToolJobTests.Supply(colony, ThingId.Bar, ThingId.Iron, 2);
            Designate(colony, "pile", near);
            // As the filter tree sends them: the root unchecked, then every leaf but rubble checked.
            var none = new JobCommand { Cmd = JobCommandId.UpdateStockpileProvisions, Tool = UserToolId.Stockpile, TribeId = Colony.Peer, Stockpile = new StockpileState { Guid = "pile" } };
            // Nothing followed by ItemStockingAll clears the whole tree. After that, a pile
            // accepts nothing until leaves are switched back on.
            none.Provisions.Add(Provision.ForItem(ThingId.Nothing));
            none.Provisions.Add(Provision.ForItem(ThingId.ItemStockingAll));
            colony.Sim.HandleJobCommand(none, true, null);
            var some = new JobCommand { Cmd = JobCommandId.UpdateStockpileProvisions, Tool = UserToolId.Stockpile, TribeId = Colony.Peer, Stockpile = new StockpileState { Guid = "pile" } };
            some.Provisions.Add(Provision.ForItem(ThingId.On));
            // The range is inclusive at both ends and skips only rubble. The resulting filter
            // should equal the one in the previous test, reached by the opposite route.
            for (var id = ThingId.ItemStocking; id <= ThingId.ItemStockingEnd; ++id)
            {
                if (id != ThingId.Rubble)
                {
                    some.Provisions.Add(Provision.ForItem(id));
                }
            }
            colony.Sim.HandleJobCommand(some, true, null);

            Assert.True(colony.RunUntil(() => Loose(colony, ThingId.Bar, ThingId.Iron).All(item => item.Location == near), 900));
            colony.Run(200);
            Assert.All(Loose(colony, ThingId.Rubble, ThingId.Granite), item => Assert.NotEqual(near, item.Location));
        }

        [Fact]
        public void APileIsMadeWhereTheToolShowedItAfterADragOverRock()
        {
            var colony = Colony.Found(new[] { ThingId.Hauler });
            var (near, _) = PileSpots(colony);
            // A minable cell is solid rock, so the stockpile tool refuses it.
            var rock = colony.MinableCellNearTribe();
            // As the renderer asks while the box is dragged: the pile's cell, over rock, then back.
            Assert.True(colony.World.ToolCanBeUsed(UserToolId.Stockpile, near, ThingId.None, near, near));
            Assert.False(colony.World.ToolCanBeUsed(UserToolId.Stockpile, rock, ThingId.None, rock, rock));
            // The first query is repeated after the refusal. The pile is then designated on that
            // approved cell, and it must actually appear there.
            Assert.True(colony.World.ToolCanBeUsed(UserToolId.Stockpile, near, ThingId.None, near, near));
            Designate(colony, "pile", near);
            Assert.NotNull(colony.World.StockpileAt(near));
        }

        [Fact]
        public void APastedPileTakesOnTheCopiedFilter()
        {
            var colony = Colony.Found(new[] { ThingId.Hauler });
            var (near, far) = PileSpots(colony);
            Designate(colony, "copied", far);
            var toggle = new JobCommand { Cmd = JobCommandId.UpdateStockpileProvisions, Tool = UserToolId.Stockpile, TribeId = Colony.Peer, Stockpile = new StockpileState { Guid = "copied" } };
            toggle.Provisions.Add(Provision.ForItem(ThingId.Nothing));
            // Switches the Granite entry off on the copied pile only. The pasted pile gets the
            // same filter later, through the paste command alone.
            toggle.Provisions.Add(Provision.ForItem(ThingId.Granite));
            colony.Sim.HandleJobCommand(toggle, true, null);
            Designate(colony, "pasted", near);

            // As the stockpile panel's copy and paste send it: the copied state under the
            // pasted pile's guid.
            var copied = colony.Sim.GetStockpileState("copied");
            // Renaming the guid is what sends the paste to "pasted" and not back to "copied".
            copied.Guid = "pasted";
            colony.Sim.HandleJobCommand(new JobCommand { Cmd = JobCommandId.PasteStockpileDetails, Tool = UserToolId.Stockpile, TribeId = Colony.Peer, Stockpile = copied }, true, null);
            ToolJobTests.Supply(colony, ThingId.Rubble, ThingId.Granite, 2);
            ToolJobTests.Supply(colony, ThingId.Rubble, ThingId.Sandstone, 1);

            // Waiting for the sandstone rubble proves haulers are active and at least one pile
            // accepts it. Both piles reject granite, so any stockpiled granite afterwards would
            // mean the paste did not carry the filter.
            Assert.True(colony.RunUntil(() => Loose(colony, ThingId.Rubble, ThingId.Sandstone).Any(item => item.Is(ItemFlags.Stockpiled)), 900));
            colony.Run(200);
            Assert.All(Loose(colony, ThingId.Rubble, ThingId.Granite), item => Assert.False(item.Is(ItemFlags.Stockpiled)));
        }

        [Fact]
        public void TheRemoveJobsToolCallsOffMiningAndClearsAPile()
        {
            var colony = Colony.Found(new[] { ThingId.Miner });
            var target = colony.MinableCellNearTribe();
            var (pile, _) = PileSpots(colony);
            colony.Command(JobCommandId.ExcavateFromTo, UserToolId.Mine, target, target);
            Designate(colony, "pile", pile);
            // Confirms the mining job exists before removal, so its later absence is caused by the
            // remove command.
            Assert.NotNull(colony.World.JobProxyAt(target));

            // As the remove jobs tool sends it: the dragged corners, one command per box.
            colony.Command(JobCommandId.RemoveJobsFromTo, UserToolId.RemoveJobs, target, target);
            // Each dragged box goes as its own command, just as the tool sends one per drag.
            colony.Command(JobCommandId.RemoveJobsFromTo, UserToolId.RemoveJobs, pile, pile);

            colony.Run(300);
            Assert.Null(colony.World.JobProxyAt(target));
            // The cell still being solid after the run shows the miner never dug it, so the job
            // was called off before any work was done.
            Assert.True(colony.IsSolid(target));
            Assert.Null(colony.World.StockpileAt(pile));
        }

        [Fact]
        public void AKilnRaisedInPriorityIsStokedWithTimberBeforeItFires()
        {
            var colony = Colony.Found(new[] { ThingId.Builder, ThingId.Crafter, ThingId.Stoker });
            var start = colony.World.AllAgents.First().Location;
            // A cell counts as free if the kiln tool accepts it, no building stands there, and
            // every agent is more than two cells away (squared distance above 4), so nobody stands
            // on the footprint.
            bool IsFree(Location at) => colony.World.ToolCanBeUsed(UserToolId.Workshop, at, ThingId.WORKSHOP_KILN, at, at) && colony.World.BuildingAt(at) == null
                && colony.World.AllAgents.All(agent => Location.EuclidDistanceSquared(agent.Location, at) > 4);
            // Picks the nearest cell whose whole 2 by 2 block, matching the blueprint corners from
            // and from+(1,1), is free.
            var from = colony.World.RegionContaining(start).Segment.Regions.SelectMany(region => region.Locations)
                .Where(at => IsFree(at) && IsFree(at + new Location(1, 0, 0)) && IsFree(at + new Location(0, 1, 0)) && IsFree(at + new Location(1, 1, 0)))
                .OrderBy(at => Location.EuclidDistanceSquared(at, start)).First();
            // Granite rubble builds the kiln, matching the granite material provision on the
            // blueprint. The loam pile feeds the slab and the oak timber is the fuel.
            ToolJobTests.Supply(colony, ThingId.Rubble, ThingId.Granite, 7);
            ToolJobTests.Supply(colony, ThingId.Pile, ThingId.Loam, 1);
            ToolJobTests.Supply(colony, ThingId.Timber, ThingId.Oak, 1);
            var blueprint = new JobCommand { Cmd = JobCommandId.PlaceBlueprint, Tool = UserToolId.Workshop, TribeId = Colony.Peer, LocationFrom = new ProtoLocation(from), LocationTo = new ProtoLocation(from + new Location(1, 1, 0)), Workshop = new WorkshopState { Guid = "kiln" } };
            blueprint.Provisions.Add(Provision.ForItem(ThingId.WORKSHOP_KILN));
            blueprint.Provisions.Add(new Provision(ItemFlags.Material, ThingId.Granite));
            colony.Sim.HandleJobCommand(blueprint, true, null);
            Assert.True(colony.RunUntil(() => colony.World.BuildingAt(from)?.Workshop?.IsBuilt == true, 1500));

            // As the workshop panel sends them: the priority, then the queue.
            colony.Sim.HandleJobCommand(new JobCommand { Cmd = JobCommandId.StockpilePriority, Tool = UserToolId.Workshop, TribeId = Colony.Peer, Workshop = new WorkshopState { Guid = "kiln", Priority = StockpilePriority.High } }, true, null);
            var slab = new WorkshopQueueItem { Count = 1, Item = ThingId.Slab };
            slab.Provisions.Add(new Provision(ThingId.Pile, ThingId.Loam));
            var queue = new JobCommand { Cmd = JobCommandId.UpdateWorkshopQueue, Tool = UserToolId.Workshop, TribeId = Colony.Peer, Workshop = new WorkshopState { Guid = "kiln" } };
            queue.Workshop.WorkQueues.Add(slab);
            colony.Sim.HandleJobCommand(queue, true, null);
            var kiln = colony.World.BuildingAt(from).Workshop;

            // The kiln has no fuel, so a stoker first brings it the timber, at the kiln's
            // priority; then the slab is fired, which burns one of the ten the timber gave.
            Jobs.Workable StokeJob() => colony.World.AllAgents.Select(agent => (Jobs.Workable)typeof(Entities.Agents.Agent).GetField("job", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(agent)).FirstOrDefault(job => job?.Name?.StartsWith("Stoke") == true);
            Assert.True(colony.RunUntil(() => StokeJob() != null, 300));
            // The stoke job must carry the kiln's High priority, mapped through ToJobPriority.
            Assert.Equal(StockpilePriority.High.ToJobPriority(), StokeJob().Priority);
            Assert.True(colony.RunUntil(() => kiln.Fuel == 10, 900));
            Assert.True(colony.RunUntil(() => kiln.Queue.Count == 0, 900));
            // Fuel falls from 10 to 9, so firing the single slab used exactly one unit.
            Assert.Equal(9, kiln.Fuel);
            Assert.Contains(colony.World.ItemLocations.SelectMany(at => colony.World.ItemsAt(at)), item => item.Id == ThingId.Slab && item.Material == ThingId.Loam);
        }
    }
}
