/*
 * Lets the player build a starting clan. A creator object makes a pool of candidate dwergs from a
 * chief personality, and the player moves them between an available grid and a clan grid, views
 * each one in a central legend and toggles their responsibilities. The constructor builds the
 * widgets in a fixed order, because later widgets are placed from earlier frames, and then makes
 * an initial tribe from the stored personality scores. The grids and the legend all route
 * selections into one shared selected-agent id, which drives the legend and the membership button.
 * Regenerating goes back through the chief personality screen, and Done saves the chosen tribe and
 * passes it to the creation handler.
 */
using System;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Fentato.MonoGameUI.LayoutStrategies;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Fentato.Dwergheim.Models;
using System.Linq;
using TexturePackerLoader;

namespace Fentato.Dwergheim.UI.Screens
{
	public class TribeCreationScreen : BusyScreen, JobCommandHandling, ChiefPersonalityHandling
	{
		/// <summary>
		/// Size shared by the name, regenerate and membership buttons. Each is centred horizontally
		/// afterwards, so only width and height matter here.
		/// </summary>
		private static readonly Point ButtonSize = new Point(216, 32);
		/// <summary>
		/// Cap on how many responsibilities a dwerg may start with. HandleJobCommand reverts any
		/// toggle that takes an agent above it.
		/// </summary>
		private const int MaxResponsibilities = 2;
		private readonly TribeStoring storageHandler;
		private readonly OptionsStoring optionsStorage;
		private readonly TribeCreationHandling handler;
		private readonly TribeCreating tribeCreator;

		private ControlTip toolTip;
		private AgentGroupBar tribePool;
		private AgentGroupBar tribe;
		private Label tribeName;
		private Layout tribeNameLayout;
		private TribeCreationLegend legend;
		private Button toggleTribeMembershipButton;
		private Button doneButton;

		/// <summary>
		/// Agent currently shown in the legend. It is set by the selection handlers and by
		/// CreateTribe, and read by the membership toggle and the button state.
		/// </summary>
		private ThingId selectedAgentId;
		/// <summary>
		/// Becomes true once the player changes or even selects something. While it is set,
		/// regenerating asks for confirmation first. CreateTribe clears it.
		/// </summary>
		private bool userIsInvestedInCurrentClan;
		private Point screenSize;
		/// <summary>
		/// Last personality given to CreateTribe. The personality screen opens with these values.
		/// CreateTribe skips saving it when it is null.
		/// </summary>
		private PersonalityDimensions latestChiefPersonality;

		public TribeCreationScreen(
			Point screenSize,
			TribeCreating tribeCreator,
			TribeStoring storageHandler,
			OptionsStoring optionsStorage,
			TribeCreationHandling handler,
			UserInterface ui,
			SpriteSheet uiTextureAtlas,
			Texture2D tileset,
			DwergheimAudioPlaying audio)
		: base(screenSize, ui, uiTextureAtlas, audio)
		{
			this.screenSize = screenSize;
			this.storageHandler = storageHandler;
			this.optionsStorage = optionsStorage;
			this.handler = handler;
			this.tribeCreator = tribeCreator;
			// Order matters here. The regenerate button is placed below the name layout, the
			// membership button below the legend, and both agent bars beside the legend, so each
			// must come after the widget whose frame it reads.
			AddToolTip();
			AddBackButton();
			AddTribeName();
			AddRegenerateTribeButton();
			AddLegend(tileset);
			AddToggleTribeMembershipButton();
			AddTribePoolBar(tileset);
			AddTribeBar(tileset);
			AddDoneButton();
			// Raised after all other children are added so the shared tooltip draws above the bars
			// and the legend.
			background.BringChildToFront(toolTip);
			latestChiefPersonality = optionsStorage.LoadPersonalityTestScores();
			// Runs last because it fills the bars, name label, legend and button that were built
			// above.
			CreateTribe(latestChiefPersonality);
		}

