/*
 * A statement in which a dwerg talks about how they feel. The sound is chosen from the speaker's
 * mood at construction. Listeners that like the speaker at the Respect level take on some of that
 * mood through empathy. The speaker's story records the talk, naming the listener when one was
 * given.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Shared;

namespace Fentato.Dwergheim.Simulation.Conversations.Statements
{
    internal class Feeling : Statement
    {
        private readonly Agent listener;

        internal Feeling(Agent speaker)
            : this(speaker, null)
        {
        }

        internal Feeling(Agent speaker, Agent listener)
            : base(speaker)
        {
            // Mood is read once, here: at or below Discontented gives a complaint, at or above
            // Content a greeting, and anything between the two gives sympathy. Later mood changes
            // do not alter the sound.
            if (speaker.MoodValue <= Mood.Discontented)
            {
                Sound = "InGame/Dwerg/dwergComplaining";
            }
            else if (speaker.MoodValue >= Mood.Content)
            {
                Sound = "InGame/Dwerg/dwergGreeting";
            }
            else
            {
                Sound = "InGame/Dwerg/dwergSympathy";
            }

            this.listener = listener;
        }

        internal override void ConsumeBy(Agent consumer, Conversation conversation, AgentInteractable world)
        {
            // Only listeners whose liking passes the Respect threshold empathise, and whether the
            // conversation is private is passed on to the mood adjustment.
            if (consumer.Likes(Speaker, Relationship.Respect))
            {
                consumer.AdjustMoodForEmpathisingWith(Speaker, conversation.IsPrivate);
            }

            base.ConsumeBy(consumer, conversation, world);
        }

        internal override void AddSpeakerStoryEvent()
        {
            var message = "Talked about how " + Genders.NominitivePersonalPronoun(Speaker.Gender) + " " + Genders.BeingForm(Speaker.Gender) + " feeling";
            // The single-argument constructor leaves the listener null, so the message then ends
            // at "feeling".
            if (listener != null)
            {
                message += " with " + listener.Name;
            }

            Speaker.AddStoryEvent(ThingId.Talking, message, Relationship.MediumChange);
        }
    }
}
