/*
 * Shows a horizontal scroll strip of agent buttons, with the buttons built by an AgentBarHelper
 * that was given CreateGroupButton as its button factory. Each button gets three overlays: a
 * move-selection panel, a small job-indicator button and an injury panel. They are kept in
 * dictionaries keyed by agent id, so the Update methods can show, hide or flash them later.
 * Setting Agents resizes the buttons, clears those dictionaries, then hands the list to the
 * helper. Selection lives only in the buttons' ControlState.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Fentato.Dwergheim.UI
{
	public class AgentToolbar :
		ScrollPanel,
		ButtonGrouping
	{
		/// <summary>
		/// Only the height is kept as is; the Agents setter recomputes the width to fit the strip.
		/// </summary>
		public static readonly Point DefaultButtonSize = new Point (71, 44);
		public const int ButtonSpacing = 0;
		const int MinButtonWidth = 44;

		/// <summary>
		/// Width of the constructor frame; the toolbar never grows past it.
		/// </summary>
		readonly int maxWidth;
		readonly AgentBarHelper helper;

		readonly Dictionary<ThingId, Button> jobIndicatorButtons = new Dictionary<ThingId, Button> ();
		/// <summary>
		/// Last time each job indicator was shown; it keeps an indicator visible for 2 seconds
		/// after its job ends.
		/// </summary>
		readonly Dictionary<ThingId, DateTime> jobIndicatorShowTimes = new Dictionary<ThingId, DateTime> ();
		readonly Dictionary<ThingId, Panel> moveSelectedPanels = new Dictionary<ThingId, Panel> ();
		readonly Dictionary<ThingId, Panel> injuryIndicatorPanels = new Dictionary<ThingId, Panel> ();
		/// <summary>
		/// Last flash per agent; limits injury flashes to one per second.
		/// </summary>
		readonly Dictionary<ThingId, DateTime> injuryIndicatorFlashTimes = new Dictionary<ThingId, DateTime> ();

		/// <summary>
		/// Written by DeselectAll, so SelectButton also updates it before changing the selection.
		/// </summary>
		internal ThingId PreviousSelectedAgent { get; private set; }
		ThingId SelectedAgent
		{
			get
			{
				// The selected agent is the first helper button in the Selected state, read back
				// from its int Tag; with no selection it is 0.
				var selectedAgent = helper.Buttons.FirstOrDefault (btn => btn.State == ControlState.Selected);
				if (selectedAgent == null) {
					return (ThingId)0;
				}
				return (ThingId)selectedAgent.Tag;
			}
		}

		public IEnumerable<AgentViewModel> Agents
		{
			get {
				return helper.Agents;
			}
			set {
				// Splits maxWidth evenly with a floor of 44: a 300-pixel bar with 5 agents gives
				// 60; with 10 agents it gives 30, raised to 44; with no agents the default 71 is
				// used.
				var size = DefaultButtonSize.X;
				var agents = value.Count ();
				if (agents > 0) {
					size = maxWidth / agents;
					if (size < MinButtonWidth) {
						size = MinButtonWidth;
					}
				}
				helper.ButtonSize = new Point (size, DefaultButtonSize.Y);

				// Cleared before helper.Agents is set so entries for agents no longer listed do
				// not stay behind.
				jobIndicatorButtons.Clear ();
				jobIndicatorShowTimes.Clear ();
				moveSelectedPanels.Clear ();
				injuryIndicatorPanels.Clear ();
				injuryIndicatorFlashTimes.Clear ();

				helper.Agents = value;
				AddContent (helper.Buttons);

				// With 10 buttons of 44 the content is 440 wide; the frame is capped at the 300
				// maxWidth, while 3 buttons of 71 give a 213-wide frame.
				var width = helper.Buttons.Count * size;
				if (width < maxWidth) {
					Frame = new Rectangle (Frame.X, Frame.Y, width, DefaultButtonSize.Y);
				} else {
					Frame = new Rectangle (Frame.X, Frame.Y, maxWidth, DefaultButtonSize.Y);
				}
			}
		}

		public AgentToolbar (Rectangle frame, Texture2D tileset, TexturePackerLoader.SpriteSheet uiTextureAtlas, AgentSelecting agentSelector, ControlTip toolTip) : base (frame, 0)
		{
			this.maxWidth = frame.Width;
			helper = new AgentBarHelper (
				this,
				DefaultButtonSize,
				CreateGroupButton,
				tileset,
				uiTextureAtlas,
				agentSelector,
				toolTip,
				Orientation.Horizontal
			);
			BackgroundColor = Color.Transparent;
			Content.BackgroundColor = Color.Transparent;
		}

		/// <summary>
		/// Clears every selection first, so at most one button is selected; if no tag matches, it
		/// returns null and leaves all buttons deselected.
		/// </summary>
		public GroupButton SelectButton (int tag)
		{
			DeselectAll ();
			foreach (GroupButton button in helper.Buttons) {
				if (button.Tag == tag) {
					button.State = ControlState.Selected;
					return button;
				}
			}

			return null;
		}

		public void DeselectAll ()
		{
			// Captured before the reset, since SelectedAgent reads the button states that the loop
			// overwrites.
			PreviousSelectedAgent = SelectedAgent;
			foreach (GroupButton button in helper.Buttons) {
				button.State = ControlState.Normal;
			}
		}

		/// <summary>
		/// Only agents that already have an indicator button are visited, so ids in agentJobs
		/// without a button are ignored. An active job refreshes the show time on every call. A
		/// missing job or None hides the indicator only after 2 seconds have passed since it was
		/// last shown.
		/// </summary>
		internal void UpdateJobIndicators (Dictionary<ThingId, JobIndicator> agentJobs)
		{
			foreach (var item in jobIndicatorButtons) {
				var agentId = item.Key;
				var jobIndicatorButton = item.Value;
				JobIndicator jobIndicator;
				if (agentJobs.TryGetValue (agentId, out jobIndicator) && jobIndicator.Indicator != JobIndicatorId.None) {
					// The icon name is chosen by using the indicator's enum value as the index
					// into JobIndicatorIcons.Icons.
					var frame = helper.UiTextureAtlas.Sprite (JobIndicatorIcons.Icons [(int)jobIndicator.Indicator]);
					jobIndicatorButton.Visible = true;
					jobIndicatorButton.SetBackground (frame, frame, frame);
					jobIndicatorButton.TipMessage = jobIndicator.Name;
					jobIndicatorShowTimes [agentId] = DateTime.UtcNow;
				} else {
					DateTime lastShowTime;
					if (!jobIndicatorShowTimes.TryGetValue (agentId, out lastShowTime) || ((DateTime.UtcNow - lastShowTime) > TimeSpan.FromSeconds (2))) {
						jobIndicatorButton.Visible = false;
					}
				}
			}
		}

		/// <summary>
		/// Ids without an injury panel are skipped; a repeat within one second of the last flash is
		/// dropped.
		/// </summary>
		internal void UpdateInjuryIndicators (List<ThingId> newInjuries)
		{
			foreach (var agentId in newInjuries) {
				Panel injuryPanel;
				if (injuryIndicatorPanels.TryGetValue (agentId, out injuryPanel)) {
					DateTime lastFlashTime;
					if (!injuryIndicatorFlashTimes.TryGetValue (agentId, out lastFlashTime) || (DateTime.UtcNow - lastFlashTime) > TimeSpan.FromSeconds (1)) {
						injuryIndicatorFlashTimes [agentId] = DateTime.UtcNow;
						FlashInjuryIndicator (injuryPanel);
					}
				}
			}
		}

		/// <summary>
		/// Each panel is visible exactly when its agent is in the list.
		/// </summary>
		internal void UpdateMoveSelected (List<ThingId> selectedAgents)
		{
			foreach (var item in moveSelectedPanels) {
				var agentId = item.Key;
				var panel = item.Value;
				panel.Visible = selectedAgents.Contains (agentId);
			}
		}

		protected override void Draw (SpriteBatch spriteBatch, Rectangle container, float alpha)
		{
			if (!Visible) {
				return;
			}

			// The helper draws the agents after the panel so they appear on top of the buttons.
			base.Draw (spriteBatch, container, alpha);

			helper.DrawAgents (spriteBatch, alpha);
		}

		/// <summary>
		/// Called by the helper for each agent. It tags the button with the agent id and registers
		/// all three overlays in the dictionaries.
		/// </summary>
		GroupButton CreateGroupButton (ButtonTriggerHandler action, Rectangle frame, ThingId agentId)
		{
			var button = new DraggableGroupButton (action, frame, this);
			button.SetDefaultBackgrounds (helper.UiTextureAtlas);
			button.Tag = (int)agentId;
			button.TriggerOnSound = "";

			var panelFrame = new Rectangle (0, 0, frame.Width, frame.Height);
			var texture = helper.UiTextureAtlas.NinePatch ("IconMoveSelection");
			var panel = new Panel (panelFrame) {
				Visible = false,
				Texture = texture,
				InteractionEnabled = false
			};
			button.AddChild (panel);
			moveSelectedPanels [agentId] = panel;

			// A 16x16 icon inset 3 pixels from the bottom-right corner; on a 71x44 button it sits
			// at (52, 25).
			var jobIndicatorPanelFrame = new Rectangle (frame.Width - 16 - 3, frame.Height - 16 - 3, 16, 16);
			// Shares the button's action, so clicking the icon triggers the same thing as the
			// button.
			var jobIndicator = new Button (jobIndicatorPanelFrame) {
				Action = action,
				Visible = false,
				Tag = (int)agentId
			};
			jobIndicator.Tip = helper.ToolTip;
			var jobIndicatorFrame = helper.UiTextureAtlas.Sprite ("IconJobIndicatorMine");
			jobIndicator.SetBackground (jobIndicatorFrame, jobIndicatorFrame, jobIndicatorFrame);
			button.AddChild (jobIndicator);

			jobIndicatorButtons [agentId] = jobIndicator;
			// MinValue makes the 2-second grace period already expired, so the icon hides at once
			// until a job appears.
			jobIndicatorShowTimes [agentId] = DateTime.MinValue;

			var injuryPanelFrame = panelFrame;
			var injuryTexture = helper.UiTextureAtlas.NinePatch ("BackgroundInjury");
			var injuryPanel = new Panel (injuryPanelFrame) {
				Visible = false,
				Texture = injuryTexture,
				InteractionEnabled = false
			};
			button.AddChild (injuryPanel);
			injuryIndicatorPanels [agentId] = injuryPanel;
			// MinValue lets the first injury flash immediately.
			injuryIndicatorFlashTimes [agentId] = DateTime.MinValue;

			return button;
		}

		/// <summary>
		/// Timeline in seconds: it fades in over 0–0.2, dips to 0.25 and comes back twice in 0.2
		/// steps until 1.0, holds until 1.7, fades out over 0.7 to 2.4, then hides.
		/// </summary>
		void FlashInjuryIndicator (Panel injuryPanel)
		{
			double delay = 0;
			const double interval = 0.2;
			injuryPanel.Visible = true;
			injuryPanel.Alpha = 0;

			var fadeUp1 = injuryPanel.Animate ()
				.Opacity (0f, 1f)
				.Over (interval)
				.Curving (MathExtensions.RCurve.SineOut);

			delay += interval;

			var fadeDown1 = injuryPanel.Animate ()
				.After (delay)
				.Opacity (1f, 0.25f)
				.Over (interval)
				.Curving (MathExtensions.RCurve.SineIn);

			delay += interval;

			var fadeUp2 = injuryPanel.Animate ()
				.After (delay)
				.Opacity (0.25f, 1f)
				.Over (interval)
				.Curving (MathExtensions.RCurve.SineOut);

			delay += interval;

			var fadeDown2 = injuryPanel.Animate ()
				.After (delay)
				.Opacity (1f, 0.25f)
				.Over (interval)
				.Curving (MathExtensions.RCurve.SineIn);

			delay += interval;

			var fadeUp3 = injuryPanel.Animate ()
				.After (delay)
				.Opacity (0.25f, 1f)
				.Over (interval)
				.Curving (MathExtensions.RCurve.SineOut);

			// Adds the 0.7-second hold to the last step's 0.2, giving a start delay of 1.7 for the
			// fade-out.
			delay += (0.7 + interval);

			var fadeOff = injuryPanel.Animate ()
				.After (delay)
				.Opacity (1f, 0f)
				.Over (0.7)
				.Curving (MathExtensions.RCurve.ExpoIn)
				.CompletingWith (anim => {
					anim.Target.Visible = false;
				});
			
			// Running animations on the panel are cancelled first, so a new flash restarts the
			// sequence instead of overlapping it. With no parent Window nothing is queued, and the
			// panel stays visible at alpha 0.
			var window = ParentWindow as Window;
			if (window != null) {
				window.CancelAnimations (injuryPanel);
				window.Add (fadeUp1);
				window.Add (fadeDown1);
				window.Add (fadeUp2);
				window.Add (fadeDown2);
				window.Add (fadeUp3);
				window.Add (fadeOff);
			}
		}
	}
}
