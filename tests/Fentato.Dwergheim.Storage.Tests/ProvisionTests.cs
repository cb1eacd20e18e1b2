/*
 * Checks which item, material and flag combinations meet a Provision, and that provisions compare
 * by value and survive serializing a JobCommand.
 */
using Fentato.Dwergheim.Models;

using Xunit;

namespace Fentato.Dwergheim.Storage.Tests
{
    public class ProvisionTests
    {
        /// <summary>
        /// Each row gives a provision, a candidate's item, material, item flags and material flags,
        /// then the expected result. An item-only provision ignores material, while an item with a
        /// material needs both to match. A tool provision is met if any of its flags is on the
        /// item, as mining or chopping is met by chopping. Material flags work the same way, and
        /// Anything meets any candidate.
        /// </summary>
        public static TheoryData<Provision, ThingId, ThingId, ItemFlags, MaterialFlags, bool> Cases => new TheoryData<Provision, ThingId, ThingId, ItemFlags, MaterialFlags, bool>
        {
            { Provision.ForItem(ThingId.Axe), ThingId.Axe, ThingId.Copper, ItemFlags.None, MaterialFlags.None, true },
            { Provision.ForItem(ThingId.Axe), ThingId.Pick, ThingId.Copper, ItemFlags.None, MaterialFlags.None, false },
            { new Provision(ThingId.Axe, ThingId.Copper), ThingId.Axe, ThingId.Tin, ItemFlags.None, MaterialFlags.None, false },
            { Provision.ForMaterial(ThingId.Copper), ThingId.Pick, ThingId.Copper, ItemFlags.None, MaterialFlags.None, true },
            { Provision.ForTool(ItemFlags.MiningTool | ItemFlags.ChoppingTool), ThingId.Axe, ThingId.Copper, ItemFlags.ChoppingTool, MaterialFlags.None, true },
            { Provision.ForTool(ItemFlags.MiningTool), ThingId.Axe, ThingId.Copper, ItemFlags.ChoppingTool, MaterialFlags.None, false },
            { new Provision(MaterialFlags.Stone | MaterialFlags.Metal), ThingId.Pick, ThingId.Copper, ItemFlags.None, MaterialFlags.Metal, true },
            { new Provision(MaterialFlags.Wood), ThingId.Pick, ThingId.Copper, ItemFlags.None, MaterialFlags.Metal, false },
            { Provision.Anything, ThingId.Pick, ThingId.Copper, ItemFlags.None, MaterialFlags.None, true },
        };

        [Theory]
        [MemberData(nameof(Cases))]
        public void IsMetByEverySetPart(Provision provision, ThingId item, ThingId material, ItemFlags itemFlags, MaterialFlags materialFlags, bool isMet)
        {
            // The creature argument is Nothing for every row.
            Assert.Equal(isMet, provision.IsMetBy(item, material, itemFlags, materialFlags, ThingId.Nothing));
        }

        [Fact]
        public void ProvisionsAreKeysByValueAndSurviveACommand()
        {
            var command = new JobCommand { Cmd = JobCommandId.Build, TribeId = "peer" };
            command.Provisions.Add(Provision.Hazard(ThingId.Copper));

            // The copying constructor sets the tribe to "other" and the tick to 12. The result is
            // serialized and read back.
            var sent = SimpleSerializer.Deserialize<JobCommand>(SimpleSerializer.Serialize(new JobCommand(command, "other", 12)));

            // Assert.Equal here depends on Provision's value equality, since the deserialized
            // instance is a different object.
            Assert.Equal(Provision.Hazard(ThingId.Copper), sent.Provisions[0]);
            Assert.Equal(ThingId.Hazard, sent.Provisions[0].Item);
            Assert.Equal("other", sent.TribeId);
            Assert.Equal(12ul, sent.TickToExecuteOn);
        }
    }
}
