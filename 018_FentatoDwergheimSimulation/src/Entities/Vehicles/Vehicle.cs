/*
 * A vehicle entity that covers two tiles, its Location and the tile north of it. FromState builds
 * only carts and returns null for any other id. State writes back the fields the constructor
 * reads, and CreateViewModelAt picks which tile to draw for each of the two covered cells.
 */
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation.Entities.Vehicles
{
	internal class Vehicle : Entity
	{
		internal readonly string UniqueId;
		internal readonly string TribeId;
		protected readonly Size size;
		protected Facing facing;

		internal static Vehicle FromState(VehicleState state)
		{
			if (state.EntityState.Id == ThingId.Cart)
				return new Cart(state);

			// Callers have to handle null for vehicle ids other than Cart.
			return null;
		}

		protected Vehicle(VehicleState state) : base(state.EntityState)
		{
			UniqueId = state.UniqueId;
			TribeId = state.TribeId;
			size = new Size(state.Size);
			facing = (Facing)state.Facing;
		}

		internal virtual VehicleState State()
		{
			VehicleState state = new VehicleState();
			state.EntityState = base.State();
			state.UniqueId = UniqueId;
			state.TribeId = TribeId;
			state.Size = new ProtoSize(size);
			state.Facing = (int)facing;
			return state;
		}

		internal override string Description()
		{
			return Words.NameOf(Id);
		}

		internal bool Contains(Location location)
		{
			// Only the anchor tile and the one directly north of it count as part of the vehicle.
			// The stored size is not used here.
			return location == Location || location == Location.North();
		}

		internal ViewModelPart CreateViewModelAt(Location location)
		{
			// The anchor cell shows the entity's own tile and the north cell always shows the
			// StoneCart tile, both with the StoneCart palette. Any other location gives null.
			if (location == Location)
				return new ViewModelPart(Tile, ColorPalette.StoneCart);
			if (location == Location.North())
				return new ViewModelPart(Tile.StoneCart, ColorPalette.StoneCart);

			return null;
		}
	}
}
