/*
 * Joins location navigation with region lookup and holds the node-search limit per update that the
 * route finders are built with.
 */
using Fentato.AI;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation.AI
{
  internal interface RouteNavigating : Navigating<Location>, RegionLocating
  {
    internal new static int MaxNodeSearchesPerUpdate = 50;
  }
}
