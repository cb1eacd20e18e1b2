using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Vehicles;

namespace Fentato.Dwergheim.Simulation
{
    /// <summary>
    /// Holds the world's vehicles, each covering its own location and the one north of it, with
    /// an XOR checksum over all of them.
    /// </summary>
    internal class Transport
    {
        internal ulong Checksum { get; private set; }

        private readonly List<Vehicle> vehicles = new List<Vehicle>();

        internal Transport()
        {
        }

        /// <summary>
        /// States that yield no vehicle are skipped. A saved checksum of zero is treated as absent
        /// and recomputed from the restored vehicles.
        /// </summary>
        internal Transport(TransportState state, Size worldSize)
        {
            foreach (VehicleState vehicleState in state.Vehicles)
            {
                Vehicle vehicle = Vehicle.FromState(vehicleState);
                if (vehicle != null)
                {
                    vehicles.Add(vehicle);
                }
            }

            Checksum = state.Checksum;
            if (Checksum == 0)
            {
                foreach (Vehicle vehicle in vehicles)
                {
                    Checksum ^= vehicle.Checksum(worldSize);
                }
            }
        }

        internal TransportState State()
        {
            var state = new TransportState { Checksum = Checksum };
            state.Vehicles.AddRange(vehicles.Select(vehicle => vehicle.State()));
            return state;
        }

        internal void Add(VehicleState state, Size worldSize)
        {
            Vehicle vehicle = Vehicle.FromState(state);
            if (vehicle != null)
            {
                vehicles.Add(vehicle);
                Checksum ^= vehicle.Checksum(worldSize);
            }
        }

        /// <summary>
        /// Null when no vehicle covers the location.
        /// </summary>
        internal ViewModelPart CreateViewModelAt(Location location)
        {
            return VehicleAt(location)?.CreateViewModelAt(location);
        }

        internal InformationItem CollateInformation(Location from)
        {
            Vehicle vehicle = VehicleAt(from);
            if (vehicle != null)
            {
                return new InformationItem(vehicle.Description(), vehicle.CreateViewModelAt(from));
            }

            return InformationItem.Null;
        }

        private Vehicle VehicleAt(Location location)
        {
            return vehicles.FirstOrDefault(vehicle => vehicle.Contains(location));
        }
    }
}
