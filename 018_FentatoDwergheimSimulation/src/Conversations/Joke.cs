/*
 * A joke about a topic, judged by each listener's taste in it. A listener who dislikes the topic
 * and accepts the speaker enjoys it and laughs, while one who likes the topic takes offence and
 * scowls. Listeners matching neither case get only the inherited handling.
 */
using Fentato.MathExtensions;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;

namespace Fentato.Dwergheim.Simulation.Conversations
{
    class Joke : StatementAbout
    {
        internal Joke(Agent speaker, ThingId about) : base(speaker, about)
        {
            Sound = "InGame/Dwerg/dwergJoke";
        }

        internal override void ConsumeBy(Agent consumer, Conversation conversation, AgentInteractable world)
        {
            if (consumer.Dislikes(about) && consumer.Likes(Speaker, Relationship.Accept))
            {
                consumer.ImproveRelationship(Speaker, Relationship.MediumChange, ThingId.Joked_Relationship);
                consumer.AdjustMoodForJokingWith(Speaker, conversation.IsPrivate);
                // The laugh is addressed back to the joker, with the same topic.
                conversation.Speak(new Laugh(consumer, Speaker, about), world);
            }
            else if (consumer.Likes(about))
            {
                // Offence scales with how far the listener's preference sits above Indifferent,
                // divided by 90, then capped at LargeChange; a lead of 45 gives 0.5 before the
                // cap.
                var dislike = (consumer.PreferenceFor(about) - Preference.Indifferent) / FixedPoint.FromInt(90);
                var change = FixedPoint.Min(dislike, Relationship.LargeChange);
                consumer.DeteriorateRelationship(Speaker, change, ThingId.Offended_Relationship);
                consumer.LowerMoodForBeingInsultedBy(Speaker, Mood.SmallChange, conversation.IsPrivate);
                conversation.Speak(new Scowl(consumer, Speaker, about), world);
            }
            base.ConsumeBy(consumer, conversation, world);
        }

        internal override void AddSpeakerStoryEvent()
        {
            Speaker.AddStoryEvent(ThingId.Talk, $"Cracked a joke {about.AboutClause()}", Relationship.MediumChange);
        }
    }
}
