/*
 * Runs an Ink story as an in-game script. Each story line is either shown as dialogue or, when it
 * starts with ">>>", parsed as a command that spawns, moves, marks, frames the camera, changes UI
 * or audio, or registers a wait with the simulation. Update is called each tick and continues the
 * story one line at a time, only after presentedText has been cleared by OnContinue. OnContinue is
 * public, is passed to the Finder, and is called by command handlers and wait callbacks. When the
 * story stops at choices, Update shows them and OnChoiceTaken picks one. State snapshots the story
 * JSON and every pending wait, the loading constructor restores them, and Spawn must then be
 * called to respawn agents, re-register listeners and replay leading spawn, frame and bond
 * commands.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ink.Runtime;
using Fentato.Audio;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Scripted
{
    public partial class Script : Scripting
    {
        public string Name { get; private set; }

        public bool IsComplete { get; private set; }

        public string PeerId { get; private set; }

        /// <summary>
        /// Maps a script id to the unique id of the agent spawned for it. Completed scripts keep
        /// and save these too, so the ids stay tied after the story itself is dropped.
        /// </summary>
        private readonly Dictionary<string, ScriptedSpawnState> agentSpawns = new Dictionary<string, ScriptedSpawnState>();
        /// <summary>
        /// Agents this script spawned that have not joined a tribe through JOIN_CLAN, keyed by
        /// script id. State re-reads each one from the sim, and Spawn respawns them from the saved
        /// state.
        /// </summary>
        private readonly Dictionary<string, AgentState> tribelessSpawnedAgents = new Dictionary<string, AgentState>();
        /// <summary>
        /// Script ids of fauna spawns, handed back to the sim in Spawn so they stay linked to this
        /// script after a load.
        /// </summary>
        private readonly List<string> faunaSpawns = new List<string>();

        private readonly SimScriptable sim;
        private readonly UIScriptable ui;
        private readonly DwergheimAudioPlaying audio;
        private readonly global::Ink.Runtime.Story story;
        private readonly Finder finder;

        /// <summary>
        /// Story JSON that is written to saves. For dialogue it is taken before Continue, so a
        /// reload shows the line again. For a "&gt;&gt;&gt;" command PresentText retakes it after
        /// Continue, so a reload does not run the command twice; the wait fields below carry its
        /// effect instead.
        /// </summary>
        private string saveState;
        /// <summary>
        /// The line last returned by Continue. Update advances only while this differs from
        /// story.currentText, so setting it to null in OnContinue is what releases the story to its
        /// next line.
        /// </summary>
        private string presentedText;
        /// <summary>
        /// Choice texts last shown, used by AreNewChoices so the same set is not pushed to the UI
        /// on every tick.
        /// </summary>
        private List<string> presentedChoices;
        private WaitingForMoveState waitingForMove;
        /// <summary>
        /// Number of job proxies still awaited for waitingForJobProxyTool. OnJobProxyCreated
        /// subtracts from it.
        /// </summary>
        private int waitingForJobProxyCount;
        private ToolBuilding waitingForJobProxyTool;
        /// <summary>
        /// Number of completed jobs still awaited for waitingForJobCompletedTool. OnJobCompleted
        /// takes one off per call.
        /// </summary>
        private int waitingForJobCompletedCount;
        private ToolBuilding waitingForJobCompletedTool;
        private bool isWaitingForMarkCompleted;
        /// <summary>
        /// Countdown in seconds for a WAIT_FOR duration. Update counts it down while it is zero or
        /// more, and -1 means no timer is running.
        /// </summary>
        private FixedPoint waitingForDuration;
        private JobCommand waitingForCommand;
        private string replacementMusic;
        private string taskMark;
        private string taskDescription;
        /// <summary>
        /// Update calls left before Pause runs; zero means no pause is scheduled.
        /// </summary>
        private int pauseAfter;
        private string waitingForDeathId;
        /// <summary>
        /// Where the last awaited job completed. A MOVE whose destination is last_awaited_location
        /// is sent here.
        /// </summary>
        private Location lastAwaitedLocation = Location.OffMap;
        /// <summary>
        /// A FRAME that is held until the user is ready. OnContinue replays it and then clears it.
        /// </summary>
        private UserWaitingFrameState userWaitingFrame;

        /// <summary>
        /// Sentinel for "no limit". Update's countdown only runs while the value is above zero.
        /// </summary>
        private static readonly FixedPoint NoMaxDuration = FixedPoint.FromInt(-1);
        /// <summary>
        /// Set by SET_MAX_DURATION. If the story is still held on a line when this many seconds
        /// have passed, Update calls OnContinue itself.
        /// </summary>
        private FixedPoint maxDurationForNextCommand = NoMaxDuration;

        internal const string LastAwaitedLocationScriptId = "last_awaited_location";

        /// <summary>
        /// Starts a fresh script from story JSON, with no finder state and not complete.
        /// </summary>
        public Script(string name, string peerId, string storyJson, SimScriptable sim, UIScriptable ui, DwergheimAudioPlaying audio)
            : this(name, false, peerId, storyJson, sim, ui, audio, null)
        {
        }

        /// <summary>
        /// Restores a saved script. A complete script only gets its agent spawn records back,
        /// because the private constructor creates no story or finder for it.
        /// </summary>
        public Script(string storyJson, ScriptState state, SimScriptable sim, UIScriptable ui, DwergheimAudioPlaying audio)
            : this(state.Name, state.IsComplete, state.PeerId, storyJson, sim, ui, audio, state.FinderState)
        {
            if (IsComplete)
            {
                foreach (var spawn in state.AgentSpawns)
                {
                    agentSpawns[spawn.ScriptId] = spawn;
                }
                return;
            }

            // Pairs each spawn record with the saved agent state of the same unique id. Agents
            // that joined a tribe are not in the saved list, so they get no entry here.
            foreach (var spawn in state.AgentSpawns)
            {
                agentSpawns[spawn.ScriptId] = spawn;
                var agentState = state.TribelessSpawnedAgents.FirstOrDefault(a => a.UniqueId == spawn.SpawnUniqueId);
                if (agentState != null)
                {
                    tribelessSpawnedAgents[spawn.ScriptId] = agentState;
                }
            }

            // If the saved story state cannot be loaded, the script is marked complete instead of
            // throwing, and all later calls on it become no-ops.
            try
            {
                story.state.LoadJson(state.StateJson);
            }
            catch (Exception)
            {
                IsComplete = true;
                return;
            }
            presentedText = state.PresentedText;
            // ParseWaitTool prefers the stored ToolBuilding and falls back to converting the
            // legacy tool id.
            waitingForJobCompletedTool = ParseWaitTool(state.WaitingForJobCompletedTool,
                                                       state.LegacyWaitingForJobCompletedToolId);
            waitingForJobCompletedCount = state.WaitingForJobCompletedCount;
            waitingForJobProxyTool = ParseWaitTool(state.WaitingForJobProxyTool,
                                                   state.LegacyWaitingForJobProxyToolId);
            waitingForJobProxyCount = state.WaitingForJobProxyCount;
            // A bare stored location takes precedence and is wrapped in a WaitingForMoveState with
            // only Location set; otherwise the full stored move state is used.
            if (state.WaitingForMoveLocation != null)
            {
                waitingForMove = new WaitingForMoveState { Location = state.WaitingForMoveLocation };
            }
            else
            {
                waitingForMove = state.WaitingForMove;
            }
            // Raw values restore exactly the fixed-point values that State wrote through RawValue.
            waitingForDuration = FixedPoint.FromRaw(state.WaitingForDuration);
            replacementMusic = state.ReplacementMusic;
            isWaitingForMarkCompleted = state.IsWaitingForMarkCompleted;
            taskMark = state.TaskMark;
            taskDescription = state.TaskDescription;
            waitingForDeathId = state.WaitingForDeathId;
            waitingForCommand = state.WaitingForCommand;
            maxDurationForNextCommand = FixedPoint.FromRaw(state.MaxDurationForNextCommand);
            // A missing location is read as OffMap, the same default the field starts with.
            lastAwaitedLocation = state.LastAwaitedLocation == null ? Location.OffMap : new Location(state.LastAwaitedLocation);
            // Keeps the loaded JSON as the save state, so saving again before any further Continue
            // writes back the same story position.
            saveState = state.StateJson;
            userWaitingFrame = state.UserWaitingFrameState;
            faunaSpawns.AddRange(state.FaunaSpawns);
            DebugStoreInitialState();
        }

        /// <summary>
        /// Shared constructor. The story and finder exist only for scripts that are not complete,
        /// and the public methods that use them check IsComplete first.
        /// </summary>
        private Script(string name, bool isComplete, string peerId, string storyState, SimScriptable sim, UIScriptable ui, DwergheimAudioPlaying audio, FinderState finderState)
        {
            Name = name;
            IsComplete = isComplete;
            PeerId = peerId;
            this.sim = sim;
            this.ui = ui;
            this.audio = audio;

            if (!IsComplete)
            {
                story = new global::Ink.Runtime.Story(storyState);
                if (finderState != null)
                {
                    // The finder gets OnContinue, so a finished find releases the current line
                    // just as the other waits do.
                    finder = new Finder(sim, OnContinue, finderState);
                }
                else
                {
                    finder = new Finder(sim, OnContinue);
                }
                // External functions are bound to the story before any line is continued, so that
                // story lines calling them can run.
                ExternalFunctionDefinitions.Bind(PeerId, story, finder, sim, ui);
                // The first save state is the story before any line, so saving straight away
                // replays from the start.
                saveState = story.state.ToJson();
                DebugStoreInitialState();
            }
        }

        /// <summary>
        /// Builds a snapshot for saving. A complete script stores only its name, peer, flag and
        /// agent spawn records. Otherwise every pending wait, the task, the music and the finder
        /// are included. Tribeless agents are read fresh from the sim, and any it no longer returns
        /// are skipped.
        /// </summary>
        public ScriptState State()
        {
            var state = new ScriptState
            {
                Name = Name,
                PeerId = PeerId,
                IsComplete = IsComplete
            };

            if (IsComplete)
            {
                state.AgentSpawns.AddRange(agentSpawns.Values);
            }
            else
            {
                state.PresentedText = presentedText;
                state.WaitingForJobCompletedTool = waitingForJobCompletedTool;
                state.WaitingForJobCompletedCount = waitingForJobCompletedCount;
                state.WaitingForJobProxyTool = waitingForJobProxyTool;
                state.WaitingForJobProxyCount = waitingForJobProxyCount;
                state.WaitingForMove = waitingForMove;
                state.WaitingForDuration = waitingForDuration.RawValue;
                state.ReplacementMusic = replacementMusic;
                state.IsWaitingForMarkCompleted = isWaitingForMarkCompleted;
                state.TaskMark = taskMark;
                state.TaskDescription = taskDescription;
                state.StateJson = saveState;
                state.WaitingForDeathId = waitingForDeathId;
                state.WaitingForCommand = waitingForCommand;
                state.MaxDurationForNextCommand = maxDurationForNextCommand.RawValue;
                // Always written, even when the location is OffMap. The loading constructor only
                // falls back to OffMap when this is null.
                state.LastAwaitedLocation = new ProtoLocation(lastAwaitedLocation);
                state.AgentSpawns.AddRange(agentSpawns.Values);
                state.FaunaSpawns.AddRange(faunaSpawns);

                foreach (var kv in tribelessSpawnedAgents)
                {
                    var id = kv.Key;
                    var agentState = sim.GetScriptedAgentState(PeerId, id);
                    if (agentState != null)
                    {
                        state.TribelessSpawnedAgents.Add(agentState);
                    }
                }
                state.FinderState = finder.State();
                state.UserWaitingFrameState = userWaitingFrame;
            }

            return state;
        }

        /// <summary>
        /// Brings a new or loaded script into the world. It must be called before Update. isLocal
        /// decides whether camera framing runs for this peer. After respawning agents, it replays
        /// leading commands and then re-applies the task, music and every pending wait from the
        /// restored fields.
        /// </summary>
        public void Spawn(string localPeerId)
        {
            if (IsComplete)
            {
                return;
            }

            bool isLocal = localPeerId == PeerId;

            // Respawns tribeless agents from their saved state under their original script ids.
            foreach (var kv in tribelessSpawnedAgents)
            {
                var id = kv.Key;
                var agentState = kv.Value;
                sim.SpawnAgent(PeerId, id, agentState);
            }

            sim.TieScriptedSpawns(PeerId, agentSpawns.Values);
            sim.AddFaunaSpawns(PeerId, faunaSpawns);

            // Runs the leading SPAWN, FRAME, FRAME_WITHOUT_WAITING and BOND lines at once
            // (isInstant true). For example, with ">>> SPAWN: guide", ">>> FRAME: guide" and then
            // "Hello", the first two run here. The JSON taken before "Hello" is then reloaded, so
            // Update presents that line normally.
            while (story.canContinue)
            {
                string lastJson;
                string lastText;
                try
                {
                    lastJson = story.state.ToJson();
                    lastText = story.Continue();
                }
                catch (Exception)
                {
                    // A story error while replaying ends the script instead of throwing.
                    IsComplete = true;
                    return;
                }

                // Trimmed first, so leading whitespace in the story does not stop a command being
                // recognised.
                lastText = lastText.Trim();
                if (lastText.StartsWith(">>> SPAWN:")
                    || lastText.StartsWith(">>> FRAME:")
                    || lastText.StartsWith(">>> FRAME_WITHOUT_WAITING:")
                    || lastText.StartsWith(">>> BOND:"))
                {
                    Parse(isLocal, true);
                }
                else
                {
                    story.state.LoadJson(lastJson);
                    break;
                }
            }

            // The save state now lies after the replayed commands, so a reload does not spawn them
            // again.
            saveState = story.state.ToJson();
            DebugStoreInitialState();

            // Task and music are restored from the loaded fields, because the commands that set
            // them are not run again.
            if (!string.IsNullOrEmpty(taskDescription))
            {
                ui.SetTask(taskMark, taskDescription);
            }

            if (!string.IsNullOrEmpty(replacementMusic))
            {
                audio.ReplaceMusic(replacementMusic);
            }

            // Re-issues the interrupted move with the stored ids. The callback frames the moved
            // agent just as Move's does.
            if (waitingForMove != null)
            {
                var moveScriptId = waitingForMove.ScriptId;
                sim.Move(PeerId, waitingForMove.ScriptId, waitingForMove.Type,
                         waitingForMove.DestinationScriptIdentifier, () =>
                         {
                            FrameWithoutWaitingForUser(new[] { moveScriptId },
                                                       isLocal, isInstant: false,
                                                       continueScript: true);
                         });
            }

            if (waitingForJobProxyTool != null)
            {
                sim.AddJobProxyListener(PeerId, waitingForJobProxyTool, OnJobProxyCreated);
            }

            if (waitingForJobCompletedTool != null)
            {
                sim.AddJobCompletedListener(PeerId, waitingForJobCompletedTool, OnJobCompleted);
            }

            if (isWaitingForMarkCompleted)
            {
                sim.AddMarkCompletedListener(PeerId, OnMarkCompleted);
            }

            if (!string.IsNullOrEmpty(waitingForDeathId))
            {
                sim.AddDeathListener(waitingForDeathId, OnDeath);
            }

            if (waitingForCommand != null)
            {
                sim.AddCommandListener(PeerId, waitingForCommand, OnCommandCompleted);
            }

            if (userWaitingFrame != null)
            {
                ui.ShowWaitingForUser();
            }

            // Starts the finder with no arguments, letting it resume from its restored state.
            finder.Find();
        }

        /// <summary>
        /// One tick of the script. It first runs the WAIT_FOR duration countdown. It then either
        /// continues one released line, or, when the story cannot continue, shows new choices or
        /// completes the script. Last, it runs the max-duration and pause countdowns.
        /// </summary>
        public void Update(string localPeerId, FixedPoint realTimeDeltaSeconds)
        {
            if (IsComplete)
            {
                return;
            }

            const int Clear = -1;
            // For example, a 2 second wait with ticks of 0.5 reaches zero on the fourth tick. It
            // is then set back to -1 and the line is released.
            if (waitingForDuration >= FixedPoint.Zero)
            {
                waitingForDuration -= realTimeDeltaSeconds;
                if (waitingForDuration <= FixedPoint.Zero)
                {
                    waitingForDuration = FixedPoint.FromInt(Clear);
                    OnContinue();
                }
            }

            // Continues only when the current line has been released (presentedText cleared) and
            // the story has more. The save state is taken first, so a reload re-presents this
            // line.
            if (presentedText != story.currentText && story.canContinue)
            {
                saveState = story.state.ToJson();
                DebugPushSaveState();
                presentedText = story.Continue();
                PresentText(PeerId == localPeerId);
            }
            else if (!story.canContinue)
            {
                if (AreNewChoices())
                {
                    presentedChoices = story.currentChoices
                                            .Select(choice => choice.text)
                                            .ToList();
                    // Only the owning peer's UI shows the choices, with any "id:" speaker prefix
                    // removed.
                    if (PeerId == localPeerId)
                    {
                        var actualPresentedChoices = new List<string>();
                        foreach (var choice in presentedChoices)
                        {
                            var actualChoice = choice;
                            ParseSpeaker(ref actualChoice);
                            actualPresentedChoices.Add(actualChoice);
                        }
                        ui.ShowChoices(actualPresentedChoices);
                    }
                }
                else if (presentedText == null && presentedChoices == null && story.currentChoices.Count == 0)
                {
                    IsComplete = true;
                    if (localPeerId == PeerId)
                    {
                        ui.HideUIElement("Script");
                    }
                }
            }
            else if (maxDurationForNextCommand > FixedPoint.Zero)
            {
                maxDurationForNextCommand -= realTimeDeltaSeconds;
                if (maxDurationForNextCommand <= FixedPoint.Zero)
                {
                    OnContinue();
                }
            }

            // PAUSE runs inside an Update and sets runs + 1, so this decrement in the same Update
            // is absorbed. For example, "PAUSE: 2" gives 3 here, then 2, and the pause happens two
            // Updates later.
            if (pauseAfter > 0)
            {
                pauseAfter--;
                if (pauseAfter == 0)
                {
                    Pause();
                }
            }
        }

        /// <summary>
        /// Releases the current line so the next Update continues the story. It also drops any move
        /// wait and max duration. The other wait fields are cleared by their own callbacks. A FRAME
        /// held for the user is replayed here, as local, without asking the UI to continue the
        /// script.
        /// </summary>
        public void OnContinue()
        {
            presentedText = null;
            waitingForMove = null;
            maxDurationForNextCommand = NoMaxDuration;
            if (userWaitingFrame != null)
            {
                FrameWithoutWaitingForUser(userWaitingFrame.Arguments.ToArray(), true,
                                           userWaitingFrame.IsInstant, false);
                userWaitingFrame = null;
            }
        }

        /// <summary>
        /// Ignores an out-of-range index and complete scripts. The save state is taken before
        /// choosing, so a reload shows the choices again. Clearing both presented fields lets
        /// Update continue from the chosen branch.
        /// </summary>
        public void OnChoiceTaken(int choiceIndex)
        {
            if (IsComplete)
            {
                return;
            }

            if (choiceIndex >= 0 && choiceIndex < story.currentChoices.Count && story.currentChoices.Count > 0)
            {
                saveState = story.state.ToJson();
                DebugPushSaveState();
                story.ChooseChoiceIndex(choiceIndex);
                presentedText = null;
                presentedChoices = null;
            }
        }

        /// <summary>
        /// Counts created job proxies and returns whether the wait is done. For example, awaiting
        /// 3: a call with 2 leaves 1 and returns false, and a later call with 2 takes it to -1,
        /// which is clamped to 0; the wait then ends and returns true.
        /// </summary>
        private bool OnJobProxyCreated(int count)
        {
            waitingForJobProxyCount -= count;
            if (waitingForJobProxyCount <= 0)
            {
                waitingForJobProxyCount = 0;
                waitingForJobProxyTool = null;
                OnContinue();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Each call counts one completed job. The wait ends only when the count reaches exactly
        /// zero, and the location of that last job is recorded for MOVE. For example, awaiting 2:
        /// the first call returns false and the second returns true.
        /// </summary>
        private bool OnJobCompleted(Location jobLocation)
        {
            waitingForJobCompletedCount--;
            if (waitingForJobCompletedCount == 0)
            {
                waitingForJobCompletedCount = 0;
                waitingForJobCompletedTool = null;
                lastAwaitedLocation = jobLocation;
                OnContinue();
                return true;
            }

            return false;
        }

        private void OnMarkCompleted()
        {
            isWaitingForMarkCompleted = false;
            OnContinue();
        }

        private void OnCommandCompleted()
        {
            waitingForCommand = null;
            OnContinue();
        }

        /// <summary>
        /// Commands run on every peer so that sim state stays the same, while dialogue is shown
        /// only to the local peer. Dialogue is also logged as a chief story event with its speaker.
        /// </summary>
        private void PresentText(bool isLocal)
        {
            if (presentedText.Trim().StartsWith(">>>"))
            {
                saveState = story.state.ToJson();
                Parse(isLocal, false);
            }
            else
            {
                if (isLocal)
                {
                    var text = presentedText;
                    Speaker speaker = ParseSpeaker(ref text);
                    ui.ShowText(text, speaker.Name, speaker.Tile);
                    sim.AddChiefStoryEvent(PeerId, text.Trim(), speaker.SpeakerId, speaker.Tile);
                }
            }
        }

        /// <summary>
        /// Who speaks a dialogue line: display name, portrait tile and agent id. ParseSpeaker fills
        /// it.
        /// </summary>
        private readonly struct Speaker
        {
            public readonly string Name;
            public readonly Tile Tile;
            public readonly ThingId SpeakerId;

            public Speaker(string name, Tile tile, ThingId speakerId)
            {
                Name = name;
                Tile = tile;
                SpeakerId = speakerId;
            }
        }

        /// <summary>
        /// True when choices exist and differ from those last shown, either in count or in any text
        /// in order. Returns false when the current set was already shown or there are no choices.
        /// </summary>
        private bool AreNewChoices()
        {
            if (story.currentChoices.Count > 0)
            {
                if (presentedChoices != null && presentedChoices.Count == story.currentChoices.Count)
                {
                    return !presentedChoices.SequenceEqual(
                        story.currentChoices.Select(choice => choice.text));
                }
                return true;
            }
            return false;
        }

        private void DebugStoreInitialState()
        {
        }

        private void DebugPushSaveState()
        {
        }

        /// <summary>
        /// Returns the stored tool if present. Otherwise it converts the legacy id unless that id
        /// is None, and returns null when neither is set.
        /// </summary>
        private ToolBuilding ParseWaitTool(ToolBuilding storedTool, UserToolId legacyToolId)
        {
            var tool = storedTool;
            if (storedTool == null && legacyToolId != UserToolId.None)
            {
                tool = legacyToolId.LegacyIdToToolBuilding();
            }
            return tool;
        }

        /// <summary>
        /// Splits the current line on single spaces. The first word is "&gt;&gt;&gt;" and the
        /// second is the keyword with its colon. For example, "&gt;&gt;&gt; MOVE: guide Walk hut"
        /// gives command "MOVE:" and arguments guide, Walk, hut. Doubled spaces produce empty
        /// arguments.
        /// </summary>
        private void Parse(bool isLocal, bool isInstant)
        {
            var components = story.currentText.Trim().Split(' ');
            if (components.Length > 1)
            {
                var command = components[1];
                var commandArguments = components.Skip(2).ToArray();
                ParseCommand(command, commandArguments, isLocal, isInstant);
            }
        }

        /// <summary>
        /// Keywords match case-sensitively, including "Find:". Most handlers call OnContinue so the
        /// next line follows. MOVE, USE_UI, SHOW_UI, SHOW_TASK, WAIT_FOR, FRAME and
        /// FRAME_WITHOUT_WAITING do not, so the story stays on that line until a callback, the UI
        /// or a max duration releases it.
        /// </summary>
        private void ParseCommand(string command, string[] commandArguments, bool isLocal, bool isInstant)
        {
            switch (command)
            {
                case "SPAWN:":
                    Spawn(commandArguments);
                    break;
                case "MOVE:":
                    Move(commandArguments, isLocal);
                    break;
                case "USE_UI:":
                    UseUI(commandArguments, isLocal);
                    break;
                case "SHOW_UI:":
                    ShowUI(commandArguments, isLocal);
                    break;
                case "SHOW_TASK:":
                    ShowTask(commandArguments, isLocal);
                    break;
                case "HIDE_TASK:":
                    HideTask(isLocal);
                    break;
                case "JOIN_CLAN:":
                    JoinClan(commandArguments, isLocal);
                    break;
                case "HIDE_UI:":
                    HideUIElement(commandArguments, isLocal);
                    break;
                case "WAIT_FOR:":
                    WaitFor(commandArguments);
                    break;
                case "FRAME:":
                    Frame(commandArguments, isLocal, isInstant);
                    break;
                case "FRAME_WITHOUT_WAITING:":
                    FrameWithoutWaitingForUser(commandArguments, isLocal, isInstant, true);
                    break;
                case "MARK:":
                    Mark(commandArguments);
                    break;
                case "PLAY_SOUND:":
                    PlaySound(commandArguments, isLocal);
                    break;
                case "REPLACE_MUSIC:":
                    ReplaceMusic(commandArguments, isLocal);
                    break;
                case "RESTORE_MUSIC:":
                    RestoreMusic(commandArguments, isLocal);
                    break;
                case "SET_USER_FLAG:":
                    StoreUserFlag(commandArguments, isLocal);
                    break;
                case "SELECT:":
                    Select(commandArguments, isLocal);
                    break;
                case "SET_TRIBE_FLAG:":
                    SetTribeFlag(commandArguments);
                    break;
                case "PAUSE:":
                    Pause(commandArguments);
                    break;
                case "SET_MAX_DURATION:":
                    SetMaxDuration(commandArguments);
                    break;
                case "BOND:":
                    Bond(commandArguments);
                    break;
                case "Find:":
                    finder.Find(commandArguments);
                    break;
                default:
                    Log.Trace("Unrecognised Script Command: >>> " + command);
                    OnContinue();
                    break;
            }
        }

        /// <summary>
        /// OnContinue runs first because it resets the max duration. Setting the value afterwards
        /// keeps it for the next line. For example, "SET_MAX_DURATION: 2 minutes" gives 120
        /// seconds, and no arguments leaves no limit.
        /// </summary>
        private void SetMaxDuration(string[] arguments)
        {
            OnContinue();
            maxDurationForNextCommand = NoMaxDuration;
            if (arguments.Length > 0)
            {
                maxDurationForNextCommand = TimeDurationFromArguments(arguments);
            }
        }

        /// <summary>
        /// A tool building and the number of jobs to await, parsed by WaitForJobArguments.
        /// </summary>
        private class WaitForToolBuilding
        {
            public readonly ToolBuilding ToolBuilding;
            public readonly int Count;

            public WaitForToolBuilding(ToolBuilding toolBuilding, int count)
            {
                ToolBuilding = toolBuilding;
                Count = count;
            }
        }

        /// <summary>
        /// With no count, or one that does not parse, the game pauses at once. Otherwise the pause
        /// is scheduled through pauseAfter.
        /// </summary>
        private void Pause(string[] commandArguments)
        {
            OnContinue();
            int runs = 0;
            if (commandArguments.Length != 0)
            {
                int.TryParse(commandArguments[0], out runs);
            }

            if (runs == 0)
            {
                Pause();
            }
            else
            {
                pauseAfter = runs + 1;
            }
        }

        /// <summary>
        /// Only pauses and never unpauses. It also cancels any pending countdown.
        /// </summary>
        private void Pause()
        {
            if (!ui.IsPaused)
            {
                ui.TogglePause();
            }
            pauseAfter = 0;
        }

        /// <summary>
        /// Selects the agent with the given script id for the local player only. The line is always
        /// released.
        /// </summary>
        private void Select(string[] commandArguments, bool isLocal)
        {
            if (isLocal && commandArguments.Length != 0)
            {
                var id = commandArguments[0];
                sim.SelectAgent(id);
            }
            OnContinue();
        }

        /// <summary>
        /// Adds every argument as a persistent user flag, on the local peer only.
        /// </summary>
        private void StoreUserFlag(string[] commandArguments, bool isLocal)
        {
            if (isLocal && commandArguments.Length != 0)
            {
                foreach (var flag in commandArguments)
                {
                    ui.UserPersistentScriptFlags.Add(flag);
                }
            }
            OnContinue();
        }

        /// <summary>
        /// Applies on every peer, because tribe flags are sim state.
        /// </summary>
        private void SetTribeFlag(string[] commandArguments)
        {
            var flags = new List<string>();
            foreach (var flag in commandArguments)
            {
                flags.Add(flag);
            }
            sim.AddTribeFlags(PeerId, flags);
            OnContinue();
        }

        /// <summary>
        /// The order is first agent, quality, second agent. An unknown quality or a wrong argument
        /// count skips the bond but still releases the line.
        /// </summary>
        private void Bond(string[] arguments)
        {
            if (arguments.Length == 3)
            {
                var agent1ScriptId = arguments[0];
                var agent2ScriptId = arguments[2];
                var quality = arguments[1];
                if (Enum.TryParse(quality, out ThingId qualityThingId))
                {
                    sim.Bond(PeerId, agent1ScriptId, qualityThingId, agent2ScriptId);
                }
            }
            OnContinue();
        }

        /// <summary>
        /// Releases the line first, so marking never blocks the story. A word that parses as a tool
        /// wins over a job command. Tool form: tool, [material], terrain, max area, max distance,
        /// [state name]. The material slot is used only with five or more arguments and when the
        /// second word parses as a ThingId. Exactly three arguments instead rename a named area.
        /// Command form: command, name, then provision items.
        /// </summary>
        private void Mark(string[] arguments)
        {
            OnContinue();
            if (arguments.Length >= 2)
            {
                var what = arguments[0];
                var isToolId = Enum.TryParse(what, out UserToolId toolId);
                var isCommandId = Enum.TryParse(what, out JobCommandId commandId);
                if (isToolId)
                {
                    if (arguments.Length >= 4)
                    {
                        var materials = ThingId.Nothing;
                        var terrain = arguments[1];
                        var maxArea = arguments[2];
                        var maxDistanceFromStart = arguments[3];

                        string stateName = null;
                        if (arguments.Length >= 5)
                        {
                            stateName = arguments[4];
                        }

                        // For example, "MARK: <tool> <terrain> 20 5" keeps materials at Nothing,
                        // with area 20, distance 5 and no state name. A second word that parses as
                        // a ThingId shifts every later field by one.
                        if (arguments.Length >= 5
                            && Enum.TryParse(arguments[1], out materials))
                        {
                            terrain = arguments[2];
                            maxArea = arguments[3];
                            maxDistanceFromStart = arguments[4];

                            if (arguments.Length >= 6)
                            {
                                stateName = arguments[5];
                            }
                        }

                        // All three values must parse, or nothing is marked.
                        var parsedTerrain = Enum.TryParse(terrain, out TerrainFlags terrainFlags);
                        var parsedMaxArea = int.TryParse(maxArea, out int parsedMaxAreaValue);
                        var parsedMaxDistance = int.TryParse(maxDistanceFromStart, out int maxDistanceValue);
                        if (parsedTerrain && parsedMaxArea && parsedMaxDistance)
                        {
                            sim.MarkArea(PeerId, new ToolBuilding(toolId, materials),
                                         terrainFlags, parsedMaxAreaValue,
                                         maxDistanceValue, stateName);
                        }
                    }
                    else if (arguments.Length == 3)
                    {
                        var name = arguments[1];
                        var newName = arguments[2];
                        if (isToolId)
                        {
                            sim.MarkNamedArea(PeerId, new ToolBuilding(toolId),
                                              name, newName);
                        }
                    }
                }
                else if (isCommandId)
                {
                    if (arguments.Length >= 2)
                    {
                        var name = arguments[1];
                        var provisions = new List<Provision>();
                        // Words that are not ThingId names are skipped. The rest become provisions
                        // for the named job command.
                        foreach (var provision in arguments.Skip(2))
                        {
                            var isProvision = Enum.TryParse(provision, out ThingId provisionId);
                            if (isProvision)
                            {
                                var provisionInfo = Provision.ForItem(provisionId);
                                provisions.Add(provisionInfo);
                            }
                        }

                        if (isCommandId)
                        {
                            sim.MarkNamedForJobCommand(PeerId, commandId, name, provisions);
                        }
                    }
                }
            }
        }

        private void PlaySound(string[] arguments, bool isLocal)
        {
            if (isLocal && arguments.Length >= 1)
            {
                var sound = arguments[0];
                audio.PlaySound(sound);
            }
            OnContinue();
        }

        /// <summary>
        /// The replacement track is remembered so Spawn can re-apply it after a load.
        /// </summary>
        private void ReplaceMusic(string[] arguments, bool isLocal)
        {
            if (isLocal && arguments.Length >= 1)
            {
                replacementMusic = arguments[0];
                audio.ReplaceMusic(replacementMusic);
            }
            OnContinue();
        }

        /// <summary>
        /// The duration uses the same "number [unit]" format as WAIT_FOR, with zero when no
        /// arguments are given. It only has an effect on the local peer.
        /// </summary>
        private void RestoreMusic(string[] arguments, bool isLocal)
        {
            if (isLocal)
            {
                var duration = TimeDurationFromArguments(arguments);
                audio.RestoreMusic(duration.FloatValue);
                replacementMusic = null;
            }
            OnContinue();
        }

        /// <summary>
        /// Frames the camera around the given targets on the local peer. If the UI wants the user
        /// first, the arguments are stored and OnContinue replays them later. This method never
        /// releases the line itself.
        /// </summary>
        private void Frame(string[] arguments, bool isLocal, bool isInstant)
        {
            if (isLocal && arguments.Length >= 1)
            {
                var ids = FramingLocations(arguments);
                if (ui.ShouldWaitForUserBeforeFraming(ids))
                {
                    ui.ShowWaitingForUser();
                    userWaitingFrame = new UserWaitingFrameState
                    {
                        IsInstant = isInstant
                    };
                    userWaitingFrame.Arguments.AddRange(arguments);
                }
                else
                {
                    ui.FrameCameraAround(ids, isInstant, true);
                }
            }
        }

        private void FrameWithoutWaitingForUser(string[] arguments, bool isLocal,
                                                bool isInstant, bool continueScript)
        {
            if (isLocal && arguments.Length >= 1)
            {
                var ids = FramingLocations(arguments);
                ui.FrameCameraAround(ids, isInstant, continueScript);
            }
        }

        /// <summary>
        /// A single "MARK" argument frames the player's marked locations. Any other arguments are
        /// treated as script ids.
        /// </summary>
        private List<Location> FramingLocations(string[] arguments)
        {
            List<Location> ids;
            if (arguments.Length == 1 && arguments[0] == "MARK")
            {
                ids = sim.MarkedLocations(PeerId);
            }
            else
            {
                ids = sim.ScriptedLocations(PeerId, arguments);
            }

            return ids;
        }

        /// <summary>
        /// A speaker prefix is a first word ending in a colon. For example, "guide: Hello there"
        /// gives speaker id "guide" and text "Hello there". "guide:Hello there" or text with no
        /// space has no speaker and gets an empty name, the Human tile and Nothing.
        /// </summary>
        private Speaker ParseSpeaker(ref string text)
        {
            var colonIndex = text.IndexOf(' ');
            if (colonIndex != -1 && colonIndex > 0 && text[colonIndex - 1] == ':')
            {
                var speakerId = text.Substring(0, colonIndex - 1);
                text = text.Substring(colonIndex + 1);
                var agent = sim.GetAgentViewModel(PeerId, speakerId);
                return new Speaker(agent.Name, agent.ViewModel.Tile, agent.Id);
            }
            return new Speaker(string.Empty, Tile.Human, ThingId.Nothing);
        }

        /// <summary>
        /// Reads the Ink list variable named by the script id. The origin list of each item decides
        /// what it sets. The resulting spawn type's range in ThingId order then picks fauna, items,
        /// vehicle or agent. With no arguments it returns without releasing the line.
        /// </summary>
        private void Spawn(string[] arguments)
        {
            if (arguments.Length < 1)
            {
                return;
            }

            var id = arguments[0];
            var tile = Tile.Human;
            var personalityFacets = ResponsibilityFlags.Nothing;
            var characteristics = new List<ThingId>();
            var skills = new List<ThingId>();
            var experienceSkills = new List<ThingId>();
            var equipment = new List<ThingId>();

            var scriptCharacteristics = story.variablesState[id] as global::Ink.Runtime.InkList;
            var spawnType = ThingId.Human;
            var material = ThingId.Nothing;

            int numberAsWord = 1;

            var faunaNames = new List<string>();

            foreach (var variable in scriptCharacteristics)
            {
                var item = variable.Key;
                switch (item.originName)
                {
                    // Enum.Parse throws for an unknown tile name. The other cases skip names that
                    // fail to parse.
                    case "Tiles":
                        tile = (Tile)Enum.Parse(typeof(Tile), item.itemName);
                        break;
                    case "Responsibilities":
                        if (!Enum.TryParse<ResponsibilityFlags>(item.itemName, out var responsibility))
                        {
                            continue;
                        }
                        personalityFacets |= responsibility;
                        break;
                    case "Characteristics":
                        if (!Enum.TryParse<ThingId>(item.itemName, out var characteristic))
                        {
                            continue;
                        }
                        characteristics.Add(characteristic);
                        break;
                    case "Skills":
                        if (!Enum.TryParse<ThingId>(item.itemName, out var skill))
                        {
                            continue;
                        }
                        skills.Add(skill);
                        break;
                    // Items from the PersonalityFacets list go into experienceSkills.
                    // Responsibilities items are OR-ed into the personalityFacets flags.
                    case "PersonalityFacets":
                        if (!Enum.TryParse<ThingId>(item.itemName, out var experienceSkill))
                        {
                            continue;
                        }
                        experienceSkills.Add(experienceSkill);
                        break;
                    case "Items":
                        if (!Enum.TryParse<ThingId>(item.itemName, out var item_))
                        {
                            continue;
                        }
                        equipment.Add(item_);
                        break;
                    case "SpawnType":
                        Enum.TryParse(item.itemName, out spawnType);
                        break;
                    // Number words map through ScriptNumbers, so "three" spawns 3. The default is
                    // one.
                    case "Numbers":
                        if (!Enum.TryParse<ScriptNumbers>(item.itemName, out var @enum))
                        {
                            continue;
                        }
                        numberAsWord = (int)@enum;
                        break;
                    case "Names":
                        faunaNames.Add(item.itemName);
                        break;
                    case "Materials":
                        Enum.TryParse(item.itemName, out material);
                        break;
                }
            }

            // These ranges depend on the declaration order of ThingId. Location defaults to "edge"
            // and next location to "nothing" unless both are given.
            if (spawnType >= ThingId.Tiger && spawnType <= ThingId.Bee)
            {
                var location = "edge";
                var nextLocation = "nothing";
                if (arguments.Length >= 3)
                {
                    location = arguments[1];
                    nextLocation = arguments[2];
                }
                sim.SpawnFauna(PeerId, id, spawnType, numberAsWord,
                               faunaNames, location, nextLocation);
                // Only fauna ids are kept for re-linking on Spawn; item and vehicle spawns are not
                // recorded.
                faunaSpawns.Add(id);
            }
            else if (spawnType >= ThingId.BambooPole && spawnType <= ThingId.Flint)
            {
                var location = "edge";
                var nextLocation = "nothing";
                if (arguments.Length >= 3)
                {
                    location = arguments[1];
                    nextLocation = arguments[2];
                }
                sim.SpawnItems(PeerId, spawnType, material, numberAsWord,
                               location, nextLocation);
            }
            else if (spawnType >= ThingId.Bark && spawnType <= ThingId.RepairSledge)
            {
                var location = "edge";
                var nextLocation = "nothing";
                if (arguments.Length >= 3)
                {
                    location = arguments[1];
                    nextLocation = arguments[2];
                }
                sim.SpawnVehicle(PeerId, id, spawnType, location, nextLocation);
            }
            else
            {
                // Agents are recorded both as spawns and as tribeless, so they are saved and
                // respawned until JOIN_CLAN removes them from the tribeless set.
                var agentState = sim.SpawnAgent(PeerId, id, tile, personalityFacets, characteristics,
                                                skills, experienceSkills, equipment);
                agentSpawns[id] = new ScriptedSpawnState
                {
                    ScriptId = id,
                    SpawnUniqueId = agentState.UniqueId
                };
                tribelessSpawnedAgents[id] = agentState;
            }

            OnContinue();
        }

        /// <summary>
        /// Arguments are script id, movement type and destination. With fewer than three the line
        /// is released at once. Otherwise the line stays held. When the sim returns a location, the
        /// move is recorded so Spawn can re-issue it after a load.
        /// </summary>
        private void Move(string[] arguments, bool isLocal)
        {
            if (arguments.Length < 3)
            {
                OnContinue();
                return;
            }

            var scriptIdToMove = arguments[0];
            var type = arguments[1];
            var destId = arguments[2];
            // The named placeholder is swapped for the string form of the last awaited job
            // location.
            if (destId == LastAwaitedLocationScriptId)
            {
                destId = lastAwaitedLocation.ToString();
            }
            var location = sim.Move(PeerId, scriptIdToMove, type, destId, () =>
            {
                FrameWithoutWaitingForUser(new[] { scriptIdToMove }, isLocal,
                                           isInstant: false, continueScript: true);
            });

            if (location != null)
            {
                waitingForMove = new WaitingForMoveState
                {
                    ScriptId = scriptIdToMove,
                    Type = type,
                    DestinationScriptIdentifier = destId,
                    Location = location,
                };
            }
        }

        private void UseUI(string[] arguments, bool isLocal)
        {
            DoUI(arguments, isLocal, ui.UseUI);
        }

        private void ShowUI(string[] arguments, bool isLocal)
        {
            DoUI(arguments, isLocal, ui.ShowUI);
        }

        private void ShowTask(string[] arguments, bool isLocal)
        {
            // "_" as the mark means no mark. The other words form the description, so "SHOW_TASK:
            // _ Build a hut" gives no mark and "Build a hut". The description is also shown
            // centered.
            if (arguments.Length >= 2 & isLocal)
            {
                taskMark = arguments[0];
                taskMark = taskMark == "_" ? null : taskMark;
                var text = arguments.Skip(1);
                taskDescription = string.Join(" ", text);
                ui.SetTask(taskMark, taskDescription);
                ui.ShowUI("Centered", taskDescription);
            }
        }

        private void HideTask(bool isLocal)
        {
            if (isLocal)
            {
                taskMark = null;
                taskDescription = null;
                ui.HideTask();
            }
            OnContinue();
        }

        /// <summary>
        /// Removing the agent from the tribeless set stops it being saved and respawned separately,
        /// while its spawn record stays. With no arguments it returns without releasing the line.
        /// </summary>
        private void JoinClan(string[] arguments, bool isLocal)
        {
            if (arguments.Length < 1)
            {
                return;
            }

            var scriptId = arguments[0];
            sim.JoinTribe(PeerId, scriptId);
            if (isLocal)
            {
                ui.RefreshLegend();
            }

            tribelessSpawnedAgents.Remove(scriptId);
            OnContinue();
        }

        /// <summary>
        /// With no argument the Script element is hidden.
        /// </summary>
        private void HideUIElement(string[] arguments, bool isLocal)
        {
            var element = arguments.FirstOrDefault() ?? "Script";

            if (isLocal)
            {
                ui.HideUIElement(element);
            }

            OnContinue();
        }

        /// <summary>
        /// Registers a wait. None of these branches releases the line; the matching listener
        /// callback or the timer does that later.
        /// </summary>
        private void WaitFor(string[] arguments)
        {
            if (arguments.Length < 1)
            {
                return;
            }

            var waitFor = arguments[0];
            switch (waitFor)
            {
                case "Job":
                    if (arguments.Length < 2)
                    {
                        break;
                    }
                    WaitForJobProxy(arguments.Skip(1).ToArray());
                    break;
                case "JobCompleted":
                    if (arguments.Length < 2)
                    {
                        break;
                    }
                    WaitForJobCompleted(arguments.Skip(1).ToArray());
                    break;
                case "MARK":
                    WaitForMark();
                    break;
                case "Death":
                    if (arguments.Length < 2)
                    {
                        break;
                    }

                    WaitForDeath(arguments[1]);
                    break;
                // Enum.TryParse accepts numeric strings. So "WAIT_FOR: 5 minutes" still reaches
                // the duration branch, because "minutes" is not a tool, and it gives 300 seconds.
                default:
                    if (arguments.Length >= 2
                        && Enum.TryParse(waitFor, out JobCommandId commandId)
                        && Enum.TryParse(arguments[1], out UserToolId toolId))
                    {
                        var materials = ThingId.Nothing;
                        if (arguments.Length >= 3
                            && Enum.TryParse<ThingId>(arguments[2],
                                                out var parsedMaterials))
                        {
                            materials = parsedMaterials;
                        }
                        WaitForCommand(commandId, toolId, materials);
                    }
                    else
                    {
                        WaitForDuration(arguments);
                    }
                    break;
            }
        }

        /// <summary>
        /// The awaited command is saved as a field, so State stores it and Spawn re-registers it.
        /// </summary>
        private void WaitForCommand(JobCommandId commandId, UserToolId toolId, ThingId provision)
        {
            waitingForCommand = new JobCommand
            {
                Cmd = commandId,
                Tool = toolId
            };

            if (provision != ThingId.Nothing)
            {
                waitingForCommand.Provisions.Add(Provision.ForItem(provision));
            }

            sim.AddCommandListener(PeerId, waitingForCommand, OnCommandCompleted);
        }

        /// <summary>
        /// A zero or unparsed duration releases the line on the next Update, because the countdown
        /// runs while the value is zero or more.
        /// </summary>
        private void WaitForDuration(string[] arguments)
        {
            var timePeriod = TimeDurationFromArguments(arguments);
            waitingForDuration = timePeriod;
        }

        /// <summary>
        /// The first argument is the tool. A numeric second word is the count. Otherwise the second
        /// word is tried as a material, and a third word as the count. TryParse writes the material
        /// before the length check, so "&lt;tool&gt; &lt;material&gt;" keeps the material with a
        /// count of 1. An unknown tool gives null.
        /// </summary>
        private WaitForToolBuilding WaitForJobArguments(string[] arguments)
        {
            var materials = ThingId.Nothing;
            var count = 1;
            if (arguments.Length > 1)
            {
                if (int.TryParse(arguments[1], out int parsedCount))
                {
                    count = parsedCount;
                }
                else if (Enum.TryParse(arguments[1], out materials)
                         && arguments.Length > 2
                         && int.TryParse(arguments[2], out int parsedCount_))
                {
                    count = parsedCount_;
                }
            }

            if (Enum.TryParse(arguments[0], out UserToolId toolId))
            {
                return new WaitForToolBuilding(new ToolBuilding(toolId, materials), count);
            }

            return null;
        }

        /// <summary>
        /// Stored in fields so State saves the wait and Spawn re-registers it after a load.
        /// </summary>
        private void WaitForJobProxy(string[] arguments)
        {
            var waitFor = WaitForJobArguments(arguments);
            if (waitFor != null)
            {
                waitingForJobProxyTool = waitFor.ToolBuilding;
                waitingForJobProxyCount = waitFor.Count;
                sim.AddJobProxyListener(PeerId, waitingForJobProxyTool, OnJobProxyCreated);
            }
        }

        private void WaitForJobCompleted(string[] arguments)
        {
            var waitFor = WaitForJobArguments(arguments);
            if (waitFor != null)
            {
                waitingForJobCompletedTool = waitFor.ToolBuilding;
                waitingForJobCompletedCount = waitFor.Count;
                sim.AddJobCompletedListener(PeerId, waitingForJobCompletedTool, OnJobCompleted);
            }
        }

        private void WaitForMark()
        {
            isWaitingForMarkCompleted = true;
            sim.AddMarkCompletedListener(PeerId, OnMarkCompleted);
        }

        /// <summary>
        /// Listens for the death of the agent with this script id. OnDeath clears the id and
        /// releases the line.
        /// </summary>
        private void WaitForDeath(string scriptId)
        {
            waitingForDeathId = scriptId;
            sim.AddDeathListener(scriptId, OnDeath);
        }

        private void OnDeath()
        {
            waitingForDeathId = null;
            OnContinue();
        }

        /// <summary>
        /// Tries an integer and then an invariant-culture float, so "1.5" reads the same under
        /// every locale. An unparsable number gives zero. The unit defaults to seconds, and an
        /// unknown unit also leaves seconds. For example, "1.5 minutes" gives 90.
        /// </summary>
        private static FixedPoint TimeDurationFromArguments(string[] arguments)
        {
            if (arguments.Length == 0)
            {
                return FixedPoint.Zero;
            }

            var rawDuration = arguments[0];
            var units = arguments.Length > 1 ? arguments[1] : "seconds";

            var duration = FixedPoint.Zero;
            if (int.TryParse(rawDuration, out var intDuration))
            {
                duration = FixedPoint.FromInt(intDuration);
            }
            else if (float.TryParse(rawDuration, NumberStyles.Float, CultureInfo.InvariantCulture, out var floatDuration))
            {
                duration = FixedPoint.FromFloat(floatDuration);
            }

            switch (units)
            {
                case "hours":
                    duration *= FixedPoint.FromInt(3600);
                    break;
                case "minutes":
                    duration *= FixedPoint.FromInt(60);
                    break;
                case "seconds":
                    break;
            }

            return duration;
        }

        /// <summary>
        /// Needs an element id plus at least one word, and runs only on the local peer. The
        /// remaining words are joined with spaces as the description.
        /// </summary>
        private void DoUI(string[] arguments, bool isLocal, Action<string, string> uiAction)
        {
            if (arguments.Length < 2 || !isLocal)
            {
                return;
            }

            var id = arguments[0];
            var args = arguments.Skip(1);
            var description = string.Join(" ", args);
            uiAction(id, description);
        }

        /// <summary>
        /// Number words in Ink spawn lists. Each name's position gives its value, from zero for
        /// "zero" to 10 for "ten".
        /// </summary>
        private enum ScriptNumbers
        {
            zero, one, two, three, four,
            five, six, seven, eight, nine, ten,
        }
    }
}
