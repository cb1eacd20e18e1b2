/*
 * A plant that has only the default behaviour of the Plant base class.
 */
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation.Entities.Flora
{
	internal class Grass : Plant
	{
		internal Grass(PlantState state) : base(state)
		{
		}
	}
}
