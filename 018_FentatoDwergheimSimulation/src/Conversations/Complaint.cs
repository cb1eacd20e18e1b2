/*
 * A speaker grumbles about a topic, and each listener reacts by how they regard the speaker. Those
 * who accept them answer with Sympathy, those who begrudge them think less of them, and the
 * inherited handling runs afterwards.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;

namespace Fentato.Dwergheim.Simulation.Conversations
{
    class Complaint : StatementAbout
    {
        internal Complaint(Agent speaker, ThingId about) : base(speaker, about) 
        {
            Sound = "InGame/Dwerg/dwergComplaining";
        }

        internal override void ConsumeBy(Agent consumer, Conversation conversation, AgentInteractable world)
        {
            if (consumer.Likes(Speaker, Relationship.Accept))
            {
                conversation.Speak(new Sympathy(consumer, Speaker, about), world);
            }
            else if (consumer.Dislikes(Speaker, Relationship.Begrudge))
            {
                consumer.DeteriorateRelationship(Speaker, Relationship.SmallChange, ThingId.Complained_Relationship);
                // Checked after the drop above, so the complaint itself can push a begrudging
                // listener into Dislike and make them mock the speaker.
                if (consumer.Dislikes(Speaker, Relationship.Dislike))
                {
                    conversation.Speak(new Mockery(consumer, Speaker, about), world);
                }
            }
            base.ConsumeBy(consumer, conversation, world);
        }

        internal override void AddSpeakerStoryEvent()
        {
            Speaker.AddStoryEvent(ThingId.Talk, $"Complained {about.AboutClause()}", Relationship.SmallChange);
        }
    }
}
