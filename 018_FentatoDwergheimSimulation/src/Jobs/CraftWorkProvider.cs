/*
 * When a job succeeds at a location, looks up the job proxy there and, if its group lists at least
 * two provisions, reports a craft to the listener. The first provision's item is the crafted item
 * and the rest are the ingredients. Base resolution runs afterwards whether or not anything was
 * reported.
 */
using Fentato.Dwergheim.Models;
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Simulation.Entities.Items;

namespace Fentato.Dwergheim.Simulation.Jobs
{
    internal class CraftWorkProvider : WorkProvider
    {
        private readonly CraftJobListening jobListener;
        
        public CraftWorkProvider(JobCoordinating jobCoordinator, CraftJobListening jobListener) 
            : base(jobCoordinator)
        { 
            this.jobListener = jobListener;
        }

        public override bool ResolveSucceededJob(Workable success, AgentInteractable world) 
        {
            var proxy = JobProxyAt(success.Location);
            // A missing proxy or a group with fewer than two provisions reports nothing, but still
            // falls through to base resolution.
            if (proxy != null && proxy.JobGroup.Provisions.Count >= 2)
            {
                var tribeId = proxy.JobGroup.TribeId;
                var craftedItem = ThingId.Null;
                var provisions = new List<Provision>();
                if (proxy.JobGroup.Provisions.Count > 0)
                {
                    // Example: provisions [A, B, C] report A as the crafted item and [B, C] as its
                    // provisions.
                    craftedItem = proxy.JobGroup.Provisions[0].Item;
                    if (proxy.JobGroup.Provisions.Count > 1)
                    {
                        provisions = proxy.JobGroup.Provisions.Skip(1).ToList();
                    }
                }
                jobListener.OnCraftJobCompleted(tribeId, success.Location, craftedItem, provisions);
            }
            return base.ResolveSucceededJob(success, world);
        }
    }
}
