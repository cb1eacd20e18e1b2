/*
 * Shares the speaker's like or dislike of a topic and lets each listener react. Agreement improves
 * the relationship in proportion to the speaker's conversing skill and adds the listener's own
 * matching opinion. Disagreement worsens it in proportion to how far that skill falls short of
 * Values.Max. A speaker with neither feeling changes no relationship. The conversation topic is
 * then updated and the shared conversation gains apply.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;

namespace Fentato.Dwergheim.Simulation.Conversations.Statements
{
    class Opinion : StatementAbout
    {
        public Opinion(Agent speaker, ThingId about) : base(speaker, about)
        {
            Sound = "InGame/Dwerg/dwergAnswer";
        }

        internal override void ConsumeBy(Agent consumer, Conversation conversation, AgentInteractable world)
        {
            if (Speaker.Dislikes(about))
            {
                if (consumer.Likes(about))
                {
                    // Disagreement costs SmallChange for each unit the speaker's conversing skill
                    // falls short of Values.Max, so a fully skilled speaker loses nothing.
                    consumer.DeteriorateRelationship(Speaker,
                        Relationship.SmallChange * (Values.Max - Speaker.EffectiveSkill(Skills.Conversing)),
                        Topics.Opinions);
                }
                else if (consumer.Dislikes(about))
                {
                    consumer.ImproveRelationship(Speaker, Relationship.SmallChange * Speaker.EffectiveSkill(Skills.Conversing), Topics.Agreement);
                    conversation.AddIfNew(new Opinion(consumer, about), world);
                }
            }
            else if (Speaker.Likes(about))
            {
                if (consumer.Likes(about))
                {
                    consumer.ImproveRelationship(Speaker, Relationship.SmallChange * Speaker.EffectiveSkill(Skills.Conversing), Topics.Agreement);
                    conversation.AddIfNew(new Opinion(consumer, about), world);
                }
                else if (consumer.Dislikes(about))
                {
                    consumer.DeteriorateRelationship(Speaker,
                        Relationship.SmallChange * (Values.Max - Speaker.EffectiveSkill(Skills.Conversing)),
                        Topics.Opinions);
                }
            }
            // Runs after every branch, including when the speaker is indifferent, so even a
            // neutral opinion passes its topic to UpdateTopic.
            conversation.UpdateTopic(Speaker, about);
            base.ConsumeBy(consumer, conversation, world);
        }

        internal override void AddSpeakerStoryEvent()
        {
            // Stays as indifference when the speaker neither likes nor dislikes the topic.
            string word = "indifference";
            if (Speaker.Likes(about))
            {
                word = "a positive opinion";
            }
            else if (Speaker.Dislikes(about))
            {
                word = "a negative opinion";
            }
            Speaker.AddStoryEvent(Skills.Conversing, "Expressed " + word + " " + Words.AboutClause(about), Relationship.MediumChange);
        }
    }
}
