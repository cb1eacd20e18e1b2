/*
 * Drives the scripted story for one tribe through three phases polled by Update: waiting for a
 * script to load, idle between scripts while polling triggers, and running a script. When idle it
 * checks one trigger per call and moves to the next only when a trigger finishes without success.
 * When a trigger succeeds, it queues CreateScript on the scheduler and waits in WaitForLoadScript
 * steps until the result appears. Finished script states go into completedScripts, so ScriptStates
 * reports finished and current scripts together.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Scripted
{
	internal class TribeScript
	{
		internal static readonly FixedPoint WaitForLoadScript = FixedPoint.FromFloat(0.033334f);
		/// <summary>
		/// Seconds of cooldown after a script completes before any trigger is polled again.
		/// </summary>
		internal static readonly FixedPoint MinTimeBetweenScripts = FixedPoint.FromFloat(16.0f);

		internal readonly string PeerId;

		private Scripting script;
		private readonly List<Trigger> triggers;
		private readonly List<ScriptedSpawnState> previouslySpawnedAgents;
		private readonly List<ScriptState> completedScripts = new List<ScriptState>();
		private readonly ScriptCreating scriptFactory;
		private readonly SimScriptable sim;
		private readonly UIScriptable ui;
		private readonly TaskScheduler scheduler;

		/// <summary>
		/// Index of the trigger being polled. It is kept unchanged while a script loads so that
		/// StartNewScript removes the trigger that fired.
		/// </summary>
		private int triggerUpdateIndex;
		private FixedPoint scriptTimer;

		private Task loadScriptTask;
		private FixedPoint loadScriptTimer;
		/// <summary>
		/// Set by the background load. A non-null value tells Update that loading has finished.
		/// </summary>
		private Scripting newScript;

		internal TribeScript(string peerId, Scripting script,
			List<Trigger> triggers, List<ScriptedSpawnState> previouslySpawnedAgents,
			ScriptCreating scriptFactory, SimScriptable sim, UIScriptable ui,
			TaskScheduler scheduler)
		{
			this.PeerId = peerId;
			this.script = script;
			this.triggers = triggers;
			this.previouslySpawnedAgents = previouslySpawnedAgents;
			this.scriptFactory = scriptFactory;
			this.sim = sim;
			this.ui = ui;
			this.scheduler = scheduler;
			this.triggerUpdateIndex = 0;
		}

		internal void Spawn(string localPeerId)
		{
			sim.TieScriptedSpawns(localPeerId, previouslySpawnedAgents);
			script?.Spawn(localPeerId);
			// The running indicator is only changed for the local player's tribe.
			if (script != null && PeerId == localPeerId)
			{
				ui.ShowScriptRunning(!script.IsComplete);
			}
		}

		internal void HandleJobCommand(JobCommand command)
		{
			if (script == null) return;
			switch (command.Cmd)
			{
				case JobCommandId.ContinueScript:
					script.OnContinue();
					break;
				case JobCommandId.MakeScriptChoice:
					// The choice index travels in the X of LocationFrom.
					script.OnChoiceTaken(command.LocationFrom.X);
					break;
			}
		}

		internal void Update(string localPeerId, FixedPoint realTimeDeltaSeconds)
		{
			// While loading, nothing else updates. For example, with a 0.02 step the timer goes
			// from about 0.0333 to 0.0133 and then below zero on the second call, when newScript
			// is checked.
			if (loadScriptTimer > FixedPoint.Zero)
			{
				loadScriptTimer -= realTimeDeltaSeconds;
				if (loadScriptTimer <= FixedPoint.Zero)
				{
					if (newScript == null)
					{
						// The load has not finished yet, so wait one more step and check again.
						loadScriptTimer = WaitForLoadScript;
					}
					else
					{
						StartNewScript();
					}
				}
				return;
			}
			if (script == null)
			{
				if (scriptTimer > FixedPoint.Zero)
				{
					scriptTimer -= realTimeDeltaSeconds;
					return;
				}
				// Wraps after the last trigger, and also after removals shrink the list. With no
				// triggers, nothing is polled.
				if (triggerUpdateIndex >= triggers.Count)
				{
					triggerUpdateIndex = 0;
				}
				if (triggerUpdateIndex < triggers.Count)
				{
					var trigger = triggers[triggerUpdateIndex];
					trigger.Update();
					// A trigger that is not complete stays at the same index and is polled again
					// on the next call.
					if (trigger.IsComplete)
					{
						if (trigger.DidSucceed)
						{
							var scriptName = trigger.ScriptName;
							loadScriptTimer = WaitForLoadScript;
							// The name is copied into a local first, so the queued task uses this
							// trigger's name.
							loadScriptTask = Task.Factory.StartNew(() => LoadScriptInBackground(scriptName),
								CancellationToken.None, TaskCreationOptions.None, scheduler);
						}
						else
						{
							// Try the next trigger
							triggerUpdateIndex++;
						}
					}
				}
			}
			else
			{
				script.Update(localPeerId, realTimeDeltaSeconds);
				if (script.IsComplete)
				{
					// The state is saved before the script is cleared, so ScriptStates still
					// reports it.
					completedScripts.Add(script.State());
					script = null;
					scriptTimer = MinTimeBetweenScripts;
					ui.ShowScriptRunning(false);
					var flags = sim.GetTribeFlags(PeerId);
					if (flags.Contains(TribeFlags.SkipAllTutorials))
					{
						// Drops tutorial triggers when the skip flag was set during play, using
						// the same substring test as the factory.
						triggers.RemoveAll(trigger => trigger.ScriptName.ToLowerInvariant().Contains("tutorial"));
					}
				}
			}
		}

		internal List<ScriptState> ScriptStates()
		{
			// Returns a new list, so callers do not change completedScripts. A script still
			// loading is not included.
			var states = new List<ScriptState>(completedScripts);
			if (script != null)
			{
				states.Add(script.State());
			}
			return states;
		}

		private void StartNewScript()
		{
			script = newScript;
			newScript = null;
			loadScriptTask = null;
			// Removes the trigger that fired, so its script is not started again in this session.
			triggers.RemoveAt(triggerUpdateIndex);
			ui.ShowScriptRunning(!script.IsComplete);
		}

		private void LoadScriptInBackground(string scriptName)
		{
			newScript = scriptFactory.CreateScript(scriptName, PeerId, sim, ui);
		}
	}
}
