/*
 * The ground inventory tab: ten headings with matching width portions, with each row built as a
 * GroundInventoryCell. ReplaceContent stores the pick-up weight limit before delegating to the
 * base ReplaceContent. That order means any cell CreateCell builds after the call uses the current
 * limit.
 */
using System.Collections.Generic;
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
    internal class GroundInventoryTab : InventoryTab
    {
        private static readonly string[] headings =
        {
            "Item", "Use", "Quality", "Condition", "Attack", "Defence", "Speed", "Range", "Weight", "Pick Up"
        };

        /// <summary>
        /// One portion per heading; they sum to 1.0, and index 9 is the Pick Up column that
        /// GroundInventoryCell fills.
        /// </summary>
        private static readonly float[] headingWidthPortions =
        {
            0.06f, 0.07f, 0.13f, 0.12f, 0.08f, 0.10f, 0.08f, 0.10f, 0.1f, 0.16f
        };

        /// <summary>
        /// Defaults to 0 until the four-argument ReplaceContent runs, so cells built earlier offer
        /// no pick-up for items of non-negative weight.
        /// </summary>
        private float maxPickupWeight;

        internal GroundInventoryTab(Rectangle frame, ControlTip controlTip, SpriteSheet uiTextureAtlas, Texture2D tileset, LayoutRegistering register) 
            : base(frame, controlTip, uiTextureAtlas, tileset, headings, headingWidthPortions, register)
        {
        }

        internal void ReplaceContent(ThingId agentId, IEnumerable<ItemDisplay> inventoryItems, float maxPickupWeight, JobCommandHandling controller)
        {
            this.maxPickupWeight = maxPickupWeight;
            ReplaceContent(agentId, inventoryItems, controller);
        }

        internal override InventoryCell CreateCell(Rectangle frame, ItemDisplay item, int itemIndex, ControlTip controlTip, ThingId agentId, JobCommandHandling controller, Texture2D tileset, SpriteSheet uiTextureAtlas)
        {
            return new GroundInventoryCell(frame, headingWidthPortions, item, itemIndex, maxPickupWeight, controlTip, agentId, controller, tileset, uiTextureAtlas);
        }
    }
}
