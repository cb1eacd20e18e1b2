/*
 * Drives the stockpile panel's filter tree against a recording handler. Handler, created through
 * DispatchProxy as a UIEventHandling, logs each call's name and arguments. The constructor picks
 * two flagless items from one id range. The tests show a stockpile and read check boxes by tree
 * node or by label. They check how a group's state follows its children and which
 * EnableStockpileItem calls a toggle sends.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using Xunit;

namespace Fentato.Dwergheim.UI.Tests
{
    public class StockpilePanelTests
    {
        /// <summary>
        /// Records the calls the panel makes on its handler.
        /// </summary>
        public class Handler : DispatchProxy
        {
            /// <summary>
            /// Keeps the raw argument array, so tests can check arguments by position.
            /// </summary>
            public readonly List<(string Name, object[] Arguments)> Calls = new List<(string, object[])>();

            protected override object Invoke(MethodInfo method, object[] args)
            {
                Calls.Add((method.Name, args));
                // Value-type returns get their default, because a null for a value type would fail
                // when unboxed; void and reference returns get null.
                return method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? System.Activator.CreateInstance(method.ReturnType) : null;
            }
        }

        private readonly UIEventHandling handler = DispatchProxy.Create<UIEventHandling, Handler>();
        private readonly StockpilePanel panel;
        private readonly ThingId item;
        private readonly ThingId sibling;

        public StockpilePanelTests()
        {
            var screenSize = new Point(1280, 800);
            panel = new StockpilePanel(new ControlTip(Point.Zero, screenSize), screenSize, handler, Sheets.Blank(), 64);
            // Two items without flags, which both go under the Other group.
            var plain = ItemTemplate.Templates
                .Where(pair => pair.Key >= ThingId.BalmDrink && pair.Key <= ThingId.Tripwire && pair.Value.Flags == ItemFlags.None)
                .Select(pair => pair.Key).ToList();
            // Throws if the range holds fewer than two flagless items.
            item = plain[0];
            sibling = plain[1];
        }

        /// <summary>
        /// A tree row's cell holds its check box as its first child.
        /// </summary>
        private CheckBox Box(TreeProvision node) => (CheckBox)panel.CellAtPath("", node).Children[0];

        /// <summary>
        /// The box of a row the tree shows, found by its label: the groups of the expanded items.
        /// </summary>
        private CheckBox Box(string label) => Sheets.Descendants(panel)
            .Where(layout => layout.Children.Count == 2 && layout.Children[1] is Label text && text.Text == label)
            .Select(layout => layout.Children[0]).OfType<CheckBox>().Single();

        /// <summary>
        /// The cast goes through object because the proxy is typed as the interface.
        /// </summary>
        private List<(string Name, object[] Arguments)> Calls => ((Handler)(object)handler).Calls;

        [Fact]
        public void ShowsTheStockpileFiltersInTheTree()
        {
            var stockpile = new StockpileState { Guid = "pile", Name = "Larder", IsMaterialTypesBlacklist = true };
            stockpile.ItemTypes.Add(item);

            panel.Show(new Point(100, 100), stockpile);

            Assert.True(Box(TreeProvision.ForItem(item)).IsChecked);
            Assert.False(Box(TreeProvision.ForItem(sibling)).IsChecked);
            var group = Box("Other");
            // With one of its items chosen and the other not, the Other group shows as partly
            // checked, and so does the all-items root above it.
            Assert.True(!group.IsChecked && group.IsPartiallyChecked);
            var items = Box(TreeProvision.AllItems());
            Assert.True(!items.IsChecked && items.IsPartiallyChecked);
            // The material list is a blacklist with nothing in it, so every material shows as
            // allowed.
            Assert.True(Box(TreeProvision.AllMaterials()).IsChecked);
            Assert.True(Box(TreeProvision.ForMaterial(ThingId.Wood)).IsChecked);
        }

        [Fact]
        public void TogglingANodeSendsItsIdsAndUpdatesTheGroupAbove()
        {
            var stockpile = new StockpileState { Guid = "pile", Name = "Larder", IsItemTypesBlacklist = true, IsMaterialTypesBlacklist = true };
            panel.Show(new Point(100, 100), stockpile);

            Toggle(Box(TreeProvision.ForItem(item)));
            Toggle(Box(TreeProvision.ForMaterial(ThingId.Wood)));

            var group = Box("Other");
            Assert.True(!group.IsChecked && group.IsPartiallyChecked);
            var sent = Calls.Where(call => call.Name == nameof(UIEventHandling.EnableStockpileItem)).ToList();
            // Each toggle sends a list holding one id, in the order toggled, whether item or
            // material.
            Assert.Equal(new[] { item, ThingId.Wood }, sent.Select(call => ((List<ThingId>)call.Arguments[0]).Single()));
            // Under empty blacklists every box starts checked, so each toggle unchecks it and
            // sends false with the stockpile's guid.
            Assert.All(sent, call => Assert.Equal(new object[] { false, "pile" }, call.Arguments.Skip(1)));
        }

        /// <summary>
        /// What a click on the box does: it flips, then runs its action.
        /// </summary>
        private static void Toggle(CheckBox box)
        {
            box.IsChecked = !box.IsChecked;
            box.Action(box);
        }
    }
}
