/*
 * Shows a character legend for tribe creation. A tinted name bar sits on top, and a tabbed panel
 * below it holds nine tabs, ending with an inventory tab built for tribe creation. SelectAgent
 * forwards to the injected agent selector. An agent change rewrites the name bar as "Name, Title"
 * before the base class updates the tabs. Selecting any tab invokes the supplied callback.
 */
using Microsoft.Xna.Framework;
using Fentato.Dwergheim.Shared.UI;
using Fentato.Dwergheim.Models;
using Microsoft.Xna.Framework.Graphics;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using System;

namespace Fentato.Dwergheim.UI
{
  public class TribeCreationLegend : LegendBase
  {
    public const int Width = 627;
    public const int Height = 292;
    private const int NameHeight = 32;
    private readonly AgentSelecting agentSelector;
    private Label nameLabel;
    private Action onAgentTabSelected;

    public TribeCreationLegend(Point position, Texture2D tileset, TexturePackerLoader.SpriteSheet uiTextureAtlas, ControlTip toolTip,
      AgentSelecting agentSelector, Action onAgentTabSelected)
      : base(new Rectangle(position.X, position.Y, Width, Height), new NullLayoutRegister(),
        tileset, uiTextureAtlas, toolTip, Orientation.Vertical)
    {
      this.onAgentTabSelected = onAgentTabSelected;
      // The name bar is added before Tabs, so it is the first child and occupies the top 32
      // pixels.
      AddNamePanel(uiTextureAtlas);
      // Tabs start at y = NameHeight, just below the name bar, and use a 32-pixel tab strip.
      Tabs = new TabbedPanel(new Rectangle(0, NameHeight, Width, Height), 32, Orientation.Horizontal, false) {
        BackgroundColor = Color.Transparent,
      };
      // The tab content area is Height minus 32, which is 260 pixels.
      tabFrame = new Rectangle(0, 0, Width, Height - 32);

      AddPersonalityTab();
      AddRelationshipsTab();
      AddPreferencesTab();
      AddWorkTab();
      AddSkillsTab();
      AddCharacteristicsTab();
      AddKnowledgeTab();
      AddHealthTab();
      AddInventoryTab(tileset);
      AddChild(Tabs);
      this.agentSelector = agentSelector;
    }

    private void AddInventoryTab(Texture2D tileset)
    {
      var button = CreateTabButton("IconInventory", "Inventory");
      // tabFrame, infoTip and inventoryTab are inherited from LegendBase, and tabFrame must be set
      // before this runs.
      inventoryTab = new LegendTribeCreationInventory(tabFrame, infoTip, uiTextureAtlas, tileset);
      Tabs.Add(button, inventoryTab);
    }

    public override void SelectAgent(ThingId agentId)
    {
      agentSelector.SelectAgent(agentId);
    }

    protected override void UpdateForChangedAgent(LegendDisplay newAgent, Shared.JobCommandHandling controller)
    {
      // For example, name "A" with title "B" gives "A, B". The label is resized and re-centred
      // because its width changes.
      nameLabel.Text = $"{newAgent.Name}, {newAgent.Title}";
      nameLabel.SizeToFit();
      nameLabel.CenterXInParent();
      base.UpdateForChangedAgent(newAgent, controller);
    }

    protected override void OnTabSelected(object button)
    {
      // The button argument is ignored, so every tab selection triggers the callback.
      onAgentTabSelected();
    }

    private void AddNamePanel(TexturePackerLoader.SpriteSheet uiTextureAtlas)
    {
      var nameContainer = new Panel(Width, 32) {
        Texture = uiTextureAtlas.NinePatch("BlackBorder"),
        Tint = new Color(0xFF849FA8u),
      };
      // Placeholder text until the first agent update. Centring replaces the x of 4, while the y
      // of 4 stays.
      nameLabel = new Label(new Rectangle(4, 4, 0, 0), "Name, Title", MainFont);
      nameLabel.SizeToFit();
      nameContainer.AddChild(nameLabel);
      nameLabel.CenterXInParent();
      AddChild(nameContainer);
    }
  }
}
