/*
 * A statement that carries a second ThingId, style, alongside its topic; consuming it applies the
 * shared conversation gains from Statement.ConsumeBy, and it records no story event for its
 * speaker.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;

namespace Fentato.Dwergheim.Simulation.Conversations.Statements
{
    class EntertainmentRequest : StatementAbout
    {
        /// <summary>
        /// A second subject held apart from the topic; the inherited StatementAbout.Equals compares
        /// only type, speaker and topic, so two requests that differ only in style count as equal.
        /// </summary>
        readonly ThingId style;

        public EntertainmentRequest(Agent speaker, ThingId style, ThingId about)
            : base(speaker, about)
        {
            this.style = style;
            Sound = "InGame/Dwerg/dwergQuestion";
        }

        internal override void ConsumeBy(Agent consumer, Conversation conversation, AgentInteractable world)
        {
            if (consumer.EffectiveSkill(Skills.Entertaining) > Skill.Average +
                Speaker.Aesthetics && consumer.GetKnowledge(about).Value > Knowledge.Rudimentary &&
                consumer.GetKnowledge(style).Value > Knowledge.Rudimentary)
            {
            }
            base.ConsumeBy(consumer, conversation, world);
        }

        internal override void AddSpeakerStoryEvent()
        {
        }
    }
}
