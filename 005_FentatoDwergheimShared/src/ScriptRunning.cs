/*
 * Declares a runner that takes tribes with sim and UI script access and removes them by peer id.
 * Spawn, update and the script-state query all take the local peer id.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Shared
{
	public interface ScriptRunning
	{
		void AddTribe(TribeState tribeState, SimScriptable sim, UIScriptable ui);
		void Spawn(string localPeerId);
		void HandleJobCommand(JobCommand command);
		void Update(string localPeerId, FixedPoint realTimeDeltaSeconds);
		List<ScriptState> GetTribeScriptStates(string localPeerId);
		void RemoveTribe(string peerId);
	}
}
