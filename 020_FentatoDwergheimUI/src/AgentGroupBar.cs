/*
 * A transparent button group that shows one selectable button per agent, handing button creation,
 * placement and icon drawing to an AgentBarHelper that it builds with itself as the layout.
 * Setting Agents lets the helper rebuild its buttons and then adds them as children. Drawing
 * paints the group and its buttons first and the agent icons afterwards, so the icons appear on
 * top.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Fentato.MonoGameUI.LayoutStrategies;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TexturePackerLoader;

namespace Fentato.Dwergheim.UI {
    public class AgentGroupBar : ButtonGroup {
        private readonly AgentBarHelper helper;

        public IEnumerable<AgentViewModel> Agents {
            get => helper.Agents;
            set {
                helper.Agents = value;
                // This must follow the helper assignment, which has already removed the previous
                // buttons from this group.
                AddChildren(helper.Buttons);
            }
        }

        public AgentGroupBar(Rectangle frame, LayoutStrategy layoutStrategy, Texture2D tileset, SpriteSheet uiTextureAtlas,
            AgentSelecting agentSelector, ControlTip toolTip)
            : base(frame, layoutStrategy) {
            helper = new AgentBarHelper(this, AgentBarHelper.DefaultButtonSize, CreateGroupButton, tileset, uiTextureAtlas, agentSelector, toolTip);
            BackgroundColor = Color.Transparent;
        }

        /// <summary>
        /// Nothing is drawn while the bar is hidden, including the agent icons.
        /// </summary>
        protected override void Draw(SpriteBatch spriteBatch, Rectangle container, float alpha) {
            if (!Visible) {
                return;
            }
            base.Draw(spriteBatch, container, alpha);
            helper.DrawAgents(spriteBatch, alpha);
        }

        private GroupButton CreateGroupButton(ButtonTriggerHandler action, Rectangle rectangle, ThingId agentId) {
            var result = new GroupButton(rectangle, action);
            result.SetDefaultBackgrounds(helper.UiTextureAtlas);
            // Stores the id as an int; the helper's click handler casts it back to ThingId.
            result.Tag = (int)agentId;
            return result;
        }
    }
}
