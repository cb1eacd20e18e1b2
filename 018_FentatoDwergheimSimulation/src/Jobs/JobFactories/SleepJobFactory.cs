/*
 * Builds a sleep job: it chooses a bed location through three fallbacks in a FirstSuccessful,
 * routes there, traverses, then runs Sleep. The first candidate wants a dry, unoccupied cell that
 * does not touch the sky and has a Terrain or Wall cell above that is not Risky. The second
 * accepts any dry cell and the third any location. Route and traverse read the succeeding
 * candidate's GoalLocation lazily, falling back to Location.Anywhere.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.Dwergheim.Simulation.Entities.Agents;

namespace Fentato.Dwergheim.Simulation.Jobs.JobFactories
{
    class SleepJobFactory : JobCreating
    {
        public bool IsPerformedFromAdjacent => false;

        public Workable MakeJob(JobGroup jobGroup, Location at, int priority, ActivityInteractable world)
        {
            List<Activity> activities = new List<Activity>();

            // Dry means a water level of exactly zero; any level above zero counts as wet.
            var isDry = new System.Func<Location, bool>(location => world.WaterLevelAt(location) == 0);
            // The second argument limits the search: regions without HasCovered contribute an
            // empty set, so only the locations of covered regions are tested.
            var locateDryInsideUnoccupied = new LocateLocation(location =>
            {
                var currentFlags = world.TerrainFlagsAt(location);

                var above = location.Above();
                
                // When above's Z is not below world.Size.Depth there is no cell to read, so
                // Impassable is used as its flags in the tests below.
                var flagsAbove = above.Z < world.Size.Depth
                    ? world.TerrainFlagsAt(above)
                    : TerrainFlags.Impassable;

                const TerrainFlags enclosedFlags = TerrainFlags.Terrain | TerrainFlags.Wall;
                const TerrainFlags safeFlags = TerrainFlags.Risky;
                
                var isSafeFromSkyHere = (currentFlags & TerrainFlags.TouchingSky) == TerrainFlags.None && !world.IsLocationOccupied(location);
                // Example: a Wall above with no Risky flag passes; a Wall with Risky fails; flags
                // with neither Terrain nor Wall fail.
                var isEnclosedAbove = (flagsAbove & enclosedFlags) != TerrainFlags.None && (flagsAbove & safeFlags) == TerrainFlags.None;
              
                var isWithinReach = isSafeFromSkyHere && isEnclosedAbove;
                
                return  isWithinReach && isDry(location);
            }, 
            
            region => region.HasCovered ? region.Locations : new HashSet<Location>());
            
            var locateDry = new LocateLocation(isDry);

            // Accepts every location, so the chain ends in a candidate that succeeds wherever any
            // location is offered.
            var locateAnywhere = new LocateLocation(location => true);
                
            List<GoalProvidingActivity> locates = new List<GoalProvidingActivity>
            {
               locateDryInsideUnoccupied,
               locateDry,
               locateAnywhere
            };

            var locate =
                new FirstSuccessful<GoalProvidingActivity>(
                    locates);

            var findRoute = new FindRoute(() => locate.SucceedingAct?.GoalLocation ?? Location.Anywhere);

            var goTo = new TraverseRoute(
                () => locate.SucceedingAct?.GoalLocation ?? Location.Anywhere,
                () => findRoute.Route);

            var sleep = new Sleep();
            
            activities.Add(locate);
            activities.Add(findRoute);
            activities.Add(goTo);
            activities.Add(sleep);

            const string failureText = "Could not find anywhere to sleep";

            return new Job(jobGroup.TribeId,
                "Sleep",
                failureText,
                priority: priority,
                activities: activities,
                maxRetries: 3, JobIndicatorId.Sleeping);
        }
    }
}
