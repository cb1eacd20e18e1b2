/*
 * Describes one script with a name, an owning peer and a completion flag, driven by spawn and
 * update and taking continue and choice-index input.
 */
using Fentato.Dwergheim.Models;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Shared
{
	public interface Scripting
	{
		string Name { get; }
		bool IsComplete { get; }
		string PeerId { get; }
		void Spawn(string localPeerId);
		void Update(string localPeerId, FixedPoint realTimeDeltaSeconds);
		void OnContinue();
		void OnChoiceTaken(int choiceIndex);

		ScriptState State();
	}
}
