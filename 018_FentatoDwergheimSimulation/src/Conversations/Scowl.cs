/*
 * Statement of disapproval toward a joke on a topic, optionally naming who told it.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;

namespace Fentato.Dwergheim.Simulation.Conversations
{
    internal class Scowl : StatementAbout
    {
        private readonly Agent joker;

        internal Scowl(Agent speaker, ThingId about) : this(speaker, null, about) { }

        internal Scowl(Agent speaker, Agent joker, ThingId about) : base(speaker, about)
        {
            Sound = "InGame/Dwerg/dwergInsulting";
            this.joker = joker;
        }

        internal override void ConsumeBy(Agent consumer, Conversation conversation, AgentInteractable world)
        {
            // Only a listener who would laugh at this topic and likes the speaker to the Accept
            // level is hurt: its relationship with the speaker drops by a medium step and its mood
            // falls, with the conversation's privacy passed along.
            if (consumer.WouldLaugh(about) && consumer.Likes(Speaker, Relationship.Accept))
            {
                consumer.DeteriorateRelationship(Speaker, Relationship.MediumChange, Memories.BeingScowledAt);
                consumer.LowerMoodForBeingInsultedBy(Speaker, Mood.SmallChange, conversation.IsPrivate);
            }
            base.ConsumeBy(consumer, conversation, world);
        }

        internal override void AddSpeakerStoryEvent()
        {
            // Without a joker the story text names no one.
            string jokePhrase = joker == null ? $"Scowled at a joke {Words.AboutClause(about)}" : $"Scowled at {joker.Name}'s joke {Words.AboutClause(about)}";
            Speaker.AddStoryEvent(Skills.Social, jokePhrase, Relationship.SmallChange);
        }
    }
}
