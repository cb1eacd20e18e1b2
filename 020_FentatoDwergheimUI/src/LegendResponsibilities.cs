/*
 * Shows one agent's responsibilities as a grid of toggle buttons, three to a row, inside a titled
 * scroll panel. Update skips a display equal to the last one. It rebuilds the rows when no agent
 * is shown yet, when the first toggle's agent differs, or when there are no toggles; otherwise it
 * only updates each existing button's IsOn by index. CreateCell fills toggleButtons in the same
 * order as the Toggles list, and Update depends on that alignment. Pressing a button sends a
 * ToggleResponsibility JobCommand carrying the agent, the responsibility and On or Off.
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
using TexturePackerLoader;

namespace Fentato.Dwergheim.UI
{
    public class LegendResponsibilities : LegendTab
    {
        private const int Margin = 8;
        private const int Spacing = 8;
        private const int ResponsibilitiesPerRow = 3;
        private const int RowHeight = 32;
        /// <summary>
        /// Used for the toggle button frames.
        /// </summary>
        private const int ButtonWidth = 52;
        private const int ButtonHeight = 32;
        private const int TitleSpacing = 4;

        private readonly LayoutRegistering register;
        private readonly TexturePackerLoader.SpriteSheet uiTextureAtlas;
        private readonly ControlTip infoTip;
        private readonly ScrollPanel scrollPanel;

        /// <summary>
        /// Index-aligned with the Toggles of the last rebuild and cleared at the start of each
        /// rebuild.
        /// </summary>
        private List<ToggleButton> toggleButtons = new List<ToggleButton>();
        /// <summary>
        /// (ThingId)0 marks that no agent's toggles have been shown yet.
        /// </summary>
        private ThingId currentDwerg;
        /// <summary>
        /// Starts empty so the first Update has something to compare against through Equals.
        /// </summary>
        private ResponsibilitiesDisplay currentResponsibilities = new ResponsibilitiesDisplay();

        internal LegendResponsibilities(
            LayoutRegistering register,
            Rectangle frame,
            SpriteSheet uiTextureAtlas,
            ControlTip infoTip) : base(frame, uiTextureAtlas)
        {
            this.register = register;
            this.uiTextureAtlas = uiTextureAtlas;
            this.infoTip = infoTip;

            // Layout
            var title = "Responsibilities";
            var titleHeight = (int)Layout.TitleFont.MeasureString(title).Y + TitleSpacing;
            var contentFrame = new Rectangle(Margin, titleHeight, frame.Width - Margin * 2, frame.Height - Margin - titleHeight);
            var titleLabel = new Label(new Rectangle(0, TitleSpacing, frame.Width, titleHeight - TitleSpacing), title, Layout.TitleFont);

            titleLabel.SizeToFit();            
            scrollPanel = new ScrollPanel(contentFrame, Orientation.Vertical, Spacing, hasBackdrop: true);
            scrollPanel.Content.BackgroundColor = new Color(0xFF849FA8);

            AddChild(titleLabel);
            AddChild(scrollPanel);

            titleLabel.CenterXInParent();

            currentDwerg = (ThingId)0;
        }

        internal void Update(ResponsibilitiesDisplay responsibilities, JobCommandHandling controller)
        {
            // An unchanged display needs no work.
            if (responsibilities.Equals(currentResponsibilities))
                return;

            var rowWidth = scrollPanel.Content.Frame.Width - Margin;

            // After an empty list, currentDwerg keeps its old agent, so the next non-empty list
            // for that same agent only updates states and does not rebuild.
            if (currentDwerg == (ThingId)0 ||
                    (responsibilities.Toggles.Count > 0 && responsibilities.Toggles.First().AgentId != currentDwerg) ||
                    responsibilities.Toggles.Count == 0)
            {
                scrollPanel.ReplaceContent(CreateRows(responsibilities, rowWidth, controller));
                if (responsibilities.Toggles.Count > 0)
                    currentDwerg = responsibilities.Toggles.First().AgentId;
            }
            else
            {
                // The loop is bounded by both counts, so lists of different lengths cannot index
                // out of range.
                for (int toggleIndex = 0; toggleIndex < responsibilities.Toggles.Count && toggleIndex < toggleButtons.Count; toggleIndex++)
                {
                    var button = toggleButtons[toggleIndex];
                    var toggle = responsibilities.Toggles[toggleIndex];
                    button.IsOn = toggle.HasResponsibility;
                }
            }
            currentResponsibilities = responsibilities;
        }

        private List<Layout> CreateRows(ResponsibilitiesDisplay responsibilities, int rowWidth, JobCommandHandling controller)
        {
            // Example: 7 toggles give ceil(7 / 3) = 3 rows, and the last row holds one cell.
            var rowCount = (int)Math.Ceiling(responsibilities.Toggles.Count / (float)ResponsibilitiesPerRow);
            var rows = new List<Layout>(rowCount);
            int toggleIndex = 0;
            // Integer division; a row width of 370 gives cells 123 wide.
            var buttonWidth = rowWidth / ResponsibilitiesPerRow;

            toggleButtons.Clear();

            for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
            {
                var row = new LinearLayout(new Rectangle(0, 0, rowWidth, RowHeight), Orientation.Horizontal, 0);
                // toggleIndex carries on across rows, so each toggle is placed exactly once in
                // order.
                for (int cellIndex = 0; cellIndex < ResponsibilitiesPerRow && toggleIndex < responsibilities.Toggles.Count; toggleIndex++, cellIndex++)
                {
                    var cell = CreateCell(buttonWidth, responsibilities.Toggles[toggleIndex], controller);
                    row.AddChild(cell);
                }
                rows.Add(row);
            }
            return rows;
        }

        private LinearLayout CreateCell(int cellWidth, ResponsibilityToggle toggle, JobCommandHandling controller)
        {
            var cellFrame = new Rectangle(0, 0, cellWidth, RowHeight);

            // Margin / 2 is a 4-pixel gap between the button and its label.
            var cell = new LinearLayout(cellFrame, Orientation.Horizontal, Margin / 2, Direction.Right);

            var obj = new Label(Words.NameOf(toggle.Responsibility), Layout.InformationFont);

            var toggleFrame = new Rectangle(0, 0, ButtonWidth, ButtonHeight);
            
            var button = new ToggleButton(toggleFrame);
            toggleButtons.Add(button);

            var toggleIcon = Things.IconFor(toggle.Responsibility);
            button.SetForeground(uiTextureAtlas.Sprite(toggleIcon));
            button.SetToggleBackgrounds(uiTextureAtlas);
            button.IsOn = toggle.HasResponsibility;

            // Reads IsOn from the button when it is pressed, so the command carries the state the
            // button has at that moment.
            button.Action = b => SendToggleResponsibility(controller, toggle, ((ToggleButton)b).IsOn);
            // Registers the button under its icon name.
            register.RegisterScriptButton(toggleIcon, button);

            cell.AddChild(button);
            cell.AddChild(obj);
            obj.CenterYInParent();
            return cell;
        }

        private void SendToggleResponsibility(JobCommandHandling controller, ResponsibilityToggle toggle, bool on)
        {
            var command = new JobCommand();
            command.Cmd = JobCommandId.ToggleResponsibility;
            // Provisions are added in order: agent, responsibility, then On or Off as a ThingId.
            command.Provisions.Add(Provision.ForItem(toggle.AgentId));
            command.Provisions.Add(Provision.ForItem(toggle.Responsibility));
            command.Provisions.Add(on ? Provision.ForItem(ThingId.On) : Provision.ForItem(ThingId.Off));
            controller.HandleJobCommand(command);
        }
    }
}
