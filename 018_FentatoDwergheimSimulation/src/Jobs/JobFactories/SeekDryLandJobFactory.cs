/*
 * Builds a flee job for an agent in rising water. It locates any location whose water level is
 * below the level at at, routes there and walks the route. The route and traverse steps read
 * locate.GoalLocation lazily.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.Dwergheim.Simulation.Entities.Agents;

namespace Fentato.Dwergheim.Simulation.Jobs.JobFactories
{
    class SeekDryLandJobFactory : JobCreating
    {
        /// <summary>
        /// Public single instance; the private constructor keeps other code from creating more.
        /// </summary>
        public static SeekDryLandJobFactory Instance = new SeekDryLandJobFactory();

        private SeekDryLandJobFactory()
        {
        }
        
        public bool IsPerformedFromAdjacent => false;

        public Workable MakeJob(JobGroup jobGroup, Location at, int priority, ActivityInteractable world)
        {
            // The comparison is strict: with water level 3 at at, a cell at 2 qualifies and a cell
            // at 3 does not.
            var locate = new LocateLocation(location => world.WaterLevelAt(location) < world.WaterLevelAt(at));
            var findRoute = new FindRoute(() => locate.GoalLocation);
            var goTo = new TraverseRoute(() => locate.GoalLocation, () => findRoute.Route);
            
            var activities = new List<Activity>
            {
                locate,
                findRoute,
                goTo
            };

            const string failureText = "Struggled to get out of the rising water";

            return new Job(jobGroup.TribeId,
                "Flee rising water",
                failureText, 
                priority: priority,
                activities: activities,
                maxRetries: 3, JobIndicatorId.MoveTo);
        }
    }
}