		/// <summary>
		/// Handles a Select command from the legend. The three provisions are read as agent id,
		/// responsibility id and toggle value, in that order.
		/// </summary>
		public void HandleJobCommand(JobCommand command)
		{
			if (command.Cmd == JobCommandId.Select)
			{
				ThingId agentId = command.Provisions[0].Item;
				ThingId responsibilityId = command.Provisions[1].Item;
				ThingId toggle = command.Provisions[2].Item;
				tribeCreator.ToggleAgentResponsibility(agentId, responsibilityId, toggle);
				legend.Update(tribeCreator.GetAgentLegend(agentId), this);
				userIsInvestedInCurrentClan = true;

				// Dwerg switches the responsibility on and ChilledOut off, so only switching one
				// on is checked against the cap.
				if (toggle == ResponsibilityId.Dwerg)
				{
					int responsibilityCount = tribeCreator.ResponsibilityCount(agentId);
					// For example, an agent with two responsibilities that switches on a third
					// gets a count of 3. That exceeds 2, so the message is shown and the toggle is
					// reverted.
					if (responsibilityCount > MaxResponsibilities)
					{
						string responsibilitiesText = "responsibilities";
						string message = "Dwergs cannot start with more than "
							+ $"{MaxResponsibilities} " + responsibilitiesText + ". "
							+ "More responsibilities can be assigned in-game.";
						ShowModalMessage(message);
						// Undoes the over-cap assignment by toggling ChilledOut on the same
						// responsibility, then refreshes the legend so it matches the reverted state.
						tribeCreator.ToggleAgentResponsibility(
							agentId,
							responsibilityId,
							ResponsibilityId.ChilledOut);
						legend.Update(tribeCreator.GetAgentLegend(agentId), this);
					}
				}
			}
		}

		/// <summary>
		/// Builds a fresh pool for the given personality and resets the screen to it: both bars are
		/// refilled, the name is re-centred and the tribe leader is selected.
		/// </summary>
		public void CreateTribe(PersonalityDimensions chiefPersonality)
		{
			latestChiefPersonality = chiefPersonality;
			if (latestChiefPersonality != null)
			{
				// Null scores are not saved but are still passed to CreatePool.
				optionsStorage.SavePersonalityTestScores(latestChiefPersonality);
			}
			tribeCreator.CreatePool(chiefPersonality);
			tribePool.Agents = tribeCreator.GetTribePoolViewModels();
			tribePool.DoLayout();
			tribe.Agents = tribeCreator.GetTribeViewModels();
			tribe.DoLayout();
			tribeName.Text = tribeCreator.TribeName;
			tribeName.SizeToFit();
			tribeNameLayout.DoLayout();
			// The label's width changes with the name. Each child is therefore re-centred inside
			// the layout, and then the layout inside the screen. RegenerateTribeName repeats the
			// same steps.
			foreach (Layout child in tribeNameLayout.Children)
			{
				child.CenterXInParent();
			}
			tribeNameLayout.CenterXInParent();
			selectedAgentId = tribeCreator.TribeLeaderId;
			// Bar buttons are addressed by the agent id cast to int.
			tribe.SelectButton((int) selectedAgentId);
			legend.Update(tribeCreator.GetAgentLegend(selectedAgentId), this);
			// The leader is selected, and UpdateToggleTribeMembershipButton also disables the
			// button for the leader, so it starts in that disabled, dimmed state.
			toggleTribeMembershipButton.SetForeground("Remove from Clan");
			toggleTribeMembershipButton.InteractionEnabled = false;
			toggleTribeMembershipButton.Alpha = 0.5f;
			// A freshly built tribe counts as untouched, so the next regenerate skips the
			// confirmation.
			userIsInvestedInCurrentClan = false;
		}

		/// <summary>
		/// Pushes the personality screen on top before the base push handling, so it appears as
		/// soon as this screen is shown.
		/// </summary>
		public override void OnPushed()
		{
			ShowChiefPersonalityScreen();
			base.OnPushed();
		}

		private void AddToolTip()
		{
			toolTip = new ControlTip(new Point(8, -12), screenSize)
			{
				Texture = uiTextureAtlas.NinePatch("ScrollBarBackground"),
				Visible = false
			};

			background.AddChild(toolTip);
		}

