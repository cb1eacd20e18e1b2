/*
 * Volume tool whose finished drag sends a RemoveJobsFromTo command over the dragged box with no
 * provisions; its base is given 64 where the other volume tools give 16.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;

namespace Fentato.Dwergheim.Client.UserTools
{
    class RemoveJobsTool : VolumeTool
    {
        public RemoveJobsTool(DwergheimClient client, UIEventHandling ui) :
            base(UserToolId.RemoveJobs, client, ui, Tile.InvisibleToolExcavate, ColorPalette.Blue, 64)
        {
        }

        protected override void CompleteVolume(Location from, Location to)
        {
            var cmd = new JobCommand
            {
                Cmd = JobCommandId.RemoveJobsFromTo,
                LocationFrom = new ProtoLocation(from),
                LocationTo = new ProtoLocation(to),
                Tool = toolId,
            };
            client.HandleJobCommand(cmd);
        }
    }
}
