/*
 * Sets up the avoiding navigator with a neighbour test that passes only when HostileToActorAt
 * returns null for that neighbouring location.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Activities;

namespace Fentato.Dwergheim.Simulation.AI
{
	internal class HostileAvoidingNavigator : AvoidingNavigator
	{
		internal HostileAvoidingNavigator(Acting performer, ActivityInteractable world)
			: base(performer, world,
				(a, neighbourLocation, b) => a.HostileToActorAt(neighbourLocation, b) == null)
		{
		}
	}
}
