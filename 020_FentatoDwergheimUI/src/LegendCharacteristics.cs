/*
 * Shows an agent's characteristic scores as one bar per characteristic inside a scroll panel. A
 * two-button filter switches between all bars and a shortlist of the three strongest and three
 * weakest. The constructor lays out the title, the filter group and the scroll panel, then creates
 * the bars once; later updates only feed values into those same bars. Update skips equal snapshots
 * and pushes each value to the bar at the same index. It then recomputes the shortlist and
 * rebuilds the scroll content only when the shortlist changed.
 */
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using TexturePackerLoader;

namespace Fentato.Dwergheim.UI
{
    public class LegendCharacteristics : LegendTab
    {
        const int Margin = 8;
        const int Spacing = 10;
        const int TitleSpacing = 4;
        const int FilterButtonWidth = 112;
        const int FilterButtonHeight = 32;

        readonly SpriteSheet uiTextureAtlas;

        /// <summary>
        /// One bar per characteristic in ThingId order from Dexterous to StrongPersonality; index i
        /// here, in barLayouts and in Characteristics refers to the same characteristic.
        /// </summary>
        readonly List<LegendBar> characteristicBars;
        readonly List<Layout> barLayouts;

        readonly ControlTip infoTip;
        readonly ScrollPanel scrollPanel;
        readonly ButtonGroup displayFilter;

        /// <summary>
        /// The filter starts on Exceptional, the snapshot starts empty and the shortlist starts
        /// empty. A computed shortlist always has six entries, so the first Update that gets past
        /// the equality check fills the scroll panel.
        /// </summary>
        AbilityFilter currentFilter = AbilityFilter.Exceptional;
        CharacteristicsDisplay currentCharacteristics = new CharacteristicsDisplay();
        List<ThingId> currentExceptional = new List<ThingId>();

        internal LegendCharacteristics(Rectangle frame, SpriteSheet uiTextureAtlas, ControlTip infoTip)
            : base(frame, uiTextureAtlas)
        {
            this.uiTextureAtlas = uiTextureAtlas;
            this.infoTip = infoTip;

            characteristicBars = new List<LegendBar>(25);

            string title = "Characteristics";
            // titleHeight includes the spacing, so the label's own height, titleHeight -
            // TitleSpacing, is just the font's line height.
            int titleHeight = (int)Layout.TitleFont.MeasureString(title).Y + TitleSpacing;
            var yourCharacteristicsTitle = new Label(new Rectangle(0, TitleSpacing, frame.Width, titleHeight - TitleSpacing),
                title, Layout.TitleFont);
            yourCharacteristicsTitle.SizeToFit();

            // Wide enough for both filter buttons plus the title and a margin on either side of
            // it; e.g. a 150-pixel title gives 150 + 16 + 224 = 390. The group and the title share
            // the same top and are both centred horizontally.
            int buttonsWidth =
                yourCharacteristicsTitle.Frame.Width + 2 * Margin + 2 * FilterButtonWidth;
            var buttonFrame = new Rectangle(
                frame.Width / 2 - buttonsWidth / 2,
                TitleSpacing, buttonsWidth, FilterButtonHeight);
            displayFilter = new ButtonGroup(buttonFrame, new Fentato.MonoGameUI.LayoutStrategies.FormLayoutStrategy())
            {
                BackgroundColor = Color.Transparent
            };
            var exceptionalButton = FilterButton("Exceptional", AbilityFilter.Exceptional);
            var allButton = FilterButton("All", AbilityFilter.All);
            exceptionalButton.SetDefaultBackgrounds(uiTextureAtlas);
            allButton.SetDefaultBackgrounds(uiTextureAtlas);
            displayFilter.AddChild(exceptionalButton);
            displayFilter.AddChild(allButton);
            // Buttons are selected by tag: 1 is AbilityFilter.Exceptional, the default filter
            // above.
            displayFilter.SelectButton(1);

            // Fills the rest of the tab below the buttons and ends Margin above the bottom: with
            // height 500 and buttons ending at 36, it starts at 40 and is 452 pixels tall.
            var scrollFrame = new Rectangle(Margin, buttonFrame.Bottom + TitleSpacing,
                frame.Width - 2 * Margin, frame.Height - Margin - buttonFrame.Bottom - TitleSpacing);
            scrollPanel = new ScrollPanel(scrollFrame, Orientation.Vertical, Spacing)
            {
                Content =
                {
                    BackgroundColor = new Color(0xff849fa8)
                }
            };

            AddChild(displayFilter);
            AddChild(yourCharacteristicsTitle);
            AddChild(scrollPanel);
            // Centred only after AddChild, once the label has a parent to centre in.
            yourCharacteristicsTitle.CenterXInParent();

            // Must come after scrollPanel is built, because the row indent is computed from its
            // width.
            barLayouts = CreateCharacteristicBars();
        }

        internal void Update(CharacteristicsDisplay characteristics)
        {
            if (characteristics?.Equals(currentCharacteristics) == true)
            {
                return;
            }

            currentCharacteristics = characteristics;

            // Expects Characteristics to hold at least one entry per bar, ordered as
            // CreateCharacteristicBars made them.
            for (int i = 0; i < characteristicBars.Count; i++)
            {
                LegendBar bar = characteristicBars[i];
                BarValues values = characteristics.Characteristics[i];

                bar.Update(values);
            }

            var exceptionalCharacteristics = ExceptionalCharacteristics(characteristics);
            // Rebuilds the scroll content only when the six chosen characteristics or their order
            // change; bar values are already updated above, and the rows are shared by both views.
            if (!exceptionalCharacteristics.SequenceEqual(currentExceptional))
            {
                currentExceptional = exceptionalCharacteristics;
                ShowCharacteristicBars();
            }
        }

