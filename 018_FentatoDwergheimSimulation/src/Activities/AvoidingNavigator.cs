/*
 * Wraps the world's navigation so that route searches see only the neighbours avoidingFunc accepts
 * for this performer; CanNavigate passes straight to the world and ignores the filter.
 */
using System;
using System.Collections.Generic;
using Fentato.AI;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation.Activities
{
  internal class AvoidingNavigator : Navigating<Location>
  {
    private readonly Acting performer;
    private readonly ActivityInteractable world;
    private readonly Func<ActivityInteractable, Location, Acting, bool> avoidingFunc;

    internal AvoidingNavigator(Acting performer, ActivityInteractable world, Func<ActivityInteractable, Location, Acting, bool> avoidingFunc)
    {
      this.performer = performer;
      this.world = world;
      this.avoidingFunc = avoidingFunc;
    }

    public List<Location> NeighboursFor(Location location)
    {
      List<Location> actualNeighbours = world.NeighboursFor(location);
      List<Location> neighbours = new List<Location>();

      foreach (Location actualNeighbour in actualNeighbours)
      {
        // A neighbour is kept when the function returns true, so the function selects the
        // locations allowed, not those avoided.
        if (avoidingFunc(world, actualNeighbour, performer))
        {
          neighbours.Add(actualNeighbour);
        }
      }

      return neighbours;
    }

    public bool CanNavigate(Location start, Location end)
    {
      return world.CanNavigate(start, end);
    }
  }
}
