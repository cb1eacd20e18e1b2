/*
 * Opens a conversation between the performer and another agent in a single update. It fails if the
 * performer is not an Agent or the other agent is asleep. Otherwise it speaks the first opening
 * statement and adds the rest to the conversation. Then it queues a ConverseWithAgent transaction
 * and succeeds at once without waiting for that transaction's outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Simulation.Conversations;
using Fentato.Dwergheim.Simulation.Conversations.Statements;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Simulation.Transactions.AgentTransactions;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Activities
{
    class StartConversation : BaseActivity
    {
        private readonly Func<Agent> withFunc;
        private readonly Func<Agent, IEnumerable<Statement>> openingStatementsFunc;

        /// <summary>
        /// The default opening is one Greeting from the performer to the partner, and `with` is
        /// called again when that greeting is built.
        /// </summary>
        internal StartConversation(Func<Agent> with) : this(with, performer => new List<Statement>{new Greeting(performer, with())}) {
        }

        internal StartConversation(Func<Agent> with, Func<Agent, IEnumerable<Statement>> openingStatementsFunc) {
            withFunc = with;
            this.openingStatementsFunc = openingStatementsFunc;
        }

        public override void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world) {
            Agent performingAgent = performer as Agent;
            if (performingAgent == null) {
                Failed();
                return;
            }

            // The partner is looked up anew on every Update.
            Agent other = withFunc();
            if (other.IsSleeping) {
                Failed();
                return;
            }

            Conversation conversation = new Conversation(new List<Agent> { performingAgent, other });
            IEnumerable<Statement> openingStatements = openingStatementsFunc(performingAgent);
            // Count, First and Skip each enumerate the sequence, so a lazily built sequence is
            // evaluated up to three times.
            if (openingStatements.Count() > 0) {
                conversation.Speak(openingStatements.First(), world);
                foreach (var statement in openingStatements.Skip(1)) {
                    conversation.Add(statement);
                }
            }

            ConverseWithAgent transaction = new ConverseWithAgent(conversation, performingAgent, other);
            // The empty callback means success is reported whether or not the transaction applies.
            world.AddAgentTransaction(transaction, didSucceed => { });
            Succeeded();
        }

        public override int EstimatedUpdatesRemaining(Acting performer, ActivityInteractable inWorld) {
            return 1;
        }
    }
}
