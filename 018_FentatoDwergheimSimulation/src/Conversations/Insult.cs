/*
 * A direct insult at one agent. When the target consumes it, they lose regard and mood sharply. If
 * their regard has then fallen below Disrespect, they insult back, and they leave the conversation
 * once their insult count there reaches three. Other listeners get only the inherited handling.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;

namespace Fentato.Dwergheim.Simulation.Conversations
{
    class Insult : Statement
    {
        internal readonly Fentato.Dwergheim.Simulation.Entities.Agents.Agent Insultee;

        internal Insult(Fentato.Dwergheim.Simulation.Entities.Agents.Agent speaker, Fentato.Dwergheim.Simulation.Entities.Agents.Agent insultee) : base(speaker)
        {
            Insultee = insultee;
            Sound = "InGame/Dwerg/dwergInsulting";
        }

        internal override void ConsumeBy(Fentato.Dwergheim.Simulation.Entities.Agents.Agent consumer, Conversation conversation, AgentInteractable world)
        {
            if (consumer == Insultee)
            {
                consumer.DeteriorateRelationship(Speaker, Relationship.LargeChange, ThingId.Insulted_Relationship);
                consumer.LowerMoodForBeingInsultedBy(Speaker, Mood.LargeChange, conversation.IsPrivate);
                // Read after the LargeChange drop, so this insult alone can be what tips the
                // target into retorting.
                if (consumer.RelationshipWith(Speaker).Value < Relationship.Disrespect)
                {
                    // The retort swaps roles, making the original speaker its Insultee.
                    conversation.Speak(new Insult(consumer, Speaker), world);
                    if (conversation.InsultCount(consumer) >= 3)
                    {
                        conversation.RemoveParticipant(consumer);
                    }
                }
            }
            base.ConsumeBy(consumer, conversation, world);
        }

        internal override void AddSpeakerStoryEvent()
        {
            Speaker.AddStoryEvent(ThingId.Talk, $"Insulted {Insultee.Name}", Relationship.MediumChange);
        }
    }
}
