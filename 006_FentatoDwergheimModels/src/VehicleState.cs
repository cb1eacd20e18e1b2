/*
 * Protobuf record of one vehicle: its entity data, unique id, owning tribe, size and facing;
 * CreateVehicle builds a fresh one-cell vehicle from a kind and a location.
 */
namespace Fentato.Dwergheim.Models
{
    using ProtoBuf;

    [ProtoContract]
    public class VehicleState
    {
        [ProtoMember(1)]
        public EntityState EntityState { get; set; }
        [ProtoMember(2)]
        public string UniqueId { get; set; }
        [ProtoMember(3)]
        public string TribeId { get; set; }
        [ProtoMember(4)]
        public ProtoSize Size { get; set; }
        [ProtoMember(5)]
        public int Facing { get; set; }

        /// <summary>
        /// A new one-cell vehicle of the tribe, with an id made from its kind and location.
        /// </summary>
        public static VehicleState CreateVehicle(string tribeId, ThingId vehicle, Location location)
        {
            // Name, tile and unique id all come from the vehicle kind, the unique id also from 0
            // and the location; Facing stays at its default of 0.
            return new VehicleState
            {
                EntityState = new EntityState
                {
                    Id = vehicle,
                    Name = vehicle.NameOf(),
                    Location = new ProtoLocation(location),
                    Tile = ThingIdentities.TileFor(vehicle)
                },
                UniqueId = ThingIdentities.UniqueIdFor(vehicle, 0, location),
                TribeId = tribeId,
                Size = new ProtoSize(new Size(1))
            };
        }
    }
}
