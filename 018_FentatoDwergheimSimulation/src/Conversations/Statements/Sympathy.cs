/*
 * Sympathy over a topic: a listener who is desperate about it warms to the speaker and adjusts
 * mood, and every listener gets the shared conversation gains. The complainer, when given, only
 * changes the speaker's story text.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;

namespace Fentato.Dwergheim.Simulation.Conversations.Statements
{
    class Sympathy : StatementAbout
    {
        readonly Agent complainer;

        /// <summary>
        /// The form without a complainer, which gives the shorter story wording that names nobody.
        /// </summary>
        public Sympathy(Agent speaker, ThingId about) : this(speaker, null, about) { }

        public Sympathy(Agent speaker, Agent complainer, ThingId about) : base(speaker, about)
        {
            Sound = "InGame/Dwerg/dwergSympathy";
            this.complainer = complainer;
        }

        internal override void ConsumeBy(Agent consumer, Conversation conversation, AgentInteractable world)
        {
            // The reaction depends on the listener's own state, not on the complainer, so anyone
            // desperate about the topic responds.
            if (consumer.IsDesperate(about))
            {
                consumer.ImproveRelationship(Speaker, Relationship.MediumChange, Topics.Sympathy);
                consumer.AdjustMoodForEmpathisingWith(Speaker, conversation.IsPrivate);
            }
            base.ConsumeBy(consumer, conversation, world);
        }

        internal override void AddSpeakerStoryEvent()
        {
            var storyText = complainer == null ?
                "Sympathised " + Words.AboutClause(about) :
                "Sympathised with " + complainer.Name + "'s complaints " + Words.AboutClause(about);
            Speaker.AddStoryEvent(Skills.Conversing, storyText, Relationship.SmallChange);
        }
    }
}
