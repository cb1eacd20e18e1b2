/*
 * Hosts a tabbed panel of one agent's details and refreshes it from LegendDisplay snapshots. A
 * subclass sets Tabs and tabFrame, then calls the Add…Tab helpers. Each helper builds an icon
 * button through CreateTabButton and pairs it with a new tab panel. Update compares the new
 * snapshot with the last one applied, and only on a difference passes its parts on to the tabs.
 * Knowledge and preferences are rebuilt when the agent or their item counts change, and patched in
 * place otherwise.
 */
using System.Linq;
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
    public class LegendBase : Panel, AgentSelecting
    {
        /// <summary>
        /// Not assigned in this class; a subclass must set it before any Add…Tab call, since each
        /// helper adds to it directly.
        /// </summary>
        public TabbedPanel Tabs { get; protected set; }

        /// <summary>
        /// Pixel size of every tab button made by CreateTabButton.
        /// </summary>
        protected const int ButtonWidth = 52;
        protected const int ButtonHeight = 32;

        readonly Texture2D tileset;
        protected readonly SpriteSheet uiTextureAtlas;
        protected readonly ControlTip infoTip;
        /// <summary>
        /// Frame given to every tab panel; like Tabs it must be set before the Add…Tab helpers run,
        /// or the panels get an all-zero rectangle.
        /// </summary>
        protected Rectangle tabFrame;
        protected LegendPersonality personalityTab;
        protected LegendRelationships relationshipsTab;
        protected LegendResponsibilities responsibilitiesTab;
        protected LegendSkills skillsTab;
        protected LegendCharacteristics characteristicsTab;
        protected LegendKnowledge knowledgeTab;
        protected LegendPreferences preferencesTab;
        protected LegendHealth healthTab;
        protected LegendInventory inventoryTab;
        /// <summary>
        /// Snapshot last applied by UpdateForChangedAgent; null until the first update, which makes
        /// that update a full build.
        /// </summary>
        protected LegendDisplay agent;
        protected readonly LayoutRegistering register;

        public LegendBase(Rectangle frame, LayoutRegistering register, Texture2D tileset, SpriteSheet uiTextureAtlas,
            ControlTip infoTip, Orientation orientation)
            : base(frame, new Fentato.MonoGameUI.LayoutStrategies.LinearLayoutStrategy(orientation))
        {
            this.register = register;
            this.tileset = tileset;
            this.uiTextureAtlas = uiTextureAtlas;
            this.infoTip = infoTip;
            Texture = uiTextureAtlas.NinePatch("ButtonTabAboveNormal");
        }

        public void Update(LegendDisplay newAgent, JobCommandHandling controller)
        {
            // True when nothing has been shown yet (agent is null) or Equals reports a different
            // snapshot, so an identical snapshot costs no tab work.
            if (agent?.Equals(newAgent) != true)
            {
                UpdateForChangedAgent(newAgent, controller);
            }
        }

        public virtual void SelectAgent(ThingId agentId)
        {
        }

        /// <summary>
        /// Uses every tab field it touches without a null check, so the matching Add…Tab helpers
        /// (and the creation of inventoryTab) must have run before the first Update.
        /// </summary>
        protected virtual void UpdateForChangedAgent(LegendDisplay newAgent, JobCommandHandling controller)
        {
            // A full ReplaceContent happens when the agent changes or the knowledge count differs,
            // e.g. 4 items before and 5 now; with the same agent and 4 items both times, only
            // Update runs and patches the existing rows.
            if (agent == null || agent.AgentId != newAgent.AgentId ||
                agent.Knowledge.KnowledgeItems.Count != newAgent.Knowledge.KnowledgeItems.Count)
            {
                knowledgeTab.ReplaceContent(newAgent.Knowledge);
            }
            else
            {
                knowledgeTab.Update(newAgent.Knowledge);
            }

            // Same rule as for knowledge, applied to the like and dislike counts; each Count()
            // enumerates its sequence.
            if (agent == null ||
                agent.AgentId != newAgent.AgentId ||
                agent.Preferences.Likes.Count() != newAgent.Preferences.Likes.Count() ||
                agent.Preferences.Dislikes.Count() != newAgent.Preferences.Dislikes.Count())
            {
                preferencesTab.ReplaceContent(newAgent.Preferences);
            }
            else
            {
                preferencesTab.Update(newAgent.Preferences);
            }

            responsibilitiesTab.Update(newAgent.Responsibilities, controller);
            relationshipsTab.Update(newAgent.Relationships);
            skillsTab.Update(newAgent.Skills);
            characteristicsTab.Update(newAgent.Characteristics);
            personalityTab.Update(newAgent.Personality);
            inventoryTab.Update(newAgent.AgentId, newAgent.Inventory, controller);

            // Stored last so that the checks above compare against the previous snapshot, not the
            // new one.
            agent = newAgent;
        }

        protected void AddWorkTab()
        {
            var button = CreateTabButton("IconResponsibilities", "Responsibilities");
            responsibilitiesTab = new LegendResponsibilities(register, tabFrame, uiTextureAtlas, infoTip);
            Tabs.Add(button, responsibilitiesTab);
        }

        protected void AddHealthTab()
        {
            var button = CreateTabButton("IconHealth", "Health");
            healthTab = new LegendHealth(tabFrame, uiTextureAtlas, infoTip, register);
            Tabs.Add(button, healthTab);
        }

        protected void AddRelationshipsTab()
        {
            var button = CreateTabButton("IconRelationships", "Relationships");
            // Passes this panel, which implements AgentSelecting, to the relationships tab.
            relationshipsTab = new LegendRelationships(tabFrame, uiTextureAtlas, infoTip, this);
            Tabs.Add(button, relationshipsTab);
        }

        protected void AddSkillsTab()
        {
            var button = CreateTabButton("IconSkills", "Skills");
            skillsTab = new LegendSkills(tabFrame, uiTextureAtlas, infoTip);
            Tabs.Add(button, skillsTab);
        }

        protected void AddCharacteristicsTab()
        {
            var button = CreateTabButton("IconCharacteristics", "Characteristics");
            characteristicsTab = new LegendCharacteristics(tabFrame, uiTextureAtlas, infoTip);
            Tabs.Add(button, characteristicsTab);
        }

        protected void AddKnowledgeTab()
        {
            var button = CreateTabButton("IconKnowledge", "Knowledge");
            knowledgeTab = new LegendKnowledge(register, tabFrame, uiTextureAtlas, infoTip);
            Tabs.Add(button, knowledgeTab);
        }

        protected void AddPreferencesTab()
        {
            var button = CreateTabButton("IconPreferences", "Likes and Dislikes");
            preferencesTab = new LegendPreferences(tabFrame, uiTextureAtlas, infoTip);
            Tabs.Add(button, preferencesTab);
        }

        protected void AddPersonalityTab()
        {
            var button = CreateTabButton("IconPersonality", "Personality");
            personalityTab = new LegendPersonality(tabFrame, uiTextureAtlas, infoTip);
            Tabs.Add(button, personalityTab);
        }

        /// <summary>
        /// Builds a 52×32 button with the icon sprite in front and normal, active and selected tab
        /// backgrounds behind it, using the description as its tooltip. It registers the button
        /// with the script register under the icon name.
        /// </summary>
        protected virtual GroupButton CreateTabButton(string icon, string description)
        {
            // The constructor is given no action; OnTabSelected is attached through Action
            // instead, so a subclass override takes effect.
            var button = new GroupButton(new Rectangle(0, 0, ButtonWidth, ButtonHeight), null);
            button.SetForeground(uiTextureAtlas.Sprite(icon));
            button.SetBackground(uiTextureAtlas.NinePatch("ButtonTabBelowNormal"),
                uiTextureAtlas.NinePatch("ButtonTabBelowActive"),
                uiTextureAtlas.NinePatch("ButtonTabBelowSelected"));
            button.Tip = infoTip;
            button.TipMessage = description;
            button.Action += OnTabSelected;
            register.RegisterScriptButton(icon, button);
            return button;
        }

        /// <summary>
        /// Empty hook raised by every tab button; overriding it is how a subclass observes tab
        /// changes.
        /// </summary>
        protected virtual void OnTabSelected(object button)
        {
        }
    }
}
