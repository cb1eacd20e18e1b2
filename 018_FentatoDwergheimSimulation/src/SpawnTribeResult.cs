/*
 * Holds three fields with no methods or checks, so callers must set each one.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation
{
  internal class SpawnTribeResult
  {
    /// <summary>
    /// Starts null until assigned; each string key selects its own ThingId-to-ThingId map.
    /// </summary>
    internal Dictionary<string, Dictionary<ThingId, ThingId>> NewToOldAgentIdMap;
    internal bool IsANewWorld;
    internal ThingId StartingAgentId;
  }
}
