/*
 * Base of everything said in a conversation: holds the speaker and a sound path, applies the
 * listener's social gains in ConsumeBy, and defines equality as the same concrete type and the
 * same speaker.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;

namespace Fentato.Dwergheim.Simulation.Conversations
{
    internal class Statement
    {
        internal Agent Speaker { get; }
        public string Sound { get; protected set; }

        internal Statement(Agent speaker)
        {
            Speaker = speaker;
            Sound = "";
        }

        /// <summary>
        /// Subclasses apply their own reactions first and call this last, so every listener gets
        /// these social gains whatever the statement says.
        /// </summary>
        internal virtual void ConsumeBy(Agent consumer, Conversation conversation, AgentInteractable world)
        {
            consumer.State();
            consumer.SatiateSocial(Need.SmallSatisfy);
            consumer.GainSkill(Skills.Social, Skill.SmallGain, Skills.Social);
            consumer.ImproveSkillCharacteristics(Skills.Social, Characteristic.TinyGain);
            consumer.LearnKnowledge(Skills.Social, Knowledge.SmallGain);
        }

        internal virtual void AddSpeakerStoryEvent() { }

        public override bool Equals(object obj)
        {
            Statement s = obj as Statement;
            if (s == null) { return false; }
            if (this == s) { return true; }
            // Only type and speaker are compared, so two different statements of one type from one
            // speaker are equal; GetHashCode combines the same two values, keeping hashing
            // consistent.
            return GetType() == s.GetType() && Speaker == s.Speaker;
        }

        public override int GetHashCode()
        {
            return GetType().GetHashCode() ^ Speaker.GetHashCode();
        }
    }
}
