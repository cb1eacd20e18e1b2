/*
 * Keeps the list of active agent conversations and advances them each tick. Update steps every
 * conversation, gathers the finished ones in a scratch list, and removes them after the loop.
 * Converse sends a new conversation into the recipient's or initiator's existing one, or registers
 * it as its own entry. The participant cap can make an agent leave a full conversation so the new
 * one starts separately. The talking indicator is chosen from the conversation's hate and love
 * counts.
 */
using Fentato.Dwergheim.Generation;
using Fentato.Dwergheim.Shared;
using Fentato.MathExtensions;
using System;
using System.Collections.Generic;

namespace Fentato.Dwergheim.Simulation.Conversations
{
    internal class Communications
    {
        internal Communications()
        {
            conversations = new List<Conversation>();
            finishedConversations = new List<Conversation>();
        }

        /// <summary>
        /// Ignores dateTime in ConversationClips.
        /// </summary>
        /// <param name="deltaSeconds"></param>
        internal void Update(FixedPoint deltaSeconds, AgentInteractable world)
        {
            // Update
            foreach (var conversation in conversations)
            {
                conversation.Update(deltaSeconds, world);
                if (conversation.IsFinished)
                {
                    // Finished ones are only collected here, because removing from conversations
                    // inside this foreach would throw.
                    finishedConversations.Add(conversation);
                }
            }

            // Remove finished ones
            foreach (var finishedConversation in finishedConversations)
            {
                conversations.Remove(finishedConversation);
            }

            // The scratch list must be empty again before the next Update.
            finishedConversations.Clear();
        }

        internal bool IsConversing(Entities.Agents.Agent agent)
        {
            return ConversationInvolving(agent) != null;
        }

        internal void Converse(Entities.Agents.Agent initiator, Entities.Agents.Agent recipient, Conversation conversation, ActivityInteractable world)
        {
            // The recipient's conversation is checked before the initiator's, so the initiator is
            // routed into the recipient's conversation when both are in one.
            var recipientConversation = ConversationInvolving(recipient);
            if (recipientConversation != null)
            {
                JoinOrStartNew(recipient, initiator, conversation, recipientConversation, world);
                return;
            }

            var initiatorConversation = ConversationInvolving(initiator);
            if (initiatorConversation != null)
            {
                JoinOrStartNew(initiator, recipient, conversation, initiatorConversation, world);
                return;
            }

            // Neither agent is in a conversation, so the given conversation is registered
            // unchanged.
            this.conversations.Add(conversation);
        }

        internal void ConcludeConversations(AgentInteractable world)
        {
            foreach (var conversation in conversations)
            {
                conversation.CancelSounds();
            }

            // Runs one-second Updates until every conversation reports IsFinished; this ends only
            // if each one finishes after its sounds are cancelled.
            while(conversations.Count > 0)
            {
                this.Update(FixedPoint.One, world);
            }
        }

        internal void RemoveParticipantFromConversation(Entities.Agents.Agent agent, DwergDateTime dateTime)
        {
            // Does nothing when the agent is in no conversation.
            ConversationInvolving(agent)?.RemoveParticipantImmediately(agent, dateTime);
        }

        /// <summary>
        /// Returns the first matching conversation in list order, or null.
        /// </summary>
        private Conversation ConversationInvolving(Entities.Agents.Agent agent)
        {
            foreach (var conversation in conversations)
            {
                if (conversation.IsParticipant(agent))
                {
                    return conversation;
                }
            }

            return null;
        }

        private void JoinOrStartNew(Entities.Agents.Agent inConversation, Entities.Agents.Agent other, Conversation newConversation, Conversation existing, ActivityInteractable world)
        {
            // Once the existing conversation has 4 or more participants, the agent already in it
            // leaves, and newConversation is added on its own. Below that, the other agent joins
            // the existing one.
            if (existing.ParicipantCount >= MaxParticipants)
            {
                // They can't join that one, make their own.
                existing.RemoveParticipantImmediately(inConversation, world.DateTime);
                this.conversations.Add(newConversation);
            }
            else
            {
                existing.AddParticipant(other, newConversation, world);
            }
        }

        internal JobIndicatorId ConversationJobIndicatorId(Entities.Agents.Agent agent)
        {
            var conversation = ConversationInvolving(agent);
            if (conversation == null)
            {
                return JobIndicatorId.None;
            }

            var hates = conversation.HateCount();
            var loves = conversation.LoveCount();
            // A gap under 3 counts as neutral. For example, 5 hates and 3 loves give a gap of 2,
            // so Talking. 6 hates and 2 loves give 4, so TalkingDispleased.
            var diff = Math.Abs(hates - loves);
            if (diff < 3)
            {
                return JobIndicatorId.Talking;
            }
            else if (hates > loves)
            {
                return JobIndicatorId.TalkingDispleased;
            }
            else
            {
                return JobIndicatorId.TalkingHappy;
            }
        }

        // Don't think too hard about this, it's just to prevent infinite loop cases
        private static int MaxParticipants = 4;

        private List<Conversation> conversations;
        /// <summary>
        /// Used only inside Update as scratch storage.
        /// </summary>
        private List<Conversation> finishedConversations;
    }
}
