/*
 * Volume tool that sends a BuildStairsFromTo job with one raw provision of the chosen material. A
 * drag that stays on one level is stretched down one level, or up at level zero. In side view,
 * moving vertically while pressed shifts the camera level, so the drag can reach other depths.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;

namespace Fentato.Dwergheim.Client.UserTools
{
    class StairsTool : VolumeTool
    {
        private int yAltDragpointStart;

        public StairsTool(UserToolId toolId, ThingId userDetail, Tile tile, DwergheimClient client, UIEventHandling ui) :
            base(toolId, client, ui, tile, ColorPalette.Blue, 16)
        {
            Material = userDetail;
        }

        internal override void HandleCursorMove(Location to, System.Drawing.Point cursor)
        {
            base.HandleCursorMove(to, cursor);

            if (isAltPressed && client.ViewAxis == ViewAxis.Side)
            {
                // Each Y step moves the camera level by the opposite amount and resets the
                // reference point. Example: Y going from 10 to 12 calls MoveCameraLevelBy(-2).
                var diff = to.Y - yAltDragpointStart;
                if (diff != 0)
                {
                    client.MoveCameraLevelBy(-diff);
                    yAltDragpointStart = to.Y;
                }
            }
        }

        internal override void HandleAltPress(Location at)
        {
            base.HandleAltPress(at);
            yAltDragpointStart = at.Y;
        }

        protected override void CompleteVolume(Location from, Location to)
        {
            // Example: a drag at Z 0 in a world of depth 10 becomes Z 0 to Z 1. With depth 1
            // neither branch applies, so to is unchanged but the message is still shown.
            if (from.Z == to.Z)
            {
                var levelsAdjusted = "Stairs extended to level ";
                if (to.Z > 0)
                {
                    to = to.Below();
                    levelsAdjusted += "below.";
                }
                else if (to.Z < client.WorldSize.Depth - 1)
                {
                    to = to.Above();
                    levelsAdjusted += "above.";
                }
                ui.ShowMessage(UserMessage.Prompt, levelsAdjusted);
            }

            var cmd = new JobCommand
            {
                Cmd = JobCommandId.BuildStairsFromTo,
                LocationFrom = new ProtoLocation(from),
                LocationTo = new ProtoLocation(to),
                Tool = toolId,
            };
            cmd.Provisions.Add(new Provision(ItemFlags.Raw, Material));

            client.HandleJobCommand(cmd);
        }
    }
}
