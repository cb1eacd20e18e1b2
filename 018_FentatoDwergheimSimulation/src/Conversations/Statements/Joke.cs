/*
 * A joke about a topic, with an effect that depends on how each listener feels about that topic.
 * Those who dislike it and accept the speaker warm to them and laugh. Those who like it take
 * offence and scowl. Everyone else gets only the shared conversation gains.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Conversations.Statements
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
                consumer.ImproveRelationship(Speaker, Relationship.MediumChange, Topics.Joking);
                consumer.AdjustMoodForJokingWith(Speaker, conversation.IsPrivate);
                conversation.Speak(new Laugh(consumer, Speaker, about), world);
            }
            else if (consumer.Likes(about))
            {
                // Offence grows with how far the listener's preference sits above Indifferent.
                // That gap is divided by 90 and capped at LargeChange; for example, a gap of 45
                // gives 0.5 unless LargeChange is smaller.
                var amount = FixedPoint.Min((consumer.PreferenceFor(about) - Preference.Indifferent) / FixedPoint.FromInt(90), Relationship.LargeChange);
                consumer.DeteriorateRelationship(Speaker, amount, Topics.Jokes);
                consumer.LowerMoodForBeingInsultedBy(Speaker, Mood.SmallChange, conversation.IsPrivate);
                conversation.Speak(new Scowl(consumer, Speaker, about), world);
            }
            base.ConsumeBy(consumer, conversation, world);
        }

        internal override void AddSpeakerStoryEvent()
        {
            Speaker.AddStoryEvent(Skills.Conversing, "Cracked a joke " + Words.AboutClause(about), Relationship.MediumChange);
        }
    }
}
