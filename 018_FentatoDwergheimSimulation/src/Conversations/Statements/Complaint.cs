/*
 * A complaint about a thing, as used for desperate needs, draws a reaction from each listener by
 * relationship. A listener who accepts the speaker answers with sympathy; one who begrudges the
 * speaker thinks less of them, and mocks if the dislike runs deeper.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;

namespace Fentato.Dwergheim.Simulation.Conversations.Statements
{
    internal class Complaint : StatementAbout
    {
        internal Complaint(Agent speaker, ThingId about) : base(speaker, about)
            => Sound = "InGame/Dwerg/dwergComplaining";

        internal override void ConsumeBy(Agent consumer, Conversation conversation, AgentInteractable world)
        {
            // The reply goes through Speak, so it lands in the complainer's inbox and is consumed
            // there on a later step.
            if (consumer.Likes(Speaker, Relationship.Accept))
                conversation.Speak(new Sympathy(consumer, Speaker, about), world);
            else if (consumer.Dislikes(Speaker, Relationship.Begrudge))
            {
                consumer.DeteriorateRelationship(Speaker, Relationship.SmallChange, ThingId.Sarcasm);
                if (consumer.Dislikes(Speaker, Relationship.Dislike))
                    conversation.Speak(new Mockery(consumer, Speaker, about), world);
            }
            base.ConsumeBy(consumer, conversation, world);
        }

        internal override void AddSpeakerStoryEvent()
            => Speaker.AddStoryEvent(ThingId.Education, $@"Complained {Words.AboutClause(about)}", Relationship.SmallChange);
    }
}
