/*
 * Statement thanking a recipient for something; the recipient's relationship with the speaker
 * improves slightly, while other listeners may become jealous of the recipient.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;

namespace Fentato.Dwergheim.Simulation.Conversations
{
    internal class Thanks : StatementAbout
    {
        private readonly Agent recipient;

        internal Thanks(Agent speaker, Agent recipient, ThingId about) : base(speaker, about)
        {
            this.recipient = recipient;
            Sound = "InGame/Dwerg/dwergSympathy";
        }

        internal override void ConsumeBy(Agent consumer, Conversation conversation, AgentInteractable world)
        {
            // The recipient is matched by reference. Another listener becomes jealous only when
            // all of these hold: the topic is food, it and the speaker like each other at the Like
            // level, its mood is below Poor, and its relationship with the recipient is below
            // Respect.
            if (consumer == recipient)
            {
                consumer.ImproveRelationship(Speaker, Relationship.TinyChange, Memories.BeingThanked);
            }
            else if (about == Things.Ingredients.Food && consumer.Likes(Speaker, Relationship.Like) && Speaker.Likes(consumer, Relationship.Like) && consumer.MoodValue < Mood.Poor && consumer.RelationshipWith(recipient).Value < Relationship.Respect)
            {
                // I will not win this race because of poor mood
                consumer.FeelJealousOf(recipient, Speaker, Relationship.MediumChange);
            }
            base.ConsumeBy(consumer, conversation, world);
        }

        internal override void AddSpeakerStoryEvent()
        {
            // The story text names the recipient but not the topic.
            Speaker.AddStoryEvent(Skills.Social, $"Thanked {recipient.Name}", Relationship.SmallChange);
        }
    }
}
