/*
 * Checks that copying a workshop's queue and pasting it into another gives the second workshop its
 * own queue items. Changing a pasted count must leave the copied item's count alone. Workshops
 * serves GetWorkshopState from a dictionary keyed by guid. Press reaches the panel's private copy
 * and paste buttons by reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using Xunit;

namespace Fentato.Dwergheim.UI.Tests
{
    public class WorkshopPanelTests
    {
        /// <summary>
        /// Answers GetWorkshopState from its workshops and every other call with an empty value.
        /// </summary>
        public class Workshops : DispatchProxy
        {
            public readonly Dictionary<string, WorkshopState> States = new Dictionary<string, WorkshopState>();

            protected override object Invoke(MethodInfo method, object[] args)
            {
                if (method.Name == nameof(UIEventHandling.GetWorkshopState))
                {
                    // An unknown guid throws KeyNotFoundException, so every workshop the panel
                    // asks about must be registered first.
                    return States[(string)args[0]];
                }
                return method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null;
            }
        }

        public WorkshopPanelTests()
        {
            Layout.TitleFont = Layout.MainFont = Layout.InformationFont = Layout.HeadingFont = Layout.ItemFont = Sheets.Font();
        }

        private static void Press(WorkshopPanel panel, string field)
        {
            // Depends on the private field names: after a rename GetField returns null and this
            // line throws.
            var button = (Button)typeof(WorkshopPanel).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(panel);
            button.Action(button);
        }

        [Fact]
        public void AQueuePastedIntoAnotherWorkshopKeepsItsOwnCounts()
        {
            var handler = DispatchProxy.Create<UIEventHandling, Workshops>();
            var screenSize = new Point(1280, 800);
            var panel = new WorkshopPanel(new ControlTip(Point.Zero, screenSize), screenSize, handler, Sheets.Blank());
            // Any template that can craft something will do; the first in dictionary order is
            // taken.
            var (id, template) = WorkshopTemplate.Templates.First(pair => pair.Value.CraftItems.Length > 0);
            var copied = new WorkshopState { Id = id, Guid = "first", Name = "First" };
            var item = new WorkshopQueueItem { Item = template.CraftItems[0], Count = 2 };
            item.Provisions.Add(new Provision(ItemFlags.Material, ThingId.Wood));
            copied.WorkQueues.Add(item);
            ((Workshops)(object)handler).States[copied.Guid] = copied;

            panel.Show(new Point(100, 100), copied);
            Press(panel, "copyButton");
            panel.Show(new Point(100, 100), new WorkshopState { Id = id, Guid = "second", Name = "Second" });
            Press(panel, "pasteButton");
            // Increments the single queue cell, which after the paste belongs to the second
            // workshop.
            panel.IncrementWorkItem(Sheets.Descendants(panel).OfType<WorkshopQueueCell>().Single());

            // The count is still 2, so the pasted queue does not share this item object with the
            // copied workshop.
            Assert.Equal(2, item.Count);
        }
    }
}
