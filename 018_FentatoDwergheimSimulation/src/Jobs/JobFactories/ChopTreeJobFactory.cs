/*
 * Builds a designated tree-chopping job. A worker routes to the tree location, walks there, checks
 * their pockets for an item able to chop trees, then chops the tree at that location.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Jobs.JobFactories
{
    internal class ChopTreeJobFactory : JobCreating
    {
        public bool IsPerformedFromAdjacent => false;
        
        public Workable MakeJob(JobGroup jobGroup, Location at, int priority, ActivityInteractable world)
        {
            // An agent qualifies with the woodworker responsibility and a Speed of at least one;
            // the location argument is ignored.
            bool MeetsRequirementsFunc(Agent agent, Location _) => 
                agent.HasResponsibility(ResponsibilityFlags.IsWoodworker) && 
                agent.Speed >= FixedPoint.One;
            
            var steps = new List<Activity>();
            
            var routeToChop = new FindRoute(() => at);
            var travelToPatient = new TraverseRoute(() => at, () => routeToChop.Route);
            
            var chopTree = new ChopTree(at);

            // The pocket check accepts any item with CanChopTrees and is given the chop step that
            // follows it.
            var pickupItem = new CheckPockets(item => item.CanChopTrees, chopTree);
            
            steps.Add(routeToChop);
            steps.Add(travelToPatient);
            steps.Add(pickupItem);
            steps.Add(chopTree);
            
            // Unlike the workshop jobs, this job uses the caller's priority and carries the
            // IsDesignated flag.
            return new Job(jobGroup.TribeId, "Chop tree", "Failed to chop down a tree", priority, steps, 
                3, JobIndicatorId.Labour, MeetsRequirementsFunc, at, ItemFlags.IsDesignated);
        }
    }
}
