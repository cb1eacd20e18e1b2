/*
 * Builds a tab with two equal columns, "Likes" and "Dislikes", each a title above a scroll panel
 * of PreferenceCell rows. ReplaceContent rebuilds both cell lists from a PreferencesDisplay. When
 * a list is shorter than its panel, it shrinks the content frame from the top so the rows sit
 * against the bottom, then scrolls to the end. Update only refreshes the existing cells in place,
 * so ReplaceContent must have built them first. The constructor stores each panel's full content
 * frame so every rebuild can measure against the unshrunk size.
 */
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;

namespace Fentato.Dwergheim.UI
{
    public class LegendPreferences : LegendTab
    {
        private const int Margin = 4;
        private const int Spacing = 8;
        
        private readonly TexturePackerLoader.SpriteSheet uiTextureAtlas;
        private readonly ControlTip infoTip;
        private readonly ScrollPanel likesScrollPanel;
        private readonly ScrollPanel dislikesScrollPanel;
        private readonly List<PreferenceCell> likesCells;
        private readonly List<PreferenceCell> dislikesCells;
        /// <summary>
        /// Content frames as first built. ReplaceContent measures against these rather than the
        /// current frame, which an earlier call may have shrunk.
        /// </summary>
        private readonly Rectangle likesScrollContentFrame;
        private readonly Rectangle dislikesScrollContentFrame;

        internal LegendPreferences(
            Rectangle frame,
            TexturePackerLoader.SpriteSheet uiTextureAtlas,
            ControlTip infoTip) : base(frame, uiTextureAtlas)
        {
            this.uiTextureAtlas = uiTextureAtlas;
            this.infoTip = infoTip;

            // Layout
            var titleHeight = (int)Layout.TitleFont.MeasureString("LikesDislikes").Y + Margin;
            // The frame is inset by Margin on the left and right. Its height loses 2 * Margin
            // while Y stays at 0, so the vertical margin falls only at the bottom.
            var layoutFrame = new Rectangle(Margin, 0, frame.Width - Margin * 2, frame.Height - Margin * 2);
            var layout = new LinearLayout(layoutFrame, Orientation.Horizontal, Spacing);
            
            // Each column is half the width minus one Spacing. With a layout width of 400 and
            // Spacing 8, each column is 192, and 192 + 8 + 192 = 392 fits inside 400.
            var likesFrame = new Rectangle(0, 0, layoutFrame.Width / 2 - Spacing, layoutFrame.Height);
            var likesLayout = new LinearLayout(likesFrame, Orientation.Vertical, 0);
            // The dislikes column reuses likesFrame so both columns get identical sizes.
            var dislikesLayout = new LinearLayout(likesFrame, Orientation.Vertical, 0);

            var titleFrame = new Rectangle(0, 0, likesFrame.Width - Margin * 4, titleHeight);
            var likesTitle = new TextPanel(titleFrame, "Likes", ContentAlignment.Center) { Font = Layout.TitleFont };
            var dislikesTitle = new TextPanel(titleFrame, "Dislikes", ContentAlignment.Center) { Font = Layout.TitleFont };

            // The scroll area takes whatever height the title leaves in the column.
            var contentFrame = new Rectangle(0, 0, likesFrame.Width, likesFrame.Height - titleHeight);
            likesScrollPanel = new ScrollPanel(contentFrame, Orientation.Vertical, Spacing, hasBackdrop: true);
            dislikesScrollPanel = new ScrollPanel(contentFrame, Orientation.Vertical, Spacing, hasBackdrop: true);
            // Captured right after construction, before ReplaceContent changes these frames.
            likesScrollContentFrame = likesScrollPanel.Content.Frame;
            dislikesScrollContentFrame = dislikesScrollPanel.Content.Frame;

            likesScrollPanel.BackgroundColor = new Color(0xFF849FA8);
            dislikesScrollPanel.BackgroundColor = new Color(0xFF849FA8);
            var scrollBackgroundColor = new Color(0xFF849FA8);
            likesScrollPanel.Content.BackgroundColor = scrollBackgroundColor;
            dislikesScrollPanel.Content.BackgroundColor = scrollBackgroundColor;

            likesLayout.AddChild(likesTitle);
            likesLayout.AddChild(likesScrollPanel);
            dislikesLayout.AddChild(dislikesTitle);
            dislikesLayout.AddChild(dislikesScrollPanel);
            layout.AddChild(likesLayout);
            layout.AddChild(dislikesLayout);
            AddChild(layout);

            // Titles are sized only after they are in the layout tree, then nudged one pixel down.
            likesTitle.SizeToFit();
            dislikesTitle.SizeToFit();
            likesTitle.Frame.Offset(0, 1);
            dislikesTitle.Frame.Offset(0, 1);

            this.likesCells = new List<PreferenceCell>();
            this.dislikesCells = new List<PreferenceCell>();
        }
        
