/*
 * Sets up a small colony with chosen professions and starting items, sends job commands shaped
 * like the ones the player's tools and panels send, then runs the sim until a condition holds
 * within a tick budget and asserts on the result. Locations come from searches over the first
 * member's segment, nearest first, away from the other members. Items are placed on the ground
 * through item transactions. The tests use Colony.Found, Command, Run and RunUntil, and assert on
 * the bool that RunUntil returns, so a budget that is too small fails the test. Door buttons are
 * driven through a local controller that stamps the tribe id on each command before the sim gets
 * it.
 */
using System.Linq;
using System.Reflection;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Simulation.Entities.Buildings;
using Fentato.Dwergheim.Simulation.Entities.Flora;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.Dwergheim.Simulation.Transactions.BuildingTransactions;
using Fentato.Dwergheim.Simulation.Transactions.ItemTransactions;
using Fentato.MathExtensions;
using Xunit;

namespace Fentato.Dwergheim.Simulation.Tests
{
    /// <summary>
    /// The player's farm, door, tree, stairs, pit and workshop tools, and the needs agents act on.
    /// </summary>
    public class ToolJobTests
    {
        /// <summary>
        /// Nearest first from the first member: a cell in the members' segment the tool may be used
        /// on for the building, a few steps clear of the crowd of members.
        /// </summary>
        internal static Location SpotNearTribe(Colony colony, UserToolId tool, ThingId building)
        {
            // The search covers only the regions of the segment that holds the first member's
            // cell, and distances are measured from that cell.
            var start = colony.World.AllAgents.First().Location;
            // A cell passes when the tool accepts it as both the from and the to of the drag and
            // its squared distance to every agent is over 4. An agent two cells away in a straight
            // line (squared distance 4) rules the cell out; one at (2,1) (squared distance 5) does
            // not. First throws if no cell passes.
            return colony.World.RegionContaining(start).Segment.Regions.SelectMany(region => region.Locations)
                .Where(at => colony.World.ToolCanBeUsed(tool, at, building, at, at) && colony.World.AllAgents.All(agent => Location.EuclidDistanceSquared(agent.Location, at) > 4))
                .OrderBy(at => Location.EuclidDistanceSquared(at, start)).First();
        }

