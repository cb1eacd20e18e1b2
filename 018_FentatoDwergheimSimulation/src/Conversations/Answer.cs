/*
 * Reply from a speaker to a questioner about a topic. ConsumeBy compares the two agents' knowledge
 * of it. A listener who knows less learns, warms to the speaker and may share their passion. One
 * who knows far more and disdains the speaker mocks back. The inherited handling runs last in
 * every case.
 */
using System.Linq;
using Fentato.MathExtensions;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;

namespace Fentato.Dwergheim.Simulation.Conversations
{
    class Answer : StatementAbout
    {
        readonly Agent questioner;

        public Answer(Agent agent, Agent questioner, ThingId about) : base(agent, about) 
        {
            this.questioner = questioner;
            Sound = "InGame/Dwerg/dwergAnswer";
        }

        internal override void ConsumeBy(Agent consumer, Conversation conversation, AgentInteractable world)
        {
            var speakerKnowledge = Speaker.GetKnowledge(about);
            var consumerKnowledge = consumer.GetKnowledge(about);
            // A positive gap means the speaker knows more; for example a gap of 10, a StudyGain of
            // 4 and a teaching rate of 0.5 give a change of 2.
            var gap = speakerKnowledge.Value - consumerKnowledge.Value;

            var change = FixedPoint.Zero;
            if (gap > FixedPoint.Zero)
            {
                change = FixedPoint.Min(gap, Knowledge.StudyGain);
                change *= Speaker.TeachingRate();
                if (change > FixedPoint.Zero)
                {
                    consumer.LearnStudyKnowledge(about, change, ThingId.Talk);
                    consumer.AddRelationship(Speaker);
                    consumer.ImproveRelationship(Speaker, change, ThingId.Acquired_Relationship);
                    var preference = Speaker.PreferenceFor(about);
                    if (preference >= Preference.Like)
                    {
                        // Passion grows with how far the speaker's preference exceeds Like, scaled
                        // by the same teaching rate, plus the amount just learned.
                        var passionChange = (preference - Preference.Like) * Speaker.TeachingRate();
                        consumer.InspirePassionAbout(about, passionChange + change, Speaker);
                    }
                }
            }
            else if (gap < FixedPoint.Zero && gap < -Knowledge.Gap * FixedPoint.FromInt(2) && consumer.Dislikes(Speaker, Relationship.Disrespect))
            {
                // Reached only when the listener out-knows the speaker by more than twice
                // Knowledge.Gap and dislikes them at the Disrespect level.
                conversation.Speak(new Mockery(consumer, Speaker, about), world);
            }
            base.ConsumeBy(consumer, conversation, world);
        }

        internal override void AddSpeakerStoryEvent()
        {
            Speaker.AddStoryEvent(ThingId.Talk, $"Answered {questioner.Name}'s question {about.AboutClause()}", Relationship.TinyChange);
        }
    }
}
