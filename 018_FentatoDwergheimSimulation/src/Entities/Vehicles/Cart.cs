/*
 * A vehicle that is restored only from saved state.
 */
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation.Entities.Vehicles
{
    internal class Cart : Vehicle
    {
        internal Cart(VehicleState state) : base(state) { }
    }
}
