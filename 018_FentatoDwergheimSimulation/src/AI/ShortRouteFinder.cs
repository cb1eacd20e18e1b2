/*
 * Location route finder with smaller default open and closed sizes of 50 and 250, and the shared
 * search limit per update.
 */
using Fentato.AI;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation.AI
{
  internal class ShortRouteFinder : RouteFinder<Location>
  {
    internal const int DefaultOpenSize = 50;
    internal const int DefaultClosedSize = 250;

    public ShortRouteFinder()
      : base(DefaultOpenSize, DefaultClosedSize, RouteNavigating.MaxNodeSearchesPerUpdate)
    {
    }
  }
}
