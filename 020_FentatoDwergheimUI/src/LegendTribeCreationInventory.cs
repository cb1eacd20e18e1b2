/*
 * Shows tribe-creation inventory in the legend with no layout registration, building its inventory
 * tab with a fixed set of nine column headings and matching width portions.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Fentato.MonoGameUI.Layouts;

namespace Fentato.Dwergheim.UI
{
    internal class LegendTribeCreationInventory : LegendInventory
    {
        private static readonly string[] headings =
        {
            "Item", "Use", "Quality", "Condition", "Attack", "Defence",
            "Speed", "Range", "Weight"
        };
        /// <summary>
        /// Each portion pairs by index with the heading at the same position; the nine values add
        /// up to 1.00.
        /// </summary>
        private static readonly float[] headingWidthPortions =
        {
            .08f, .08f, .15f, .14f, .11f, .11f,
            .10f, .11f, .12f
        };

        /// <summary>
        /// A NullLayoutRegister is passed in place of a layout register.
        /// </summary>
        internal LegendTribeCreationInventory(Rectangle frame, ControlTip controlTip,
            TexturePackerLoader.SpriteSheet uiTextureAtlas, Texture2D tileset)
            : base(frame, controlTip, uiTextureAtlas, tileset, new NullLayoutRegister())
        {
        }

        /// <summary>
        /// Called by the base class to build the tab; this override only supplies the headings and
        /// width portions defined above.
        /// </summary>
        protected override InventoryTab CreateInventoryTab(Rectangle tabFrame, ControlTip controlTip,
            TexturePackerLoader.SpriteSheet uiTextureAtlas, Texture2D tileset, LayoutRegistering register)
        {
            return new InventoryTab(tabFrame, controlTip, uiTextureAtlas, tileset, headings,
                headingWidthPortions, register);
        }

    }
}