        /// <summary>
        /// A farmer turns a cell into a field, sows potato seeds in it, and later harvests the ripe
        /// crop into a potato tuber.
        /// </summary>
        [Fact]
        public void AFieldIsPloughedSownGrownAndHarvested()
        {
            // The setup callback gives each member the spade, the shears and the potato seeds that
            // the field jobs consume.
            var colony = Colony.Found(new[] { ThingId.Farmer }, tribe =>
            {
                foreach (var member in tribe.Members)
                {
                    member.Items.Add(ItemState.MakeItem(ThingId.Spade, ThingId.Oak));
                    member.Items.Add(ItemState.MakeItem(ThingId.Shears, ThingId.Iron));
                    member.Items.Add(ItemState.MakeItem(ThingId.Seeds, ThingId.Potato));
                }
            });
            // The cell is chosen by whether the farm tool may place field dirt on it, so the build
            // command below is accepted.
            var field = SpotNearTribe(colony, UserToolId.FarmRemove, ThingId.FieldDirt);

            // As the farm tool sends it over bare soil: the field, two spare provisions and the seeds.
            colony.Command(JobCommandId.BuildFromTo, UserToolId.FarmRemove, field, field,
                Provision.ForItem(ThingId.FieldDirt), new Provision(ItemFlags.Raw, ThingId.Hole), new Provision(ItemFlags.Raw, ThingId.Hole), new Provision(ThingId.Seeds, ThingId.Potato));
            // Only the field needs to exist here; the sowing is a separate command.
            Assert.True(colony.RunUntil(() => colony.Sim.IsFieldAt(field), 900));

            // Then over the field: sow it (the field also sows itself in spring).
            colony.Command(JobCommandId.HarvestFromTo, UserToolId.Cut, field, field, new Provision(ThingId.Seeds, ThingId.Potato));
            Assert.True(colony.RunUntil(() => colony.World.PlantAt(field) != null, 900));
            var crop = colony.World.PlantAt(field);
            // The new plant's base material comes from the seeds' material.
            Assert.Equal(ThingId.Potato, crop.BaseMaterial);

            // A second short of ripe, it ripens in the sim; then the harvest tool is used on it.
            typeof(Plant).GetField("ageInDays", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(crop, FixedPoint.FromInt(PlantTemplate.Templates[ThingId.Potato].MaturationAge - 1));
            typeof(Plant).GetField("partOfDayAge", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(crop, DwergDateTime.PeriodDuration - FixedPoint.One);
            // A budget of only 30 ticks means ripening has to come from the ages set above, not
            // from ordinary growth.
            Assert.True(colony.RunUntil(() => colony.Sim.IsHarvestablePlantAt(field), 30));
            colony.Command(JobCommandId.HarvestFromTo, UserToolId.Harvest, field, field);

            // A finished harvest removes the plant and leaves a potato tuber on the cell.
            Assert.True(colony.RunUntil(() => colony.World.PlantAt(field) == null, 900));
            Assert.Contains(colony.World.ItemsAt(field), item => item.Id == ThingId.Tuber && item.Material == ThingId.Potato);
        }

        /// <summary>
        /// A forester chops a wild tree that drops seeds, and a farmer sows those seeds as a tree
        /// crop in a new field.
        /// </summary>
        [Fact]
        public void SeedsFromAChoppedWildTreeAreSownAsATreeCropOfTheFarmTool()
        {
            var colony = Colony.Found(new[] { ThingId.Forester, ThingId.Farmer }, tribe =>
            {
                foreach (var member in tribe.Members)
                {
                    member.Items.Add(ItemState.MakeItem(ThingId.Spade, ThingId.Oak));
                }
            });
            var start = colony.World.AllAgents.First().Location;
            // Only choppable trees whose three-bit pseudo-random value at the cell, keyed by the
            // tree's material byte, is at most 3 are kept. The test then expects seeds among the
            // dropped items, and First below throws if there are none.
            var tree = colony.World.RegionContaining(start).Segment.Regions.SelectMany(region => region.Locations)
                .Where(at => colony.World.PlantAt(at)?.CanBeChopped() == true && at.ThreeBitPseudoRandom((byte)colony.World.PlantAt(at).BaseMaterial) <= 3
                    && colony.World.ToolCanBeUsed(UserToolId.Harvest, at, ThingId.None, at, at))
                .OrderBy(at => Location.EuclidDistanceSquared(at, start)).First();
            colony.Command(JobCommandId.HarvestFromTo, UserToolId.Harvest, tree, tree);
            Assert.True(colony.RunUntil(() => colony.World.AnyItemsAt(tree), 900));

            // The farm tool offers pine and oak as tree crops.
            var crop = colony.World.ItemsAt(tree).First(item => item.Id == ThingId.Seeds).Material;
            // The seed material has to be one the farm tool offers as a crop, or the field command
            // below would not stand for a real tool use.
            Assert.Contains(crop, new[] { ThingId.MATERIAL_PINE, ThingId.MATERIAL_OAK });
            var field = SpotNearTribe(colony, UserToolId.FarmRemove, ThingId.FieldDirt);
            colony.Command(JobCommandId.BuildFromTo, UserToolId.FarmRemove, field, field,
                Provision.ForItem(ThingId.FieldDirt), new Provision(ItemFlags.Raw, ThingId.Hole), new Provision(ItemFlags.Raw, ThingId.Hole), new Provision(ThingId.Seeds, crop));
            Assert.True(colony.RunUntil(() => colony.Sim.IsFieldAt(field), 900));
            colony.Command(JobCommandId.HarvestFromTo, UserToolId.Cut, field, field, new Provision(ThingId.Seeds, crop));
            // The larger budget of 1800 covers building the field, sowing it and the plant
            // appearing.
            Assert.True(colony.RunUntil(() => colony.World.PlantAt(field)?.BaseMaterial == crop, 1800));
        }

        /// <summary>
        /// The game's controller: stamps the local tribe on each command and hands it to the sim.
        /// </summary>
        private sealed class Controller : GameControlling
        {
            /// <summary>
            /// The sim that receives every forwarded command.
            /// </summary>
            private readonly SimUpdating sim;

            internal Controller(SimUpdating sim) => this.sim = sim;

            public void HandleJobCommand(JobCommand command)
            {
                // Overwrites whatever tribe the button put on the command, so it always acts for
                // the test's tribe.
                command.TribeId = Colony.Peer;
                sim.HandleJobCommand(command, true, null);
            }

            /// <summary>
            /// The door buttons need neither pausing nor single-stepping, so these do nothing.
            /// </summary>
            public void TogglePause() { }

            public void AdvanceGameOneTick() { }
        }

        /// <summary>
        /// A door's context buttons lock it and then unlock it, and its walkable flag follows the
        /// lock.
        /// </summary>
        [Fact]
        public void ADoorsButtonsLockAndUnlockIt()
        {
            var colony = Colony.Found(new ThingId[0]);
            // Any cell the move tool accepts will do, because the door is added directly instead
            // of by a build job.
            var at = SpotNearTribe(colony, UserToolId.Move, ThingId.None);
            colony.World.AddBuildingTransaction(new AddBuilding(Building.Construct(Colony.Peer, ThingId.Door, at, ThingId.Granite)), null);
            // One tick is run so the added building is in the world before its context display is
            // asked for.
            colony.Run(1);
            var controller = new Controller(colony.Sim);

            // Lock comes first and unlock second, so the second pass also shows that a lock can be
            // undone.
            foreach (var (button, state) in new[] { ("Lock Door", ThingId.DoorLocked), ("Unlock Door", ThingId.DoorUnlocked) })
            {
                // Single throws unless exactly one button has this tooltip. The button gets a
                // recording proxy in place of the real UI handler.
                colony.Sim.ContextDisplay(at, controller).Buttons.Single(b => b.ToolTipMessage == button).Action(Recorder.Create<UIEventHandling>());
                colony.Run(1);
                Assert.Equal(state, colony.World.DoorStateAt(at, Colony.Peer));
                // The cell is walkable only while the door is unlocked.
                Assert.Equal(state == ThingId.DoorUnlocked, (colony.Sim.TerrainFlagsAt(at) & TerrainFlags.Walkable) != TerrainFlags.None);
            }
        }

        /// <summary>
        /// Members who start thirsty and hungry drink from the river and eat the bread they carry
        /// until both needs are below normal.
        /// </summary>
        [Fact]
        public void ThirstyHungryMembersDrinkAtTheRiverAndEatWhatTheyCarry()
        {
            var colony = Colony.Found(new ThingId[0], tribe =>
            {
                foreach (var member in tribe.Members)
                {
                    member.Items.Add(ItemState.MakeItem(ThingId.Bread, ThingId.Oat));
                    foreach (var need in member.Needs.Where(need => need.Id == ThingId.NeedThirst || need.Id == ThingId.NeedHunger))
                    {
                        // The setup callback puts both needs at 179 in fixed-point raw form, which
                        // is high enough that the members act on them.
                        need.Value = FixedPoint.FromInt(179).RawValue;
                    }
                }
            });
            var members = colony.World.AllAgents.ToList();

            // Each member has to bring both needs below Need.Normal within 900 ticks.
            Assert.True(colony.RunUntil(() => members.All(member => member.Thirst < Need.Normal && member.Hunger < Need.Normal), 900));
        }

        /// <summary>
        /// Lays the items on the ground where the first member stands, as if hauled there.
        /// </summary>
        internal static void Supply(Colony colony, ThingId item, ThingId material, int count)
        {
            var at = colony.World.AllAgents.First().Location;
            for (int i = 0; i < count; i++)
            {
                // Each item is added through its own transaction, so count items of the same kind
                // end up on one cell.
                colony.World.AddItemTransaction(new AddItem(new Item(ItemState.MakeItem(item, material)), at), null);
            }
            // One tick is run so the added items are in the world before the next command.
            colony.Run(1);
        }

        /// <summary>
        /// A forester chops a tree marked with the harvest tool; only timber and seeds are left on
        /// its cell, and the plant stays there but can no longer be chopped.
        /// </summary>
        [Fact]
        public void ATreeMarkedForHarvestIsChoppedForItsWood()
        {
            var colony = Colony.Found(new[] { ThingId.Forester });
            var start = colony.World.AllAgents.First().Location;
            var tree = colony.World.RegionContaining(start).Segment.Regions.SelectMany(region => region.Locations)
                .Where(at => colony.World.PlantAt(at)?.CanBeChopped() == true && colony.World.ToolCanBeUsed(UserToolId.Harvest, at, ThingId.None, at, at))
                .OrderBy(at => Location.EuclidDistanceSquared(at, start)).First();

            colony.Command(JobCommandId.HarvestFromTo, UserToolId.Harvest, tree, tree);

            Assert.True(colony.RunUntil(() => colony.World.AnyItemsAt(tree), 900));
            Assert.All(colony.World.ItemsAt(tree), item => Assert.Contains(item.Id, new[] { ThingId.Timber, ThingId.Seeds }));
            // PlantAt must still return a plant here, or the call throws; chopping leaves the
            // plant in place.
            Assert.False(colony.World.PlantAt(tree).CanBeChopped());
        }

        /// <summary>
        /// A miner and a builder dig and build stairs between two levels, and a later mine command
        /// on the top flight removes both flights.
        /// </summary>
        [Fact]
        public void StairsAreDugAndBuiltBetweenTwoLevelsThenBothAreRemoved()
        {
            var colony = Colony.Found(new[] { ThingId.Miner, ThingId.Builder });
            var start = colony.World.AllAgents.First().Location;
            // The top cell is on the members' level, holds no building or plant, lies over solid
            // ground and is clear of members.
            var top = colony.World.RegionContaining(start).Segment.Regions.SelectMany(region => region.Locations)
                .Where(at => at.Z == start.Z && colony.World.BuildingAt(at) == null && colony.World.PlantAt(at) == null && colony.IsSolid(at.Below())
                    && colony.World.AllAgents.All(agent => Location.EuclidDistanceSquared(agent.Location, at) > 4))
                .OrderBy(at => Location.EuclidDistanceSquared(at, start)).First();
            var bottom = top.Below();
            // The rubble supplied and the stairs material both use the ground material of the
            // lower level.
            var material = colony.World.GroundMaterialAt(bottom);
            Supply(colony, ThingId.Rubble, material, 2);

            // As the stairs tool sends it: the two levels and the chosen material.
            colony.Command(JobCommandId.BuildStairsFromTo, UserToolId.STAIRS, top, bottom, new Provision(ItemFlags.Raw, material));
            Assert.True(colony.RunUntil(() => colony.World.BuildingAt(top)?.Id == ThingId.StairsDown && colony.World.BuildingAt(bottom)?.Id == ThingId.StairsUp, 1200));
            // The finished stairs connect the two levels: the top cell can be reached from beside
            // the bottom cell.
            Assert.Contains(top, colony.World.FindAccessibleLocationsAdjacentTo(bottom));

            // As the mine tool over the top flight sends it: that level only.
            colony.Command(JobCommandId.ExcavateFromTo, UserToolId.ZONE_HOLLOW, top, top);
            // The command covers only the top level, yet both flights have to go.
            Assert.True(colony.RunUntil(() => colony.World.BuildingAt(top) == null && colony.World.BuildingAt(bottom) == null, 1200));
        }

        /// <summary>
        /// A builder's wall site is taken by a sleeping member; the sleeper is asked to move and
        /// the wall is built.
        /// </summary>
        [Fact]
        public void ABuilderAsksAMemberAsleepOnTheSiteOfAWallToMakeWay()
        {
            // Only the second member gets the high sleep need, so exactly one agent sleeps and
            // Single below does not throw.
            var colony = Colony.Found(new[] { ThingId.Builder }, tribe => tribe.Members[1].Needs.Single(need => need.Id == ThingId.NeedSleeping).Value = FixedPoint.FromInt(179).RawValue);
            Assert.True(colony.RunUntil(() => colony.World.AllAgents.Any(agent => agent.IsSleeping), 600));
            var sleeper = colony.World.AllAgents.Single(agent => agent.IsSleeping);
            var site = sleeper.Location;
            var material = colony.World.GroundMaterialAt(site);
            // One provision for the wall item, then one raw provision in the site's ground
            // material for each entry that ForBuilding returns for a wall.
            var wall = new[] { Provision.ForItem(ThingId.Wall) }.Concat(Provision.ForBuilding(ThingId.Wall).Select(_ => new Provision(ItemFlags.Raw, material))).ToArray();
            // One rubble is laid for each provision in the list.
            Supply(colony, ThingId.Rubble, material, wall.Length);

            colony.Command(JobCommandId.BuildFromTo, UserToolId.Build, site, site, wall);

            Assert.True(colony.RunUntil(() => colony.World.BuildingAt(site)?.Id == ThingId.Wall, 900));
            // The sleeper has to have left the site for the wall to stand.
            Assert.NotEqual(site, sleeper.Location);
        }

        /// <summary>
        /// A miner digs a three by three pit two levels deep into a hillside, with a ramp down
        /// under the centre and a ramp up below that.
        /// </summary>
        [Fact]
        public void APitIsDugIntoAHillsideAsRampsAroundACentreTwoLevelsDeep()
        {
            var colony = Colony.Found(new[] { ThingId.Miner });
            var start = colony.World.AllAgents.First().Location;
            // Open ground on the hillside, with solid ground under the whole square.
            var centre = colony.World.RegionContaining(start).Segment.Regions.SelectMany(region => region.Locations)
                .Where(at => at.Z == start.Z && colony.World.BuildingAt(at) == null && colony.World.PlantAt(at) == null
                    && Enumerable.Range(-1, 3).All(dx => Enumerable.Range(-1, 3).All(dy => colony.IsSolid(new Location(at.X + dx, at.Y + dy, at.Z - 1)) && colony.World.BuildingAt(new Location(at.X + dx, at.Y + dy, at.Z)) == null))
                    && colony.World.AllAgents.All(agent => Location.EuclidDistanceSquared(agent.Location, at) > 8))
                .OrderBy(at => Location.EuclidDistanceSquared(at, start)).First();

            // As the pits tool sends it: a three by three square, down two levels.
            colony.Command(JobCommandId.ExcavateFromTo, UserToolId.ZONE_MINE, new Location(centre.X - 1, centre.Y - 1, centre.Z), new Location(centre.X + 1, centre.Y + 1, centre.Z - 2));

            // The ramps are checked one and two levels under the centre, matching the two-level
            // drag.
            Assert.True(colony.RunUntil(() => colony.World.BuildingAt(centre.Below())?.Id == ThingId.RampDown && colony.World.BuildingAt(centre.Below().Below())?.Id == ThingId.RampUp, 1500));
            // The level under the centre has been dug out.
            Assert.False(colony.IsSolid(centre.Below()));
        }

        /// <summary>
        /// A miner digs a pit on flat ground as ramps down at the edge over ramps up, with the
        /// centre dug open.
        /// </summary>
        [Fact]
        public void APitIsDugIntoFlatGroundAsRampsDownToRampsUpAroundAnOpenCentre()
        {
            var colony = Colony.Found(new[] { ThingId.Miner });
            var start = colony.World.AllAgents.First().Location;
            // Open ground on the flat, all nine cells over solid ground.
            var centre = colony.World.RegionContaining(start).Segment.Regions.SelectMany(region => region.Locations)
                .Where(at => at.Z == start.Z && Enumerable.Range(-1, 3).All(dx => Enumerable.Range(-1, 3).All(dy => !colony.IsSolid(new Location(at.X + dx, at.Y + dy, at.Z))
                    && colony.IsSolid(new Location(at.X + dx, at.Y + dy, at.Z - 1)) && colony.World.BuildingAt(new Location(at.X + dx, at.Y + dy, at.Z)) == null))
                    && colony.World.AllAgents.All(agent => Location.EuclidDistanceSquared(agent.Location, at) > 8))
                .OrderBy(at => Location.EuclidDistanceSquared(at, start)).First();
            // The middle cell on the west side of the square, where a ramp down is expected.
            var edge = new Location(centre.X - 1, centre.Y, centre.Z);

            // As the pits tool sends a flat drag: stretched one level down.
            colony.Command(JobCommandId.ExcavateFromTo, UserToolId.StairsUp, new Location(centre.X - 1, centre.Y - 1, centre.Z), new Location(centre.X + 1, centre.Y + 1, centre.Z - 1));

            // All three conditions have to hold together: a ramp down at the edge, a ramp up under
            // it, and an open cell under the centre.
            Assert.True(colony.RunUntil(() => colony.World.BuildingAt(edge)?.Id == ThingId.RampDown && colony.World.BuildingAt(edge.Below())?.Id == ThingId.RampUp && !colony.IsSolid(centre.Below()), 1500));
            // The centre cell on the top level is left as air.
            Assert.Equal(TerrainId.Air, LandConstants.IdFromLand(colony.World.LandAt(centre)));
        }

        /// <summary>
        /// A builder builds a masonry workshop; a queued slab is not crafted while the skill range
        /// excludes every worker, and is crafted once the range is widened.
        /// </summary>
        [Fact]
        public void AWorkshopIsBuiltThenCraftsWhatIsQueuedForItsSkillRange()
        {
            var colony = Colony.Found(new[] { ThingId.Builder, ThingId.Crafter });
            var start = colony.World.AllAgents.First().Location;
            // A local helper so all four cells of the footprint pass the same checks: the workshop
            // tool accepts the cell, there is no building, and no member is within squared
            // distance 4.
            bool IsFree(Location at) => colony.World.ToolCanBeUsed(UserToolId.Workshop, at, ThingId.WORKSHOP_MASONRY, at, at) && colony.World.BuildingAt(at) == null
                && colony.World.AllAgents.All(agent => Location.EuclidDistanceSquared(agent.Location, at) > 4);
            // The origin is chosen so that it and the cells to its east, south and south-east are
            // all free, giving a two by two footprint.
            var from = colony.World.RegionContaining(start).Segment.Regions.SelectMany(region => region.Locations)
                .Where(at => IsFree(at) && IsFree(at + new Location(1, 0, 0)) && IsFree(at + new Location(0, 1, 0)) && IsFree(at + new Location(1, 1, 0)))
                .OrderBy(at => Location.EuclidDistanceSquared(at, start)).First();
            // Seven granite rubble are laid for the build.
            Supply(colony, ThingId.Rubble, ThingId.Granite, 7);

            // As the workshop tool sends it: the footprint, the workshop and its material.
            var blueprint = new JobCommand { Cmd = JobCommandId.PlaceBlueprint, Tool = UserToolId.Workshop, TribeId = Colony.Peer, LocationFrom = new ProtoLocation(from), LocationTo = new ProtoLocation(from + new Location(1, 1, 0)), Workshop = new WorkshopState { Guid = "masons" } };
            blueprint.Provisions.Add(Provision.ForItem(ThingId.WORKSHOP_MASONRY));
            blueprint.Provisions.Add(new Provision(ItemFlags.Material, ThingId.Granite));
            // The blueprint is sent straight to the sim, and the workshop is named by its Guid,
            // which later commands reuse to reach it.
            colony.Sim.HandleJobCommand(blueprint, true, null);
            // Placing the blueprint is not enough; the workshop has to report itself as built.
            Assert.True(colony.RunUntil(() => colony.World.BuildingAt(from)?.Workshop?.IsBuilt == true, 1500));

            // As the workshop panel sends them: a skill range nobody meets, the queue, then the
            // whole range.
            var panel = new JobCommand { Cmd = JobCommandId.EditWorkshopSkill, Tool = UserToolId.Workshop, TribeId = Colony.Peer, Workshop = new WorkshopState { Guid = "masons", MinWorkerSkill = SkillLevel.Legendary, MaxWorkerSkill = SkillLevel.Legendary } };
            // With both ends of the range at Legendary, no member of this colony is allowed to
            // work at the workshop.
            colony.Sim.HandleJobCommand(panel, true, null);
            var slab = new WorkshopQueueItem { Count = 1, Item = ThingId.Slab };
            slab.Provisions.Add(new Provision(ThingId.Rubble, ThingId.Granite));
            var queue = new JobCommand { Cmd = JobCommandId.UpdateWorkshopQueue, Tool = UserToolId.Workshop, TribeId = Colony.Peer, Workshop = new WorkshopState { Guid = "masons" } };
            queue.Workshop.WorkQueues.Add(slab);
            colony.Sim.HandleJobCommand(queue, true, null);
            // The whole map is scanned, since the slab may be placed anywhere and not only on the
            // workshop's cells.
            bool IsCrafted() => colony.World.ItemLocations.SelectMany(at => colony.World.ItemsAt(at)).Any(item => item.Id == ThingId.Slab);
            // No slab may appear within 300 ticks while the range excludes everyone.
            Assert.False(colony.RunUntil(IsCrafted, 300));

            // The same command object is sent again with only the minimum lowered; the maximum
            // stays Legendary, so the range runs from Poor to Legendary.
            panel.Workshop.MinWorkerSkill = SkillLevel.Poor;
            colony.Sim.HandleJobCommand(panel, true, null);
            // Once the range is widened, the queued slab has to be crafted within 900 ticks.
            Assert.True(colony.RunUntil(IsCrafted, 900));
        }
    }
}
