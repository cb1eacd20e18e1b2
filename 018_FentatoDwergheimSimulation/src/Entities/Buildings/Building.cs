/*
 * Turns saved building state into live building objects and back again, and gives them terrain,
 * description and view behaviour. The `Construct` overloads all funnel into the five-argument
 * factory, which picks a subclass from the entity id. The three-list overloads then mark and
 * record the items the building was made from. The constructor rebuilds the same fields that
 * `State()` writes out, so adding a persisted field means touching both. Subclasses override
 * `State`, `Update`, `Toggle`, `Description` and the view-model methods.
 */
using System;
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.Dwergheim.Simulation.Jobs;
using Fentato.Dwergheim.Simulation.Tools;

namespace Fentato.Dwergheim.Simulation.Entities.Buildings
{
    /// <summary>
    /// Equality is by reference, while the hash uses `Location`. A reference-equal pair always
    /// shares a location, so hash-based collections stay consistent.
    /// </summary>
    internal class Building : Entity, IEquatable<Building>
    {
        /// <summary>
        /// Items consumed to build this; `Harvest` hands this same list back.
        /// </summary>
        private readonly List<Item> builtFrom;
        /// <summary>
        /// Never null or empty after construction; the constructor falls back to "0".
        /// </summary>
        internal readonly string TribeId;
        internal readonly ThingId BaseMaterial;
        public TerrainFlags TerrainFlags { get; protected set; }
        internal ViewModelFlags ViewModelFlags;
        internal ResponsibilityFlags WorkFlags;

        /// <summary>
        /// Builds with no source items and no crop.
        /// </summary>
        internal static Building Construct(string tribeId, ThingId id, Location location, ThingId material)
        {
            return Construct(tribeId, id, location, new List<Item>(), material, ThingId.None);
        }

        /// <summary>
        /// Derives the material from the first item, or uses `Air` when the list is empty; e.g.
        /// stone items give a stone building.
        /// </summary>
        internal static Building Construct(string tribeId, ThingId id, Location location, List<Item> builtFrom)
        {
            var material = builtFrom.Count > 0 ? builtFrom[0].Material : ThingId.Air;
            return Construct(tribeId, id, location, builtFrom, material, ThingId.None);
        }

        /// <summary>
        /// Each item is flagged `Built` before it is recorded, so flags and membership agree from
        /// the start.
        /// </summary>
        internal static Building Construct(
            string tribeId,
            ThingId id,
            Location location,
            List<Item> builtFrom,
            ThingId material,
            ThingId crop)
        {
            var building = Construct(tribeId, id, location, material, crop);
            foreach (Item item in builtFrom)
            {
                item.AddFlag(ItemFlags.Built);
            }
            building.builtFrom.AddRange(builtFrom);
            return building;
        }

        /// <summary>
        /// Dispatch on the state's id picks `Door`, ramps, `Field`, `Wall` or `Floor`, and anything
        /// else becomes a plain `Building`. `crop` is written to the state only for fields and is
        /// ignored otherwise.
        /// </summary>
        internal static Building Construct(
            string tribeId,
            ThingId id,
            Location location,
            ThingId material,
            ThingId crop)
        {
            var state = BuildingState.Construct(tribeId, id, location, material);
            Building building;
            if (state.EntityState.Id == ThingId.Door) building = new Door(state);
            else if (state.EntityState.Id == ThingId.RampUp) building = new RampUp(state);
            else if (state.EntityState.Id == ThingId.RampDown) building = new RampDown(state);
            else if (state.EntityState.Id == ThingId.Field)
            {
                state.Crop = crop;
                building = new Field(state);
            }
            else if (state.EntityState.Id == ThingId.Wall) building = new Wall(state);
            else if (state.EntityState.Id == ThingId.Floor) building = new Floor(state);
            else building = new Building(state);
            return building;
        }

