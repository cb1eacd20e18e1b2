/*
 * Groups the regions reachable from a seed region into one room with an integer id: the seed
 * constructor flood-fills through Neighbours, adds each region and points its Room back at this
 * room. Rooms compare and hash by Id alone, and Null is a shared placeholder room with id -1 and
 * no regions.
 */
using System.Collections.Generic;

namespace Fentato.Dwergheim.Simulation.AI
{
    internal class Room
    {
        internal readonly List<Region> Regions;
        internal readonly int Id;

        internal static readonly Room Null = new Room(-1, new List<Region>());

        public Room(int id, Region region) : this(id, new List<Region>())
        {
            FloodFillRecurse(region);
        }

        public Room(int id, List<Region> regions)
        {
            Id = id;
            Regions = regions;
        }

        public override bool Equals(object obj)
        {
            Room r = obj as Room;
            if(r == null) { return false; }
            return Id == r.Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        private void FloodFillRecurse(Region region)
        {
            Regions.Add(region);
            region.Room = this;
            foreach (Region r in region.Neighbours)
            {
                // The Contains check keeps the walk from revisiting a region, so cyclic neighbour
                // links still end; each check scans the whole Regions list.
                if (Regions.Contains(r) == false) { FloodFillRecurse(r); }
            }
        }
    }
}