		private void AddTribeName()
		{
			// Zero-sized frame 16 px from the top. The label is sized to fit and the layout is
			// centred afterwards, so only the y offset is fixed here.
			var tribeNameBaseFrame = new Rectangle(0, 16, 0, 0);
			tribeNameLayout = new LinearLayout(tribeNameBaseFrame, Orientation.Vertical, 8);
			tribeName = new Label(tribeNameBaseFrame, "Clan: Name", Layout.TitleFont)
			{
				Texture = uiTextureAtlas.NinePatch("BlackBorder"),
				Tint = new Color(168, 159, 132)
			};
			tribeName.SizeToFit();
			tribeNameLayout.AddChild(tribeName);

			var buttonFrame = new Rectangle(0, tribeName.Frame.Bottom + 8, ButtonSize.X, ButtonSize.Y);
			Button regenerateTribeName = CreateButton(
				buttonFrame,
				RegenerateTribeName, "New Clan Name");
			tribeNameLayout.AddChild(regenerateTribeName);
			background.AddChild(tribeNameLayout);
			tribeNameLayout.CenterXInParent();
		}

		private void RegenerateTribeName(object obj)
		{
			tribeCreator.RegenerateName();
			tribeName.Text = tribeCreator.TribeName;
			tribeName.SizeToFit();
			tribeNameLayout.DoLayout();
			foreach (Layout child in tribeNameLayout.Children)
			{
				child.CenterXInParent();
			}
			tribeNameLayout.CenterXInParent();
		}

		private void AddRegenerateTribeButton()
		{
			// Sits 8 px below the name layout, so AddTribeName must have run first.
			var frame = new Rectangle(0, tribeNameLayout.Frame.Bottom + 8, ButtonSize.X, ButtonSize.Y);
			var button1 = CreateButton(frame, OnRegenerateTribe, "Regenerate Clan");
			background.AddChild(button1);
			button1.CenterXInParent();
		}

		private void AddLegend(Texture2D tileset)
		{
			// Shows the selected agent. Agent links inside the legend reselect through
			// OnLegendAgentSelected, and switching tabs marks the player as invested.
			legend = new TribeCreationLegend(
				Point.Zero,
				tileset,
				uiTextureAtlas,
				toolTip,
				new AgentSelector(OnLegendAgentSelected),
				OnLegendTabSelected
			);
			background.AddChild(legend);
			// Centred on both axes. The bars and the membership button are placed relative to this
			// frame.
			legend.CenterXInParent();
			legend.CenterYInParent();
		}

		private void AddToggleTribeMembershipButton()
		{
			var toggleTribeMembershipButtonFrame = new Rectangle(0, legend.Frame.Bottom + 8, ButtonSize.X, ButtonSize.Y);
			toggleTribeMembershipButton = CreateButton(toggleTribeMembershipButtonFrame, OnToggleTribeMembership, "Remove from Clan");
			background.AddChild(toggleTribeMembershipButton);
			toggleTribeMembershipButton.CenterXInParent();
		}

		private void AddTribePoolBar(Texture2D tileset)
		{
			var buttonSize = AgentBarHelper.DefaultButtonSize;
			Label tribePoolLabel = new Label("Available Dwergs", Layout.MainFont);
			// The container starts three button widths left of the legend, so the three-column
			// grid ends at the legend's left edge. Its top leaves room for the label, the 8 px
			// spacing and 4 px more above the legend.
			var tribePoolFrame = new Rectangle(
				legend.Frame.X - buttonSize.X * 3,
				legend.Frame.Y - tribePoolLabel.Frame.Height - 8 - 4,
				buttonSize.X,
				buttonSize.Y * 5 + tribePoolLabel.Frame.Height + 8);
			var tribePoolContainer = new LinearLayout(tribePoolFrame, Orientation.Vertical, 8);
			var tribePoolGrid = new FlowLayoutStrategy(Orientation.Horizontal, 3, 1);
			// Three by five buttons, room for 15 candidates.
			var poolFrame = new Rectangle(0, 0, buttonSize.X * 3, buttonSize.Y * 5);
			tribePool = new AgentGroupBar(poolFrame, tribePoolGrid, tileset, uiTextureAtlas, new AgentSelector(OnTribePoolAgentSelected), toolTip);
			tribePoolContainer.AddChildren(
				tribePoolLabel,
				tribePool);
			tribePoolLabel.CenterXInParent();
			background.AddChild(tribePoolContainer);
		}

