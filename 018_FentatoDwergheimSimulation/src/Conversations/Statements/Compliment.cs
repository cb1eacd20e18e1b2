/*
 * A compliment aimed at one recipient. Other listeners have no reaction here, while the recipient
 * improves its relationship with the speaker, adjusts its mood and answers with Thanks.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;

namespace Fentato.Dwergheim.Simulation.Conversations.Statements
{
    internal class Compliment : Statement
    {
        private readonly Agent recipient;

        internal Compliment(Agent speaker, Agent recipient) : base(speaker)
        {
            this.recipient = recipient;
            Sound = "InGame/Dwerg/dwergSympathy";
        }

        internal override void ConsumeBy(Agent consumer, Conversation conversation, AgentInteractable world)
        {
            if (consumer == recipient)
            {
                consumer.ImproveRelationship(Speaker, Relationship.SmallChange, ThingId.Flattery);
                consumer.AdjustMoodForEmpathisingWith(Speaker, conversation.IsPrivate);
                // Thanks is spoken back, so it joins the history and reaches the complimenter's
                // inbox.
                conversation.Speak(new Thanks(consumer, Speaker, ThingId.Flattery), world);
            }
            base.ConsumeBy(consumer, conversation, world);
        }

        internal override void AddSpeakerStoryEvent()
            => Speaker.AddStoryEvent(ThingId.Education, $@"Complimented {recipient.Name}", Relationship.SmallChange);
    }
}
