/*
 * Statement asking about a topic; a listener that knows more about it than the speaker replies
 * with an Answer in the same conversation before the base listener effects apply.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;

namespace Fentato.Dwergheim.Simulation.Conversations
{
    internal class Question : StatementAbout
    {
        public Question(Agent speaker, ThingId about) : base(speaker, about)
        {
            Sound = "InGame/Dwerg/dwergQuestion";
        }

        internal override void ConsumeBy(Agent consumer, Conversation conversation, AgentInteractable world)
        {
            // Strictly greater knowledge is required, so an equally informed listener stays
            // silent.
            if (consumer.GetKnowledge(about).Value > Speaker.GetKnowledge(about).Value)
            {
                // fullfills Answer contract: listener knows more about topic than speaker
                conversation.Speak(new Answer(consumer, Speaker, about), world);
            }
            base.ConsumeBy(consumer, conversation, world);
        }

        internal override void AddSpeakerStoryEvent()
        {
            Speaker.AddStoryEvent(Skills.Social, $"Asked a question {Words.AboutClause(about)}", Relationship.TinyChange);
        }
    }
}