		private void AddTribeBar(Texture2D tileset)
		{
			var buttonSize = AgentBarHelper.DefaultButtonSize;
			Label tribeLabel = new Label("Your Clan (Max: 8)", Layout.MainFont);
			// Mirrors the pool bar, starting at the legend's right edge.
			var tribeFrame = new Rectangle(
				legend.Frame.Right,
				legend.Frame.Y - tribeLabel.Frame.Height - 8 - 4,
				buttonSize.X,
				buttonSize.Y * 4 + tribeLabel.Frame.Height + 8);
			var tribeContainer = new LinearLayout(tribeFrame, Orientation.Vertical, 8);
			var tribeGrid = new FlowLayoutStrategy(Orientation.Horizontal, 2, 1);
			// Two by four buttons, the eight slots named in the label's maximum.
			var tribeGridFrame = new Rectangle(0, 0, buttonSize.X * 2, buttonSize.Y * 4);
			tribe = new AgentGroupBar(tribeGridFrame, tribeGrid, tileset, uiTextureAtlas, new AgentSelector(OnTribeAgentSelected), toolTip);
			tribeContainer.AddChildren(
				tribeLabel,
				tribe);
			tribeLabel.CenterXInParent();
			background.AddChild(tribeContainer);
		}

		private void AddDoneButton()
		{
			// Anchored bottom-right with a 16 px margin. For example, on a 1280 by 720 frame the
			// 344 by 74 button starts at (920, 630).
			Rectangle doneButtonFrame = new Rectangle(
				Frame.Width - 344 - 16,
				Frame.Height - 74 - 16,
				344,
				74);
			DecoratedButtonPanel doneButtonPanel = CreateDecoratedButtonPanel(doneButtonFrame, OnDone, "Done");
			doneButton = doneButtonPanel.Button;
			background.AddChild(doneButtonPanel);
		}

		private void ShowChiefPersonalityScreen()
		{
			// Passes this screen as the personality handler, together with the latest scores.
			var personalityTestScreen = new ChiefPersonalityScreen(
				this, latestChiefPersonality,
				screenSize, ui, uiTextureAtlas, audio as DwergheimAudioPlaying);
			ui.PushWindow(personalityTestScreen);
		}

		/// <summary>
		/// Regeneration goes through the personality screen rather than rebuilding directly. Once
		/// the player is invested, it first asks them to confirm the loss.
		/// </summary>
		private void OnRegenerateTribe(object a)
		{
			if (userIsInvestedInCurrentClan)
			{
				var replaceAction = new ModalAction("Regenerate", ShowChiefPersonalityScreen);
				var cancelAction = new ModalAction("Cancel");
				ShowDestructiveModalOptions(
					"This will replace all Dwergs and any clan members will be lost.\n"
					+ "This action cannot be undone!\n"
					+ "Are you sure you want to do this?",
					replaceAction, cancelAction);
			}
			else
			{
				ShowChiefPersonalityScreen();
			}
		}

		/// <summary>
		/// Legend links can point to an agent in either bar, so the pool's list decides which bar
		/// to highlight. Any agent not in the pool is taken to be a clan member.
		/// </summary>
		private void OnLegendAgentSelected(ThingId agentId)
		{
			selectedAgentId = agentId;
			UpdateForNewAgentSelected();
			if (tribePool.Agents.FirstOrDefault(a => a.Id == agentId) != null)
			{
				tribePool.SelectButton((int) agentId);
			}
			else
			{
				tribe.SelectButton((int) agentId);
			}
		}

		/// <summary>
		/// Moves the selected agent to the other bar and refreshes both bars from the creator. It
		/// then highlights the agent in its new bar and reruns that bar's selection handler, so the
		/// legend and the button text follow.
		/// </summary>
		private void OnToggleTribeMembership(object a)
		{
			if (tribeCreator.IsAgentInTribe(selectedAgentId))
			{
				tribeCreator.RemoveAgentFromTribe(selectedAgentId);
				tribePool.Agents = tribeCreator.GetTribePoolViewModels();
				tribe.Agents = tribeCreator.GetTribeViewModels();
				tribePool.SelectButton((int) selectedAgentId);
				OnTribePoolAgentSelected(selectedAgentId);
			}
			else
			{
				tribeCreator.AddAgentToTribe(selectedAgentId);
				tribe.Agents = tribeCreator.GetTribeViewModels();
				tribePool.Agents = tribeCreator.GetTribePoolViewModels();
				tribe.SelectButton((int) selectedAgentId);
				OnTribeAgentSelected(selectedAgentId);
			}

			userIsInvestedInCurrentClan = true;
		}

