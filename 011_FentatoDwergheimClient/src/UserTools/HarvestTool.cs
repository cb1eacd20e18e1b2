/*
 * Volume tool whose finished drag becomes a HarvestFromTo job over the dragged box, with no
 * provisions added.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;

namespace Fentato.Dwergheim.Client.UserTools
{
    class HarvestTool : VolumeTool
    {
        public HarvestTool(DwergheimClient client, UIEventHandling ui) :
            base(UserToolId.Harvest, client, ui, Tile.InvisibleToolExcavate, ColorPalette.Blue, 16)
        {
        }

        protected override void CompleteVolume(Location from, Location to)
        {
            // The chosen box is sent as is, with the tool id as Tool.
            var cmd = new JobCommand
            {
                Cmd = JobCommandId.HarvestFromTo,
                LocationFrom = new ProtoLocation(from),
                LocationTo = new ProtoLocation(to),
                Tool = toolId,
            };
            client.HandleJobCommand(cmd);
        }
    }
}
