/*
 * Feeds neighbour lists to the tributary route finder so paths keep working downward. From an
 * empty tile it offers only the tile directly below. Otherwise it offers empty cardinal
 * neighbours, falling back to solid ones only when none exist. Every pair of locations is reported
 * as navigable.
 */
using System.Collections.Generic;
using Fentato.AI;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Generation
{
    internal class TributaryPathNavigator : Navigating<Location>
    {
        private readonly GeneratedTerrain terrain;
        private readonly Size size;


        internal TributaryPathNavigator(GeneratedTerrain terrain)
        {
            this.terrain = terrain;
            size = terrain.Size;
        }


        public bool CanNavigate(Location start, Location end)
        {
            return true;
        }


        public List<Location> NeighboursFor(Location location)
        {
            var result = new List<Location>();

            if (terrain.IdAt(location) == TerrainId.Empty)
            {
                // stay under solids
                result.Add(location.Below());
                return result;
            }

            // try to go down binary tree paths
            AddEmptyNeighbours(location, result);
            if (result.Count == 0)
            {
                // if we can't, we find the floor
                AddFloorNeighbours(location, result);
            }
            
            return result;
        }


        private void AddEmptyNeighbours(Location location, List<Location> result)
        {
            AddNeighbours(TerrainId.Empty, location, result);
        }


        private void AddFloorNeighbours(Location location, List<Location> result)
        {
            AddNeighbours(TerrainId.Solid, location, result);
        }


        private void AddNeighbours(
            TerrainId terrainType, Location location, List<Location> result)
        {
            // The direction order is rotated by a value derived from the location, so it varies
            // between tiles but is stable for any one tile. A preference of 6 gives the order 2,
            // 3, 0, 1.
            int preference = location.FourBitPseudoRandom(0);
            int n = preference % 4;
            int e = (preference + 1) % 4;
            int s = (preference + 2) % 4;
            int w = (preference + 3) % 4;
            int[] chosen = { n, e, s, w };
            for (int i = 0; i < Directions.Cardinals.Length; i++)
            {
                var destination = Directions.Cardinals[chosen[i]];
                var neighbour = location + destination;
                // Neighbours on the outer x/y ring are excluded.
                if (neighbour.X >= 1 && neighbour.X < size.Width - 1
                        && neighbour.Y >= 1 && neighbour.Y < size.Height - 1
                        && terrain.IdAt(neighbour) == terrainType)
                {
                    result.Add(neighbour);
                    // The loop stops after the third match, so each call adds at most three
                    // neighbours.
                    if (result.Count > 2)
                    {
                        // less than 2 and we've reached a dead end.  
                        // that's fine, we just need some gradient
                        break;
                    }
                }
            }
        }
    }
}
