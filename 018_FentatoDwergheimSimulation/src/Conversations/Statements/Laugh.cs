/*
 * A laugh at someone's joke: listeners who also dislike the joke's topic warm slightly to the
 * laugher and adjust their mood, and all listeners get the shared conversation gains.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;

namespace Fentato.Dwergheim.Simulation.Conversations.Statements
{
    class Laugh : StatementAbout
    {
        /// <summary>
        /// The author of the joke being laughed at; it is used only in the speaker's story text.
        /// </summary>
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
                consumer.ImproveRelationship(Speaker, Relationship.SmallChange, Topics.Joking);
                consumer.AdjustMoodForJokingWith(Speaker, conversation.IsPrivate);
            }
            base.ConsumeBy(consumer, conversation, world);
        }

        internal override void AddSpeakerStoryEvent()
        {
            Speaker.AddStoryEvent(Skills.Conversing, "Laughed at " + joker.Name + "'s joke " + Words.AboutClause(about), Relationship.MediumChange);
        }
    }
}
