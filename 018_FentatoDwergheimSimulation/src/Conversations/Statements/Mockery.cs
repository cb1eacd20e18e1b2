/*
 * Mocks one agent about a topic. The mocked agent loses relationship and mood toward the speaker,
 * and insults back if the relationship drops below disrespect. Other listeners get only the shared
 * conversation gains.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;

namespace Fentato.Dwergheim.Simulation.Conversations.Statements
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
                consumer.DeteriorateRelationship(Speaker, Relationship.MediumChange, Topics.Mocking);
                consumer.LowerMoodForBeingInsultedBy(Speaker, Mood.MediumChange, conversation.IsPrivate);
                if (consumer.RelationshipWith(Speaker).Value < Relationship.Disrespect)
                {
                    conversation.Speak(new Insult(consumer, Speaker), world);
                }
            }
            base.ConsumeBy(consumer, conversation, world);
        }

        internal override void AddSpeakerStoryEvent()
        {
            Speaker.AddStoryEvent(Skills.Conversing, "Mocked " + mockee.Name + " " + Words.AboutClause(about), Relationship.Insult);
        }

        public override bool Equals(object obj)
        {
            // Equal only when StatementAbout's checks of type, speaker and topic pass and the
            // mocked agent also matches, so mocking two agents about the same topic gives two
            // distinct statements.
            return base.Equals(obj)
                && mockee == (obj as Mockery)?.mockee;
        }

        public override int GetHashCode()
        {
            // Leaves the topic out of the hash; equal mockeries still hash alike because they
            // share type, speaker and mockee.
            return base.GetHashCode() ^ mockee.GetHashCode();
        }
    }
}
