/*
 * Builds one workshop row for a craftable item: a "<" button and the item's name side by side,
 * above a vertical stack of drop-downs, one per part of the item. Each drop-down lists its part's
 * options by material name or by subtype name, depending on the part's variant. Pressing the
 * button reads each drop-down's selected index and maps it back to the matching option. It then
 * sends the item and those chosen provisions to the workshop's work queue. HideDropDowns lets the
 * owner close the lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Fentato.MonoGameUI.LayoutStrategies;
using Microsoft.Xna.Framework;
using TexturePackerLoader;

namespace Fentato.Dwergheim.UI
{
    internal class CraftableItemCell : Layout
    {
        private const int Spacing = 4;
        private const int ButtonSize = 32;
        private const int MaterialsDropDownWidth = 100;
        private readonly SpriteSheet uiTextureAtlas;
        /// <summary>
        /// Filled in the constructor in the same order as item.Parts; AddItemToWorkQueue relies on
        /// that index match to find each part's drop-down.
        /// </summary>
        private readonly List<DropDown> optionDropDowns = new List<DropDown>();

        internal CraftableItemCell(Point size, CraftableItem item, WorkshopPanel workshop, SpriteSheet uiTextureAtlas)
            : base(new Rectangle(Point.Zero, size), new FormLayoutStrategy())
        {
            this.uiTextureAtlas = uiTextureAtlas;

            var container = new LinearLayout(Orientation.Horizontal, Spacing);
            var buttonFrame = new Rectangle(0, 0, ButtonSize, ButtonSize);
            Button button = CreateButton(buttonFrame, _ => AddItemToWorkQueue(workshop, item), "<");
            var nameLabel = new Label(item.Item.NameOf(), InformationFont);
            container.AddChildren(button, nameLabel);
            nameLabel.CenterYInParent();

            var dropDowns = new LinearLayout(Orientation.Vertical, 0);
            var dropDownSubFrame = new Rectangle(0, 0, MaterialsDropDownWidth, ButtonSize);

            foreach (CraftableItemPart part in item.Parts) {
                // Material parts are named by provision.Material and every other variant by
                // provision.SubType, so the same Provision type can back both kinds of list.
                Func<Provision, ThingId> thingIdFunc = part.Variant == ProvisionVariant.Material
                    ? (Func<Provision, ThingId>) (provision => provision.Material)
                    : provision => provision.SubType;
                
                var dropDown = new DropDown(dropDownSubFrame, part.Options.Select(provision => thingIdFunc(provision).NameOf()).ToList(), workshop);
                optionDropDowns.Add(dropDown);
            }

            dropDowns.AddChildren(optionDropDowns);

            AddChildren(container, dropDowns);
        }

        internal void HideDropDowns()
        {
            foreach (DropDown dropDown in optionDropDowns)
            {
                dropDown.HideDropDown();
            }
        }

        private void AddItemToWorkQueue(WorkshopPanel workshop, CraftableItem item)
        {
            var index = 0;
            var chosenParts = new List<Provision>();
            foreach (CraftableItemPart part in item.Parts)
            {
                // SelectedIndex is used directly to index part.Options, so it must lie within that
                // list; the drop-down's entries were built from the same Options in the same
                // order, which keeps positions aligned.
                var dropDownSelectedIndex = optionDropDowns[index].SelectedIndex;
                chosenParts.Add(part.Options[dropDownSelectedIndex]);
                index++;
            }

            workshop.AddItemToWorkQueue(item.Item, chosenParts);
        }

        private Button CreateButton(Rectangle frame, ButtonTriggerHandler action, string title)
        {
            var button = new Button(frame, action, title) { IsFocusable = true };
            button.SetDefaultBackgrounds(uiTextureAtlas);
            return button;
        }
    }
}
