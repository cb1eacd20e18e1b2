/*
 * Shows a tab of skill bars for one character, switchable between every skill and just the three
 * highest and three lowest. The constructor builds a title, a two-button filter group and a scroll
 * panel, then creates one bar per skill whose order and indexing match the order of the display's
 * skills. Update pushes new values into every bar and rebuilds the scroll content only when the
 * top and bottom selection changes. The filter buttons call SetFilter, which shares ShowSkillBars
 * with Update, so both paths fill the panel the same way.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Fentato.MonoGameUI.LayoutStrategies;

namespace Fentato.Dwergheim.UI
{
    public class LegendSkills : LegendTab
    {
        private const int Margin = 8;
        private const int Spacing = 10;
        private const int TitleSpacing = 4;
        private const int FilterButtonWidth = 112;
        private const int FilterButtonHeight = 32;

        private readonly TexturePackerLoader.SpriteSheet uiTextureAtlas;
        private readonly List<LegendBar> skillBars;
        private readonly List<Layout> barLayouts;
        private readonly ControlTip infoTip;
        private readonly ScrollPanel scrollPanel;
        private readonly ButtonGroup displayFilter;
        /// <summary>
        /// Picks which set of bars ShowSkillBars puts in the panel; changed only by SetFilter
        /// through a button's Tag.
        /// </summary>
        private AbilityFilter currentFilter = AbilityFilter.Exceptional;
        private SkillsDisplay currentSkills = new SkillsDisplay();
        /// <summary>
        /// Holds the three highest skills followed by the three lowest, in the order
        /// ExceptionalSkills returns; Update compares against it to skip rebuilding the panel.
        /// </summary>
        private List<ThingId> currentExceptional = new List<ThingId>();

        internal LegendSkills(Rectangle frame, TexturePackerLoader.SpriteSheet uiTextureAtlas, ControlTip infoTip)
            : base(frame, uiTextureAtlas)
        {
            this.uiTextureAtlas = uiTextureAtlas;
            this.infoTip = infoTip;
            skillBars = new List<LegendBar>(17);
            var titleString = "Skills";
            var titleHeight = (int)TitleFont.MeasureString(titleString).Y + TitleSpacing;
            var titleLabel = new Label(new Rectangle(0, TitleSpacing, frame.Width, titleHeight - TitleSpacing),
                titleString, TitleFont);
            titleLabel.SizeToFit();
            // The group is as wide as the title, 8 pixels on each side of it and both buttons, and
            // is centred on the tab, the same centre the title gets from CenterXInParent below.
            var filterWidth = titleLabel.Frame.Width + 2 * 8 + 2 * FilterButtonWidth;
            var filterFrame = new Rectangle(frame.Width / 2 - filterWidth / 2, TitleSpacing,
                filterWidth, FilterButtonHeight);
            displayFilter = new ButtonGroup(filterFrame, new FormLayoutStrategy())
            {
                BackgroundColor = Color.Transparent
            };
            var exceptionalButton = FilterButton("Exceptional", AbilityFilter.Exceptional);
            var allButton = FilterButton("All", AbilityFilter.All);
            exceptionalButton.SetDefaultBackgrounds(uiTextureAtlas);
            allButton.SetDefaultBackgrounds(uiTextureAtlas);
            displayFilter.AddChild(exceptionalButton);
            displayFilter.AddChild(allButton);
            displayFilter.SelectButton(1);

            // The panel starts just under the filter group and fills the rest of the tab within
            // the margin.
            var scrollPanelFrame = new Rectangle(Margin, filterFrame.Bottom + TitleSpacing,
                frame.Width - 2 * Margin, frame.Height - Margin - (filterFrame.Bottom + TitleSpacing));
            scrollPanel = new ScrollPanel(scrollPanelFrame, Orientation.Vertical, Spacing);
            scrollPanel.Content.BackgroundColor = new Color(0xa8, 0x9f, 0x84, 0xff);
            AddChild(displayFilter);
            AddChild(titleLabel);
            AddChild(scrollPanel);
            titleLabel.CenterXInParent();
            // Must run after scrollPanel is built, since CreateSkillBars sizes the bars from the
            // panel's width.
            barLayouts = CreateSkillBars();
        }

        internal void Update(SkillsDisplay skills)
        {
            // Also true when skills is null; otherwise the block runs only when the new display
            // differs from the cached one.
            if (skills?.Equals(currentSkills) != true)
            {
                currentSkills = skills;
                for (int i = 0; i < skillBars.Count; ++i)
                {
                    var legendBar = skillBars[i];
                    // Bar i was created for the skill at offset i from EntertainerSkill, so it
                    // reads the same slot of skills.Skills.
                    var skill = skills.Skills[i];
                    legendBar.Update(skill);
                }

                var exceptional = ExceptionalSkills(skills);
                // Replacing the panel content only on a change in the selection avoids rebuilding
                // the layouts on every update.
                if (!exceptional.SequenceEqual(currentExceptional))
                {
                    currentExceptional = exceptional;
                    ShowSkillBars();
                }
            }
        }

        private GroupButton FilterButton(string title, AbilityFilter filter)
        {
            return new GroupButton(new Rectangle(0, 0, FilterButtonWidth, FilterButtonHeight),
                    SetFilter, title)
            {
                Tag = (int)filter
            };
        }

        private void SetFilter(object button)
        {
            if (button is GroupButton groupButton)
            {
                // Tag holds the AbilityFilter value stored as an int by FilterButton.
                currentFilter = (AbilityFilter)groupButton.Tag;
                ShowSkillBars();
            }
        }

        private void ShowSkillBars()
        {
            switch (currentFilter)
            {
                case AbilityFilter.All:
                    // The same Layout objects are reused across filter switches rather than
                    // recreated.
                    scrollPanel.ReplaceContent(barLayouts);
                    break;
                case AbilityFilter.Exceptional:
                    scrollPanel.ReplaceContent(ExceptionalSkillLayouts());
                    break;
            }
        }

        private List<Layout> CreateSkillBars()
        {
            var list = new List<Layout>();
            // Each bar row is half the panel width plus a fixed number of pixels.
            var barWidth = scrollPanel.Frame.Width / 2 + 2 + 100 + 2 + 16 + 2 + 8 + 3;
            // Cleared so that list positions line up with skill offsets from EntertainerSkill.
            skillBars.Clear();
            // Walks every ThingId value from EntertainerSkill to FishingSkill inclusive, treating
            // that range as the skill list.
            for (int i = (int)ThingId.EntertainerSkill; i <= (int)ThingId.FishingSkill; i++)
            {
                var skill = (ThingId)i;
                var legendBar = new LegendBar(default, Things.IconFor(skill), Words.NameOf(skill), uiTextureAtlas,
                    infoTip);
                var layout = new Layout(barWidth, 16);
                legendBar.RemoveDecrease();
                skillBars.Add(legendBar);
                layout.AddChild(legendBar);
                // Each bar sits at the right edge of its fixed-width, 16-pixel-high row.
                legendBar.AlignRightInParent();
                list.Add(layout);
            }

            return list;
        }

        private List<ThingId> ExceptionalSkills(SkillsDisplay skills)
        {
            var exceptional = new List<ThingId>();
            // Three passes each pick the unpicked skill with the largest Portion; the comparison
            // is >= and starts at 0, so on a tie the later skill in enum order wins, e.g. portions
            // 0.9, 0.5, 0.5 pick the first, then the third, then the second.
            do
            {
                var highest = default(ThingId);
                var highestSoFar = 0f;
                for (var skill = ThingId.EntertainerSkill; skill <= ThingId.FishingSkill; ++skill)
                {
                    if (!exceptional.Contains(skill))
                    {
                        var index = skill - ThingId.EntertainerSkill;
                        if (skills.Skills[index].Portion >= highestSoFar)
                        {
                            highestSoFar = skills.Skills[index].Portion;
                            highest = skill;
                        }
                    }
                }
                exceptional.Add(highest);
            }
            while (exceptional.Count < 3);
            var lowest = new List<ThingId>();
            // Mirrors the pass above for the smallest Portion, starting from 2 so any portion up
            // to 2 is picked; the two selections are made independently of each other.
            do
            {
                var lowestSoFar = 2f;
                var lowestSkill = default(ThingId);
                for (var skill = ThingId.EntertainerSkill; skill <= ThingId.FishingSkill; ++skill)
                {
                    if (!lowest.Contains(skill))
                    {
                        var index = skill - ThingId.EntertainerSkill;
                        if (skills.Skills[index].Portion <= lowestSoFar)
                        {
                            lowestSoFar = skills.Skills[index].Portion;
                            lowestSkill = skill;
                        }
                    }
                }
                lowest.Add(lowestSkill);
            }
            while (lowest.Count < 3);
            // After reversing, the lowest skill comes last, so the list reads from strongest down
            // to weakest.
            lowest.Reverse();
            exceptional.AddRange(lowest);
            return exceptional;
        }

        private IEnumerable<Layout> ExceptionalSkillLayouts()
        {
            var list = new List<Layout>();
            var strengths = new Label("Strengths", InformationFont);
            strengths.Frame.Offset(8, 0);
            list.Add(strengths);
            // The first three entries are the highest skills; each is mapped back to its bar row
            // by its offset from EntertainerSkill.
            foreach (var skill in currentExceptional.Take(3))
            {
                var index = skill - ThingId.EntertainerSkill;
                list.Add(barLayouts[index]);
            }
            // This label heads the three lowest-ranked skills, taken from the rest of the list.
            var weaknesses = new Label("Weaknesses", InformationFont);
            weaknesses.Frame.Offset(8, 0);
            list.Add(weaknesses);
            foreach (var skill in currentExceptional.Skip(3))
            {
                var index = skill - ThingId.EntertainerSkill;
                list.Add(barLayouts[index]);
            }
            return list;
        }
    }
}
