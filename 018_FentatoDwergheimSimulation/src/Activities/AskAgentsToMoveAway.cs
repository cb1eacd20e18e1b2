/*
 * Activity that looks for another agent at the from location and asks it, through a conversation
 * carrying a Request to Move at that location, to leave. Its state is split between an actor
 * search and the request conversation; each Check method advances one of them and drops it once
 * complete, and a failed request fails the whole activity. Agents already asked are recorded by
 * id.
 */
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Conversations;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Activities
{
    internal class AskAgentsToMoveAway : BaseActivity
    {
        private static readonly FixedPoint BaseTimeToWaitForAgentsToMoveAway = FixedPoint.FromInt(2);
        private static readonly FixedPoint QuotientForRandomTime = FixedPoint.FromInt(64);

        private readonly Location from;
        private AnyActorsAt anyOtherActorsAt;
        private StartConversation requestingMoveAway;

        private HashSet<ThingId> actorsAskedToMoveAway = new HashSet<ThingId>();
        private FixedPoint waitTimer;

        public override bool IsIdle => false;

        public AskAgentsToMoveAway(Location from)
        {
            this.from = from;
        }

        public override void Reset()
        {
            // Restores the wait timer to its base of 2 and drops both sub-steps, so the activity
            // can be rerun from scratch.
            waitTimer = BaseTimeToWaitForAgentsToMoveAway;
            requestingMoveAway = null;
            anyOtherActorsAt = null;
            actorsAskedToMoveAway.Clear();
            base.Reset();
        }

        public override int EstimatedUpdatesRemaining(Acting performer, ActivityInteractable inWorld)
        {
            return 3;
        }

        private void CheckForAgentsProgress(ActivityInteractable world)
        {
            if (anyOtherActorsAt.IsComplete)
            {
                if (anyOtherActorsAt.OtherAgent != null)
                {
                    // Copying the agent into a local keeps both lambdas bound to it after
                    // anyOtherActorsAt is cleared below.
                    Agent otherAgent = anyOtherActorsAt.OtherAgent;
                    actorsAskedToMoveAway.Add(otherAgent.Id);
                    requestingMoveAway = new StartConversation(() => otherAgent, performer => new List<Statement>()
                   { new Request(performer, otherAgent, UserToolId.Move, from) } );
                }
                // Cleared even when no agent was found, so the finished search is not checked
                // again.
                anyOtherActorsAt = null;
            }
        }

        private void CheckRequestingMoveAwayProgress()
        {
            if (requestingMoveAway.IsComplete)
            {
                if (!requestingMoveAway.DidSucceed)
                {
                    Failed(requestingMoveAway.FailReason);
                }
                requestingMoveAway = null;
            }
        }
    }
}
