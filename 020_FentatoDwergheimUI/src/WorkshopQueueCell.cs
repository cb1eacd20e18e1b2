/*
 * Shows one entry of a workshop's work queue as a row. On the left are move-up and move-down
 * buttons and the item's name; on the right are the count and minus and plus buttons. Each button
 * calls back into the WorkshopPanel with this cell, leaving the panel to change the queue.
 * SetCount refreshes the shown number and lays the row out again.
 */
using Fentato.Dwergheim.Models;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Fentato.MonoGameUI.LayoutStrategies;
using Microsoft.Xna.Framework;
using System.Linq;

namespace Fentato.Dwergheim.UI
{
    internal class WorkshopQueueCell : Layout
    {
        private const int Spacing = 2;
        private const int ButtonSize = 32;
        private readonly Fentato.MonoGameUI.Layouts.Button moveDown;
        private readonly Fentato.MonoGameUI.Layouts.Button moveUp;
        private readonly Label name;
        private readonly Label count;
        private readonly Fentato.MonoGameUI.Layouts.Button decrement;
        private readonly Fentato.MonoGameUI.Layouts.Button increment;
        private readonly LinearLayout rightLayout;

        internal WorkshopQueueCell(Point size, WorkshopQueueItem item, TexturePackerLoader.SpriteSheet uiTextureAtlas, WorkshopPanel handler) : base(new Rectangle(Point.Zero, size), new FormLayoutStrategy())
        {
            // One 32 by 32 frame is shared by all four buttons.
            Rectangle buttonFrame = new Rectangle(0, 0, ButtonSize, ButtonSize);

            LinearLayout leftLayout = new LinearLayout(Orientation.Horizontal, Spacing);

            moveUp = new Fentato.MonoGameUI.Layouts.Button(
                buttonFrame,
                _ =>
                {
                    // The cell itself is passed, not the queue item, so the handler has to map the
                    // cell back to its entry.
                    handler.MoveWorkItemUp(this);
                },
                ""
            );
            moveUp.SetDefaultBackgrounds(uiTextureAtlas);
            moveUp.SetForeground(uiTextureAtlas.Sprite("IconScrollBarUpSelected"));

            moveDown = new Fentato.MonoGameUI.Layouts.Button(
                buttonFrame,
                _ =>
                {
                    handler.MoveWorkItemDown(this);
                },
                ""
            );
            moveDown.SetDefaultBackgrounds(uiTextureAtlas);
            moveDown.SetForeground(uiTextureAtlas.Sprite("IconScrollBarDownSelected"));

            // The name prefix is the sub-type of the first provision that has one; failing that,
            // it is the material of the first provision that has a material. For provisions [no
            // sub-type, material A] and [sub-type B], the prefix is B. If no provision has either,
            // LINQ's First throws InvalidOperationException.
            string itemName = "";
            if(item.Provisions.Any(provision => provision.SubType != ItemSubType.None))
            {
                itemName = Words.NameOf(item.Provisions.First(provision => provision.SubType != ItemSubType.None).SubType);
            }
            else
            {
                itemName = Words.NameOf(item.Provisions.First(provision => provision.Material != Material.None).Material);
            }

            name = new Label(itemName + " " + Words.NameOf(item.Item), InformationFont);

            leftLayout.AddChildren(new Layout[] { moveUp, moveDown, name });
            // Centred only after AddChildren has given the label a parent.
            name.CenterYInParent();

            // Kept as a field because SetCount must lay this group out again when the count's
            // width changes.
            rightLayout = new LinearLayout(Orientation.Horizontal, Spacing);

            count = new Label(item.Count.ToString(), InformationFont);

            decrement = new Fentato.MonoGameUI.Layouts.Button(
                buttonFrame,
                (_) =>
                {
                    handler.DecrementWorkItem(this);
                },
                "-"
            );
            decrement.SetDefaultBackgrounds(uiTextureAtlas);

            increment = new Fentato.MonoGameUI.Layouts.Button(
                buttonFrame,
                (_) =>
                {
                    handler.IncrementWorkItem(this);
                },
                "+"
            );
            increment.SetDefaultBackgrounds(uiTextureAtlas);

            rightLayout.AddChildren(new Layout[] { count, decrement, increment });
            count.CenterYInParent();

            this.AddChildren(new Layout[] { leftLayout, rightLayout });
        }

        /// <summary>
        /// Order matters: the label is first resized to its new text, then its group is laid out,
        /// then the whole cell. A count going from 9 to 10 therefore widens the label and shifts
        /// the buttons after it.
        /// </summary>
        internal void SetCount(int newCount)
        {
            count.Text = newCount.ToString();
            count.SizeToFit();
            rightLayout.DoLayout();
            DoLayout();
        }
    }
}
