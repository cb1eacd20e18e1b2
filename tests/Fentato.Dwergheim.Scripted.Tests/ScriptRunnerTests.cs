/*
 * Runs the real scripts from Content/Scripts under the output folder through ScriptRunner, with
 * recorded sim and UI interfaces. RunUntil steps the runner by 0.1 at a time until an expected
 * call string appears, and after ten seconds it fails, listing every recorded call. The sim
 * answers with empty tribe flags and a date whose time of day each test can set, and the UI
 * reports M for any key. The tests cover the nightfall trigger by night and by day, skipping the
 * tutorial, and resuming saved script states.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.Filespace;
using Fentato.MathExtensions;
using Xunit;

namespace Fentato.Dwergheim.Scripted.Tests
{
    /// <summary>
    /// The scripts in Content/Scripts, run by ScriptRunner as the server runs them for a tribe.
    /// </summary>
    public class ScriptRunnerTests
    {
        private const string Peer = "peer-1";
        /// <summary>
        /// Only a prefix, matched with StartsWith, so the trailing arguments of ShowText are not
        /// checked.
        /// </summary>
        private const string Nightfall = "ShowText(Night has fallen. Your people will look for somewhere to sleep., , ";
        private const string TutorialChoices = "ShowChoices([Show me how to dig, I know what to do])";

        private readonly Recorder<SimScriptable> sim = Recorder<SimScriptable>.Make();
        private readonly Recorder<UIScriptable> ui = Recorder<UIScriptable>.Make();
        /// <summary>
        /// Read by the get_DateTime answer on every call, so setting it before Start fixes the time
        /// of day the scripts see.
        /// </summary>
        private TimeOfDay timeOfDay = TimeOfDay.Night;

        public ScriptRunnerTests()
        {
            // get_DateTime is the getter's method name as DispatchProxy receives it.
            sim.Answer = (name, args) => name switch
            {
                "GetTribeFlags" => new HashSet<string>(),
                "get_DateTime" => new DwergDateTime(DwergDate.Zero, timeOfDay),
                _ => null,
            };
            ui.Answer = (name, args) => name == "GetKey" ? "M" : null;
        }

        [Fact]
        public void NightfallTriggerFiresAndItsScriptShowsTheTask()
        {
            var runner = Start(TribeThatFinishedTutorial());

            RunUntil(runner, () => ui.Calls.Any(call => call.StartsWith(Nightfall)));
            // ContinueScript moves the script past the nightfall text to its task.
            runner.HandleJobCommand(new JobCommand { Cmd = JobCommandId.ContinueScript, TribeId = Peer });
            RunUntil(runner, () => ui.WasCalled("SetTask(, Give your people a sheltered place to rest.)"));

            Assert.True(ui.WasCalled("ShowUI(Centered, Give your people a sheltered place to rest.)"));
        }

        [Fact]
        public void NightfallTriggerDoesNotFireByDay()
        {
            timeOfDay = TimeOfDay.Morning;
            var runner = Start(TribeThatFinishedTutorial());

            // Twenty updates of 0.1 with short sleeps, during which no script may report itself as
            // running.
            for (var update = 0; update < 20; update++)
            {
                runner.Update(Peer, FixedPoint.FromFloat(0.1f));
                Thread.Sleep(5);
            }

            Assert.DoesNotContain("ShowScriptRunning(True)", ui.Calls);
        }

        [Fact]
        public void TutorialChoiceToSkipSetsTheTribeFlagAndEnds()
        {
            var runner = Start(new TribeState { OwnerIdentity = Peer });

            RunUntil(runner, () => ui.WasCalled(TutorialChoices));
            runner.HandleJobCommand(new JobCommand { Cmd = JobCommandId.MakeScriptChoice, TribeId = Peer, LocationFrom = new ProtoLocation(1, 0, 0) });
            RunUntil(runner, () => ui.WasCalled("HideUIElement(Script)"));

            Assert.True(sim.WasCalled("AddTribeFlags(peer-1, [SkipAllTutorials])"));
            // Every script state the tribe holds must be complete after the skip.
            Assert.True(runner.GetTribeScriptStates(Peer).TrueForAll(state => state.IsComplete));
        }

        [Fact]
        public void SavedScriptResumesAtTheTaskItWasShowing()
        {
            var runner = Start(new TribeState { OwnerIdentity = Peer });
            RunUntil(runner, () => ui.WasCalled(TutorialChoices));
            // Index 0 picks "Show me how to dig".
            runner.HandleJobCommand(new JobCommand { Cmd = JobCommandId.MakeScriptChoice, TribeId = Peer, LocationFrom = new ProtoLocation(0, 0, 0) });
            RunUntil(runner, () => ui.WasCalled("ShowUI(Centered, Pick the mine tool (M) and mark some rock to dig out.)"));
            // Only the script states are copied into a fresh tribe, and Calls is cleared so the
            // resumed runner's SetTask call must be new.
            var saved = new TribeState { OwnerIdentity = Peer };
            saved.ScriptStates.AddRange(runner.GetTribeScriptStates(Peer));
            ui.Calls.Clear();

            var resumed = Start(saved);
            RunUntil(resumed, () => ui.WasCalled("SetTask(, Pick the mine tool (M) and mark some rock to dig out.)"));
            resumed.HandleJobCommand(new JobCommand { Cmd = JobCommandId.ContinueScript, TribeId = Peer });

            // Continuing must reach the next step, which registers a job proxy listener for
            // peer-1.
            RunUntil(resumed, () => sim.Calls.Any(call => call.StartsWith("AddJobProxyListener(peer-1, ")));
        }

        /// <summary>
        /// Builds the runner under a fresh plain SynchronizationContext and restores the previous
        /// one before returning, so only construction, AddTribe and Spawn run under it.
        /// </summary>
        private ScriptRunner Start(TribeState tribe)
        {
            var previousContext = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            try
            {
                var scripts = Path.Combine(AppContext.BaseDirectory, "Content", "Scripts");
                var runner = new ScriptRunner(new FileHandler(), new NullDwergheimAudioPlayer(), scripts);
                runner.AddTribe(tribe, sim.Object, ui.Object);
                runner.Spawn(Peer);
                return runner;
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previousContext);
            }
        }

        private static TribeState TribeThatFinishedTutorial()
        {
            var tribe = new TribeState { OwnerIdentity = Peer };
            tribe.ScriptStates.Add(new ScriptState { Name = "Tutorial1", PeerId = Peer, IsComplete = true });
            return tribe;
        }

        private void RunUntil(ScriptRunner runner, Func<bool> isDone)
        {
            var clock = Stopwatch.StartNew();
            while (!isDone())
            {
                Assert.True(clock.Elapsed < TimeSpan.FromSeconds(10), "timed out: " + string.Join(" | ", ui.Calls.Concat(sim.Calls)));
                runner.Update(Peer, FixedPoint.FromFloat(0.1f));
                Thread.Sleep(5);
            }
        }
    }
}
