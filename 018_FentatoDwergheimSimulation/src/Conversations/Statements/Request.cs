/*
 * Asks one agent to do a task at a location with a given priority. Only that agent reacts, and
 * only by taking the job when the request outranks their current job priority.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using System;

namespace Fentato.Dwergheim.Simulation.Conversations.Statements
{
    class Request : Statement
    {
        readonly Agent requestee;
        readonly UserToolId thingToDo;
        readonly Location at;
        readonly int priority;

        internal Request(Agent speaker, Agent requestee, UserToolId thingToDo, Location at, int priority)
            : base(speaker)
        {
            this.requestee = requestee;
            this.thingToDo = thingToDo;
            this.at = at;
            this.priority = priority;
            Sound = "InGame/Dwerg/dwergQuestion";
        }

        internal override void ConsumeBy(Agent consumer, Conversation conversation, AgentInteractable world)
        {
            if (consumer == requestee && requestee.JobPriority < priority)
            {
                // Priority is raised to at least 1 before the job is added. For example, a request
                // of priority 0 to an agent whose JobPriority is -1 passes the check above and is
                // added at priority 1.
                world.AddJobFor(requestee, thingToDo, at, Math.Max(1, priority));
            }
            base.ConsumeBy(consumer, conversation, world);
        }

        internal override void AddSpeakerStoryEvent()
        {
            Speaker.AddStoryEvent(Skills.Conversing, "Asked " + requestee.Name + " to move", Relationship.TinyChange);
        }
    }
}
