/*
 * Keeps one GroupButton per agent in a row or column and paints each agent's tile icon over its
 * button. Assigning Agents detaches the old buttons, then asks the injected factory for new ones
 * placed at offsets stepped by ButtonSize. Each button's trigger passes its Tag back as a ThingId
 * to the agent selector. DrawAgents walks the agent sequence again and pairs the n-th agent with
 * Buttons[n], so the sequence must yield the same items in the same order every time it is
 * enumerated.
 */
using System;
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TexturePackerLoader;

namespace Fentato.Dwergheim.UI {
    internal class AgentBarHelper {
        /// <summary>
        /// Default button size. With the default 64-pixel sprite the icon sits 20 pixels in from
        /// each side and flush with the top and bottom.
        /// </summary>
        public static readonly Point DefaultButtonSize = new Point(104, 64);

        private IEnumerable<AgentViewModel> agents;
        internal readonly List<GroupButton> Buttons;

        private readonly Layout layout;
        private readonly Texture2D tileset;

        internal Point ButtonSize;
        internal readonly SpriteSheet UiTextureAtlas;
        private readonly AgentSelecting agentSelector;
        internal readonly ControlTip ToolTip;
        private readonly Orientation orientation;
        private readonly Func<ButtonTriggerHandler, Rectangle, ThingId, GroupButton> newGroupButton;
        /// <summary>
        /// Edge length in pixels that each 32-pixel source tile is scaled to when drawn.
        /// </summary>
        private int destinationTileSize;

        internal IEnumerable<AgentViewModel> Agents {
            get => agents;
            // Order matters: old buttons leave their parent before the new list is filled, so the
            // owner can then add Buttons without doubling them. An empty sequence leaves no
            // buttons, and a null value throws when the buttons are rebuilt.
            set {
                agents = value;
                RemoveAgentButtons();
                AddAgentButtons();
            }
        }

        internal AgentBarHelper(Layout layout, Point buttonSize, Func<ButtonTriggerHandler, Rectangle, ThingId, GroupButton> newGroupButton,
            Texture2D tileset, SpriteSheet uiTextureAtlas,
            AgentSelecting agentSelector, ControlTip toolTip,
            Orientation orientation = Orientation.Vertical,
            int agentSpriteSize = 64) {
            this.layout = layout;
            this.tileset = tileset;
            ButtonSize = buttonSize;
            UiTextureAtlas = uiTextureAtlas;

            this.agentSelector = agentSelector;
            ToolTip = toolTip;
            this.orientation = orientation;
            destinationTileSize = agentSpriteSize;
            this.newGroupButton = newGroupButton;
            Buttons = new List<GroupButton>();
        }

        internal void DrawAgents(SpriteBatch spriteBatch, float alpha) {
            var buttonIndex = 0;
            // Button frames are relative to the container, so the container's world frame is added
            // to get screen positions.
            var containerWorldFrame = layout.CalculateWorldFrame();
            var containerLeft = containerWorldFrame.Left;
            var containerTop = containerWorldFrame.Top;
            // Agents must be assigned before the first draw, because enumerating a null sequence
            // throws.
            foreach (var vm in agents) {
                var btn = Buttons[buttonIndex];
                var buttonLeft = containerLeft + btn.Frame.X;
                var buttonTop = containerTop + btn.Frame.Y;
                // Centres the icon in the button. With 104x64 buttons and 64-pixel icons, margX is
                // 20 and margY is 0.
                var margX = (ButtonSize.X - destinationTileSize) / 2;
                var margY = (ButtonSize.Y - destinationTileSize) / 2;

                var model = vm.ViewModel;
                var tile = model.Tile;
                // The tileset is read as a grid 16 tiles wide of 32-pixel cells. For example, tile
                // 37 gives column 5 and row 2, so the source rectangle starts at (160, 64).
                var sourceX = ((int)tile % 16) * 32;
                var sourceY = ((int)tile / 16) * 32;
                var sourceTile = new Rectangle(sourceX, sourceY, 32, 32);
                var destTile = new Rectangle(buttonLeft + margX, buttonTop + margY, destinationTileSize,
                    destinationTileSize);
                var tint = new Color(model.Color.Value());
                // The tint is scaled by alpha so the icons fade with the bar. Layer depth 0.1 is
                // passed, and the model's flags are cast straight to sprite effects.
                spriteBatch.Draw(tileset, destTile, sourceTile,
                    tint * alpha,
                    0, Vector2.Zero, (SpriteEffects)model.Flags,
                    0.1f);
                buttonIndex++;
            }
        }

        private void RemoveAgentButtons() {
            foreach (var group in Buttons) {
                group.RemoveFromParent();
            }

            Buttons.Clear();
        }

        private void AddAgentButtons() {
            var top = 0;
            var left = 0;
            // Only one axis advances. With the default size and three agents, a vertical bar puts
            // the tops at 0, 64 and 128, and a horizontal bar puts the lefts at 0, 104 and 208.
            var moveX = orientation == Orientation.Horizontal ? ButtonSize.X : 0;
            var moveY = orientation == Orientation.Vertical ? ButtonSize.Y : 0;
            foreach (var vm in agents) {
                // The handler reads the agent id back from the clicked button's Tag instead of
                // capturing vm, so it relies on the factory storing the id there.
                ButtonTriggerHandler selectAgentDelegate = btn =>
                    agentSelector.SelectAgent((ThingId)((Button)btn).Tag);
                var btnAgent = newGroupButton.Invoke(selectAgentDelegate, new Rectangle(left, top, ButtonSize.X, ButtonSize.Y), vm.Id);
                btnAgent.Tip = ToolTip;
                btnAgent.TipMessage = vm.Name;
                Buttons.Add(btnAgent);
                left += moveX;
                top += moveY;
            }
        }
    }
}
