/*
 * A greeting that drives a short exchange. A listener either returns the greeting, answers coldly,
 * or, if it has already greeted back, moves on to another statement. Audible greetings are
 * rate-limited per speaker, so repeated greetings within half a day play no sound.
 */
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Conversations;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Conversations.Statements
{
    internal class Greeting : Statement
    {
        private readonly Agent to;
        /// <summary>
        /// Half of the daylight duration. PlaySound compares the time since the speaker's last
        /// conversation against this.
        /// </summary>
        private static readonly DwergTimeSpan MinTimeBetweenAudibleGreetings = new DwergTimeSpan(0, DwergDateTime.DaylightDuration / FixedPoint.FromInt(2));

        internal Greeting(Agent speaker)
            : this(speaker, null)
        {
        }

        internal Greeting(Agent speaker, Agent to)
            : base(speaker)
        {
            this.to = to;
            Sound = "InGame/Dwerg/dwergGreeting";
        }

        internal override void ConsumeBy(Agent consumer, Conversation conversation, AgentInteractable world)
        {
            // This is the consumer's would-be reply to the speaker. It is used both to test
            // whether that reply was already spoken and as the reply itself.
            var reply = new Greeting(consumer, Speaker);
            // When the greeting has already been returned, the consumer picks a new topic instead
            // of greeting again. This keeps two dwergs from greeting each other endlessly. A null
            // result means it stays silent.
            if (conversation.Has(reply))
            {
                var statement = conversation.FindSomethingToSay(consumer, Speaker, world);
                if (statement != null)
                {
                    conversation.Speak(statement, world);
                }
            }
            else
            {
                var relationship = consumer.RelationshipWith(Speaker).Value;
                // Both conditions must hold to refuse. The relationship must be below Disrespect,
                // and it must be no higher than the consumer's unmet social need (Need.Max minus
                // SocialNeed). A lonelier consumer therefore tolerates worse relationships before
                // refusing.
                if (relationship < Relationship.Disrespect && relationship <= (Need.Max - consumer.SocialNeed))
                {
                    // Don't want to chat
                    conversation.Speak(new BlankGreeting(consumer, Speaker), world);
                    // Refusing costs the consumer a small amount of relationship with the greeter.
                    consumer.DeteriorateRelationship(Speaker, Relationship.SmallChange, Models.ThingId.BeingImpolite);
                }
                else
                {
                    conversation.Speak(reply, world);
                }
            }

            base.ConsumeBy(consumer, conversation, world);
        }

        internal override void AddSpeakerStoryEvent()
        {
            // A null recipient, as from the single-argument constructor, is recorded as greeting
            // everyone.
            Speaker.AddStoryEvent(Models.ThingId.Talking, "Greeted " + (to?.Name ?? "everyone"), Relationship.TinyChange);
        }

        internal override FixedPoint PlaySound(ActivityInteractable world)
        {
            // The comparison is strict, so a gap exactly equal to the minimum stays silent. A zero
            // return means no sound is played.
            if (!(world.DateTime - Speaker.LastConversationTime > MinTimeBetweenAudibleGreetings))
            {
                Log.Debug(Speaker.FirstName + ": (Silent) " + this.GetType().Name.ToString(), 512u);
                return FixedPoint.Zero;
            }

            return base.PlaySound(world);
        }
    }
}
