/*
 * Holds the identity, name, map location and tile shared by simulation things, and converts them
 * to and from an `EntityState` for saving and loading. Loading goes through the state constructor,
 * which forwards to the full constructor. Saving goes through `State()`. Subclasses override the
 * context-button and description hooks.
 */
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;

namespace Fentato.Dwergheim.Simulation.Entities
{
    internal abstract class Entity
    {
        internal readonly ThingId Id;
        internal readonly string Name;

        internal string FirstName => Name.Split(' ').FirstOrDefault() ?? Name;
        internal string FamilyName => Name.Split(' ')[1];

        internal Location Location;
        internal Tile Tile;

        internal Entity() : this(ThingId.Invalid, string.Empty, Location.Zero, Tile.Unknown) { }

        internal Entity(EntityState state)
            : this(state.Id, state.Name, new Location(state.Location), state.Tile) { }

        internal Entity(ThingId id, string name, Location location, Tile tile)
        {
            Id = id;
            Name = name;
            Location = location;
            Tile = tile;

            // Generic items are renamed here so that restored or created data ends up with
            // specific ids. An item on a log tile becomes `Log`. An item called "Nodule" becomes
            // `SandNodule`, with that id's standard name.
            if (Tile == Tile.Log && Id == ThingId.Item)
            {
                Id = ThingId.Log;
            }

            if (Id == ThingId.Item && Name == "Nodule")
            {
                Id = ThingId.SandNodule;
                Name = Words.NameOf(ThingId.SandNodule);
            }
        }

        internal EntityState State() => new EntityState
        {
            Id = Id,
            Name = Name,
            Location = new ProtoLocation(Location),
            Tile = Tile,
        };

        internal virtual List<ContextButton> ContextButtons(GameControlling controller, AgentInteractable world)
        {
            return new List<ContextButton>();
        }

        internal virtual string Description() => Name;

        public override string ToString() => $"{Name} {Location}";

        /// <summary>
        /// The location index is shifted left 24 bits and then XORed with the sum of the name's
        /// character codes shifted left 16. For example, the name "Ab" gives (65 + 98) &lt;&lt; 16
        /// = 163 &lt;&lt; 16.
        /// </summary>
        internal ulong Checksum(Size worldSize)
        {
            var valueA = (long)Location.IndexIn(worldSize) << 24;
            var valueB = (ulong)(Name.ToCharArray().Select(x => (int)x).Sum()) << 16;

            return (ulong)valueA ^ valueB;
        }
    }
}
