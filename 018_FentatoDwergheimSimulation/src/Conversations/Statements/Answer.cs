/*
 * Answers a question about a thing. A listener who knows less than the speaker learns, warms to
 * the speaker and may gain passion for a subject the speaker likes. A listener who knows far more
 * and disrespects the speaker mocks back through conversation.Speak.
 */
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Conversations.Statements
{
    internal class Answer : StatementAbout
    {
        private readonly Agent questioner;

        public Answer(Agent agent, Agent questioner, ThingId about) : base(agent, about)
        {
            this.questioner = questioner;
            Sound = "InGame/Dwerg/dwergAnswer";
        }

        internal override void ConsumeBy(Agent consumer, Conversation conversation, AgentInteractable world)
        {
            var myKnowledge = Speaker.GetKnowledge(about);
            var theirKnowledge = consumer.GetKnowledge(about);
            // Example: a gap of 5, StudyGain 2 and teaching rate 0.5 give min(5, 2) * 0.5 = 1. A
            // zero rate gives no learning and no change in relationship.
            var gap = myKnowledge.Value - theirKnowledge.Value;
            var knowledgeGain = FixedPoint.Zero;
            if (gap > FixedPoint.Zero)
            {
                knowledgeGain = FixedPoint.Min(gap, Knowledge.StudyGain) * Speaker.TeachingRate();

                if (knowledgeGain > FixedPoint.Zero)
                {
                    consumer.LearnStudyKnowledge(about, knowledgeGain, ThingId.Education);
                    consumer.AddRelationship(Speaker);
                    consumer.ImproveRelationship(Speaker, knowledgeGain, ThingId.Kindness);

                    var preferenceValueOfTopic = Speaker.PreferenceFor(about);
                    // Passion comes only from a speaker who at least likes the topic: the amount
                    // over Like is scaled by the teaching rate and added to the gain.
                    if (preferenceValueOfTopic >= Preference.Like)
                    {
                        var passionValue = (preferenceValueOfTopic - Preference.Like) * Speaker.TeachingRate();
                        consumer.InspirePassionAbout(about, (passionValue + knowledgeGain), Speaker);
                    }
                }
            }
            else if (gap < FixedPoint.Zero && gap < -(Knowledge.Gap * FixedPoint.FromInt(2)) && consumer.Dislikes(Speaker, Relationship.Disrespect))
                conversation.Speak(new Mockery(consumer, Speaker, about), world);

            base.ConsumeBy(consumer, conversation, world);
        }

        internal override void AddSpeakerStoryEvent()
            => Speaker.AddStoryEvent(ThingId.Education, $@"Answered {questioner.Name}'s question {Words.AboutClause(about)}", Relationship.TinyChange);
    }
}
