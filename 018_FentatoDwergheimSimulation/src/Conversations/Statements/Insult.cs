/*
 * An insult aimed at one agent. Only that agent loses relationship and mood toward the speaker. If
 * the relationship then falls below disrespect, they insult back and leave the conversation once
 * their insult count there reaches three. Every consumer still gets the shared conversation gains.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;

namespace Fentato.Dwergheim.Simulation.Conversations.Statements
{
    class Insult : Statement
    {
        internal readonly Agent Insultee;

        internal Insult(Agent speaker, Agent insultee) : base(speaker)
        {
            Insultee = insultee;
            Sound = "InGame/Dwerg/dwergInsulting";
        }

        internal override void ConsumeBy(Agent consumer, Conversation conversation, AgentInteractable world)
        {
            if (consumer == Insultee)
            {
                consumer.DeteriorateRelationship(Speaker, Relationship.LargeChange, Topics.Insults);
                consumer.LowerMoodForBeingInsultedBy(Speaker, Mood.LargeChange, conversation.IsPrivate);
                // Checked after the deterioration above, so this insult alone can push the
                // relationship past the threshold.
                if (consumer.RelationshipWith(Speaker).Value < Relationship.Disrespect)
                {
                    conversation.Speak(new Insult(consumer, Speaker), world);
                    if (conversation.InsultCount(consumer) >= 3)
                    {
                        conversation.RemoveParticipant(consumer, world.DateTime);
                    }
                }
            }
            base.ConsumeBy(consumer, conversation, world);
        }

        internal override void AddSpeakerStoryEvent()
        {
            Speaker.AddStoryEvent(Skills.Conversing, "Insulted " + Insultee.Name, Relationship.MediumChange);
        }
    }
}
