/*
 * An inventory row for carried items. It adds an equip checkbox in column 9 for equipment items
 * and a drop button in column 10 for every item. Each control sends a UseItem job command to the
 * controller whose provisions start with the agent and the item's row index. Equip adds a third
 * provision choosing Equip or Unequip. After sending an equip command, the cell also sets or
 * clears the Equipped bit on the ItemState it holds.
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
    internal class InGameInventoryCell : InventoryCell
    {
        internal InGameInventoryCell(Rectangle frame, float[] columnWidthPortions, ItemDisplay item, int itemIndex, ControlTip controlTip, ThingId agentId, JobCommandHandling controller, Texture2D tileset, SpriteSheet uiTextureAtlas)
            : base(frame, columnWidthPortions, item, controlTip, tileset, uiTextureAtlas)
        {
            // Any overlap with the equipment flag mask qualifies; the checkbox starts checked when
            // the Equipped bit is set.
            if ((item.Flags & ItemFlagExtensions.EquipmentFlags) != 0)
            {
                var checkbox = new CheckBox { IsFocusable = false, IsChecked = (item.Flags & ItemFlags.Equipped) == ItemFlags.Equipped };
                // The lambda reads checkbox.IsChecked when the action runs rather than capturing
                // its initial value.
                checkbox.Action += _ => SendEquip(agentId, item.ItemState, itemIndex, checkbox.IsChecked, controller);
                columns[9].AddChild(checkbox);
            }

            var button = new Button(new Rectangle(0, 0, 32, 32), _ => SendDrop(agentId, item.ItemState, itemIndex, controller));
            button.SetDefaultBackgrounds(uiTextureAtlas);
            button.SetForeground(uiTextureAtlas.Sprite("IconDrop"));
            columns[10].AddChild(button);
        }

        private void SendEquip(ThingId agentId, ItemState item, int itemIndex, bool isEquipping, JobCommandHandling controller)
        {
            var jobCommand = new JobCommand { Cmd = JobCommandId.UseItem, Tool = UserToolId.Equip };
            jobCommand.Provisions.Add(Provision.ForItem(agentId));
            jobCommand.Provisions.Add(Provision.ForItem((ThingId) itemIndex));
            jobCommand.Provisions.Add(isEquipping ? Provision.ForItem(ThingId.Equip) : Provision.ForItem(ThingId.Unequip));
            jobCommand.Item = item;
            controller.HandleJobCommand(jobCommand);

            if (isEquipping)
            {
                // Mirrors the request into the local ItemState flags, which are handled as a
                // 64-bit mask.
                item.Flags |=  (ulong) ItemFlags.Equipped;
            }
            else
            {
                item.Flags &= ~(ulong) ItemFlags.Equipped;
            }
        }

        private void SendDrop(ThingId agentId, ItemState item, int itemIndex, JobCommandHandling controller)
        {
            var jobCommand = new JobCommand { Cmd = JobCommandId.UseItem, Tool = UserToolId.Drop };
            jobCommand.Provisions.Add(Provision.ForItem(agentId));
            jobCommand.Provisions.Add(Provision.ForItem((ThingId) itemIndex));
            jobCommand.Item = item;
            controller.HandleJobCommand(jobCommand);
        }
    }
}