        /// <summary>
        /// True when any responsibility bit is set.
        /// </summary>
        internal bool IsWorkProviding => WorkFlags != 0;
        /// <summary>
        /// Only fields report as updatable, matching the one `Update` override shown here.
        /// </summary>
        internal bool IsUpdatable => Id == ThingId.Field;
        /// <summary>
        /// 0 when any floor or ramp bit is set, otherwise 128.
        /// </summary>
        internal byte Terrain => IsAny(TerrainFlags.Floor | TerrainFlags.Ramps) ? (byte)0 : (byte)128;
        internal Workshop Workshop { get; set; }

        internal Building(BuildingState state) : base(state.EntityState)
        {
            TribeId = state.TribeId;
            // Normalises a missing tribe so later lookups and saves always carry a value.
            if (string.IsNullOrEmpty(TribeId)) TribeId = "0";
            BaseMaterial = state.Material;
            TerrainFlags = (TerrainFlags)state.TerrainFlags;
            WorkFlags = (ResponsibilityFlags)state.WorkFlags;

            builtFrom = new List<Item>();
            foreach (ItemState itemState in state.BuiltFroms)
            {
                builtFrom.Add(Item.FromState(itemState));
            }
            ViewModelFlags = (ViewModelFlags)state.ViewModelFlags;
        }

        internal virtual BuildingState State()
        {
            // `Toggle` is false here; `Door` overrides `State` to store its lock flag in it.
            var state = new BuildingState
            {
                EntityState = base.State(),
                Material = BaseMaterial,
                TerrainFlags = (ulong)TerrainFlags,
                WorkFlags = (uint)WorkFlags,
                Toggle = false,
                ViewModelFlags = (uint)ViewModelFlags,
                TribeId = TribeId
            };
            foreach (Item item in builtFrom)
            {
                state.BuiltFroms.Add(item.State());
            }
            return state;
        }

        internal virtual void Update(AgentInteractable world)
        {
        }

        /// <summary>
        /// Requires every bit of `flags`; e.g. `Is(Floor | Walkable)` is false when only `Floor` is
        /// set, whereas `IsAny` would be true.
        /// </summary>
        internal bool Is(TerrainFlags flags) => (TerrainFlags & flags) == flags;

        internal bool IsAny(TerrainFlags flags) => (TerrainFlags & flags) != 0;

        public bool Equals(Building other) => ReferenceEquals(this, other);

        public override bool Equals(object obj) => ReferenceEquals(this, obj);

        public override int GetHashCode() => Location.GetHashCode();

        internal virtual bool Toggle(
            bool toggle,
            AgentInteractable world,
            UIEventHandling uiHandler,
            GameControlling controller,
            bool isLocal)
        {
            return false;
        }

        /// <summary>
        /// Clears both item flags and returns the internal list itself, not a copy.
        /// </summary>
        internal List<Item> Harvest()
        {
            foreach (Item item in builtFrom)
                item.RemoveFlag(ItemFlags.BuiltFromHarvestable);

            foreach (Item item in builtFrom)
                item.RemoveFlag(ItemFlags.Built);

            return builtFrom;
        }

        internal override string Description()
        {
            // A workshop's name wins; otherwise the material name is prefixed to the entity name,
            // with `BaseMaterial` indexing the materials table.
            return Workshop != null ? Workshop.Name : $"{Material.Materials[(int)BaseMaterial].Name} {Name}";
        }

        internal virtual ViewModelPart CreateViewModelAt(Location location, Building buildingBelow, ToolInteractable world)
        {
            // A highlighted workshop recolours the tile to the actionable colour; otherwise the
            // material colour is used, and the stored view flags are passed through.
            return new ViewModelPart(
                tile: Tile,
                color: (Workshop?.IsHighlighted ?? false) ? ColorPalette.actionable : Material.Materials[(int)BaseMaterial].Color,
                flags: ViewModelFlags);
        }

        /// <summary>
        /// Elevation views reuse the normal view with no building below.
        /// </summary>
        internal virtual ViewModelPart CreateElevationViewModelAt(Location location, ToolInteractable world)
        {
            return CreateViewModelAt(location, null, world);
        }
    }
}
