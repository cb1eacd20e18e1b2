/*
 * The base for everything said in a conversation. It holds the speaker and voice-line key and
 * gives each listener social, skill, characteristic and knowledge gains. It also plays the line at
 * the speaker's location and defines equality by runtime type and speaker. The overriding
 * ConsumeBy methods in these statements each call this base version last, after their own effects.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Conversations.Statements
{
    class Statement
    {
        internal Agent Speaker { get; }
        public string Sound { get; protected set; }

        internal Statement(Agent speaker)
        {
            Speaker = speaker;
            // Empty until a subclass constructor assigns its own line.
            Sound = "";
        }

        internal virtual void ConsumeBy(Agent consumer, Conversation conversation, AgentInteractable world)
        {
            consumer.SatiateSocial(Need.SmallSatisfy);
            consumer.GainSkill(Skills.Conversing, Skill.SmallGain, Skills.Conversing);
            consumer.ImproveSkillCharacteristics(Skills.Conversing, Characteristic.TinyGain);
            consumer.LearnKnowledge(Skills.Conversing, Knowledge.SmallGain);
        }

        internal virtual void AddSpeakerStoryEvent() { }

        internal virtual FixedPoint PlaySound(ActivityInteractable world)
        {
            // The length is fetched before playing and returned to the caller; an override that
            // skips playback returns its own duration instead, as Farewell returns zero.
            var duration = world.GetConversationSoundLength(Sound);
            world.PlaySound(Sound, Speaker.Location, Speaker.VoiceVolume, Speaker.VoicePitch);
            Log.Debug(Speaker.FirstName + ": " + GetType().Name, 512u);
            return duration;
        }

        public override bool Equals(object obj)
        {
            var statement = obj as Statement;
            if (statement == null)
            {
                return false;
            }
            if (this == statement)
            {
                return true;
            }
            return GetType() == statement.GetType()
                && Speaker == statement.Speaker;
        }

        public override int GetHashCode()
        {
            return GetType().GetHashCode() ^ Speaker.GetHashCode();
        }
    }
}
