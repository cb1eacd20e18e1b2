/*
 * Defines the world operations that activities read and change: terrain, water and item queries,
 * occupancy and traversal checks, sound, job bookkeeping, and transaction queues for agents,
 * items, terrain, flora, fauna and buildings. It extends the tool, route-navigation and
 * region-locating interfaces, so any implementer supplies those as well; TraverseRouteToEscape
 * relies on this when it casts to the tool interface for the map size.
 */
using System;
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.Dwergheim.Simulation.AI;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.Dwergheim.Simulation.Jobs;
using Fentato.Dwergheim.Simulation.Transactions;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation
{
    interface ActivityInteractable : Tools.ToolInteractable, RouteNavigating, RegionLocating
    {
        int ItemCount { get; }
        int RegionCount { get; }
        ICollection<Location> ItemLocations { get; }
        Agents Agents { get; }
        Fauna Fauna { get; }

        int RandomForTick { get; } // Is same throughout a given update. This is: random number between 0 - 10,000, suitable for use with FixedPoint.FromFactor(val)
        DwergDateTime DateTime { get; } // Is same throughout a given update

        /// <summary>
        /// Holds the melee reservations that TraverseRouteToMeleeTarget adds, checks and removes.
        /// </summary>
        Warfare Warfare { get; }

        byte LandAt(Location location);
        byte WaterLevelAt(Location location);
        bool IsWaterSourceAt(Location location);
        bool IsWaterSourceAdjacentTo(Location location);
        ThingId MiningMaterialAt(Location location);
        /// <summary>
        /// TraverseRoute asks this for each segment before a step, including both segments of a
        /// turn that it cuts diagonally.
        /// </summary>
        bool CanTraverseOneSpace(Location from, Location to);
        bool AnyItemsAt(Location location);
        /// <summary>
        /// Melee routing treats occupied and crowded cells separately: IsLocationOccupied rules out
        /// free destinations, while IsCrowded decides whether the actor may stay where it is.
        /// </summary>
        bool IsLocationOccupied(Location location);
        FixedPoint RollSkillCheck(Location location);

        List<Item> ItemsWithTraitsAt(Location location, IReadOnlyList<Func<Item, bool>> itemTraits);
        List<Item> ItemsAt(Location location);
        List<Location> FindPositionsForJobAdjacent(Location location, Acting performer, bool willBlockNavigation);
        List<Location> FindJobPositionsDeprioritisingJobSites(Location location, Acting actor);

        void JobSucceeded(Workable job);
        void JobFailed(Workable job, ThingId agentId);

        /// <summary>
        /// Each transaction is queued with a completion callback that receives whether it
        /// succeeded.
        /// </summary>
        void AddAgentTransaction(AgentTransacting transaction, Action<bool> completion);
        void AddItemTransaction(ItemTransacting transaction, Action<bool> completion);
        void AddTerrainTransaction(TerrainTransacting transaction, Action<bool> completion);
        void AddFloraTransaction(FloraTransacting transaction, Action<bool> completion);
        void AddFaunaTransaction(FaunaTransacting transaction, Action<bool> completion);
        void AddBuildingTransaction(BuildingTransacting transaction, Action<bool> completion);

        void PlaySound(string soundName, Location location);
        void PlaySound(string soundName, Location location, float volume, float pitch);
        /// <summary>
        /// StopLoopedSound takes the returned handle to end that sound.
        /// </summary>
        IntPtr PlayLoopedSound(string soundName, Location location);
        void StopLoopedSound(IntPtr soundHandle);
        FixedPoint GetConversationSoundLength(string soundName);
        Acting HostileToOrEnemyOfTribeAt(Location location, string tribeId);
        Acting HostileToActorAt(Location location, Acting actor);
        Acting HostileToOrEnemyOfActorAt(Location location, Acting actor);
        List<Acting> ActorsAt(Location location);
        void CancelJobForAgent(ThingId agentId);
        void OnMinedOut(Location location, HashSet<string> tribeFlags, byte previousLand);
        bool IsUnderCover(Location location);
        string GuidForLocation(Location location);
        Location StockpileLocationForItem(Item item, string tribeId, Location nearestToLocation);
        ThingId MiningHazardTypeAt(Location location);
        /// <summary>
        /// Melee routing uses these neighbours of the target as candidate standing cells.
        /// </summary>
        List<Location> AllNeighboursFor(Location location);

        bool IsWithinSensoryRange(Region region, Location location);
        bool IsCrowded(Location location);

        void AddJobFor(Agent agent, UserToolId toolId, Location location, int priority);

        /// <summary>
        /// TraverseRouteToEscape calls this to take an actor off the map once it reaches an edge.
        /// </summary>
        void Remove(Acting performer);

        int TerrainHeightAt(int x, int y);
        HashSet<int> SegmentsAccessibleFrom(Location location);
    }
}
