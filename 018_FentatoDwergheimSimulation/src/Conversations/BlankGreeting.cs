/*
 * A statement in which the speaker ignores another agent's greeting. Only the snubbed agent reacts
 * when consuming it; every other listener just gets the inherited handling.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;

namespace Fentato.Dwergheim.Simulation.Conversations
{
    class BlankGreeting : Statement
    {
        readonly Agent blankee;

        internal BlankGreeting(Agent speaker, Agent blankee) : base(speaker) 
        {
            this.blankee = blankee;
        }

        internal override void ConsumeBy(Agent consumer, Conversation conversation, AgentInteractable world)
        {
            if (consumer == blankee)
            {
                consumer.DeteriorateRelationship(Speaker, Relationship.MediumChange, ThingId.Blanked_Relationship);
                // Relationship drops by MediumChange and mood by Mood.SmallChange, and the mood
                // call is also told whether the conversation is private.
                consumer.LowerMoodForBeingInsultedBy(Speaker, Mood.SmallChange, conversation.IsPrivate);
            }
            base.ConsumeBy(consumer, conversation, world);
        }

        internal override void AddSpeakerStoryEvent()
        {
            Speaker.AddStoryEvent(ThingId.Talk, $"Blanked {blankee.Name}'s greeting", Relationship.SmallChange);
        }
    }

}
