/*
 * Shows a script dialogue: up to four lines of text, a speaker portrait drawn from a tileset with
 * the name below it, and either a Continue button or choice buttons. SetText lays out the text and
 * keeps extra lines in excessText. Each Continue click shows the next batch until none remain,
 * then reports to the UI handler. ShowChoices swaps Continue for one button per choice, each
 * reporting its index. Spacers push the buttons toward the bottom of a 230 px content area.
 */
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Fentato.Dwergheim.UI {
    internal class ScriptPanel : Panel {
        private LinearLayout contentLayout;
        private TextPanel speakerNameLabel;
        private Button continueButton;
        private Layout contentSpacer;
        private Tile speaker;

        internal ScriptPanel(UIEventHandling uiHandler, Rectangle frame, TexturePackerLoader.SpriteSheet uiTextureAtlas, Texture2D tileset) : base(frame) {
            this.uiHandler = uiHandler;
            this.uiTextureAtlas = uiTextureAtlas;
            this.tileset = tileset;

            // Centres the 683 px panel area in the frame; a 1280 px frame gives margin = 640 - 341
            // = 299. The content column starts after the portrait column and the padding.
            var margin = frame.Width / 2 - Width / 2;
            var contentX = margin + ScriptPanel.ContentX;
            var hLayoutFrame = new Rectangle(contentX, ScriptPanel.Padding, ScriptPanel.ContentWidth, 26);
            contentLayout = new LinearLayout(hLayoutFrame, Orientation.Vertical, ContentVerticalSpacing);
            AddChild(contentLayout);
            var buttonSize = new Rectangle(0, 0, ContentWidth, ChoiceButtonHeight);
            continueButton = new Button(buttonSize, OnContinue, "Continue");
            continueButton.SetDefaultBackgrounds(uiTextureAtlas);
            contentSpacer = new Layout(ContentWidth, 0);
            Texture = uiTextureAtlas.TiledObliqueNinePatch("LegendBackground", 14, 8);
            // Places the name label just under the portrait, which Draw centres vertically: half
            // the 64 px tile plus 4 px below the frame's middle.
            var speakerLabelY = frame.Height/2 + SpeakerTileSize / 2 + 4;
            var nameFrame = new Rectangle(margin + 4, speakerLabelY, AgentBarHelper.DefaultButtonSize.X - 8, 19);
            speakerNameLabel = new TextPanel(nameFrame, "", ContentAlignment.MiddleCenter) {
                Font = InformationFont,
            };
            AddChild(speakerNameLabel);
        }

        internal static readonly int Height = TexturePackerLoader.SpriteSheet.SizeForObliqueTiled(252,14,8);
        internal static readonly int Width = 683;

        private const int ContentVerticalSpacing = 2;
        private const int LineHeight = 24;
        private const int ChoiceButtonHeight = 40;
        private const int MaxTextLines = 4;
        private const int MaxChoices = 3;
        private const int ContentHeight = 230;
        private const int Padding = 11;
        private const int SpeakerTileSize = 64;
        private const int NameSpacing = 4;
        private static readonly int ContentX = AgentBarHelper.DefaultButtonSize.X + Padding;
        internal static readonly int ContentWidth = (Width - AgentBarHelper.DefaultButtonSize.X) - 2*Padding;

        internal void SetText(string text, string speakerName, Tile speaker) {
            this.speaker = speaker;
            speakerNameLabel.Text = speakerName;
            var layedOutText = LayedOutText(text, MainFont, ContentWidth, ContentAlignment.MiddleLeft);
            SetContent(layedOutText);
        }

        internal void ShowChoices(List<string> choices)
        {
            int choiceIndex = 0;
            var buttonSize = new Rectangle(0, 0, ContentWidth, ChoiceButtonHeight);
            contentSpacer.RemoveFromParent();
            continueButton.RemoveFromParent();
            // Each choice takes 42 px, a 40 px button plus 2 px spacing. With three choices the
            // spacer is 230 minus the text height minus 126, and it is skipped when that is zero
            // or less.
            var spacerHeight = ContentHeight - contentLayout.Frame.Height - 42 * choices.Count;
            if (spacerHeight > 0)
            {
                contentSpacer.Frame = new Rectangle(0, 0, ScriptPanel.ContentWidth, spacerHeight);
                contentLayout.AddChild(contentSpacer);
            }
            foreach (var choice in choices)
            {
                // A copy made on each pass, so every button's handler reports its own zero-based
                // position rather than the counter's final value.
                var capturedChoiceIndex = choiceIndex;
                var button = new Button(buttonSize, (_) => {
                    Log.Debug("Chose: "+capturedChoiceIndex.ToString(), 1);
                    uiHandler.ScriptChose(capturedChoiceIndex);
                }, choice);
                button.SetDefaultBackgrounds(uiTextureAtlas);
                contentLayout.AddChild(button);
                ++choiceIndex;
            }
        }

        protected override void Draw(SpriteBatch spriteBatch, Rectangle container, float alpha) {
            if (!Visible) return;
            base.Draw(spriteBatch, container, alpha);
            // Tile.Black means no portrait is drawn.
            if (speaker != Tile.Black)
            {
                var worldFrame = CalculateWorldFrame();
                var margin = worldFrame.Width / 2 - Width / 2;
                var agentX = worldFrame.Left + margin;
                var agentY = worldFrame.Center.Y - SpeakerTileSize / 2;
                // Centres the 64 px portrait inside a column DefaultButtonSize.X wide.
                var border = (AgentBarHelper.DefaultButtonSize.X - SpeakerTileSize) / 2;

                var iconIndex = (int)speaker;
                // Reads the tileset as rows of 16 tiles of 32 px. Index 37 gives column 5, row 2,
                // so the source starts at (160, 64); the tile is drawn scaled up to 64 px.
                var atlasX = (iconIndex % 16) * 32;
                var atlasY = (iconIndex / 16) * 32;
                var sourceRect = new Rectangle(atlasX, atlasY, 32, 32);
                var destinationRectangle = new Rectangle(agentX + border, agentY, SpeakerTileSize, SpeakerTileSize);
                // Multiplying by alpha lets the portrait fade together with the panel.
                spriteBatch.Draw(tileset, destinationRectangle, sourceRect, Color.White * alpha);
            }
        }

        private void SetContent(List<Layout> layedOutText) {
            // Overflow lines are appended to excessText rather than replacing it, and only the
            // first four lines are shown.
            if (layedOutText.Count > MaxTextLines) {
                var overflow = layedOutText.GetRange(MaxTextLines, layedOutText.Count-MaxTextLines);
                excessText.AddRange(overflow);
                layedOutText = new List<Layout>(layedOutText.Take(MaxTextLines));
            }

            contentLayout.RemoveAllChildren();
            contentLayout.AddChildren(layedOutText);

            // Reads the layout height after the lines are added. It leaves room for the 40 px
            // Continue button and one 2 px gap, so the button ends near the bottom.
            var spacerHeight = ContentHeight - contentLayout.Frame.Height - ChoiceButtonHeight - ContentVerticalSpacing;
            if (spacerHeight > 0)
            {
                contentSpacer.Frame = new Rectangle(0, 0, ScriptPanel.ContentWidth, spacerHeight);
                contentLayout.AddChild(contentSpacer);
            }
            contentLayout.AddChild(continueButton);
        }

        private void OnContinue(object button) {
            if (excessText.Count > 0) {
                // The list is copied and cleared before SetContent because SetContent appends any
                // new overflow back to excessText. Ten lines show as 4, then 4, then 2, and the
                // next click calls ScriptContinue.
                var remainingText = new List<Layout>(excessText);
                excessText.Clear();
                SetContent(remainingText);
            } else {
                uiHandler.ScriptContinue();
            }
        }

        private readonly UIEventHandling uiHandler;
        private readonly TexturePackerLoader.SpriteSheet uiTextureAtlas;
        private readonly Texture2D tileset;
        private List<Layout> excessText = new List<Layout>();
    }
}
