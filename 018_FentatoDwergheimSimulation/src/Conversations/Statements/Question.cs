/*
 * Asks about a topic; a listener who knows strictly more about it than the speaker replies with an
 * answer, and every listener gets the shared conversation gains.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;

namespace Fentato.Dwergheim.Simulation.Conversations.Statements
{
    class Question : StatementAbout
    {
        public Question(Agent speaker, ThingId about) : base(speaker, about)
        {
            Sound = "InGame/Dwerg/dwergQuestion";
        }

        internal override void ConsumeBy(Agent consumer, Conversation conversation, AgentInteractable world)
        {
            // Strict comparison: a listener with equal knowledge gives no answer.
            if (consumer.GetKnowledge(about).Value > Speaker.GetKnowledge(about).Value)
            {
                conversation.Speak(new Answer(consumer, Speaker, about), world);
            }
            base.ConsumeBy(consumer, conversation, world);
        }

        internal override void AddSpeakerStoryEvent()
        {
            Speaker.AddStoryEvent(Skills.Conversing, "Asked a question " + Words.AboutClause(about), Relationship.TinyChange);
        }
    }
}
