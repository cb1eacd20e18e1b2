namespace Fentato.Dwergheim.Models
{
    using System.Collections.Generic;
    using System.Linq;

    using ProtoBuf;

    [ProtoContract]
    public class BuildingState
    {
        [ProtoMember(1)]
        public EntityState EntityState { get; set; }
        [ProtoMember(2)]
        public string TribeId { get; set; }
        [ProtoMember(3)]
        public ThingId Material { get; set; }
        /// <summary>
        /// A two-way setting of the building, such as whether a door is locked.
        /// </summary>
        [ProtoMember(4)]
        public bool Toggle { get; set; }
        [ProtoMember(5)]
        public ThingId Crop { get; set; }
        [ProtoMember(6)]
        public ulong TerrainFlags { get; set; }
        [ProtoMember(7)]
        public uint WorkFlags { get; set; }
        [ProtoMember(8)]
        public uint ViewModelFlags { get; set; }
        /// <summary>
        /// The items the building was made from, given back when it is removed.
        /// </summary>
        [ProtoMember(9)]
        public List<ItemState> BuiltFroms { get; } = new List<ItemState>();

        /// <summary>
        /// A building of the kind, as its template describes it, at location and of material.
        /// </summary>
        public static BuildingState Construct(string tribeId, ThingId building, Location location, ThingId material)
        {
            var template = BuildingTemplate.Templates[building].Template;
            return new BuildingState
            {
                EntityState = new EntityState
                {
                    Id = building,
                    Name = template.EntityState?.Name ?? building.NameOf(),
                    Location = new ProtoLocation(location),
                    Tile = template.EntityState?.Tile ?? default
                },
                TribeId = tribeId,
                Material = material,
                Toggle = template.Toggle,
                Crop = template.Crop,
                TerrainFlags = template.TerrainFlags,
                WorkFlags = template.WorkFlags,
                ViewModelFlags = template.ViewModelFlags
            };
        }

        /// <summary>
        /// A building made from the given items, of the material of the first.
        /// </summary>
        public static BuildingState Construct(string tribeId, ThingId building, Location location, List<ItemState> builtFrom)
        {
            var state = Construct(tribeId, building, location, builtFrom.FirstOrDefault()?.Material ?? ThingId.Nothing);
            state.BuiltFroms.AddRange(builtFrom);
            return state;
        }
    }
}
