/*
 * Runs a small Ink story that decides whether a named script should start. Each Update continues
 * the story by one line and reads lines beginning with ">>>" as commands. A Condition command can
 * mark the pass as failed, and a Find command pauses the trigger until its finder calls back. When
 * the story ends, the result is recorded and the story is reset, so the next Update starts a new
 * pass.
 */
using System;
using System.Linq;
using Ink.Runtime;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;

namespace Fentato.Dwergheim.Scripted
{
	internal class Trigger
	{
		internal bool IsComplete { get; private set; }
		internal bool DidSucceed { get; private set; }
		internal string ScriptName { get; }

		private readonly Story triggerScript;
		private readonly Finder finder;

		private bool isFinding;
		private bool conditionsPassed;

		internal Trigger(string peerId, string triggerJson, string scriptName, SimScriptReadable sim, UIScriptable ui)
		{
			this.ScriptName = scriptName;
			this.IsComplete = false;
			this.DidSucceed = false;
			// Starts as passed. Only a failing Condition sets it false, and it stays false until
			// the pass ends.
			this.conditionsPassed = true;
			triggerScript = new Story(triggerJson);
			finder = new Finder(sim, OnFindCompleted);
			ExternalFunctionDefinitions.Bind(peerId, triggerScript, finder, sim, ui);
		}

		internal void Update()
		{
			// While a Find is running, the story does not advance.
			if (isFinding) return;
			if (triggerScript.canContinue)
			{
				IsComplete = false;
				var trigger = triggerScript.Continue();
				trigger = trigger.Trim();
				if (trigger.StartsWith(">>>"))
				{
					Parse(trigger);
				}
			}
			if (!triggerScript.canContinue)
			{
				IsComplete = true;
				DidSucceed = conditionsPassed;
				// Reset together with the story state, so each pass is judged alone.
				conditionsPassed = true;
				triggerScript.ResetState();
			}
		}

		private void Parse(string triggerText)
		{
			// Skip scriptPrefix
			var sections = triggerText.Split(' ');
			if (sections.Length > 1)
			{
				ParseCommand(sections[1], sections.Skip(2).ToArray());
			}
		}

		private void ParseCommand(string command, string[] commandArguments)
		{
			switch (command)
			{
				case "Condition:":
					EvaluateCondition(commandArguments);
					break;
				case "Find:":
					isFinding = true;
					finder.Find(commandArguments);
					break;
			}
		}

		private void EvaluateCondition(string[] commandArguments)
		{
			// Only exactly one argument equal to "0" or "false" fails the pass. Any other value,
			// or any other argument count, leaves the result unchanged.
			if (commandArguments.Length == 1)
			{
				if (commandArguments[0] == "0" || commandArguments[0] == "false")
				{
					conditionsPassed = false;
				}
			}
		}

		private void OnFindCompleted()
		{
			isFinding = false;
		}
	}
}
