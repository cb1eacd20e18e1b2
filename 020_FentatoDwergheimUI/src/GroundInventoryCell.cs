/*
 * An inventory row for a ground item that adds a pick-up button in column 9 only when the item
 * weighs less than maxPickupWeight. Pressing it builds a UseItem job with the PickUp tool. Its
 * provisions are the agent followed by the item's row index, and the job is handed to the
 * controller.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TexturePackerLoader;

namespace Fentato.Dwergheim.UI
{
    internal class GroundInventoryCell : InventoryCell
    {
        internal GroundInventoryCell(Rectangle frame, float[] columnWidthPortions, ItemDisplay item, int itemIndex, float maxPickupWeight, ControlTip controlTip, ThingId agentId, JobCommandHandling controller, Texture2D tileset, SpriteSheet uiTextureAtlas)
            : base(frame, columnWidthPortions, item, controlTip, tileset, uiTextureAtlas)
        {
            // Strictly less: an item weighing exactly the limit gets no button.
            if (item.WeightInKgs < maxPickupWeight)
            {
                var button = new Button(new Rectangle(0, 0, 32, 32), _ => SendPickUp(agentId, item.ItemState, itemIndex, controller));
                button.SetDefaultBackgrounds(uiTextureAtlas);
                button.SetForeground(uiTextureAtlas.Sprite("IconPickUp"));
                columns[9].AddChild(button);
            }
        }
        
        private void SendPickUp(ThingId agentId, ItemState item, int itemIndex, JobCommandHandling controller)
        {
            var jobCommand = new JobCommand { Cmd = JobCommandId.UseItem, Tool = UserToolId.PickUp };
            jobCommand.Provisions.Add(Provision.ForItem(agentId));
            // The row index is cast to ThingId, so the item is named by its position in the list
            // rather than by an id of its own.
            jobCommand.Provisions.Add(Provision.ForItem((ThingId) itemIndex));
            jobCommand.Item = item;
            controller.HandleJobCommand(jobCommand);
        }
    }
}
