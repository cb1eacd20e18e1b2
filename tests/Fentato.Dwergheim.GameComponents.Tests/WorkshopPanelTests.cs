/*
 * Drives a built kiln's workshop panel through real mouse clicks and checks the commands that
 * reach the test server. The test starts the game with a test factory and a joined network, then
 * pushes a full-screen window. It puts the panel and a client into Gameplay's private fields by
 * reflection, and the client reads a proxy world whose calls return only defaults. After the kiln
 * is opened, the test clicks the craft button, both checkboxes, both sliders and the close button.
 * It then checks the fuel label and the exact order and content of the commands sent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Fentato.Dwergheim.Client;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.Dwergheim.Storage;
using Fentato.Dwergheim.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using TexturePackerLoader;
using Xunit;

namespace Fentato.Dwergheim.GameComponents.Tests
{
    /// <summary>
    /// A built kiln's panel as Gameplay opens it: each control sends the command the simulation's
    /// EditWorkshop… cases read.
    /// </summary>
    [Collection("user folder")]
    public class WorkshopPanelTests
    {
        private readonly PlayerMouse mouse = new PlayerMouse();

        public WorkshopPanelTests()
        {
            // xUnit creates a new instance for each test, so blank fonts are switched on before
            // every test runs.
            PlayerMouse.UseBlankFonts();
        }

        [Fact]
        public void ControlsOfAnOpenedWorkshopSendWhatTheSimulationReads()
        {
            var factory = new TestFactory();
            // The user folder is entered before the game is built, so the game is disposed first
            // and the temporary folder last.
            using (new UserFolder())
            using (var game = new DwergheimGame(new string[0], factory, mouse, null, null))
            {
                game.StartGameplay(new JoinedNetwork(), new TribeStorage("peer"));
                var gameplay = game.Components.OfType<Gameplay>().Single();
                gameplay.Update(new GameTime());
                var ui = game.Components.OfType<UserInterface>().Single();
                var window = new Window(new Rectangle(0, 0, 1280, 800), null);
                ui.PushWindow(window);

                // The panel and client Gameplay makes once play has a world.
                var sheet = PlayerMouse.BlankSheet();
                // The panel and its ControlTip use the same 1280 by 800 area as the window, and
                // the client below is given the same screen size.
                var panel = new WorkshopPanel(new ControlTip(Point.Zero, new Point(1280, 800)), new Point(1280, 800), gameplay, sheet);
                window.AddChild(panel);
                // DispatchProxy.Create builds a SimReadable whose calls all go to NoWorld, so
                // every query returns null or a zeroed value.
                var world = DispatchProxy.Create<SimReadable, NoWorld>();
                // Field names must match Gameplay's private fields exactly; otherwise GetField
                // returns null and SetValue throws a NullReferenceException.
                Set(gameplay, "workshopPanel", panel);
                Set(gameplay, "client", new DwergheimClient(() => world, factory.Server, gameplay, new Dictionary<ushort, KeyboardCommand>(), 1280, 800, 32, 64));

                // These starting values are fuel 7, Normal priority, enabled, and skills from
                // Terrible to Legendary. Each later command is judged as a change from them.
                gameplay.StartEditingWorkshop(new Location(2, 2, 0), new WorkshopState { Guid = "kiln", Id = ThingId.WORKSHOP_KILN, Name = "Kiln 1", Fuel = 7, Priority = StockpilePriority.Normal, IsEnabled = true, MinWorkerSkill = SkillLevel.Terrible, MaxWorkerSkill = SkillLevel.Legendary });
                var controls = PlayerMouse.Descendants(panel).ToList();
                // Queue the kiln's craft twice, tick Repeat and untick Enabled, slide the priority to
                // its top and the lower skill thumb to Practical, then close.
                var craft = PlayerMouse.Descendants(controls.OfType<ScrollPanel>().Last()).OfType<Button>().First();
                mouse.Click(ui, craft);
                mouse.Click(ui, craft);
                var boxes = controls.OfType<CheckBox>().ToList();
                // boxes[0] is Repeat and boxes[1] is Enabled, in the order their commands are
                // asserted; this relies on the order Descendants returns them in.
                mouse.Click(ui, boxes[0]);
                mouse.Click(ui, boxes[1]);
                var priority = controls.OfType<OrdinalSlider>().Single().CalculateWorldFrame();
                // One pixel inside the right edge picks the slider's top value, which must come
                // out as Critical.
                mouse.Click(ui, new Point(priority.Right - 1, priority.Center.Y));
                var skill = controls.OfType<DualOrdinalSlider>().Single().CalculateWorldFrame();
                // The x is found as 22 pixels in from Left, plus the width less 44 scaled by
                // Practical over Legendary. Multiplying before dividing keeps integer division
                // from truncating to zero. For example, a frame 244 wide with Practical 2 of 4
                // gives 22 + 200 * 2 / 4 = 122 pixels in.
                mouse.Click(ui, new Point(skill.Left + 22 + (skill.Width - 44) * (int)SkillLevel.Practical / (int)SkillLevel.Legendary, skill.Center.Y));
                // Fuel (Wood) shows the kiln's fuel, and what the simulation reports as it changes.
                Assert.Contains(controls.OfType<Label>(), label => label.Text == "7");
                // This change carries only the Guid and Fuel, and the label must follow it from 7
                // to 10.
                gameplay.SimulationChangedWorkshop(new WorkshopState { Guid = "kiln", Fuel = 10 });
                Assert.Contains(controls.OfType<Label>(), label => label.Text == "10");
                // CheckBox buttons also come back from OfType<Button>, so they are excluded before
                // the first remaining button is clicked as close.
                mouse.Click(ui, controls.OfType<Button>().First(button => button is not CheckBox));

                // Opening first hides the panel, whose unset name goes out for no workshop.
                var sent = factory.Server.Commands.Where(command => command.Cmd != JobCommandId.EditWorkshopName).ToList();
                Assert.All(sent, command => Assert.Equal(UserToolId.Workshop, command.Tool));
                // The last command, EditWorkshopEnd, is exempt from the kiln Guid check.
                Assert.All(sent.SkipLast(1), command => Assert.Equal("kiln", command.Workshop.Guid));
                Assert.Collection(sent,
                    start => Assert.Equal(JobCommandId.EditWorkshopStart, start.Cmd),
                    queue => Assert.Equal(JobCommandId.EditWorkshopQueue, queue.Cmd),
                    queue => Assert.Equal((JobCommandId.EditWorkshopQueue, ThingId.Slab, 2, ThingId.Pile, ThingId.Loam), (queue.Cmd, queue.Workshop.WorkQueues.Single().Item, queue.Workshop.WorkQueues.Single().Count, queue.Workshop.WorkQueues.Single().Provisions.Single().Item, queue.Workshop.WorkQueues.Single().Provisions.Single().Material)),
                    repeat => Assert.Equal((JobCommandId.EditWorkshopRepeat, true), (repeat.Cmd, repeat.Workshop.RepeatQueue)),
                    enable => Assert.Equal((JobCommandId.EditWorkshopToggleEnabled, false), (enable.Cmd, enable.Workshop.IsEnabled)),
                    priorityCommand => Assert.Equal((JobCommandId.EditWorkshopPriority, StockpilePriority.Critical), (priorityCommand.Cmd, priorityCommand.Workshop.Priority)),
                    skillCommand => Assert.Equal((JobCommandId.EditWorkshopSkill, SkillLevel.Practical, SkillLevel.Legendary), (skillCommand.Cmd, skillCommand.Workshop.MinWorkerSkill, skillCommand.Workshop.MaxWorkerSkill)),
                    end => Assert.Equal(JobCommandId.EditWorkshopEnd, end.Cmd));
                Assert.False(panel.Visible);
            }
        }

        /// <summary>
        /// Writes a private instance field of Gameplay by name through reflection.
        /// </summary>
        private static void Set(Gameplay gameplay, string field, object value) =>
            typeof(Gameplay).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(gameplay, value);

        /// <summary>
        /// No world: the client only places the panel.
        /// </summary>
        public class NoWorld : DispatchProxy
        {
            /// <summary>
            /// Value-type returns get a zeroed instance, because null cannot be unboxed into them;
            /// void and reference returns get null.
            /// </summary>
            protected override object Invoke(MethodInfo method, object[] args) =>
                method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null;
        }
    }
}
