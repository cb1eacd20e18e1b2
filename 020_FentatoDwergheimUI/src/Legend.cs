/*
 * Builds the agent detail panel. At the top is a controls row with an agent-name button and a
 * follow toggle. Below it is a tabbed panel for story, needs, health, inventory and other tabs,
 * then a row holding the grab handle, the agent toolbar and the move toggle. The grab lets the
 * panel be dragged or extended inside a vertical limit. Showing script text or choices grows the
 * panel by the script panel's height and widens that limit, and hiding the script undoes both. As
 * the story and calendar delegate, it turns a picked date into a story update and a picked story
 * event into a camera move. Agent selection goes through uiHandler and client.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;

using Fentato.UI;

namespace Fentato.Dwergheim.UI
{
	public class Legend : LegendBase, StoryDelegate, CalendarDelegate
	{
		public const int Height = 335;
		public const int LipHeight = 77;

		readonly int agentButtonWidth;

		readonly UIEventHandling uiHandler;
		readonly AgentFollowing client;
		readonly Func<SimReadable> simulation;

		readonly Texture2D tileset;

		readonly LinearLayout controls;
		readonly LinearLayout contents;

		ToggleButton followButton;
		Button agentButton;
		LegendNeeds needsTab;
		LegendStory storyTab;
		AgentToolbar agentToolbar;

		Grab grab;
		ToggleButton moveButton;

		ScriptPanel scriptPanel;

		/// <summary>
		/// Reads false until CreateGrab has run.
		/// </summary>
		public bool IsExtended => grab?.IsExtended ?? false;


		Layout layout;

		 LinearLayout agentsLayout;

		public Legend(
			Rectangle frame,
			UIEventHandling uiHandler,
			LayoutRegistering register,
			AgentFollowing client,
			Func<SimReadable> simulation,
			Texture2D tileset,
			TexturePackerLoader.SpriteSheet uiTextureAtlas,
			ControlTip infoTip)
			: base(frame, register, tileset, uiTextureAtlas, infoTip, Orientation.Horizontal)
		{
			this.uiHandler = uiHandler;
			this.client = client;
			this.simulation = simulation;
			this.tileset = tileset;

			// The root child, holding contents and, only while a script is shown, the script
			// panel.
			layout = new Layout(new Rectangle(0, 0, frame.Width, frame.Height));
			// Must run before CreateGrab, which sizes the grab from the toolbar's width.
			CreateAgentToolbar();

			contents = new LinearLayout(new Rectangle(0, 0, frame.Width, Height), Orientation.Vertical);
			layout.AddChild(contents);

			controls = new LinearLayout(new Rectangle(0, 0, frame.Width, 32), Orientation.Horizontal);
			// The name button takes the full width except 52 px, which is the width of the follow
			// toggle added next.
			agentButtonWidth = frame.Width - 52;
			AddAgentButton();
			AddFollowAgentToggle();

			// The 64 subtracted covers the 32-px controls row and the 32-px tab button strip that
			// TabbedPanel gets; the toolbar row's height is taken off too.
			int tabHeight = TexturePackerLoader.SpriteSheet.SizeForObliqueTiled(Height - 64 - AgentToolbar.DefaultButtonSize.Y, 14, 8);
			Tabs = new TabbedPanel(new Rectangle(0, 0, frame.Width, tabHeight + 32), 32, Orientation.Horizontal, true)
			{
				BackgroundColor = Color.Transparent,
			};

			// Every Add*Tab call below uses this shared frame, so it has to be assigned first.
			tabFrame = new Rectangle(0, 0, frame.Width, tabHeight);
			AddStoryTab();
			AddNeedsTab();
			AddPersonalityTab();
			AddRelationshipsTab();
			AddPreferencesTab();
			AddWorkTab();
			AddSkillsTab();
			AddCharacteristicsTab();
			AddKnowledgeTab();
			AddHealthTab();
			AddInventoryTab();

			contents.AddChild(controls);
			contents.AddChild(Tabs);

			CreateGrab();
			CreateMoveTool();

			Rectangle agentsFrame = new Rectangle(0, 0, frame.Width, AgentToolbar.DefaultButtonSize.Y);
			agentsLayout = new LinearLayout(agentsFrame, Orientation.Horizontal);
			agentsLayout.AddChild(grab);
			agentsLayout.AddChild(agentToolbar);
			agentsLayout.AddChild(moveButton);
			contents.AddChild(agentsLayout);

			// Placed under contents but not attached; ShowScriptPanel adds it on demand.
			Rectangle scriptFrame = new Rectangle(0, contents.Frame.Bottom, frame.Width, ScriptPanel.Height);
			scriptPanel = new ScriptPanel(uiHandler, scriptFrame, uiTextureAtlas, tileset);

			AddChild(layout);
		}

		public void Show(LegendDisplay agentToShow, GameControlling controller)
		{
			// An AgentId of 0 hides the legend, but the toolbar and contents are still updated.
			Visible = agentToShow.AgentId != 0;

			agentToolbar.SelectButton((int)agentToShow.AgentId);
			Update(agentToShow, controller);
		}

		public void UpdateJobIndicators(Dictionary<ThingId, JobIndicator> agentJobs)
		{
			agentToolbar.UpdateJobIndicators(agentJobs);
		}

		public void UpdateInjuryIndicators(List<ThingId> newInjuries)
		{
			agentToolbar.UpdateInjuryIndicators(newInjuries);
		}

		public void ToggleExtended()
		{
			ToggleExtended(() => { });
		}

		public void ToggleExtended(Action completion)
		{
			grab.ToggleExtended(completion);
		}

		public void ShowScriptText(string text, string speakerName, Tile speaker)
		{
			scriptPanel.SetText(text, speakerName, speaker);
			ShowScriptPanel();
		}

		public void ShowScriptChoices(List<string> choices)
		{
			scriptPanel.ShowChoices(choices);
			ShowScriptPanel();
		}

		public void HideScript()
		{
			scriptPanel.RemoveFromParent();
			Frame = new Rectangle(Frame.X, Frame.Y, Frame.Width, Height);
			layout.Frame = new Rectangle(0, 0, Frame.Width, Frame.Height);
			// Same limit as CreateGrab. With the 335/77 constants the top is -258 and the height
			// is 593, so the limit ends at y 335. The panel can slide up until only its 77-px lip
			// remains below 0.
			Rectangle remainLimit = new Rectangle(Frame.Left, LipHeight - Height, Frame.Width, 2 * Height - LipHeight);
			grab.RemainWithin = remainLimit;
		}

		public override void SelectAgent(ThingId agentId)
		{
			IEnumerable<Fentato.UI.Keys> modifierKeys = uiHandler.ModifierKeyBits().ModifiedKeyToList();
			// A Shift-click only toggles the agent's move-group membership. It restores the
			// previous toolbar highlight and returns without showing that agent's legend.
			if (modifierKeys.IsShifted())
			{
				agentToolbar.SelectButton((int)agentToolbar.PreviousSelectedAgent);
				uiHandler.ToggleAgentMoveGroupMembership(agentId);
				return;
			}

			// Captured before ShowLegend so that it reflects the agent shown at click time.
			// Clicking the shown agent again focuses on and follows it; clicking another agent
			// stops following.
			bool focusOnAgent = (agent.AgentId == agentId);
			ParentWindow?.PlaySound("UI/buttonPress");
			uiHandler.ShowLegend(simulation().AgentLegend(agentId));
			if (focusOnAgent)
			{
				FocusOnAgent();
				client.FollowAgent(agent.AgentId);
			}
			else
			{
				client.StopFollowing();
			}
		}

		public void SelectMoveTool(bool isSelected)
		{
			moveButton.IsOn = isSelected;
		}

		public void ShowFollowingAgent(bool isTheClientFollowingTheAgent)
		{
			followButton.IsOn = isTheClientFollowingTheAgent;
		}

		public void DidSelectDate(DwergDate date)
		{
			StoryDisplay latestAgentStory = simulation().AgentStoryForDate(agent.AgentId, date);
			storyTab.UpdateWithNewStory(latestAgentStory);
		}

		public void DidSelectStoryEvent(Location storyEventLocation)
		{
			if (storyEventLocation.IsValid)
			{
				client.FocusOnLocation(storyEventLocation);
			}
		}

		public void ReplaceAgentsInToolbar(List<AgentViewModel> agents, ThingId selectedAgent)
		{
			agentToolbar.Agents = agents;
			agentToolbar.DoLayout();
			agentToolbar.SelectButton((int)selectedAgent);

			// The grab fills the width left after the rebuilt toolbar and the one-button-wide move
			// toggle.
			int grabWidth = Frame.Width - agentToolbar.Frame.Width - AgentToolbar.DefaultButtonSize.X;
			Rectangle frame = new Rectangle(0, 0, grabWidth, AgentToolbar.DefaultButtonSize.Y);
			grab.Frame = frame;
			agentsLayout.DoLayout();
		}

		public void ShowSelectedAgentInToolbar(ThingId agentId)
		{
			agentToolbar.SelectButton((int)agentId);
		}

		public void UpdateMoveSelected(List<ThingId> selectedAgents)
		{
			agentToolbar.UpdateMoveSelected(selectedAgents);
		}

		public void SwitchToTabContaining(Layout layout)
		{
			Tabs.SelectTabContaining(layout);
		}

		protected override void OnTabSelected(object button)
		{
			// Picking any tab pulls the panel back out if it was contracted.
			grab.ExtendFromContracted();
		}

		protected override void UpdateForChangedAgent(LegendDisplay newAgent, JobCommandHandling controller)
		{
			// A first or different agent resets the story tab; the same agent gets an in-place
			// story update.
			if (agent == null || agent.AgentId != newAgent.AgentId)
			{
				storyTab.UpdateWithNewStory(newAgent.Story, isNewAgent: true);
			}
			else
			{
				storyTab.UpdateForSameAgent(newAgent.Story);
			}
			agentButton.SetForeground($"{newAgent.Name}, {newAgent.Title}");
			needsTab.Update(newAgent.Needs);
			healthTab.Update(newAgent.Health);
			base.UpdateForChangedAgent(newAgent, controller);
		}

		void CreateAgentToolbar()
		{
			Point buttonSize = AgentToolbar.DefaultButtonSize;

			List<AgentViewModel> agentListModels = simulation().BuildAgentListViewModels();
			// Leaves two button widths free. With the toolbar at this width, CreateGrab's formula
			// leaves exactly one button width for the grab, and the move toggle takes the other.
			Rectangle toolbarFrame = new Rectangle(0, 0, Frame.Width - buttonSize.X * 2, Height);
			agentToolbar = new AgentToolbar(toolbarFrame, tileset, uiTextureAtlas, this, infoTip);
			agentToolbar.Agents = agentListModels;
			agentToolbar.DoLayout();
		}

		void AddFollowAgentToggle()
		{
			followButton = new ToggleButton(new Rectangle(0, 0, 52, 32))
			{
				Action = ToggleFollowAgent,
				Tip = infoTip,
				TipMessage = "Follow",
			};
			followButton.SetForeground(uiTextureAtlas.Sprite("IconFollowAgent"));
			followButton.SetToggleBackgrounds(uiTextureAtlas);
			controls.AddChild(followButton);
		}

		void AddAgentButton()
		{
			agentButton = new Button(new Rectangle(0, 0, agentButtonWidth, 32), (sender) =>
			{
				FocusOnAgent();
			}, "");
			agentButton.SetDefaultBackgrounds(uiTextureAtlas);
			controls.AddChild(agentButton);
		}

		void CreateMoveTool()
		{
			moveButton = new ToggleButton(new Rectangle(Point.Zero, AgentToolbar.DefaultButtonSize))
			{
				Action = ToggleMoveTool,
			};
			moveButton.SetForeground(uiTextureAtlas.Sprite("IconToolMoveTo"));
			moveButton.SetToggleBackgrounds(uiTextureAtlas);
			moveButton.Tip = infoTip;
			moveButton.TipMessage = "Move";
			// Registered under its icon name for scripts and bound to the Action1 keyboard
			// command.
			register.RegisterScriptButton("IconToolMoveTo", moveButton);
			register.AddKeyboardCommandedLayout(KeyboardCommand.Action1, moveButton);
		}

		void AddNeedsTab()
		{
			GroupButton needsTabButton = CreateTabButton("IconNeeds", "Mood");
			needsTab = new LegendNeeds(tabFrame, uiTextureAtlas, infoTip, register);
			Tabs.Add(needsTabButton, needsTab);
		}

		void AddStoryTab()
		{
			GroupButton tabButton = CreateTabButton("IconStory", "Story");
			storyTab = new LegendStory(tabFrame, this, uiTextureAtlas, infoTip);
			Tabs.Add(tabButton, storyTab);
		}

		void AddInventoryTab()
		{
			GroupButton tabButton = CreateTabButton("IconInventory", "Inventory");
			inventoryTab = new LegendInGameInventory(tabFrame, infoTip, uiTextureAtlas, tileset, register);
			Tabs.Add(tabButton, inventoryTab);
		}

		void CreateGrab()
		{
			int grabWidth = Frame.Width - agentToolbar.Frame.Width - AgentToolbar.DefaultButtonSize.X;
			Rectangle grabFrame = new Rectangle(0, 0, grabWidth, AgentToolbar.DefaultButtonSize.Y);
			Rectangle remainLimit = new Rectangle(Frame.Left, LipHeight - Height, Frame.Width, 2 * Height - LipHeight);
			// The contracted position is the top edge, at y 0.
			Point contractedLocation = new Point(Frame.Left, 0);
			grab = new Grab(grabFrame, this, contractedLocation, remainLimit, Orientation.Vertical);
			grab.SetForeground(uiTextureAtlas.Sprite("ButtonPullDown"));
			grab.SetDefaultBackgrounds(uiTextureAtlas);
			// Grabbing cancels this panel's running animations so a drag is not overridden by a
			// running extend or contract.
			grab.OnGrabbed = () =>
			{
				ParentWindow?.CancelAnimations(this);
			};
			register.RegisterScriptButton("LegendGrabBar", grab);
			register.AddKeyboardCommandedLayout(KeyboardCommand.Cancel, grab);
		}

		void ShowScriptPanel()
		{
			// Grows the panel only on the first show; later calls while attached just change the
			// panel's content.
			if (scriptPanel.Parent == null)
			{
				int scriptHeight = scriptPanel.Frame.Height;
				Frame = new Rectangle(Frame.X, Frame.Y, Frame.Width, Height + scriptHeight);
				layout.Frame = new Rectangle(0, 0, Frame.Width, Frame.Height);
				layout.AddChild(scriptPanel);
				// The top stays at -258 while the height becomes 593 plus the script height, so
				// the lower limit moves down by exactly the script panel's height.
				int topMargin = LipHeight - Height;
				int totalHeight = Height + scriptHeight - topMargin;
				Rectangle remainLimit = new Rectangle(Frame.Left, topMargin, Frame.Width, totalHeight);
				grab.RemainWithin = remainLimit;
			}
		}

		void ToggleFollowAgent(object button)
		{
			// The toggle passes itself as sender, and its new IsOn state picks follow or stop.
			if ((button as ToggleButton).IsOn)
			{
				client.FollowAgent(agent.AgentId);
			}
			else
			{
				client.StopFollowing();
			}
		}

		void ToggleMoveTool(object button)
		{
			if ((button as ToggleButton).IsOn)
			{
				uiHandler.SelectTool(UserToolId.AgentMove);
			}
			else
			{
				// Switching the move tool off returns to whichever tool was active before.
				uiHandler.SelectPreviousTool();
			}
		}

		private void FocusOnAgent()
		{
			client.FocusOnAgent(agent.AgentId, false);
			uiHandler.BringAgentToFront(agent.AgentId);
		}
	}
}