		private void OnTribePoolAgentSelected(ThingId agentId)
		{
			selectedAgentId = agentId;
			UpdateForNewAgentSelected();
		}

		private void OnTribeAgentSelected(ThingId agentId)
		{
			selectedAgentId = agentId;
			UpdateForNewAgentSelected();
		}

		/// <summary>
		/// Asks before overwriting a tribe already in storage; otherwise it saves at once.
		/// </summary>
		private void OnDone(object a)
		{
			if (storageHandler.DoesTribeExist)
			{
				var replaceAction = new ModalAction("Yes", SaveTribe);
				var cancelAction = new ModalAction("No");
				ShowDestructiveModalOptions(
					"Are you sure you want to replace your clan with this new clan?\n"
					+ "This action cannot be undone!",
					replaceAction, cancelAction);
			}
			else
			{
				SaveTribe();
			}
		}

		private void OnLegendTabSelected()
		{
			userIsInvestedInCurrentClan = true;
		}

		/// <summary>
		/// Clears the highlight in the bar that does not hold the agent, so only one bar shows a
		/// selection.
		/// </summary>
		private void UpdateForNewAgentSelected()
		{
			if (tribeCreator.IsAgentInTribe(selectedAgentId))
			{
				tribePool.DeselectAll();
				legend.Update(tribeCreator.GetAgentLegend(selectedAgentId), this);
				UpdateToggleTribeMembershipButton();
			}
			else
			{
				tribe.DeselectAll();
				legend.Update(tribeCreator.GetAgentLegend(selectedAgentId), this);
				UpdateToggleTribeMembershipButton();
			}

			// Selecting any agent counts as investment, so the next regenerate asks for
			// confirmation.
			userIsInvestedInCurrentClan = true;
		}

		private void SaveTribe()
		{
			// Each member gets an empty story keyed by its entity id before saving. The JSON
			// summary returned by storage goes to the handler along with the state.
			TribeState tribeState = tribeCreator.GetChosenTribe();
			var storyTribeState = new StoriedTribeState();
			storyTribeState.Tribe = tribeState;
			foreach (AgentState agentState in tribeState.Members)
			{
				storyTribeState.Stories.Add(StoryState.Empty(agentState.EntityState.Id));
			}
			string tribeSummaryJson = storageHandler.SaveTribe(storyTribeState);
			handler.OnTribeCreationComplete(tribeSummaryJson, storyTribeState);
		}

		private void UpdateToggleTribeMembershipButton()
		{
			bool inTribe = tribeCreator.IsAgentInTribe(selectedAgentId);
			string membershipAction = inTribe
				? "Remove from Clan"
				: "Add to Clan";
			toggleTribeMembershipButton.SetForeground(membershipAction);
			// Disabled when the clan is full and the agent would be added, or when the agent is
			// the leader. It is dimmed to half alpha to show this.
			if ((tribeCreator.IsTribeFull && !inTribe) || tribeCreator.TribeLeaderId == selectedAgentId)
			{
				toggleTribeMembershipButton.InteractionEnabled = false;
				toggleTribeMembershipButton.Alpha = 0.5f;
			}
			else
			{
				toggleTribeMembershipButton.InteractionEnabled = true;
				toggleTribeMembershipButton.Alpha = 1.0f;
			}
		}

		/// <summary>
		/// Wraps a delegate as an AgentSelecting so the bars and legend can call back into this
		/// screen's private handlers.
		/// </summary>
		private class AgentSelector : AgentSelecting
		{
			private readonly Action<ThingId> selector;
			
			internal AgentSelector(Action<ThingId> selector)
			{
				this.selector = selector;
			}

			public void SelectAgent(ThingId agentId)
			{
				selector(agentId);
			}
		}
	}

}
