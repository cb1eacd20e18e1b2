/*
 * Adds a topic to Statement and includes it in equality, so statements of one type from one
 * speaker are equal only when they share a topic.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;

namespace Fentato.Dwergheim.Simulation.Conversations
{
    // statements with a know about topic
    internal class StatementAbout : Statement
    {
        protected readonly ThingId about;

        public StatementAbout(Agent speaker, ThingId about) : base(speaker)
        {
            this.about = about;
        }

        public override bool Equals(object obj)
        {
            StatementAbout s = obj as StatementAbout;
            if (s == null) { return false; }
            if (this == s) { return true; }
            // The inherited type-and-speaker hash stays valid, since equal instances share type
            // and speaker.
            return GetType() == s.GetType() && Speaker == s.Speaker && about == s.about;
        }
    }
}
