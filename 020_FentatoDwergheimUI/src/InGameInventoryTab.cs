/*
 * The carried-inventory tab: eleven headings with matching width portions, building each row as an
 * InGameInventoryCell with those same portions.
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
    internal class InGameInventoryTab : InventoryTab
    {
        private static readonly string[] headings =
        {
            "Item", "Use", "Quality", "Condition", "Attack", "Defence", "Speed", "Range", "Weight", "Equip", "Drop"
        };

        /// <summary>
        /// Eleven portions summing to 1.0; indices 9 and 10 are the Equip and Drop columns the cell
        /// fills, each 0.08 of the width.
        /// </summary>
        private static readonly float[] headingWidthPortions =
        {
            0.06f, 0.07f, 0.13f, 0.12f, 0.08f, 0.10f, 0.08f, 0.10f, 0.1f, 0.08f, 0.08f
        };

        internal InGameInventoryTab(Rectangle frame, ControlTip controlTip, SpriteSheet uiTextureAtlas, Texture2D tileset, LayoutRegistering register) 
            : base(frame, controlTip, uiTextureAtlas, tileset, headings, headingWidthPortions, register)
        {
        }

        internal override InventoryCell CreateCell(Rectangle frame, ItemDisplay item, int itemIndex, ControlTip controlTip, ThingId agentId, JobCommandHandling controller, Texture2D tileset, SpriteSheet uiTextureAtlas)
        {
            // Passes this tab's own portion array so cell columns line up with the headings.
            return new InGameInventoryCell(frame, headingWidthPortions, item, itemIndex, controlTip, agentId, controller, tileset, uiTextureAtlas);
        }
    }
}
