/*
 * Opens a topic. A listener who dislikes it grows bored with the speaker and voices an Opinion.
 * Otherwise, a conversation without a topic adopts this one; the listener may then give an Opinion
 * and, if they know less than the topic holds, ask a Question.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;

namespace Fentato.Dwergheim.Simulation.Conversations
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
                // A more skilled talker bores less: if Values.Max were 10 and Talk skill 7, the
                // drop would be 3 times SmallChange, and at full skill there is none.
                consumer.DeteriorateRelationship(Speaker, Relationship.SmallChange * (Values.Max - Speaker.EffectiveSkill(ThingId.Talk)), ThingId.Bored_Relationship);
                conversation.Speak(new Opinion(consumer, about), world);
            }
            else if (conversation.Topic == null)
            {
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
            Speaker.AddStoryEvent(ThingId.Talk, $"Started talking {about.AboutClause()}", Relationship.TinyChange);
        }
    }
}