        private GroupButton FilterButton(string title, AbilityFilter filter)
        {
            // Stores the filter as the button's int Tag, so SetFilter can cast it back.
            return new GroupButton(new Rectangle(0, 0, FilterButtonWidth, FilterButtonHeight),
                SetFilter, title)
            {
                Tag = (int)filter
            };
        }

        private void SetFilter(object button)
        {
            var groupButton = button as GroupButton;
            if (groupButton != null)
            {
                currentFilter = (AbilityFilter)groupButton.Tag;
                ShowCharacteristicBars();
            }
        }

        private void ShowCharacteristicBars()
        {
            // A filter value other than All or Exceptional leaves the current content in place.
            switch (currentFilter)
            {
                case AbilityFilter.All:
                    scrollPanel.ReplaceContent(barLayouts);
                    return;
                case AbilityFilter.Exceptional:
                    scrollPanel.ReplaceContent(ExceptionalCharacteristicLayouts());
                    return;
            }
        }

        private List<Layout> CreateCharacteristicBars()
        {
            var layouts = new List<Layout>();

            // The indent is half the scroll width plus a fixed 133, e.g. 200 + 133 = 333 for a
            // 400-pixel panel; each bar is then right-aligned inside its row.
            int firstRowIndent = scrollPanel.Frame.Width / 2 + 2 + 100 + 2 + 16 + 2 + 11;
            // Cleared so a repeated call cannot leave old bars ahead of new ones and shift their
            // indices.
            characteristicBars.Clear();
            for (var i = ThingId.Dexterous; i <= ThingId.StrongPersonality; i++)
            {
                var bar = new LegendBar(Point.Zero, Things.IconFor(i), Words.NameOf(i), uiTextureAtlas, infoTip);

                var row = new Layout(firstRowIndent, 16);
                characteristicBars.Add(bar);
                row.AddChild(bar);
                bar.AlignRightInParent();

                layouts.Add(row);
            }
            return layouts;
        }

        /// <summary>
        /// Returns six ids: the three highest Portion values, strongest first, then the three
        /// lowest with the weakest last. Each pass scans every characteristic not yet picked, and
        /// ties go to the later ThingId because of &gt;= and &lt;=. E.g. portions 0.9, 0.2, 0.5,
        /// 0.7, 0.1, 0.4, 0.8 at offsets 0–6 give strengths 0, 6, 3. The weaknesses are picked as
        /// 4, 1, 5 and then reversed to 5, 1, 4.
        /// </summary>
        List<ThingId> ExceptionalCharacteristics(CharacteristicsDisplay characteristics)
        {
            var exceptionalCharacteristics = new List<ThingId>();

            do
            {
                ThingId characteristic = default;
                float mostExceptional = 0f;
                for (var attribute = ThingId.Dexterous; attribute <= ThingId.StrongPersonality; attribute++)
                {
                    if (exceptionalCharacteristics.Contains(attribute))
                    {
                        continue;
                    }
                    // Subtracting the enum values gives the offset used as the list index,
                    // matching the order of the bars.
                    int index = attribute - ThingId.Dexterous;
                    if (characteristics.Characteristics[index].Portion >= mostExceptional)
                    {
                        mostExceptional = characteristics.Characteristics[index].Portion;
                        characteristic = attribute;
                    }
                }
                exceptionalCharacteristics.Add(characteristic);
            } while (exceptionalCharacteristics.Count < 3);

            var weakest = new List<ThingId>();
            do
            {
                ThingId characteristic = default;
                // Starts at 2, so the first unpicked characteristic with a Portion of 2 or less is
                // taken.
                float mostWeak = 2f;
                for (var attribute = ThingId.Dexterous; attribute <= ThingId.StrongPersonality; attribute++)
                {
                    if (weakest.Contains(attribute))
                    {
                        continue;
                    }
                    int index = attribute - ThingId.Dexterous;
                    if (characteristics.Characteristics[index].Portion <= mostWeak)
                    {
                        mostWeak = characteristics.Characteristics[index].Portion;
                        characteristic = attribute;
                    }
                }
                weakest.Add(characteristic);
            } while (weakest.Count < 3);

            weakest.Reverse();
            exceptionalCharacteristics.AddRange(weakest);

            return exceptionalCharacteristics;
        }

        /// <summary>
        /// Makes fresh heading labels on each call but reuses the existing rows from barLayouts, so
        /// the same bar objects appear in both views. The first three shortlist entries go under
        /// Strengths and the rest under Weaknesses.
        /// </summary>
        IEnumerable<Layout> ExceptionalCharacteristicLayouts()
        {
            var layouts = new List<Layout>();

            var strengthsTitle = new Label("Strengths", Layout.InformationFont);
            strengthsTitle.Frame.Offset(Margin, 0);
            layouts.Add(strengthsTitle);
            foreach (var attribute in currentExceptional.Take(3))
            {
                var index = attribute - ThingId.Dexterous;
                layouts.Add(barLayouts[index]);
            }

            var weaknessesTitle = new Label("Weaknesses", Layout.InformationFont);
            weaknessesTitle.Frame.Offset(Margin, 0);
            layouts.Add(weaknessesTitle);
            foreach (var attribute in currentExceptional.Skip(3))
            {
                var index = attribute - ThingId.Dexterous;
                layouts.Add(barLayouts[index]);
            }
            return layouts;
        }
    }
}
