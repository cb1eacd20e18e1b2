/*
 * Displays a character's story: day, season and year summary lines, a scrolling list of section
 * titles and their items, and a calendar panel shown by a toggle button. UpdateWithNewStory
 * replaces the whole content, while UpdateForSameAgent keeps a past date the reader chose and only
 * moves "today" forward. New items follow the end of the list automatically until the user scrolls
 * away; the ScrollListening callbacks switch that mode back on once the view returns to the end.
 * When there are too few items to fill the panel, the content frame is shrunk and moved down so
 * the items sit at the bottom.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;

namespace Fentato.Dwergheim.UI
{
    internal class LegendStory : LegendTab, ScrollListening
    {
        private const int Margin = 8;
        private const int Spacing = 4;
        private const int ButtonSize = 32;
        private const int SummaryHeight = 14;

        private readonly TexturePackerLoader.SpriteSheet uiTextureAtlas;
        private readonly ControlTip infoTip;
        private readonly ScrollPanel scrollPanel;
        private readonly CalendarPanel calendar;
        private readonly Label daySummary;
        private readonly Label seasonSummary;
        private readonly Label yearSummary;
        private readonly StoryDelegate storyDelegate;
        /// <summary>
        /// The content frame as first laid out; each update sizes the content from this rather than
        /// from the last adjusted frame, so the shifts never add up.
        /// </summary>
        private readonly Rectangle scrollContentFrame;
        private StoryDisplay story;
        /// <summary>
        /// True while the user has scrolled away from the end, which stops the automatic scroll to
        /// the newest items.
        /// </summary>
        private bool isUserScrolling;

        internal LegendStory(Rectangle frame, StoryDelegate storyDelegate,
            TexturePackerLoader.SpriteSheet uiTextureAtlas, ControlTip infoTip) : base(frame, uiTextureAtlas)
        {
            this.uiTextureAtlas = uiTextureAtlas;
            this.infoTip = infoTip;
            this.storyDelegate = storyDelegate;
            var titleString = "Story";
            var titleHeight = (int)TitleFont.MeasureString(titleString).Y + Spacing;
            var titleLabel = new TextPanel(new Rectangle(0, 0, frame.Width, titleHeight),
                titleString, ContentAlignment.TopCenter)
            {
                Font = TitleFont
            };
            titleLabel.SizeToFit();
            var summaryHeight = (int)InformationFont.MeasureString("X").Y;
            // The summary lines leave room on the right for the calendar toggle button.
            var daySummaryFrame = new Rectangle(Margin, titleHeight, frame.Width - Spacing - ButtonSize - Margin, summaryHeight);
            daySummary = new Label(daySummaryFrame) { Font = InformationFont };
            var seasonSummaryFrame = new Rectangle(Margin, daySummaryFrame.Bottom + Spacing, daySummaryFrame.Width, summaryHeight);
            seasonSummary = new Label(seasonSummaryFrame) { Font = InformationFont };
            var yearSummaryFrame = new Rectangle(Margin, seasonSummaryFrame.Bottom + Spacing, daySummaryFrame.Width, summaryHeight);
            yearSummary = new Label(yearSummaryFrame) { Font = InformationFont };
            var toggleCalendar = new ToggleButton(new Rectangle(frame.Width - ButtonSize - Margin, titleHeight + Spacing, ButtonSize, ButtonSize))
            {
                Action = OnToggleCalendar
            };

            var scrollPanelFrame = new Rectangle(Margin, yearSummary.Frame.Bottom + Spacing,
                frame.Width - 2 * Margin, frame.Height - yearSummary.Frame.Bottom - Spacing - Margin);
            scrollPanel = new ScrollPanel(scrollPanelFrame, Orientation.Vertical, Spacing);
            scrollPanel.Content.BackgroundColor = new Color(0xa8, 0x9f, 0x84, 0xff);
            scrollPanel.BackgroundColor = new Color(0xa8, 0x9f, 0x84, 0xff);
            scrollPanel.Content.ScrollListener = this;
            scrollContentFrame = scrollPanel.Content.Frame;

            toggleCalendar.SetForeground(uiTextureAtlas.Sprite("IconCalendar"));
            toggleCalendar.SetToggleBackgrounds(uiTextureAtlas);
            var calendarWidth = 142;
            // The calendar sits to the left of the toggle button near the top of the tab and
            // starts hidden.
            var calendarFrame = new Rectangle(frame.Width - calendarWidth - Margin - ButtonSize - Spacing, 2, calendarWidth, 222);
            calendar = new CalendarPanel(calendarFrame, storyDelegate, uiTextureAtlas, infoTip) { Visible = false };

            AddChild(titleLabel);
            AddChild(daySummary);
            AddChild(seasonSummary);
            AddChild(yearSummary);
            AddChild(toggleCalendar);
            AddChild(scrollPanel);
            AddChild(calendar);
        }

        internal void UpdateForSameAgent(StoryDisplay newStory)
        {
            // When an earlier date is on display and the new story is for today, the old story
            // stays on screen and only its Today is advanced, so the reader is not pulled back to
            // the current day.
            if (story != null && story.DisplayDate != story.Today && newStory.DisplayDate == newStory.Today)
            {
                if (story.Today != newStory.Today)
                {
                    story.Today = newStory.Today;
                    calendar.UpdateForNewToday(story.Today);
                }
            }
            else
            {
                UpdateWithNewStory(newStory);
            }
        }

        internal void UpdateWithNewStory(StoryDisplay newStory, bool isNewAgent = false)
        {
            story = newStory;
            daySummary.Text = $"Day {newStory.DisplayDate.Day}: {newStory.DaySummary}";
            seasonSummary.Text = $"{newStory.DisplayDate.Season}: {newStory.SeasonSummary}";
            yearSummary.Text = $"{newStory.DisplayDate.Year}: {newStory.YearSummary}";

            // Story cells are rebuilt on every call, then the content frame is adjusted to the
            // height they take.
            scrollPanel.ReplaceContent(CreateStoryCells(newStory.Sections));
            var itemsHeight = scrollPanel.Content.ContentSize.Y;
            var contentHeight = scrollContentFrame.Height;
            if (itemsHeight < contentHeight)
            {
                // For example, with a 300-pixel frame and 120 pixels of items the content moves
                // down 180 pixels and is 120 high, so the items end at the panel's bottom.
                scrollPanel.Content.Frame = new Rectangle(scrollContentFrame.X,
                    scrollContentFrame.Y + (contentHeight - itemsHeight), scrollContentFrame.Width,
                    scrollContentFrame.Height - (contentHeight - itemsHeight));
            }
            else
            {
                scrollPanel.Content.Frame = scrollContentFrame;
            }
            // A new character always resumes automatic scrolling; for the same character the
            // user's scroll state is kept.
            isUserScrolling &= !isNewAgent;
            if (!isUserScrolling)
            {
                scrollPanel.Content.ScrollToEnd();
            }
            // A hidden calendar is not updated; OnToggleCalendar refreshes it from the current
            // story when it is shown.
            if (calendar.Visible)
            {
                calendar.UpdateWithNewDates(newStory.Today, newStory.DisplayDate, newStory.StartDate);
            }
        }

        public void OnUserScrolled()
        {
            // user has scrolled, so only auto-scroll when reaching the end
            isUserScrolling = true;
        }

        public void OnScrolled()
        {
            // During a drag, reaching the end does not switch modes; OnDragScrollEnded decides
            // once the drag is released.
            if (scrollPanel.Content.IsOffsetAtEnd() && !scrollPanel.Content.IsBeingDragged)
            {
                // reached the end (caused by user action or incoming items),
                // so go back into 'auto-scroll' mode
                isUserScrolling = false;
            }
        }

        public void OnDragScrollEnded()
        {
            if (scrollPanel.Content.IsOffsetAtEnd())
            {
                // reached the end (caused by user action), so go back into
                // 'auto-scroll' mode
                isUserScrolling = false;
            }
        }

        private void OnToggleCalendar(object obj)
        {
            var toggle = obj as ToggleButton;
            calendar.Visible = toggle.IsOn;
            if (calendar.Visible)
            {
                calendar.Show(story.Today, story.DisplayDate, story.StartDate);
            }
        }

        private List<Layout> CreateStoryCells(List<StorySectionDisplay> sections)
        {
            // Every cell spans the content width; item cells are one line of the information font
            // high.
            var cellWidth = scrollPanel.Content.Frame.Width;
            var cellHeight = (int)InformationFont.MeasureString("X").Y;
            var cells = new List<Layout>();
            foreach (var section in sections)
            {
                cells.Add(new StorySectionCell(section.Title, cellWidth));
                foreach (var item in section.Items)
                {
                    cells.Add(new StoryItemCell(item, storyDelegate, cellWidth, cellHeight, uiTextureAtlas));
                }
            }
            return cells;
        }
    }
}
