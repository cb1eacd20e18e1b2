/*
 * Ridicule of one agent about a topic. The mocked agent loses regard and mood and, if regard drops
 * below Disrespect, answers with an Insult; others get only the inherited handling. Equality also
 * compares the target, so two mockeries aimed at different agents differ.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;

namespace Fentato.Dwergheim.Simulation.Conversations
{
    class Mockery : StatementAbout
    {
        readonly Agent mockee;

        public Mockery(Agent speaker, Agent mockee, ThingId about) : base(speaker, about)
        {
            this.mockee = mockee;
            Sound = "InGame/Dwerg/dwergMocking";
        }

        internal override void ConsumeBy(Agent consumer, Conversation conversation, AgentInteractable world)
        {
            if (consumer == mockee)
            {
                consumer.DeteriorateRelationship(Speaker, Relationship.MediumChange, ThingId.Mocked_Relationship);
                consumer.LowerMoodForBeingInsultedBy(Speaker, Mood.MediumChange, conversation.IsPrivate);
                // Evaluated after the drop above, so this mockery can itself trigger the retort.
                if (consumer.RelationshipWith(Speaker).Value < Relationship.Disrespect)
                {
                    conversation.Speak(new Insult(consumer, Speaker), world);
                }
            }
            base.ConsumeBy(consumer, conversation, world);
        }

        internal override void AddSpeakerStoryEvent()
        {
            Speaker.AddStoryEvent(ThingId.Talk, $"Mocked {mockee.Name}{about.AboutClause()}", Relationship.Insult);
        }

        public override bool Equals(object obj)
        {
            return base.Equals(obj) && mockee == (obj as Mockery)?.mockee;
        }

        public override int GetHashCode()
        {
            // XOR with the target's hash keeps equal mockeries hashing equally, since equality
            // requires the same base and the same target.
            return base.GetHashCode() ^ mockee.GetHashCode();
        }
    }
}
