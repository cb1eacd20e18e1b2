using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.Dwergheim.UI.Screens;
using Fentato.MathExtensions;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using Xunit;

namespace Fentato.Dwergheim.UI.Tests
{
    /// <summary>
    /// Inspecting the game: an agent's legend, the world and tool information panel, toasts.
    /// </summary>
    public class InspectTests
    {
        /// <summary>
        /// Answers every call with an empty value: a new list, a new display, zero.
        /// </summary>
        public class Empty : DispatchProxy
        {
            protected override object Invoke(MethodInfo method, object[] args)
            {
                var type = method.ReturnType;
                if (type == typeof(void) || type == typeof(string))
                {
                    return null;
                }
                return type.IsValueType || type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : null;
            }
        }

        private static T Stand<T>() => DispatchProxy.Create<T, Empty>();

        private static readonly TexturePackerLoader.SpriteSheet Sheet = Sheets.Blank();

        public InspectTests()
        {
            Layout.TitleFont = Layout.MainFont = Layout.InformationFont = Layout.HeadingFont = Layout.ItemFont = Sheets.Font();
        }

        /// <summary>
        /// The texts shown: those of the labels whose every parent is visible.
        /// </summary>
        private static IEnumerable<string> Texts(Layout layout) =>
            layout.Children.Where(child => child.Visible).SelectMany(child => Texts(child).Prepend((child as Label)?.Text)).Where(text => text != null);

        private static GroupButton Tab(Layout panel, int index) =>
            Sheets.Descendants(panel).OfType<GroupButton>().Where(button => button.Parent is not TabbedPanel && button.Parent.Parent is TabbedPanel).ElementAt(index);

        private static Legend NewLegend(UIEventHandling handler) =>
            new Legend(new Rectangle(0, 0, 758, Legend.Height), handler, Stand<LayoutRegistering>(),
                Stand<AgentFollowing>(), Stand<SimReadable>, null, Sheet, new ControlTip(Point.Zero, new Point(1280, 800)));

        /// <summary>
        /// Torben as the simulation shows him, made anew on each call as it is on each tick: in a
        /// bad mood for sleeping outside, friends with Adria, a story of one event.
        /// </summary>
        private static LegendDisplay Torben()
        {
            var bars = Enumerable.Repeat(new BarValues(0.5f, 0, ThingId.Empty), 7).ToList();
            var mood = new MoodDisplay(new BarValues(0.3f, 0, ThingId.Empty),
                new List<MoodModifierDisplay> { new MoodModifierDisplay(ThingId.Empty, "Slept outside", FixedPoint.FromInt(-1)) });
            var adria = new RelationshipDisplay("Adria Thorgaut", (ThingId)4001, "Friend", 35, "+16", 0, ThingId.Empty, 0, ThingId.Empty, true);
            var today = new DwergDate(1, Season.Spring, 0);
            var story = new StoryDisplay(today, today, today, "Greeted everyone", "", "",
                new List<StorySectionDisplay> { new StorySectionDisplay("Dawn", new List<StoryItemDisplay> { new StoryItemDisplay(new List<ThingId>(), "Arrived at the hills", Location.Zero) }) });
            var personality = new PersonalityDisplay(new List<string> { "Ardent" }, new ArchetypeState { Extraversion = 3, Openness = -2 });
            return new LegendDisplay((ThingId)4002, "Torben", "Chief", new NeedsDisplay(mood, bars, Enumerable.Repeat(false, 7).ToList()),
                new ResponsibilitiesDisplay(), new RelationshipsDisplay(new List<RelationshipDisplay> { adria }, new List<RelationshipDisplay>()),
                new SkillsDisplay(), new CharacteristicsDisplay(), new KnowledgeDisplay(), new PreferencesDisplay(), story, personality,
                new HealthDisplay(), new InventoryDisplay());
        }

        [Fact]
        public void ShowingAnAgentFillsItsLegendWithTheStoryAndTheMoodModifiers()
        {
            var legend = NewLegend(Stand<UIEventHandling>());

            legend.Show(Torben(), Stand<GameControlling>());

            Assert.True(legend.Visible);
            Assert.Contains("Day 1: Greeted everyone", Texts(legend));
            Assert.Contains("Arrived at the hills", Texts(legend));
            Tab(legend, 1).Action(Tab(legend, 1));
            var needs = Sheets.Descendants(legend).OfType<LegendNeeds>().Single();
            var modifiers = Sheets.Descendants(needs).OfType<ScrollPanel>().Single();
            Assert.True(needs.Visible);
            Assert.True(modifiers.Frame.Height > 0 && modifiers.CalculateWorldFrame().Bottom <= needs.CalculateWorldFrame().Bottom);
            Assert.Single(modifiers.Content.Children);
        }

