/*
 * Extends the inventory tabs with a Ground tab for items lying on the ground, and supplies
 * InGameInventoryTab as the inventory list. Update refreshes the ground list together with the
 * base content, passing along the weight the agent can still carry.
 */
using System;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TexturePackerLoader;

namespace Fentato.Dwergheim.UI
{
    internal class LegendInGameInventory : LegendInventory
    {
        private GroundInventoryTab groundTab;

        internal LegendInGameInventory(Rectangle frame, ControlTip controlTip, SpriteSheet uiTextureAtlas, Texture2D tileset, LayoutRegistering register)
            : base(frame, controlTip, uiTextureAtlas, tileset, register)
        {
            AddGroundTab(controlTip, uiTextureAtlas, tileset, register);
        }

        internal override void Update(Fentato.Dwergheim.Models.ThingId agentId, InventoryDisplay inventory, JobCommandHandling controller)
        {
            // Must come before base.Update, which stores the new inventory; without this check the
            // ground list would be rebuilt on every call even when nothing changed.
            if (inventory.Equals(currentInventory))
            {
                return;
            }
            base.Update(agentId, inventory, controller);
            // Remaining capacity is the maximum minus the current weight, e.g. 30 − 12 = 18 kg.
            groundTab.ReplaceContent(agentId, inventory.GroundItems, inventory.MaxWeightInKgs - inventory.WeightInKgs, controller);
        }

        protected override InventoryTab CreateInventoryTab(Rectangle tabFrame, ControlTip controlTip, SpriteSheet uiTextureAtlas,
            Texture2D tileset, LayoutRegistering register)
        {
            return new InGameInventoryTab(tabFrame, controlTip, uiTextureAtlas, tileset, register);
        }

        void AddGroundTab(ControlTip controlTip, SpriteSheet uiTextureAtlas, Texture2D tileset, LayoutRegistering register)
        {
            var button = CreateTabButton("Ground", uiTextureAtlas);
            // Uses tabFrame and tabs from the base constructor, which has finished by now, so the
            // Ground tab follows the Inventory tab.
            groundTab = new GroundInventoryTab(tabFrame, controlTip, uiTextureAtlas, tileset, register);
            tabs.Add(button, groundTab);

            register.RegisterScriptButton("InventoryGround", button);
            register.RegisterScriptLayout("InventoryGroundList", groundTab);
        }
    }
}
