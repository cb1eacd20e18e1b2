/*
 * Builds single-step attack jobs for a location through one shared instance, since the constructor
 * is private. The target is resolved through HostileAt when the MeleeAttack invokes its callback,
 * not when the job is made. The job is performed from an adjacent tile.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Simulation.Entities.Fauna;
using Fentato.Dwergheim.Simulation.Tools;
using Fentato.Dwergheim.Shared;
using System.Linq;

namespace Fentato.Dwergheim.Simulation.Jobs.JobFactories
{
    internal class RetaliateJobFactory : JobCreating
    {
        internal static RetaliateJobFactory Instance = new RetaliateJobFactory();

        public bool IsPerformedFromAdjacent => true;

        private RetaliateJobFactory()
        {

        }

        public Workable MakeJob(JobGroup jobGroup, Location at, int priority, ActivityInteractable world)
        {
            var attack = new MeleeAttack(performer => HostileAt(at, performer, world));
            var activities = new List<Activity> { attack };

            return new Job(
                jobGroup.TribeId,
                "Attack",
                "Failed to attack",
                priority,
                activities, 0, JobIndicatorId.Attack);
        }

        static Acting HostileAt(Location location, Acting performer, ActivityInteractable world)
        {
            // An animal hostile to the performer wins over any agent on the same tile. Only the
            // first agent there is checked, and null means there is no target.
            var animal = world.AnimalAt(location);
            if (animal != null && animal.IsHostileTo(performer))
                return animal;

            if (world.AgentsAt(location).FirstOrDefault() is Agent agent && agent.IsHostileTo(performer))
                return agent;

            return null;
        }
    }
}
