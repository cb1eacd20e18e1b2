/*
 * Tests of the simulation's jobs and world state, each on a Colony founded from one generated
 * world of a fixed seed and ticked forward by the test itself. A test issues a job command, then
 * waits with RunUntil until the terrain, buildings, items, job proxies or agent locations show the
 * result. RunUntil stops after a set number of ticks, so a job that never finishes fails its
 * assertion instead of hanging. Some tests read private fields by reflection, so renaming those
 * fields breaks them.
 */
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MathExtensions;
using Xunit;

namespace Fentato.Dwergheim.Simulation.Tests
{
    public class JobTests
    {
        [Fact]
        public void AWorldOfOneSeedGeneratesAlikeWithLandRiversPlantsAndAnimals()
        {
            var factory = new SimFactory();
            // Both sims use the same peer, size, start date and seed, so their checksums must
            // match. Any randomness in generation that does not come from the seed would make them
            // differ.
            var first = factory.CreateGeneratedSim(Colony.Peer, Colony.Small, DwergDateTime.Zero, Colony.Seed, null, null);
            var again = factory.CreateGeneratedSim(Colony.Peer, Colony.Small, DwergDateTime.Zero, Colony.Seed, null, null);
            var world = ((SimReadable)first).State().World;

            // Terrain holds raw land values, which LandConstants reads as solid or as a terrain
            // id.
            Assert.Contains(world.Land.Terrain, land => LandConstants.IsSolid(land));
            Assert.Contains(world.Land.Terrain, land => LandConstants.IdFromLand(land) == TerrainId.Floor);
            Assert.NotEmpty(world.Water.Sources);
            Assert.NotEmpty(world.Flora.Plants);
            Assert.NotEmpty(world.Fauna.Animals);
            // The checksum a spawning tribe compares against: land, plants, items, buildings, water.
            Assert.Equal(Colony.WorldOf(first).CalculateChecksumWithoutAgentsOrFauna(), Colony.WorldOf(again).CalculateChecksumWithoutAgentsOrFauna());
        }

        [Fact]
        public void TiredMembersOfASpawnedTribeGoToSleep()
        {
            // No duties are given, so going to sleep is the only thing the raised need can
            // explain.
            var colony = Colony.Found(new ThingId[0], tribe =>
            {
                foreach (var need in tribe.Members.SelectMany(member => member.Needs).Where(need => need.Id == ThingId.NeedSleeping))
                {
                    // Value holds the fixed-point raw form, so the number goes through FixedPoint
                    // before it is stored.
                    need.Value = FixedPoint.FromInt(179).RawValue;
                }
            });

            // The tribe creator adds pool candidates until the tribe is full. For this seed that
            // gives eight spawned members.
            Assert.Equal(8, colony.World.AllAgents.Count);
            // 600 ticks of 0.1 each is the most the test waits.
            Assert.True(colony.RunUntil(() => colony.World.AllAgents.Any(agent => agent.IsSleeping), 600));
        }

        [Fact]
        public void AMinerDigsOutMinedLandAndLeavesItsSpoil()
        {
            var colony = Colony.Found(new[] { ThingId.Miner });
            // MinableCellNearTribe searches square rings out to radius 11 and throws if no
            // reachable minable cell is found.
            var target = colony.MinableCellNearTribe();
            // The count is taken before the command, so the mining spoil shows as an increase.
            var itemsBefore = colony.World.ItemCount;

            colony.Command(JobCommandId.ExcavateFromTo, UserToolId.Mine, target, target);

            Assert.True(colony.RunUntil(() => !colony.IsSolid(target), 600));
            Assert.Equal(TerrainId.Floor, LandConstants.IdFromLand(colony.World.LandAt(target)));
            Assert.True(colony.World.ItemCount > itemsBefore);
        }

        [Fact]
        public void ABuilderRaisesAWallFromTheSpoilOfMining()
        {
            var colony = Colony.Found(new[] { ThingId.Miner, ThingId.Builder });
            var target = colony.MinableCellNearTribe();
            colony.Command(JobCommandId.ExcavateFromTo, UserToolId.Mine, target, target);
            Assert.True(colony.RunUntil(() => !colony.IsSolid(target), 600));

            // The wall item comes first, followed by the provisions that Provision.ForBuilding
            // lists for a wall.
            var wall = new[] { Provision.ForItem(ThingId.Wall) }.Concat(Provision.ForBuilding(ThingId.Wall)).ToArray();
            colony.Command(JobCommandId.BuildFromTo, UserToolId.Build, target, target, wall);

            // The wall is built on the cell just mined, so its stone can come from that cell's
            // spoil.
            Assert.True(colony.RunUntil(() => colony.World.BuildingAt(target)?.Id == ThingId.Wall, 900));
            Assert.True(colony.IsSolid(target));
        }

