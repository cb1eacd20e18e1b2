/*
 * Runs one multi-agent conversation as a turn loop driven by Update. Each statement is recorded in
 * a full history and copied into a pending queue for every other participant. Each tick lets every
 * agent consume one pending statement, and only when all pending queues are empty does an agent
 * choose something new to say, greet, introduce itself, say farewell or leave. Sound playback is
 * serialised by a countdown timer and a sound queue, and while sounds are queued no agent acts.
 * Statement classes call back into Speak from their ConsumeBy, so their replies re-enter the same
 * queues.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Conversations.Statements;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Conversations
{
    internal class Conversation
    {
        /// <summary>
        /// Caps the history length; once it is reached, FindSomethingToSay is skipped, so agents
        /// can only close out with farewells or leave.
        /// </summary>
        public const int MaxConversationLength = 250;

        /// <summary>
        /// Turn order for Update. The public constructor assigns the caller's list itself, not a
        /// copy. It can still hold agents already removed from participants until the next Update
        /// prunes them.
        /// </summary>
        private readonly List<Agent> orderedAgents = new List<Agent>();
        private readonly Queue<Statement> statements = new Queue<Statement>();
        /// <summary>
        /// Per-participant inbox keyed by agent name, holding statements by others that this agent
        /// has not consumed yet. An agent's queue is deleted on removal, so it receives nothing
        /// afterwards.
        /// </summary>
        private readonly Dictionary<string, Queue<Statement>> newStatements = new Dictionary<string, Queue<Statement>>();
        /// <summary>
        /// Statements spoken while another sound was still playing; they are played one at a time
        /// as soundTimer runs out.
        /// </summary>
        private readonly Queue<Statement> queuedSounds = new Queue<Statement>();
        private readonly Dictionary<string, Agent> participants;
        /// <summary>
        /// Seconds left on the sound currently playing; zero or below means the next sound may
        /// start.
        /// </summary>
        private FixedPoint soundTimer = FixedPoint.Zero;

        private Agent lastSpeaker;

        internal Topic Topic { get; private set; }

        internal bool IsPrivate => participants.Count == 2;
        /// <summary>
        /// The sound queue must drain too, so queued sounds still play after every participant has
        /// left.
        /// </summary>
        internal bool IsFinished => participants.Count == 0 && queuedSounds.Count == 0;
        internal int ParicipantCount => orderedAgents.Count;

        /// <summary>
        /// Names key the dictionaries, so participant names must be unique; ToDictionary throws on
        /// a repeated name.
        /// </summary>
        internal Conversation(List<Agent> participants) : this(participants.ToDictionary(a => a.Name))
            => orderedAgents = participants;

        private Conversation(Dictionary<string, Agent> participants)
        {
            this.participants = participants;
            foreach (var participant in participants.Keys)
                newStatements.Add(participant, new Queue<Statement>());
        }

        /// <summary>
        /// One tick. If sounds are queued, only the sound queue advances: once the timer has run
        /// out, the next sound plays and its returned length restarts the timer. Otherwise each
        /// agent takes one step in turn order, and agents that left during their step are pruned
        /// afterwards, because removing them inside the foreach would change the list being
        /// enumerated.
        /// </summary>
        internal void Update(FixedPoint deltaSeconds, AgentInteractable world)
        {
            if (soundTimer > FixedPoint.Zero)
                soundTimer -= deltaSeconds;

            if (queuedSounds.Count > 0)
            {
                if (soundTimer <= FixedPoint.Zero)
                {
                    var statement = queuedSounds.Dequeue();
                    soundTimer = statement.PlaySound(world);
                }
            }
            else
            {
                foreach (var agent in orderedAgents)
                    Update(agent, world);

                orderedAgents.RemoveAll(a => !participants.Keys.Contains(a.Name));
            }
        }
        internal void CancelSounds()
        {
            queuedSounds.Clear();
            soundTimer = FixedPoint.Zero;
        }

        /// <summary>
        /// The first call always sets the topic from this agent's knowledge. Later calls replace it
        /// only when about matches the current topic and this agent's knowledge value is higher. A
        /// different about is ignored, so once set the topic keeps its subject.
        /// </summary>
        internal void UpdateTopic(Agent agent, ThingId about)
        {
            if (Topic == null) { Topic = new Topic(agent.GetKnowledge(about)); return; }
            if (Topic.Id == about)
            {
                var knowledge = agent.GetKnowledge(about);
                if (knowledge.Value > Topic.Knowledge.Value)
                    Topic = new Topic(knowledge);
            }
        }

        /// <summary>
        /// One step for one agent. A pending statement is consumed first, at most one per step. The
        /// agent acts on its own only when nobody has anything pending: after A speaks to B and C,
        /// B and C consume it on the next tick while A waits. The order is to leave when alone,
        /// after its own farewell or when asleep; otherwise greet, then introduce itself, then find
        /// something to say, and finally say farewell.
        /// </summary>
        internal void Update(Agent agent, AgentInteractable world)
        {
            if (newStatements[agent.Name].Count > 0)
                newStatements[agent.Name].Dequeue().ConsumeBy(agent, this, world);
            else if (!AnyNewStatements())
            {
                if (participants.Count == 1 || HasSaidFarewell(agent) || agent.IsSleeping)
                    RemoveParticipant(agent, world.DateTime);
                else if (!HasGreeted(agent))
                    Speak(new Greeting(agent), world);
                else if (!IsKnownByEveryone(agent, out var unknown))
                    Speak(new Introduction(agent, unknown), world);
                else
                {
                    var something = statements.Count < MaxConversationLength
                        ? FindSomethingToSay(agent, participants.Values.Where(a => a != agent), world)
                        : null;
                    if (something != null)
                        Speak(something, world);
                    else if (!WasLastToSpeak(agent))
                        Speak(new Farewell(agent), world);
                }
            }
        }

        private bool WasLastToSpeak(Agent agent) => agent == lastSpeaker;

        /// <summary>
        /// Picks one statement toward a single listener, trying in fixed priority: compliment, then
        /// a feeling or a joke depending on mutual regard, then a complaint about a desperate need,
        /// then a topic opener, opinion, joke or question. Returns null when nothing applies.
        /// Repeat limits use CountOf and Has, which rely on Statement equality.
        /// </summary>
        internal Statement FindSomethingToSay(Agent agent, Agent other, AgentInteractable world)
        {
            if (agent.Likes(other, Relationship.Like) && agent.MoodValue > Mood.Normal &&
                other.MoodValue < Mood.Discontented && agent.Empathy - other.MoodValue > Mood.Terrible &&
                CountOf(new Compliment(agent, other)) < 2)
                return new Compliment(agent, other);

            if (agent.Likes(other, Relationship.Respect) && other.Likes(agent, Relationship.Respect))
            {
                // Feelings are shared only at mood extremes and at most three times; past that
                // limit the mutually disliked joke is tried instead.
                if (agent.MoodValue < Mood.Poor || agent.MoodValue > Mood.Fine)
                    if (CountOf(new Feeling(agent, other)) < 3)
                    {
                        // The speaker's mood changes as soon as a feeling is chosen, before it is
                        // spoken.
                        agent.AdjustMoodForExpressingFeelingTo(other, IsPrivate);
                        return new Feeling(agent, other);
                    }
                var thingId = agent.RandomMutuallyDislikedThing(other, world);
                if (thingId != ThingId.None && CountOf(new Joke(agent, thingId)) < 2)
                    return new Joke(agent, thingId);
            }
            else if (agent.Likes(other, Relationship.Accept) && other.Likes(agent, Relationship.Accept))
            {
                var thingId = agent.RandomDislikedThing(world);
                if (thingId != ThingId.None && CountOf(new Joke(agent, thingId)) < 2)
                    return new Joke(agent, thingId);
            }

            if (agent.HasDesperateNeed() && agent.Likes(other, Relationship.Indifferent) &&
                CountOf(new Complaint(agent, agent.FirstDesperateNeedId())) < 3)
                return agent.ComplainAbout(agent.FirstDesperateNeedId());

            if (Topic == null)
            {
                var about = agent.StartConversationTopic();
                if (about != ThingId.None)
                    return new Opener(agent, about);
            }
            else
            {
                // An agent gives at most one opinion per topic when it likes or dislikes it, but
                // holds back when it respects a listener who holds the opposite view.
                if (agent.Likes(Topic.Id) && !Has(new Opinion(agent, Topic.Id)))
                    if (!(agent.Likes(other, Relationship.Respect) && other.Dislikes(Topic.Id)))
                        return new Opinion(agent, Topic.Id);

                if (agent.Dislikes(Topic.Id) && !Has(new Opinion(agent, Topic.Id)))
                    if (!(agent.Likes(other, Relationship.Respect) && other.Likes(Topic.Id)))
                        return new Opinion(agent, Topic.Id);

                if (agent.Dislikes(Topic.Id) && !Has(new Joke(agent, Topic.Id)))
                    if (!(agent.Likes(other, Relationship.Respect) && other.Likes(Topic.Id)))
                        return new Joke(agent, Topic.Id);

                // Knowing more than the topic's recorded knowledge yields an opinion even if one
                // was already given.
                if (agent.KnowledgeOf(Topic.Id) > Topic.Knowledge.Value)
                    return new Opinion(agent, Topic.Id);

                // A question needs a social need above Appeased, liking for the topic, less
                // knowledge than the topic records, and question budget left.
                if (agent.SocialNeed > Need.Appeased && agent.Likes(Topic.Id)
                                                     && agent.KnowledgeOf(Topic.Id) < Topic.Knowledge.Value
                                                     && !HasSatisfiedInterestInTopic(agent))
                    return new Question(agent, Topic.Id);
            }
            return null;
        }

        /// <summary>
        /// The sound plays now if none is running and is queued otherwise; the statement enters the
        /// history and the inboxes either way.
        /// </summary>
        internal void Speak(Statement statement, ActivityInteractable world)
        {
            if (soundTimer <= FixedPoint.Zero)
                soundTimer = statement.PlaySound(world);
            else
                queuedSounds.Enqueue(statement);
            Add(statement);
        }

        /// <summary>
        /// Records the speaker's story event and appends the statement to the history. It is then
        /// copied into the inbox of every other current participant; the speaker gets no copy of
        /// its own statement.
        /// </summary>
        internal void Add(Statement statement)
        {
            statement.AddSpeakerStoryEvent();
            statements.Enqueue(statement);
            foreach (var agentName in newStatements.Keys.Where(agentName => agentName != statement.Speaker.Name))
                newStatements[agentName].Enqueue(statement);

            lastSpeaker = statement.Speaker;
        }

        internal void AddIfNew(Opinion statement, ActivityInteractable world)
        {
            if (!Has(statement))
                Speak(statement, world);
        }

        /// <summary>
        /// The guard checks orderedAgents only; the name then keys participants and newStatements,
        /// and Dictionary.Add throws on a name already present.
        /// </summary>
        internal void AddParticipant(Agent newParticipant)
        {
            if (!orderedAgents.Contains(newParticipant))
            {
                orderedAgents.Add(newParticipant);
                participants.Add(newParticipant.Name, newParticipant);
                newStatements.Add(newParticipant.Name, new Queue<Statement>());
            }
        }

        /// <summary>
        /// Adds the agent and replays the other conversation's whole history here. The first
        /// statement goes through Speak, so one sound plays; the rest go through Add silently. Each
        /// replayed statement fires its speaker's story event again and reaches every participant
        /// except its speaker, the newcomer included. lastSpeaker ends as the speaker of the last
        /// replayed statement.
        /// </summary>
        internal void AddParticipant(Agent newParticipant, Conversation fromConversation, ActivityInteractable world)
        {
            if (!orderedAgents.Contains(newParticipant))
            {
                AddParticipant(newParticipant);
                if (fromConversation.statements.Count > 0)
                {
                    Speak(fromConversation.statements.First(), world);
                    foreach (var statement in fromConversation.statements.Skip(1))
                        Add(statement);
                }
            }
        }

        internal bool Has(Statement statement) => statements.Contains(statement);
        internal int CountOf(Statement statement) => statements.Count(s => s.Equals(statement));

        /// <summary>
        /// Tallies hostile statement types in the history; LoveCount below does the same for
        /// friendly ones.
        /// </summary>
        internal int HateCount()
            => statements.OfType<Insult>().Count() +
               statements.OfType<Mockery>().Count() +
               statements.OfType<Scowl>().Count() +
               statements.OfType<Complaint>().Count() +
               statements.OfType<BlankGreeting>().Count();

        internal int LoveCount()
            => statements.OfType<Compliment>().Count() +
               statements.OfType<EntertainmentRequest>().Count() +
               statements.OfType<Feeling>().Count() +
               statements.OfType<Joke>().Count() +
               statements.OfType<Laugh>().Count() +
               statements.OfType<Sympathy>().Count() +
               statements.OfType<Thanks>().Count();

        internal int InsultCount(Agent aimedAt) => statements.OfType<Insult>().Count(i => i.Insultee == aimedAt);
        internal bool IsParticipant(Agent agent) => participants.ContainsKey(agent.Name);

        /// <summary>
        /// Unlike RemoveParticipant, this also drops the agent from orderedAgents at once, which
        /// must not happen while Update is enumerating that list.
        /// </summary>
        internal void RemoveParticipantImmediately(Agent agent, DwergDateTime dateTime)
        {
            RemoveParticipant(agent, dateTime);
            orderedAgents.Remove(agent);
        }

        /// <summary>
        /// Stops the agent receiving statements and stamps its last conversation time; turn order
        /// is pruned later by Update.
        /// </summary>
        internal void RemoveParticipant(Agent agent, DwergDateTime dateTime)
        {
            participants.Remove(agent.Name);
            newStatements.Remove(agent.Name);
            agent.LastConversationTime = dateTime;
        }

        /// <summary>
        /// Tries each other participant in enumeration order and returns the first statement found
        /// for any of them.
        /// </summary>
        private Statement FindSomethingToSay(Agent agent, IEnumerable<Agent> otherAgents, AgentInteractable world)
        {
            foreach (var other in otherAgents)
                if (FindSomethingToSay(agent, other, world) is var statement && statement != null)
                    return statement;

            return null;
        }

        /// <summary>
        /// A blank greeting by the agent also counts as having greeted.
        /// </summary>
        private bool HasGreeted(Agent agent)
            => Has(new Greeting(agent)) || statements.OfType<BlankGreeting>().Count(bg => bg.Speaker == agent) > 0;

        /// <summary>
        /// A relationship is needed in both directions; the first participant missing either one is
        /// returned.
        /// </summary>
        private bool IsKnownByEveryone(Agent agent, out Agent unknown)
        {
            var otherAgentNames = participants.Keys.Where(agentName => agentName != agent.Name);
            unknown = null;
            foreach (var otherAgentName in otherAgentNames)
                if (!participants[otherAgentName].HasRelationshipWith(agent) || !agent.HasRelationshipWith(participants[otherAgentName]))
                {
                    unknown = participants[otherAgentName];
                    return false;
                }
            return true;
        }

        private bool AnyNewStatements()
        {
            foreach (var queue in newStatements.Values)
                if (queue.Count > 0)
                    return true;
            return false;
        }

        private bool HasSaidFarewell(Agent agent) => statements.Contains(new Farewell(agent));

        private bool HasSatisfiedInterestInTopic(Agent agent)
        {
            // The question budget is the preference above Indifferent: a difference whose IntValue
            // is 2 allows two questions. At or below Indifferent the budget is zero or less, so
            // interest is already satisfied.
            var maxNumberOfTimesToTalkAboutSomething = (agent.PreferenceFor(Topic.Id) - Preference.Indifferent).IntValue;
            return CountOf(new Question(agent, Topic.Id)) >= maxNumberOfTimesToTalkAboutSomething;
        }
    }

    /// <summary>
    /// Wraps the Knowledge given by UpdateTopic. Id comes from it, and its Value is the bar that
    /// FindSomethingToSay compares each agent's knowledge against.
    /// </summary>
    internal class Topic
    {
        internal Models.ThingId Id => Knowledge.Id;
        internal readonly Knowledge Knowledge;

        internal Topic(Knowledge knowledge) => Knowledge = knowledge;
    }
}
