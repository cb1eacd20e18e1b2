/*
 * A scowl at a joke about a topic. Listeners who would have laughed at that topic and accept the
 * scowler cool toward them and lose some mood. All listeners get the shared conversation gains.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;

namespace Fentato.Dwergheim.Simulation.Conversations.Statements
{
    class Scowl : StatementAbout
    {
        /// <summary>
        /// May be null; it is used only to choose the story text.
        /// </summary>
        readonly Agent joker;

        /// <summary>
        /// The form with no known joker, which makes the story text leave out a joker's name.
        /// </summary>
        internal Scowl(Agent speaker, ThingId about) : this(speaker, null, about) { }

        internal Scowl(Agent speaker, Agent joker, ThingId about) : base(speaker, about)
        {
            Sound = "InGame/Dwerg/dwergInsulting";
            this.joker = joker;
        }

        internal override void ConsumeBy(Agent consumer, Conversation conversation, AgentInteractable world)
        {
            if (consumer.WouldLaugh(about) && consumer.Likes(Speaker, Relationship.Accept))
            {
                consumer.DeteriorateRelationship(Speaker, Relationship.MediumChange, Topics.Scowling);
                consumer.LowerMoodForBeingInsultedBy(Speaker, Mood.SmallChange, conversation.IsPrivate);
            }
            base.ConsumeBy(consumer, conversation, world);
        }

        internal override void AddSpeakerStoryEvent()
        {
            var storyText = joker == null ? "Scowled at a joke " + Words.AboutClause(about) :
                "Scowled at " + joker.Name + "'s joke " + Words.AboutClause(about);
            Speaker.AddStoryEvent(Skills.Conversing, storyText, Relationship.SmallChange);
        }
    }
}
