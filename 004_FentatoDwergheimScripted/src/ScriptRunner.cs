/*
 * Keeps one TribeScript per tribe and forwards spawn, update, job command and state queries to it.
 * Tribes stay sorted by ordinal peer id, so Spawn and Update visit them in an order set only by
 * their ids, whatever order AddTribe was called in. Commands and queries find their tribe by peer
 * id. They do nothing, or return null, when no tribe matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.Filespace;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Scripted
{
	public class ScriptRunner : ScriptRunning
	{
		private readonly List<TribeScript> tribeScripts = new List<TribeScript>();

		private readonly ScriptCreating scriptFactory;
		private readonly TaskScheduler scheduler;

		/// <summary>
		/// TaskScheduler.FromCurrentSynchronizationContext throws when the calling thread has no
		/// synchronization context. Background script loads are later queued on this scheduler.
		/// </summary>
		public ScriptRunner(FileHandling fileHandler, DwergheimAudioPlaying audio, string scriptRootFolder) :
			this(new ScriptFactory(fileHandler, audio, scriptRootFolder), TaskScheduler.FromCurrentSynchronizationContext())
		{
		}

		internal ScriptRunner(ScriptCreating scriptFactory, TaskScheduler scheduler)
		{
			this.scriptFactory = scriptFactory;
			this.scheduler = scheduler;
		}

		public void AddTribe(TribeState tribeState, SimScriptable sim, UIScriptable ui)
		{
			// Agents spawned by completed scripts are collected so that TribeScript.Spawn can tie
			// them to the sim again.
			var previouslySpawnedAgents = tribeState.ScriptStates.Where(script => script.IsComplete).ToList()
				.SelectMany(script => script.AgentSpawns).ToList();

			var script = scriptFactory.CreateScriptForTribe(tribeState, sim, ui);
			var triggers = scriptFactory.CreateTriggersForTribe(tribeState, sim, ui);
			var tribeScript = new TribeScript(tribeState.OwnerIdentity, script, triggers, previouslySpawnedAgents, scriptFactory, sim, ui, scheduler);

			tribeScripts.Add(tribeScript);
			tribeScripts.Sort((a, b) => string.CompareOrdinal(a.PeerId, b.PeerId));
		}

		public void Spawn(string localPeerId)
		{
			foreach (var script in tribeScripts)
			{
				script.Spawn(localPeerId);
			}
		}

		public void HandleJobCommand(JobCommand command)
		{
			var tribeScript = tribeScripts.FirstOrDefault(s => s.PeerId == command.TribeId);
			tribeScript?.HandleJobCommand(command);
		}

		public void Update(string localPeerId, FixedPoint realTimeDeltaSeconds)
		{
			foreach (var script in tribeScripts)
			{
				script.Update(localPeerId, realTimeDeltaSeconds);
			}
		}

		public List<ScriptState> GetTribeScriptStates(string localPeerId)
		{
			var tribeScript = tribeScripts.FirstOrDefault(script => script.PeerId == localPeerId);
			return tribeScript?.ScriptStates();
		}

		public void RemoveTribe(string peerId)
		{
			// Removes every entry with this id. An unknown id changes nothing.
			tribeScripts.RemoveAll(script => script.PeerId == peerId);
		}
	}
}
