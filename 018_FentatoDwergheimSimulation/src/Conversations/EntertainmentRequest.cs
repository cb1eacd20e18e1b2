/*
 * A question-sounding request that names a topic and a style, the style held in its own field. The
 * speaker story hook has an empty body, so making the request records nothing for the speaker.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;

namespace Fentato.Dwergheim.Simulation.Conversations
{
    class EntertainmentRequest : StatementAbout
    {
        readonly ThingId style;

        public EntertainmentRequest(Agent speaker, ThingId style, ThingId about) : base(speaker, about)
        {
            this.style = style;
            Sound = "InGame/Dwerg/dwergQuestion";
        }

        internal override void AddSpeakerStoryEvent()
        {
        }

        internal override void ConsumeBy(Agent consumer, Conversation conversation, AgentInteractable world)
        {
            if (consumer.EffectiveSkill(ThingId.Entertainer) > Skill.Average + Speaker.Aesthetics && consumer.GetKnowledge(about).Value > Knowledge.Rudimentary)
            {
                if (consumer.GetKnowledge(style).Value > Knowledge.Rudimentary)
                {
                }
            }
            // Every consumer reaches the inherited handling, whatever the checks above find.
            base.ConsumeBy(consumer, conversation, world);
        }
    }
}
