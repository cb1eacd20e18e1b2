/*
 * Opens a conversation about a topic. A listener who dislikes the topic cools toward the speaker
 * and answers with their own opinion. Otherwise, if the conversation has no topic yet, the topic
 * is set, and the listener may give an opinion and ask a question.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;

namespace Fentato.Dwergheim.Simulation.Conversations.Statements
{
    class Opener : StatementAbout
    {
        public Opener(Agent speaker, ThingId about) : base(speaker, about)
        {
            Sound = "InGame/Dwerg/dwergQuestion";
        }

        internal override void ConsumeBy(Agent consumer, Conversation conversation, AgentInteractable world)
        {
            if (consumer.Dislikes(about))
            {
                // The penalty shrinks as the speaker's conversing skill rises: it is SmallChange
                // times (Values.Max minus skill), so a speaker at Values.Max costs nothing.
                consumer.DeteriorateRelationship(Speaker,
                    Relationship.SmallChange * (Values.Max - Speaker.EffectiveSkill(Skills.Conversing)),
                    Topics.Opinions);
                conversation.Speak(new Opinion(consumer, about), world);
            }
            else if (conversation.Topic == null)
            {
                // Must come before the knowledge check below, which reads conversation.Topic; that
                // was null on entry to this branch.
                conversation.UpdateTopic(Speaker, about);
                if (consumer.Likes(about))
                {
                    conversation.Speak(new Opinion(consumer, about), world);
                }
                if (consumer.KnowledgeOf(about) < conversation.Topic.Knowledge.Value)
                {
                    conversation.Speak(new Question(consumer, about), world);
                }
            }
            base.ConsumeBy(consumer, conversation, world);
        }

        internal override void AddSpeakerStoryEvent()
        {
            Speaker.AddStoryEvent(Skills.Conversing, "Started talking " + Words.AboutClause(about), Relationship.TinyChange);
        }
    }
}