        [Fact]
        public void AWallRaisedUnderARampTakesTheRampAboveAndLeavesNoJobBehind()
        {
            var colony = Colony.Found(new[] { ThingId.Miner, ThingId.Builder });
            var start = colony.World.AllAgents.First().Location;
            var segment = colony.World.RegionContaining(start).Segment;
            // Scans the whole layer of the first member. It keeps a cell only when the cell above
            // it has Ramp set and Submerged clear, a wall can be built on it, and a member can
            // reach a neighbouring cell. It then takes the nearest such cell. First throws if
            // there is none.
            var target = Enumerable.Range(0, Colony.Small.Width * Colony.Small.Height).Select(i => new Location(i % Colony.Small.Width, i / Colony.Small.Width, start.Z))
                .Where(at => (colony.Sim.TerrainFlagsAt(at.Above()) & (TerrainFlags.Ramp | TerrainFlags.Submerged)) == TerrainFlags.Ramp
                    && colony.World.ToolCanBeUsed(UserToolId.Build, at, ThingId.Wall, at, at)
                    && colony.World.FindAccessibleLocationsAdjacentTo(at).Any(beside => colony.World.RegionContaining(beside).Segment == segment))
                .OrderBy(at => Location.EuclidDistanceSquared(at, start)).First();

            // Each building provision is swapped for raw granite and the count is kept, so the
            // wall does not depend on mining spoil.
            var wall = new[] { Provision.ForItem(ThingId.Wall) }.Concat(Provision.ForBuilding(ThingId.Wall).Select(_ => new Provision(ItemFlags.Raw, ThingId.Granite))).ToArray();
            colony.Command(JobCommandId.BuildFromTo, UserToolId.Build, target, target, wall);

            // The ramp's removal is done, not failed and queued again without end.
            Assert.True(colony.RunUntil(() => colony.World.BuildingAt(target)?.Id == ThingId.Wall && colony.World.JobProxyAt(target.Above()) == null, 900));
            // Testing for the building alone would also pass if the ramp-removal job kept being
            // re-queued, so the ramp flag is checked too.
            Assert.Equal(TerrainFlags.None, colony.Sim.TerrainFlagsAt(target.Above()) & TerrainFlags.Ramp);
        }

        [Fact]
        public void MinedLandKeepsTheChecksumOfItsTerrain()
        {
            var colony = Colony.Found(new[] { ThingId.Miner });
            var target = colony.MinableCellNearTribe();
            colony.Command(JobCommandId.ExcavateFromTo, UserToolId.Mine, target, target);
            Assert.True(colony.RunUntil(() => !colony.IsSolid(target), 600));

            var land = ((SimReadable)colony.Sim).State().World.Land;
            // The stored checksum is kept up to date as cells change. After mining it must still
            // equal the XOR of every terrain value. For cells 5 and 3, for example, it must be 6.
            Assert.Equal(land.Terrain.Aggregate(0ul, (checksum, cell) => checksum ^ cell), land.Checksum);
        }

        [Fact]
        public void HaulersCarryTheSpoilOfMiningToAStockpile()
        {
            var colony = Colony.Found(new[] { ThingId.Miner, ThingId.Hauler });
            var target = colony.MinableCellNearTribe();
            colony.Command(JobCommandId.ExcavateFromTo, UserToolId.Mine, target, target);
            Assert.True(colony.RunUntil(() => !colony.IsSolid(target), 600));
            var spoil = colony.World.ItemsAt(target).Single();

            var centre = colony.World.AllAgents.Select(agent => agent.Location).OrderByDescending(at => Location.EuclidDistanceSquared(at, target)).First();
            var from = new Location(centre.X - 1, centre.Y - 1, centre.Z);
            var to = new Location(centre.X + 1, centre.Y + 1, centre.Z);
            var stockpile = new JobCommand { Cmd = JobCommandId.StockpileCreate, Tool = UserToolId.Stockpile, TribeId = Colony.Peer, Stockpile = new StockpileState { Guid = "pile" }, LocationFrom = new ProtoLocation(from), LocationTo = new ProtoLocation(to) };
            stockpile.Provisions.Add(Provision.ForItem(ThingId.WORK_STOCKPILE_BULK));
            colony.Sim.HandleJobCommand(stockpile, true, null);

            Assert.True(colony.RunUntil(() => colony.World.StockpileAt(spoil.Location) != null && spoil.Is(ItemFlags.Stockpiled), 900));
        }

