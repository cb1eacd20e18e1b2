/*
 * A snub to a greeting. Only the agent whose greeting was blanked reacts, thinking less of the
 * speaker and losing some mood, adjusted for whether the talk is private. Conversation.HasGreeted
 * also counts it as the speaker's greeting.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;

namespace Fentato.Dwergheim.Simulation.Conversations.Statements
{
    internal class BlankGreeting : Statement
    {
        private readonly Agent blankee;

        internal BlankGreeting(Agent speaker, Agent blankee) : base(speaker) => this.blankee = blankee;

        internal override void ConsumeBy(Agent consumer, Conversation conversation, AgentInteractable world)
        {
            if (consumer == blankee)
            {
                consumer.DeteriorateRelationship(Speaker, Relationship.MediumChange, ThingId.Ecstasy);
                consumer.LowerMoodForBeingInsultedBy(Speaker, Mood.SmallChange, conversation.IsPrivate);
            }
            base.ConsumeBy(consumer, conversation, world);
        }

        internal override void AddSpeakerStoryEvent()
            => Speaker.AddStoryEvent(ThingId.Education, $@"Blanked {blankee.Name}'s greeting", Relationship.SmallChange);
    }
}
