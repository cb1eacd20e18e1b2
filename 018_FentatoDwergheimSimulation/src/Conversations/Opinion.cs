/*
 * Statement voicing the speaker's like or dislike of a topic, and the listener's reaction to it.
 * Agreement raises the listener's relationship with the speaker in proportion to the speaker's
 * Social skill and makes the listener voice its own opinion back; disagreement lowers it by the
 * inverse amount; if either side has no opinion the relationship is untouched. The topic is then
 * updated and the base listener effects applied.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Conversations
{
    internal class Opinion : StatementAbout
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
                    // A more socially skilled speaker does less harm: the change scales with
                    // Values.Max minus its Social skill, so a speaker at Values.Max causes none.
                    FixedPoint friendliness = Relationship.SmallChange * (Values.Max - Speaker.EffectiveSkill(Skills.Social));
                    consumer.DeteriorateRelationship(Speaker, friendliness, Memories.IDisagreed);
                }
                else if (consumer.Dislikes(about))
                {
                    // "we're friends!"
                    FixedPoint friendliness = Relationship.SmallChange * Speaker.EffectiveSkill(Skills.Social);
                    consumer.ImproveRelationship(Speaker, friendliness, Memories.IAgreed);
                    // The reply is a new Opinion spoken by the consumer; equality is by type,
                    // speaker and topic, so a repeat from the same consumer on the same topic
                    // compares equal to the earlier one.
                    conversation.AddIfNew(new Opinion(consumer, about), world);
                }
            }
            else if (Speaker.Likes(about))
            {
                if (consumer.Likes(about))
                {
                    // "we're friends!"
                    FixedPoint friendliness = Relationship.SmallChange * Speaker.EffectiveSkill(Skills.Social);
                    consumer.ImproveRelationship(Speaker, friendliness, Memories.IAgreed);
                    conversation.AddIfNew(new Opinion(consumer, about), world);
                }
                else if (consumer.Dislikes(about))
                {
                    FixedPoint friendliness = Relationship.SmallChange * (Values.Max - Speaker.EffectiveSkill(Skills.Social));
                    consumer.DeteriorateRelationship(Speaker, friendliness, Memories.IDisagreed);
                }
            }
            conversation.UpdateTopic(Speaker, about);
            base.ConsumeBy(consumer, conversation, world);
        }

        internal override void AddSpeakerStoryEvent()
        {
            string opinionPhrase = "indifference";
            // Likes is checked before Dislikes, and an agent with neither is reported as
            // indifferent.
            if (Speaker.Likes(about))
            {
                opinionPhrase = "a positive opinion";
            }
            else if (Speaker.Dislikes(about))
            {
                opinionPhrase = "a negative opinion";
            }
            Speaker.AddStoryEvent(Skills.Social, $"Expressed {opinionPhrase} {Words.AboutClause(about)}", Relationship.MediumChange);
        }
    }
}