        /// <summary>
        /// The legend is updated on every frame, with a new display of the same agent: unchanged,
        /// it keeps its rows, so a relationship's button pressed is still there to be released
        /// and selects that agent.
        /// </summary>
        [Fact]
        public void AnUnchangedAgentKeepsTheRelationshipButtonThatSelectsTheOther()
        {
            var handler = DispatchProxy.Create<UIEventHandling, StockpilePanelTests.Handler>();
            var legend = NewLegend(handler);
            legend.Show(Torben(), Stand<GameControlling>());
            var adria = Sheets.Descendants(legend).OfType<Button>().Single(button => button.Tag == 4001 && button is not GroupButton);

            legend.Update(Torben(), Stand<GameControlling>());
            Assert.Contains(adria, Sheets.Descendants(legend));
            adria.Action(adria);

            Assert.Contains(((StockpilePanelTests.Handler)(object)handler).Calls, call => call.Name == nameof(UIEventHandling.ShowLegend));
        }

        /// <summary>
        /// The world information takes the panel back only while the user has not picked the tool
        /// tab himself.
        /// </summary>
        [Fact]
        public void TheInformationPanelKeepsTheTabTheUserPicked()
        {
            var panel = new InformationPanel(new Rectangle(0, 0, InformationPanel.Width, InformationPanel.Height), Sheet, null);
            panel.UpdateToolInfo(ToolInformation.ForTool(UserToolId.Mine, ThingId.None, ThingId.None));
            panel.UpdateWorldInfo(new Information());
            Assert.True(panel.IsShowingWorldInfo);

            Tab(panel, 1).Action(Tab(panel, 1));
            panel.UpdateWorldInfo(new Information(new List<InformationItem>()));

            Assert.False(panel.IsShowingWorldInfo);
        }

        /// <summary>
        /// A wall is built of any building material: the tool tab names the one chosen.
        /// </summary>
        [Fact]
        public void TheToolTabNamesTheBuildingAndTheMaterialChosen()
        {
            var panel = new InformationPanel(new Rectangle(0, 0, InformationPanel.Width, InformationPanel.Height), Sheet, null);

            panel.UpdateToolInfo(ToolInformation.ForTool(UserToolId.Build, ThingId.Wall, ThingId.Oak));

            Assert.Equal(new[] { Words.NameOf(ThingId.Wall), Words.NameOf(ThingId.Oak) }, Texts(panel).Where(text => text != "").ToArray());
        }

        /// <summary>
        /// Dawn, from 940 of 960 seconds to 20, is when the sun rises; from there the morning is
        /// the first part of the sun's arc over the day.
        /// </summary>
        [Theory]
        [InlineData(950, TimeOfDay.Dawn)]
        [InlineData(100, TimeOfDay.Morning)]
        public void TheClockShowsHowFarThroughItsPartTheDayIs(int seconds, TimeOfDay part)
        {
            var time = new DwergDateTime(new DwergDate(1, Season.Spring, 0), FixedPoint.FromInt(seconds));
            var size = WorldSizeConfiguration.Sizes[(int)WorldSize.Small];
            var sim = new Fentato.Dwergheim.Simulation.SimFactory().CreateGeneratedSim("peer", size, time, 9, null, null);

            var display = sim.TimeDisplay();

            Assert.Equal(part, display.TimeOfDay);
            Assert.InRange(display.Progress, 0.01f, 0.99f);
        }

        [Fact]
        public void AToastWithChoicesStaysUntilOneIsPressed()
        {
            var window = new Window(new Rectangle(0, 0, 1280, 720), null);
            bool? allowed = null;
            new Toaster(Sheet).Toast(window, "Allow tracking?", new ModalAction("Yes", () => allowed = true), new ModalAction("No", () => allowed = false));
            var toast = window.Children.OfType<Toast>().Single();
            Assert.Contains("Allow tracking?", Texts(toast));

            var no = Sheets.Descendants(toast).OfType<Button>().Last();
            no.Action(no);

            Assert.False(allowed);
        }
    }
}
