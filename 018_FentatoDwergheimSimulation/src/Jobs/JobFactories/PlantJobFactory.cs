/*
 * Declares an internal type with no members, so it holds no state and defines no behaviour.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Simulation.Tools;

namespace Fentato.Dwergheim.Simulation.Jobs.JobFactories
{
	internal class PlantJobFactory
	{

	}
}
