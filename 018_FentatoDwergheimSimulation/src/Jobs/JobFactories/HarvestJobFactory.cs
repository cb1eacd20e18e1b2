/*
 * Dispatches a harvest request at one location to a concrete factory. Harvestable plants get a
 * gathering job, choppable plants a tree-chopping job, and anything else, including no plant at
 * all, yields a NullJob.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.Dwergheim.Simulation.Entities.Flora;

namespace Fentato.Dwergheim.Simulation.Jobs.JobFactories
{
    internal class HarvestJobFactory : JobCreating
    {
        public bool IsPerformedFromAdjacent => false;

        /// <summary>
        /// Both sub-factories are built once per HarvestJobFactory and reused on every call.
        /// </summary>
        private readonly HarvestPlantsJobFactory harvestPlantsFactory =
            new HarvestPlantsJobFactory();

        private readonly ChopTreeJobFactory chopTreeJobFactory =
            new ChopTreeJobFactory();

        public Workable MakeJob(JobGroup jobGroup, Location at, int priority, ActivityInteractable world)
        {
            Plant plantAt = world.PlantAt(at);
            // Harvesting is tested first, so a plant that allows both is harvested, not chopped.
            if (plantAt != null && plantAt.CanBeHarvested())
            {
                return harvestPlantsFactory.MakeJob(jobGroup, at, priority, world);
            }

            if (plantAt != null && plantAt.CanBeChopped())
            {
                return chopTreeJobFactory.MakeJob(jobGroup, at, priority, world);
            }

            return new NullJob(jobGroup.TribeId, at, priority, JobIndicatorId.Arrow);
        }
    }
}
