/*
 * Statement asking one named agent to do a tool action at a location; only that agent acts on it,
 * while every listener, that agent included, receives the base effects.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;

namespace Fentato.Dwergheim.Simulation.Conversations
{
    internal class Request : Statement
    {
        private readonly Agent requestee;
        private readonly UserToolId thingToDo;
        private readonly Location at;

        internal Request(Agent speaker, Agent requestee, UserToolId thingToDo, Location at) : base(speaker)
        {
            this.requestee = requestee;
            this.thingToDo = thingToDo;
            this.at = at;
            Sound = "InGame/Dwerg/dwergQuestion";
        }

        internal override void ConsumeBy(Agent consumer, Conversation conversation, AgentInteractable world)
        {
            if (consumer == requestee)
            {
                // The requestee is matched by reference, and the job is queued for it with
                // thingToDo at the location at.
                world.AddJobFor(requestee, thingToDo, at, 180);
            }
            base.ConsumeBy(consumer, conversation, world);
        }

        internal override void AddSpeakerStoryEvent()
        {
            Speaker.AddStoryEvent(Skills.Social, $"Asked {requestee.Name} to move", Relationship.TinyChange);
        }
    }
}
