/*
 * Shows a titled scroll panel of relationship rows. Update rebuilds every row on each call.
 * Present relationships come first; if any external ones exist, a labelled divider follows, then
 * those rows. Each row has a left half with a recipient-name button and a description, and a right
 * part with decrease and increase panels around the "from" and "to" values. Pressing a name button
 * passes the recipient id, kept in the button's Tag, to agentSelecting.SelectAgent.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;

namespace Fentato.Dwergheim.UI
{
    public class LegendRelationships : LegendTab
    {
        private const int Margin = 8;
        private const int Spacing = 8;
        private const int RowHeight = 32;
        private const int ButtonWidth = 176;
        private const int ButtonHeight = 32;
        private const int TitleSpacing = 4;

        private readonly TexturePackerLoader.SpriteSheet uiTextureAtlas;
        private readonly ControlTip infoTip;
        private readonly ScrollPanel scrollPanel;
        private readonly AgentSelecting agentSelecting;

        internal LegendRelationships(
            Rectangle frame,
            TexturePackerLoader.SpriteSheet uiTextureAtlas,
            ControlTip infoTip,
            AgentSelecting agentSelecting) : base(frame, uiTextureAtlas)
        {
            this.uiTextureAtlas = uiTextureAtlas;
            this.infoTip = infoTip;
            this.agentSelecting = agentSelecting;

            // Layout
            var title = "Relationships";
            // The title height includes TitleSpacing, so the label starts TitleSpacing down and
            // keeps exactly the measured text height.
            var titleHeight = (int)Layout.TitleFont.MeasureString(title).Y + TitleSpacing;
            var titleLabel = new Label(new Rectangle(0, TitleSpacing, frame.Width, titleHeight - TitleSpacing), title, Layout.TitleFont);

            titleLabel.SizeToFit();
            // The scroll area begins below the title and is inset by Margin on the left, right and
            // bottom.
            var contentFrame = new Rectangle(Margin, titleHeight, frame.Width - Margin * 2, frame.Height - Margin - titleHeight);
            scrollPanel = new ScrollPanel(contentFrame, Orientation.Vertical, Spacing, hasBackdrop: true);
            scrollPanel.Content.BackgroundColor = new Color(0xFF849FA8);

            AddChild(titleLabel);
            AddChild(scrollPanel);

            // Centering happens after AddChild because it is relative to the parent.
            titleLabel.CenterXInParent();
        }

        internal void Update(RelationshipsDisplay relationships)
        {
            // Rows are Margin narrower than the scroll content.
            var contentWidth = scrollPanel.Content.Frame.Width - Margin;
            scrollPanel.ReplaceContent(CreateCells(relationships, contentWidth));
        }

        private List<Layout> CreateCells(RelationshipsDisplay relationships, int width)
        {
            var cells = new List<Layout>();
            foreach (var relationship in relationships.PresentRelationships)
            {
                var cell = CreateCell(width, relationship);
                cells.Add(cell);
            }

            // With no external relationships, neither the divider nor any external rows are added.
            if (relationships.ExternalRelationships.Count > 0)
            {
                // Create a divider
                var linearFrame = new Rectangle(Spacing / 2, 0, width, RowHeight);
                // The divider is a tinted outline bar whose label is centred in both directions
                // once it has been added to the bar.
                var externalBackground = new Panel(linearFrame) { Texture = uiTextureAtlas.NinePatch("BarOutline"), Tint = new Color(0xFF849FA8) };
                var externalFriendsLabel = new Label("Absent Friends & Enemies") { TextColor = Color.Black };
                externalFriendsLabel.Frame = linearFrame;
                externalFriendsLabel.Font = Layout.InformationFont;
                var divider = externalFriendsLabel;
                divider.SizeToFit();
                externalBackground.AddChild(divider);
                divider.CenterXInParent();
                divider.CenterYInParent();
                cells.Add(externalBackground);

                foreach (var relationship in relationships.ExternalRelationships)
                {
                    var cell = CreateCell(width, relationship);
                    cells.Add(cell);
                }
            }
            return cells;
        }

        /// <summary>
        /// The description takes half the width and the state part gets the rest minus 2 * Margin.
        /// Example: width 384 and Margin 8 give 192 and 384 - 192 - 16 = 176, leaving room for the
        /// Spacing gap between them.
        /// </summary>
        private LinearLayout CreateCell(int width, RelationshipDisplay relationship)
        {
            var buttonDescription = CreateButtonDescription(width / 2, relationship);
            var relationshipState = CreateRelationshipState(width - buttonDescription.Frame.Width - 2 * Margin, relationship);

            var linearFrame = new Rectangle(0, 0, width, RowHeight);
            var cell = new LinearLayout(linearFrame, Orientation.Horizontal, Spacing);
            cell.AddChild(buttonDescription);
            cell.AddChild(relationshipState);
            relationshipState.CenterYInParent();
            return cell;
        }

        private LinearLayout CreateButtonDescription(int width, RelationshipDisplay relationship)
        {
            var linearFrame = new Rectangle(0, 0, width, RowHeight);
            var cell = new LinearLayout(linearFrame, Orientation.Horizontal, Spacing / 2);

            // The button is a fixed 200 pixels wide whatever width is passed in, with the
            // description label following it after a Spacing / 2 gap.
            var buttonFrame = new Rectangle(0, 0, 200, ButtonHeight);
            var button = new Button(buttonFrame);
            var obj = new Label(relationship.Description, Layout.InformationFont);
            obj.SizeToFit();

            // The recipient id is stored as an int; OnAgentSelected casts it back to ThingId.
            button.Tag = (int)relationship.RecipientId;
            button.Action = OnAgentSelected;
            button.SetForeground(relationship.RecipientName, ContentAlignment.Left);
            button.SetDefaultBackgrounds(uiTextureAtlas);
            cell.AddChild(button);
            cell.AddChild(obj);
            // For a recipient that cannot be selected, the button still shows but ignores input
            // and is drawn at half opacity.
            if (!relationship.IsSelectable)
            {
                button.InteractionEnabled = false;
                button.Alpha = 0.5f;
            }
            obj.CenterYInParent();
            return cell;
        }

        private LinearLayout CreateRelationshipState(int width, RelationshipDisplay relationship)
        {
            var relationshipFrame = new Rectangle(0, 0, 32, 16);
            var changeFrame = new Rectangle(0, 0, 38, 16);

            // RelationshipTo is formatted with an explicit sign and colored by value, while
            // RelationshipFrom is shown as given at 0.6 opacity.
            string to = ValueToString(relationship.RelationshipTo);

            string change = relationship.RelationshipFrom;
            var dec = ChangePanel.DecreaseChangePanel(uiTextureAtlas, infoTip);

            var toLabel = new TextPanel(relationshipFrame, to, ContentAlignment.Center) { Font = Layout.InformationFont, TextColor = ColorForValue(relationship.RelationshipTo), ShadowColor = Color.Black, ShadowOffset = new Point(1, 1) };
            var changeLabel = new TextPanel(changeFrame, change, ContentAlignment.Center) { Font = Layout.InformationFont };
            changeLabel.Alpha = 0.6f;
            var fromLabel = changeLabel;

            var inc = ChangePanel.IncreaseChangePanel(uiTextureAtlas, infoTip);

            var linearFrame = new Rectangle(0, 0, width, RowHeight);
            // Spacing / 8 is a 1-pixel gap.
            var cell = new LinearLayout(linearFrame, Orientation.Horizontal, Spacing / 8, Direction.Right);
            cell.AddChild(inc);
            cell.AddChild(fromLabel);
            cell.AddChild(toLabel);
            cell.AddChild(dec);
            // The change panels get their amounts and reasons only after they are in the row.
            inc.Update(relationship.Increase, relationship.IncreaseReason);
            dec.Update(relationship.Decrease, relationship.DecreaseReason);
            return cell;
        }

        /// <summary>
        /// Expects the Button built in CreateButtonDescription, whose Tag holds the recipient id.
        /// </summary>
        private void OnAgentSelected(object obj)
        {
            Button button = obj as Button;
            agentSelecting.SelectAgent((ThingId)button.Tag);
        }

        /// <summary>
        /// Examples: 5 gives "+5", -3 gives "-3", and 0 gives "0" with no sign.
        /// </summary>
        private string ValueToString(int value)
        {
            if (value==0)
                return "0";
            if (value > 0)
                return "+"+value.ToString();
            return "-"+(-value).ToString();
        }

        /// <summary>
        /// A positive value uses the green local, a negative one the red local, and zero uses
        /// black.
        /// </summary>
        private Color ColorForValue(int value)
        {
            var green = new Color(0xFF3C802B);
            var red = new Color(0xFF050FDB);

            if (value > 0)
                return green;
            if (value < 0)
                return red;
            return Color.Black;
        }
    }
}
