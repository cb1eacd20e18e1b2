/*
 * Tests of members meeting their needs, animals moving, and fields following the seasons, each on
 * a freshly founded Colony. A need is raised in the prepare callback before the tribe spawns.
 * Items and buildings are added through world transactions, and each test waits with a bounded
 * RunUntil. The season test moves the world's private clock forward directly by reflection,
 * instead of ticking through a whole year.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Simulation.Entities.Buildings;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.Dwergheim.Simulation.Transactions.BuildingTransactions;
using Fentato.Dwergheim.Simulation.Transactions.FloraTransactions;
using Fentato.Dwergheim.Simulation.Transactions.ItemTransactions;
using Fentato.MathExtensions;
using Xunit;

namespace Fentato.Dwergheim.Simulation.Tests
{
    /// <summary>
    /// Single play left to run: members meet their needs from what lies around them and from
    /// each other, animals roam, and the seasons turn with their rules.
    /// </summary>
    public class NeedsTests
    {
        [Fact]
        public void HungryMembersCarryingNoFoodWalkToFruitOnTheGroundEatItAndLeaveItsSeeds()
        {
            var colony = Colony.Found(new ThingId[0], tribe =>
            {
                foreach (var need in tribe.Members.SelectMany(member => member.Needs).Where(need => need.Id == ThingId.NeedHunger))
                {
                    need.Value = FixedPoint.FromInt(179).RawValue;
                }
            });
            var start = colony.World.AllAgents.First().Location;
            // Takes the nearest cell in the first member's segment that is more than four cells
            // away (squared distance over 16), so members have to walk there.
            var fruitAt = colony.World.RegionContaining(start).Segment.Regions.SelectMany(region => region.Locations)
                .Where(at => Location.EuclidDistanceSquared(at, start) > 16).OrderBy(at => Location.EuclidDistanceSquared(at, start)).First();
            for (int i = 0; i < 4; i++)
            {
                colony.World.AddItemTransaction(new AddItem(new Item(ItemState.MakeItem(ThingId.Fruit, ThingId.Blueberry)), fruitAt), null);
            }

            // Blueberry seeds appear only once a blueberry fruit has been eaten, since no seeds
            // are placed by the test.
            bool AnySeedsLeft() => colony.World.ItemLocations.SelectMany(at => colony.World.ItemsAt(at)).Any(item => item.Id == ThingId.Seeds && item.Material == ThingId.Blueberry);
            Assert.True(colony.RunUntil(AnySeedsLeft, 600));
            Assert.Contains(colony.World.AllAgents, member => member.Hunger < Need.Normal);
        }

        [Fact]
        public void AMemberLongingForCompanyTalksWithAnotherUntilContent()
        {
            string lonely = null;
            var colony = Colony.Found(new ThingId[0], tribe =>
            {
                // The name is captured before spawning so the same member can be found among the
                // spawned agents.
                lonely = tribe.Members[0].EntityState.Name;
                tribe.Members[0].Needs.Single(need => need.Id == ThingId.NeedSocialising).Value = FixedPoint.FromInt(179).RawValue;
            });
            var member = colony.World.AllAgents.Single(agent => agent.Name == lonely);

            Assert.True(colony.RunUntil(() => member.SocialNeed < Need.Normal, 300));
        }

        /// <summary>
        /// Keys by unique id, so each animal is compared with its own later location.
        /// </summary>
        private static Dictionary<string, Location> AnimalsWhere(Colony colony) =>
            ((SimReadable)colony.Sim).State().World.Fauna.Animals.ToDictionary(animal => animal.UniqueId, animal => new Location(animal.EntityState.Location));

        [Fact]
        public void AnimalsOfTheGeneratedWorldRoamAsTicksPass()
        {
            var colony = Colony.Found(new ThingId[0]);
            var before = AnimalsWhere(colony);

            colony.Run(500);

            var after = AnimalsWhere(colony);
            // Only X and Y are compared. Animals missing from the later snapshot are skipped, and
            // one moved animal is enough.
            Assert.Contains(before, animal => after.TryGetValue(animal.Key, out var now) && (now.X != animal.Value.X || now.Y != animal.Value.Y));
        }

        /// <summary>
        /// A deer (no predator) set upon runs from its attacker.
        /// </summary>
        [Fact]
        public void ADeerSetUponRunsFromItsAttacker()
        {
            var colony = Colony.Found(new ThingId[0]);
            // Takes the first deer's location from the state, then the live animal standing there.
            // First throws if the world has no deer.
            var deer = colony.World.AnimalAt(((SimReadable)colony.Sim).State().World.Fauna.Animals.Where(animal => animal.EntityState.Id == ThingId.Deer).Select(animal => new Location(animal.EntityState.Location)).First());
            var attacker = colony.World.AllAgents.First();
            var distance = Location.EuclidDistanceSquared(deer.Location, attacker.Location);

            deer.SignalUnderMeleeAttack(attacker, colony.World);

            // Distances are compared squared, which keeps the same order as plain distances.
            Assert.True(colony.RunUntil(() => Location.EuclidDistanceSquared(deer.Location, attacker.Location) > distance, 100));
        }

        /// <summary>
        /// A field lies fallow on the last afternoon of winter; set on to the year's last seconds,
        /// the date runs into the next year's spring, when the field sows itself with its crop.
        /// </summary>
        [Fact]
        public void AFieldLiesFallowInWinterAndIsSownWhenTheSeasonTurnsToSpring()
        {
            var colony = Colony.Found(new[] { ThingId.Farmer }, tribe =>
            {
                foreach (var member in tribe.Members)
                {
                    member.Items.Add(ItemState.MakeItem(ThingId.Spade, ThingId.Oak));
                    member.Items.Add(ItemState.MakeItem(ThingId.Seeds, ThingId.Potato));
                }
            });
            var start = colony.World.AllAgents.First().Location;
            var field = colony.World.RegionContaining(start).Segment.Regions.SelectMany(region => region.Locations)
                .Where(at => colony.World.ToolCanBeUsed(UserToolId.FarmRemove, at, ThingId.FieldDirt, at, at) && colony.World.BuildingAt(at) == null && colony.World.AllAgents.All(agent => Location.EuclidDistanceSquared(agent.Location, at) > 4))
                .OrderBy(at => Location.EuclidDistanceSquared(at, start)).First();
            // The world's private clock is advanced directly, so no simulation ticks run
            // meanwhile.
            var time = (DwergTime)typeof(World).GetField("time", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(colony.World);
            // Whole periods are added until the date reaches winter's last day,
            // DwergDate.SeasonDurationInDays.
            while (colony.World.DateTime.Date.Season != Season.Winter || colony.World.DateTime.Date.Day < DwergDate.SeasonDurationInDays)
            {
                time.Update(DwergDateTime.PeriodDuration);
            }
            time.Update(DwergDateTime.MiddayEnd);
            // Any plant on the cell is removed first, so the only plant that can appear later is
            // the field's own crop.
            colony.World.AddFloraTransaction(new RemoveAnyPlant(field), null);
            colony.World.AddBuildingTransaction(new AddBuilding(Building.Construct(Colony.Peer, ThingId.Field, field, ThingId.Loam, ThingId.Potato)), null);
            colony.Run(1);

            // The field must stay empty for 600 ticks on the last afternoon of winter.
            Assert.False(colony.RunUntil(() => colony.World.PlantAt(field) != null, 600));
            // Moves the clock to ten units before the period ends. Two hundred ticks of 0.1 then
            // cover twenty units, enough to cross into spring.
            time.Update(DwergDateTime.PeriodDuration - colony.World.DateTime.Time - FixedPoint.FromInt(10));
            Assert.True(colony.RunUntil(() => colony.World.DateTime.Date.Season == Season.Spring, 200));
            // Year 1 confirms that the turn into spring came from the first winter reached by the
            // loop.
            Assert.Equal(1, colony.World.DateTime.Date.Year);
            Assert.True(colony.RunUntil(() => colony.World.PlantAt(field)?.BaseMaterial == ThingId.Potato, 600));
        }
    }
}
