/*
 * Adds a topic to a statement and makes equality also require the same topic. It keeps Statement's
 * hash of type and speaker, which equal statements still share.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;

namespace Fentato.Dwergheim.Simulation.Conversations.Statements
{
    class StatementAbout : Statement
    {
        /// <summary>
        /// The topic the statement concerns; subclasses read it directly.
        /// </summary>
        protected readonly ThingId about;

        public StatementAbout(Agent speaker, ThingId about) : base(speaker)
        {
            this.about = about;
        }

        public override bool Equals(object obj)
        {
            var statement = obj as StatementAbout;
            if (statement == null)
            {
                return false;
            }
            if (this == statement)
            {
                return true;
            }
            return GetType() == statement.GetType()
                && Speaker == statement.Speaker
                && about == statement.about;
        }
    }
}
