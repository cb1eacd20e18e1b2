/*
 * Builds a job that carries one given item to a drop spot and leaves it there. The spot comes from
 * the first of four searches to succeed, in order: a stockpile for the item, a dry non-water cell
 * over dirt or rock without briar in a covered region, any dry cell, then any cell. Route and
 * traverse read the winning search's goal, falling back to Location.Anywhere when no search
 * succeeded.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.Dwergheim.Simulation.AI;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.Dwergheim.Simulation.Tools;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation.Jobs.JobFactories
{
    internal sealed class DropUnneededEquipmentJobFactory
    {
        internal static readonly DropUnneededEquipmentJobFactory Instance = new();

        internal Workable MakeJob(string tribeId, Entities.Items.Item item, ActivityInteractable world)
        {
            var actions = new List<Activity>{};

            // Check stockpiles
            var locateStockpile = new FindStockpileLocation(item);

            // A cell counts as dry only at water level exactly zero.
            bool isDry(Location location) => world.WaterLevelAt(location) == 0;

            var locateAdjacentSolidGround = new LocateLocation(location => {
                var terrainFlags = world.TerrainFlagsAt(location);
                // The ground cell is location.Above(); when its Z reaches world.Size.Depth it is
                // read as Air, which fails the solid-ground test.
                var underneath = location.Above();
                var flagsUnderneath =(TerrainFlags)(underneath.Z < world.Size.Depth ? world.TerrainFlagsAt(underneath) : TerrainFlags.Air);

                var terrainIsntBlocked = (terrainFlags & TerrainFlags.Water) != TerrainFlags.Water;
                var solidGroundUnderneath = (
                    (flagsUnderneath & (TerrainFlags.Dirt | TerrainFlags.Rock)) != TerrainFlags.None &&
                    (flagsUnderneath & TerrainFlags.Briar) == TerrainFlags.None
                );

                return terrainIsntBlocked && solidGroundUnderneath && isDry(location);
            }, region => region.HasCovered ? region.Locations : new HashSet<Location>());

            var locateAnySolidGround = new LocateLocation(isDry);

            // Any region may work, so use anywhere. Items will have any location they can reach at that point.
            var locateAnywhereLocation = new LocateLocation(_ => true);

            // Tried in this order, so a stockpile wins over bare ground, and the catch-all search
            // comes last.
            var locate = new FirstSuccessful<GoalProvidingActivity>(new List<GoalProvidingActivity>{
                locateStockpile,
                locateAdjacentSolidGround,
                locateAnySolidGround,
                locateAnywhereLocation,
            });

            var routeToDrop = new FindRoute(() => locate.SucceedingAct?.GoalLocation ?? Location.Anywhere);
            var goToDrop = new TraverseRoute(() => locate.SucceedingAct?.GoalLocation ?? Location.Anywhere, () => routeToDrop.Route);

            // Drops only the item passed in, matched with ==.
            var drop = new DropItem(anItem => anItem == item);

            actions.Add(locate);
            actions.Add(routeToDrop);
            actions.Add(goToDrop);
            actions.Add(drop);
            return new Job(tribeId, "Store equipment", "Could not store equipment", 50, actions, 2, JobIndicatorId.Equipment);
        }
    }
}
