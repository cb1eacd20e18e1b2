/*
 * Abstract inventory tab holding an inner tab panel and an encumbrance readout. The base
 * constructor adds the Inventory tab, whose list panel comes from the virtual CreateInventoryTab;
 * subclasses may add more tabs to tabs using tabFrame. Update rebuilds the list and the weight
 * text from an InventoryDisplay, and skips snapshots equal to the last one applied.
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
    public abstract class LegendInventory : LegendTab
    {
        const int Margin = 8;
        const int TabButtonWidth = 116;
        const int TabButtonHeight = 32;

        protected readonly TabbedPanel tabs;
        protected readonly Rectangle tabFrame;
        private readonly TextPanel encumbranceLabel;
        private static int EncumbranceLabelTop = 12;
        private static int EncumbranceLabelWidth = 200;
        private static int EncumbranceLabelHeight = 28;

        internal LegendInventory(Rectangle frame, ControlTip controlTip, SpriteSheet uiTextureAtlas,
            Texture2D tileset, LayoutRegistering register)
            : base(frame, uiTextureAtlas)
        {
            // The inner tab panel is inset by Margin on every side, and tabFrame also removes the
            // button row's height; e.g. a 400×300 frame gives tabs at (8, 8, 384, 284) and tab
            // content of 384×252.
            var tabsFrame = new Rectangle(Margin, Margin, frame.Width - 2 * Margin, frame.Height - 2 * Margin);
            tabs = new TabbedPanel(tabsFrame, TabButtonHeight)
            {
                BackgroundColor = Color.Transparent
            };

            int tabWidth = frame.Width - 2 * Margin;
            int tabHeight = frame.Height - 2 * Margin;
            tabFrame = new Rectangle(0, 0, tabWidth, tabHeight - TabButtonHeight);
            // Calls the virtual CreateInventoryTab before the subclass constructor body runs, so
            // an override must not rely on fields the subclass sets itself.
            AddInventoryTab(controlTip, uiTextureAtlas, tileset, register);

            AddChild(tabs);

            // Sits at the top right with its right edge level with the tab panel's right edge,
            // e.g. x = 392 − 200 = 192.
            var encumbranceLabelFrame = new Rectangle(tabsFrame.Right - EncumbranceLabelWidth,
                EncumbranceLabelTop, EncumbranceLabelWidth, EncumbranceLabelHeight);
            encumbranceLabel = new TextPanel(encumbranceLabelFrame, "", ContentAlignment.MiddleCenter)
            {
                Font = InformationFont
            };

            AddChild(encumbranceLabel);
        }

        /// <summary>
        /// Starts as an empty display, which the first real inventory is compared against. It is
        /// protected so subclasses can run the same equality check.
        /// </summary>
        protected InventoryDisplay currentInventory = new InventoryDisplay();

        internal virtual void Update(ThingId agentId, InventoryDisplay inventory, JobCommandHandling controller)
        {
            if (inventory.Equals(currentInventory))
            {
                return;
            }
            inventoryTab.ReplaceContent(agentId, inventory.InventoryItems, controller);
            // N0 rounds to whole numbers with group separators, e.g. 12.4 and 30 give "12/30kg".
            encumbranceLabel.Text = $"{inventory.WeightInKgs:N0}/{inventory.MaxWeightInKgs:N0}kg";
            if (inventory.IsWeightAffectingCharacteristics)
            {
                // A separate packed colour marks weight that affects characteristics; otherwise
                // the text is black.
                encumbranceLabel.TextColor = new Color(0xff050fdb);
            }
            else
            {
                encumbranceLabel.TextColor = Color.Black;
            }
            // Saved last so the next call compares against this snapshot.
            currentInventory = inventory;
        }

        private InventoryTab inventoryTab;

        void AddInventoryTab(ControlTip controlTip, SpriteSheet uiTextureAtlas, Texture2D tileset, LayoutRegistering register)
        {
            var button = CreateTabButton("Inventory", uiTextureAtlas);
            inventoryTab = CreateInventoryTab(tabFrame, controlTip, uiTextureAtlas, tileset, register);
            tabs.Add(button, inventoryTab);

            register.RegisterScriptButton("InventoryInventory", button);
            register.RegisterScriptButton("InventoryInventoryList", button);
        }

        /// <summary>
        /// The base returns null; subclasses override it to supply the list panel placed in the
        /// Inventory tab.
        /// </summary>
        protected virtual InventoryTab CreateInventoryTab(Rectangle tabFrame, ControlTip controlTip, SpriteSheet uiTextureAtlas,
            Texture2D tileset, LayoutRegistering register)
        {
            return null;
        }

        protected GroupButton CreateTabButton(string name, SpriteSheet uiTextureAtlas)
        {
            // 116×32 text button with the same three tab backgrounds used elsewhere; it is wired
            // to the empty OnTabSelected.
            var button = new GroupButton(new Rectangle(0, 0, TabButtonWidth, TabButtonHeight), OnTabSelected, name);
            button.SetBackground(uiTextureAtlas.NinePatch("ButtonTabBelowNormal"),
                uiTextureAtlas.NinePatch("ButtonTabBelowActive"),
                uiTextureAtlas.NinePatch("ButtonTabBelowSelected"));
            return button;
        }

        void OnTabSelected(object button)
        {
        }
    }
}
