/*
 * Praise aimed at one recipient. When that recipient consumes it, they think better of the
 * speaker, adjust their mood in sympathy and reply with Thanks carrying Complimented_Relationship.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;

namespace Fentato.Dwergheim.Simulation.Conversations
{
    class Compliment : Statement
    {
        /// <summary>
        /// The one agent whose consumption triggers the reaction; also named in the speaker's story
        /// event.
        /// </summary>
        readonly Agent recipient;

        internal Compliment(Agent speaker, Agent recipient) : base(speaker) 
        {
            this.recipient = recipient;
            Sound = "InGame/Dwerg/dwergSympathy";
        }

        internal override void ConsumeBy(Agent consumer, Conversation conversation, AgentInteractable world)
        {
            // Other listeners skip all of this and only get the inherited handling.
            if (consumer == recipient)
            {
                consumer.ImproveRelationship(Speaker, Relationship.SmallChange, ThingId.Complimented_Relationship);
                consumer.AdjustMoodForEmpathisingWith(Speaker, conversation.IsPrivate);
                conversation.Speak(new Thanks(consumer, Speaker, ThingId.Complimented_Relationship), world);
            }
        
            base.ConsumeBy(consumer, conversation, world);
        }

        internal override void AddSpeakerStoryEvent()
        {
            Speaker.AddStoryEvent(ThingId.Talk, $"Complimented {recipient.Name}", Relationship.SmallChange);
        }
    }
}
