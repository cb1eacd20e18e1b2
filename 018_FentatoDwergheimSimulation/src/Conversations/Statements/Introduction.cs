/*
 * An introduction that makes the listener start a relationship with the speaker. The listener
 * introduces itself back when the speaker does not yet know it. The speaker's story records whom
 * they introduced themselves to.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;

namespace Fentato.Dwergheim.Simulation.Conversations.Statements
{
    internal class Introduction : Statement
    {
        private readonly Agent to;

        internal Introduction(Agent introducingAgent)
            : this(introducingAgent, null)
        {
        }

        internal Introduction(Agent introducingAgent, Agent to)
            : base(introducingAgent)
        {
            Sound = "InGame/Dwerg/dwergGreeting";
            this.to = to;
        }

        internal override void ConsumeBy(Agent consumer, Conversation conversation, AgentInteractable world)
        {
            // This must run before the check below. When the reply introduction is later consumed
            // by the original speaker, that speaker's reply check sees this relationship and
            // stops, ending the exchange after one round.
            consumer.AddRelationship(Speaker);

            if (!Speaker.HasRelationshipWith(consumer))
            {
                // Introduce back
                conversation.Speak(new Introduction(consumer, Speaker), world);
            }

            base.ConsumeBy(consumer, conversation, world);
        }

        internal override void AddSpeakerStoryEvent()
        {
            // With no recipient, the event does not name anyone.
            var introducedToStr = to == null ? "Introduced themselves" : "Introduced themselves to " + to.Name;
            Speaker.AddStoryEvent(ThingId.Talking, introducedToStr, Relationship.SmallChange);
        }
    }
}
