/*
 * Thanks someone for something. The thanked agent warms slightly to the speaker. A bystander may
 * grow jealous of the recipient when the thanks is praise and several mood and relationship
 * conditions hold.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;

namespace Fentato.Dwergheim.Simulation.Conversations.Statements
{
    class Thanks : StatementAbout
    {
        readonly Agent recipient;

        internal Thanks(Agent speaker, Agent recipient, ThingId about) : base(speaker, about)
        {
            this.recipient = recipient;
            Sound = "InGame/Dwerg/dwergSympathy";
        }

        internal override void ConsumeBy(Agent consumer, Conversation conversation, AgentInteractable world)
        {
            if (consumer == recipient)
            {
                consumer.ImproveRelationship(Speaker, Relationship.TinyChange, Topics.Thanks);
            }
            else if (about == Topics.PraiseThis && consumer.Likes(Speaker, Relationship.Like) && Speaker.Likes(consumer, Relationship.Like)
                && consumer.MoodValue < Mood.Poor && consumer.RelationshipWith(recipient).Value < Relationship.Respect)
            {
                // Jealousy needs all of these: the topic is Topics.PraiseThis, consumer and
                // speaker like each other at Like level, the consumer's mood is below Poor, and
                // the consumer's relationship with the recipient is below Respect.
                consumer.FeelJealousOf(recipient, Speaker, Relationship.MediumChange);
            }
            base.ConsumeBy(consumer, conversation, world);
        }

        internal override void AddSpeakerStoryEvent()
        {
            Speaker.AddStoryEvent(Skills.Conversing, "Thanked " + recipient.Name, Relationship.SmallChange);
        }
    }
}