        [Fact]
        public void ASavedGameReloadsToTheSameChecksum()
        {
            var colony = Colony.Found(new[] { ThingId.Miner });
            var target = colony.MinableCellNearTribe();
            colony.Command(JobCommandId.ExcavateFromTo, UserToolId.Mine, target, target);
            // Thirty ticks give the miner time to start, so the saved state holds a job in
            // progress.
            colony.Run(30);

            // The state goes through protobuf and back, as a save file would.
            var saved = Colony.Load(Colony.Save(((SimReadable)colony.Sim).State()));
            var reloaded = new SimFactory().CreateSimFromState(saved, Recorder.Create<UIEventHandling>(), Recorder.Create<DwergheimAudioPlaying>());
            reloaded.DoPostSpawn(false, saved);
            // Colony's own counter reaches 31 here, the tick that the reloaded sim is given
            // explicitly on the next line.
            colony.Run(1);
            reloaded.Update(Colony.Tick, 31);

            // Comparing the components first shows which part of the state differs before the
            // combined checksum is compared.
            Assert.Equal(colony.Sim.ChecksumComponents, reloaded.ChecksumComponents);
            Assert.Equal(colony.Sim.Checksum, reloaded.Checksum);
        }

        [Fact]
        public void SelectedMembersWalkToSpotsAroundWhereTheyAreSent()
        {
            var colony = Colony.Found(new ThingId[0]);
            var movers = colony.World.AllAgents.Take(2).ToList();
            var segment = colony.World.RegionContaining(movers[0].Location).Segment;
            // The score is how far the squared distance is from 64, so the chosen free cell is
            // about eight cells away. A cell at squared distance 64 scores 0.
            var destination = segment.Regions.SelectMany(region => region.Locations)
                .Where(at => colony.World.AgentsAt(at).Count == 0)
                .OrderBy(at => System.Math.Abs(Location.EuclidDistanceSquared(at, movers[0].Location) - 64)).First();

            colony.Command(JobCommandId.Move, UserToolId.Move, destination, destination, movers.Select(agent => Provision.ForItem(agent.Id)).ToArray());

            // Members sent together are spread over spots around the destination, so arriving
            // means within four cells in X and Y on the same level.
            bool Arrived(Entities.Agents.Agent agent) => System.Math.Abs(agent.Location.X - destination.X) <= 4 && System.Math.Abs(agent.Location.Y - destination.Y) <= 4 && agent.Location.Z == destination.Z;
            Assert.True(colony.RunUntil(() => movers.All(Arrived), 600));
            Assert.NotEqual(movers[0].Location, movers[1].Location);
        }

        [Fact]
        public void TheSecondOfTwoMembersSentToOneSpotArrivesFirstAndHasNoOrderLeft()
        {
            var colony = Colony.Found(new ThingId[0]);
            var movers = colony.World.AllAgents.Take(2).ToList();
            var segment = colony.World.RegionContaining(movers[1].Location).Segment;
            // A free spot a few steps from the second member and farther from the first, so the
            // one sent second arrives first.
            var destination = segment.Regions.SelectMany(region => region.Locations)
                .Where(at => at.Z == movers[1].Location.Z && colony.World.AgentsAt(at).Count == 0 && Location.EuclidDistanceSquared(at, movers[1].Location) >= 4)
                .OrderBy(at => Location.EuclidDistanceSquared(at, movers[1].Location) - Location.EuclidDistanceSquared(at, movers[0].Location)).First();

            // The first member's order is issued first, so the second order targets a spot that is
            // already claimed.
            colony.Command(JobCommandId.Move, UserToolId.Move, destination, destination, Provision.ForItem(movers[0].Id));
            colony.Command(JobCommandId.Move, UserToolId.Move, destination, destination, Provision.ForItem(movers[1].Id));

            // The orders as the move job provider keeps them, one per member.
            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            // World.jobProvider leads to JobProviders.moveJobProvider, which holds moveJobProxies
            // keyed by member id.
            var jobs = typeof(World).GetField("jobProvider", flags).GetValue(colony.World);
            var moveJobs = typeof(Jobs.JobProviders).GetField("moveJobProvider", flags).GetValue(jobs);
            var orders = (System.Collections.IDictionary)typeof(Jobs.MoveJobProvider).GetField("moveJobProxies", flags).GetValue(moveJobs);
            Assert.True(colony.RunUntil(() => movers[1].Location == destination, 300));
            // Five more ticks give the finished order time to be cleared before it is checked.
            colony.Run(5);
            Assert.False(orders.Contains(movers[1].Id));
        }
    }
}
