/*
 * Builds the Ink scripts and trigger watchers for a tribe from JSON files in one folder. All
 * trigger files are read once, in the constructor, and kept by key. Script files are read from
 * disk each time a script is made. For a tribe, CreateScriptForTribe picks at most one script to
 * run at once, and CreateTriggersForTribe returns watchers for scripts the tribe has no saved
 * state for. A watcher that later succeeds leads TribeScript to call CreateScript with the
 * watcher's script name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.Filespace;

namespace Fentato.Dwergheim.Scripted
{
	internal interface ScriptCreating
	{
		Scripting CreateScript(string scriptName, string peerId, SimScriptable sim, UIScriptable ui);
		Scripting CreateScriptForTribe(TribeState tribeState, SimScriptable sim, UIScriptable ui);
		List<Trigger> CreateTriggersForTribe(TribeState tribeState, SimScriptReadable sim, UIScriptable ui);
	}

	internal class ScriptFactory : ScriptCreating
	{
		private const string InkExtension = ".ink.json";
		/// <summary>
		/// Trigger files end with this suffix, which contains InkExtension. The constructor builds
		/// the same pattern from "*.Trigger" plus InkExtension.
		/// </summary>
		private const string TriggerExtension = ".Trigger.ink.json";

		private readonly FileHandling fileHandler;
		private readonly DwergheimAudioPlaying audio;
		private readonly string scriptRootFolder;
		private readonly List<string> tutorialScriptNames;

		/// <summary>
		/// Maps each trigger file key to its JSON text. It is filled once, so trigger files added
		/// later are not seen by this instance.
		/// </summary>
		private readonly Dictionary<string, string> rootTriggers;

		/// <summary>
		/// Tutorials are tried in list order, so a later tutorial starts only once every earlier
		/// one is complete or skipped.
		/// </summary>
		private static readonly List<string> DefaultTutorialScriptNames = new List<string>
		{
			"Tutorial1",
		};

		public ScriptFactory(FileHandling fileHandler, DwergheimAudioPlaying audio, string scriptRootFolder) :
			this(fileHandler, audio, scriptRootFolder, DefaultTutorialScriptNames)
		{
		}

		public ScriptFactory(FileHandling fileHandler, DwergheimAudioPlaying audio, string scriptRootFolder, List<string> tutorialScriptNames)
		{
			this.fileHandler = fileHandler;
			this.audio = audio;
			this.scriptRootFolder = scriptRootFolder;
			this.tutorialScriptNames = tutorialScriptNames;

			this.rootTriggers = fileHandler.LoadTextsFromPath(scriptRootFolder, "*.Trigger" + InkExtension);
		}

		public Scripting CreateScript(string scriptName, string peerId, SimScriptable sim, UIScriptable ui)
		{
			var scriptText = LoadScriptFromFile(scriptName);
			return new Script(scriptName, peerId, scriptText, sim, ui, audio);
		}

		/// <summary>
		/// Returns a tutorial first: either a new one with no saved state, or the first saved
		/// tutorial that is not yet complete, resumed from that state. Otherwise it resumes the
		/// first incomplete triggered script.
		/// </summary>
		public Scripting CreateScriptForTribe(TribeState tribeState, SimScriptable sim, UIScriptable ui)
		{
			// First play tutorials that haven't been completed yet:
			foreach (var tutorialName in tutorialScriptNames)
			{
				var tutorialState = tribeState.ScriptStates.FirstOrDefault(state => state.Name == tutorialName);
				if (tutorialState == null)
				{
					// The skip flag only passes over tutorials that were never started. A tutorial
					// that already has a state still reaches the resume check below.
					if (tribeState.Flags.Contains(TribeFlags.SkipAllTutorials)) continue;
					return CreateScript(tutorialName, tribeState.OwnerIdentity, sim, ui);
				}
				if (!tutorialState.IsComplete)
				{
					return new Script(LoadScriptFromFile(tutorialName), tutorialState, sim, ui, audio);
				}
			}
			// Then play scripts that the triggers fired:
			var rootScriptNames = rootTriggers.Select(trigger => ScriptNameFromTriggerFilename(trigger.Key));
			foreach (var scriptName in rootScriptNames)
			{
				var scriptState = tribeState.ScriptStates.FirstOrDefault(state => state.Name == scriptName);
				if (scriptState != null && !scriptState.IsComplete)
				{
					return new Script(LoadScriptFromFile(scriptName), scriptState, sim, ui, audio);
				}
			}
			// Null means no script to run now, so the tribe starts idle and waits on its triggers.
			return null;
		}

		public List<Trigger> CreateTriggersForTribe(TribeState tribeState, SimScriptReadable sim, UIScriptable ui)
		{
			var list = new List<Trigger>();
			// Any saved state, complete or not, removes a script's trigger, so each triggered
			// script starts at most once per tribe.
			var playedScripts = tribeState.ScriptStates.Select(state => state.Name);
			var skipAllTutorials = tribeState.Flags.Contains(TribeFlags.SkipAllTutorials);
			foreach (var trigger in rootTriggers)
			{
				var scriptName = ScriptNameFromTriggerFilename(trigger.Key);
				// The match is a case-insensitive substring, so a name such as "MyTutorial2" is
				// skipped too.
				if (skipAllTutorials && scriptName.ToLowerInvariant().Contains("tutorial")) continue;
				if (!playedScripts.Contains(scriptName))
				{
					var t = new Trigger(tribeState.OwnerIdentity, trigger.Value, scriptName, sim, ui);
					list.Add(t);
				}
			}
			return list;
		}

		private static string ScriptNameFromTriggerFilename(string triggerFilename)
		{
			// For example, "Intro.Trigger.ink.json" gives "Intro". The key must contain the
			// suffix, because IndexOf returns -1 otherwise and Substring throws.
			return triggerFilename.Substring(0, triggerFilename.IndexOf(TriggerExtension));
		}

		private string LoadScriptFromFile(string scriptName)
		{
			return fileHandler.LoadTextFromFile(Path.Combine(scriptRootFolder, scriptName + InkExtension));
		}
	}
}
