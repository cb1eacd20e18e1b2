/*
 * A laugh at someone's joke about a topic. Listeners who also dislike the topic warm to the
 * laugher and share the mood. The joker is kept only to be named in the laugher's story event.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;

namespace Fentato.Dwergheim.Simulation.Conversations
{
    class Laugh : StatementAbout
    {
        readonly Agent joker;

        internal Laugh(Agent speaker, Agent joker, ThingId about) : base(speaker, about)
        {
            Sound = "InGame/Dwerg/dwergLaugh";
            this.joker = joker;
        }

        internal override void ConsumeBy(Agent consumer, Conversation conversation, AgentInteractable world)
        {
            if (consumer.Dislikes(about))
            {
                // Here Speaker is the one laughing, not the joker.
                consumer.ImproveRelationship(Speaker, Relationship.SmallChange, ThingId.Joked_Relationship);
                consumer.AdjustMoodForJokingWith(Speaker, conversation.IsPrivate);
            }
            base.ConsumeBy(consumer, conversation, world);
        }

        internal override void AddSpeakerStoryEvent()
        {
            Speaker.AddStoryEvent(ThingId.Talk, $"Laughed at {joker.Name}'s joke {about.AboutClause()}", Relationship.MediumChange);
        }
    }
}