        /// <summary>
        /// Rebuilds both lists completely. The likes cells use the "IconTick" sprite and the
        /// dislikes cells use "IconCross".
        /// </summary>
        internal void ReplaceContent(PreferencesDisplay preferences)
        {
            likesCells.Clear();
            likesCells.AddRange(CreateCells(preferences.Likes, "IconTick"));
            likesScrollPanel.ReplaceContent(likesCells);

            // Example: saved frame height 300 and content height 120 give an offset of 180. The
            // frame then starts 180 lower and is 120 tall, so the rows sit at the bottom. If the
            // content is as tall as the frame or taller, the offset is zero or less and the full
            // frame is restored.
            var verticalOffset = likesScrollContentFrame.Height - likesScrollPanel.Content.ContentSize.Y;
            if (verticalOffset > 0)
            {
                likesScrollPanel.Content.Frame = new Rectangle(likesScrollContentFrame.X, likesScrollContentFrame.Y + verticalOffset, likesScrollContentFrame.Width, likesScrollContentFrame.Height - verticalOffset);
            } 
            else
                likesScrollPanel.Content.Frame = likesScrollContentFrame;
            // For an overflowing list, this shows the last rows first.
            likesScrollPanel.Content.ScrollToEnd();

            dislikesCells.Clear();
            dislikesCells.AddRange(CreateCells(preferences.Dislikes, "IconCross"));
            dislikesScrollPanel.ReplaceContent(dislikesCells);

            // The same bottom alignment as for likes, measured against the dislikes panel's own
            // saved frame.
            verticalOffset = dislikesScrollContentFrame.Height - dislikesScrollPanel.Content.ContentSize.Y;
            if (verticalOffset > 0)
            {
                dislikesScrollPanel.Content.Frame = new Rectangle(dislikesScrollContentFrame.X, dislikesScrollContentFrame.Y + verticalOffset, dislikesScrollContentFrame.Width, dislikesScrollContentFrame.Height - verticalOffset);
            } 
            else
                dislikesScrollPanel.Content.Frame = dislikesScrollContentFrame;
            dislikesScrollPanel.Content.ScrollToEnd();
        }

        /// <summary>
        /// Changes no layout. Each list's cells are paired by position with the new items.
        /// </summary>
        internal void Update(PreferencesDisplay preferences)
        {
            Update(likesCells, preferences.Likes);
            Update(dislikesCells, preferences.Dislikes);
        }
        
        private List<PreferenceCell> CreateCells(IEnumerable<PreferenceItemDisplay> preferenceItems, string iconName)
        {
            // Both lists take their width from the likes panel, which matches the dislikes panel
            // because both were built from the same contentFrame. Cell height is one line of the
            // information font, measured on "X".
            var width = likesScrollPanel.Content.Frame.Width - Margin * 2;
            var cellHeight = (int)Layout.InformationFont.MeasureString("X").Y;
            var cellFrame = new Rectangle(0, 0, width, cellHeight);
            return preferenceItems.Select(p => new PreferenceCell(cellFrame, p, iconName, uiTextureAtlas, infoTip)).ToList();
        }

        private void Update(IEnumerable<PreferenceCell> cells, IEnumerable<PreferenceItemDisplay> preferenceItems)
        {
            // Zip is lazy, so ToList forces each cell.Update to run. Pairing stops at the shorter
            // sequence, so any extra items or cells are left untouched.
            preferenceItems.Zip(cells, (preference, cell) => { cell.Update(preference); return 0; }).ToList();
        }
    }
}
