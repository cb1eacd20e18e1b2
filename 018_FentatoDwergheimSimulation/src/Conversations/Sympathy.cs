/*
 * Statement of sympathy about a topic, optionally naming the complainer it answers. A listener
 * desperate about that topic grows closer to the speaker by a medium step and has its mood
 * adjusted with the conversation's privacy passed along; other listeners get only the base
 * effects.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;

namespace Fentato.Dwergheim.Simulation.Conversations
{
    internal class Sympathy : StatementAbout
    {
        private readonly Agent complainer;

        public Sympathy(Agent speaker, ThingId about) : this(speaker, null, about) { }

        public Sympathy(Agent speaker, Agent complainer, ThingId about) : base(speaker, about)
        {
            Sound = "InGame/Dwerg/dwergSympathy";
            this.complainer = complainer;
        }

        internal override void ConsumeBy(Agent consumer, Conversation conversation, AgentInteractable world)
        {
            if (consumer.IsDesperate(about))
            {
                consumer.ImproveRelationship(Speaker, Relationship.MediumChange, Memories.BeingSympathisedWith);
                consumer.AdjustMoodForEmpathisingWith(Speaker, conversation.IsPrivate);
            }
            base.ConsumeBy(consumer, conversation, world);
        }

        internal override void AddSpeakerStoryEvent()
        {
            // Without a complainer the story text names no one.
            string sympathizePhrase = complainer == null ? $"Sympathised {Words.AboutClause(about)}" : $"Sympathised" + $" with {complainer.Name}'s complaints {Words.AboutClause(about)}";
            Speaker.AddStoryEvent(Skills.Social, sympathizePhrase, Relationship.SmallChange);
        }
    }
}
