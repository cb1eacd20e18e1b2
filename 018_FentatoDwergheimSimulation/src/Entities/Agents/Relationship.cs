/*
 * Records how one agent regards another as a fixed-point value that starts at Indifferent (90),
 * rises through Improve up to Values.Max and falls through Deteriorate down to zero. Each change
 * and its reason is logged in increase and decrease trackers that Update advances over time. The
 * other agent is held as a reference, by unique id and by name, so a relationship restored from
 * RelationshipState relinks to the matching agent in a list. It can still save and show a name
 * when no agent matches. DisplayModel reports the value as a signed percentage of half of Max
 * around Indifferent, next to the value of the counterpart relationship.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Entities.Agents
{
    internal class Relationship
    {
        internal static readonly FixedPoint Love = FixedPoint.FromInt(170);
        internal static readonly FixedPoint Admire = FixedPoint.FromInt(154);
        internal static readonly FixedPoint Like = FixedPoint.FromInt(138);
        internal static readonly FixedPoint Respect = FixedPoint.FromInt(122);
        internal static readonly FixedPoint Accept = FixedPoint.FromInt(106);

        internal static readonly FixedPoint Indifferent = FixedPoint.FromInt(90);

        internal static readonly FixedPoint Begrudge = FixedPoint.FromInt(74);
        internal static readonly FixedPoint Disrespect = FixedPoint.FromInt(58);
        internal static readonly FixedPoint Dislike = FixedPoint.FromInt(42);
        internal static readonly FixedPoint Detest = FixedPoint.FromInt(26);
        internal static readonly FixedPoint Hate = FixedPoint.FromInt(10);

        internal static readonly FixedPoint[] Positives = { Love, Admire, Like, Respect, Accept };

        internal static readonly FixedPoint[] Negatives = { Hate, Detest, Dislike, Disrespect, Begrudge };

        /// <summary>
        /// Each step is 32 times the one before, from 1/32400 up to 32768/32400 (about 1.01);
        /// Insult is twice MediumChange, about 0.063.
        /// </summary>
        internal static readonly FixedPoint TinyChange = FixedPoint.FromFloat((float)1 / 32400);
        internal static readonly FixedPoint SmallChange = TinyChange * FixedPoint.FromInt(32);
        internal static readonly FixedPoint MediumChange = SmallChange * FixedPoint.FromInt(32);
        internal static readonly FixedPoint LargeChange = MediumChange * FixedPoint.FromInt(32);
        internal static readonly FixedPoint Insult       = MediumChange * FixedPoint.FromInt(2);

        internal static readonly FixedPoint MoodChange = FixedPoint.FromFloat(0.06f);

        internal static readonly FixedPoint Max = FixedPoint.FromInt(180);

        /// <summary>
        /// Can be null after loading if no agent in the list has AgentUniqueId; State and
        /// DisplayModel then fall back to the stored name.
        /// </summary>
        internal Agent Agent;
        internal FixedPoint Value;
        internal RelationshipFlags Flags;

        internal readonly string AgentUniqueId;

        readonly string agentName;
        private readonly FeatureChange increase;
        private readonly FeatureChange decrease;

        public Relationship(Agent agent)
        {
            this.Agent = agent;
            AgentUniqueId = agent.UniqueId;
            this.agentName = agent.Name;
            this.Value = Indifferent;
            this.Flags = RelationshipFlags.None;
            this.increase = new FeatureChange(TinyChange);
            this.decrease = new FeatureChange(TinyChange);
        }

        internal Relationship(RelationshipState state, List<Agent> agents)
        {
            // A state without a unique id is matched by name instead, and First throws if no agent
            // has that name.
            if(string.IsNullOrEmpty(state.AgentUniqueId))
            {
                var agent = agents.First(a => a.Name == state.AgentName);
                AgentUniqueId = agent.UniqueId; // patch pre 0.8
            }
            else
            {
                AgentUniqueId = state.AgentUniqueId;
            }
            agentName = state.AgentName;
            Value = FixedPoint.FromRaw(state.Value);
            Flags = (RelationshipFlags) state.Flags;

            // If no agent has the id, Agent stays null.
            foreach(var a in agents)
            {
                if(a.UniqueId == AgentUniqueId)
                {
                    this.Agent = a;
                    break;
                }
            }

            this.increase = new FeatureChange(TinyChange);
            this.decrease = new FeatureChange(TinyChange);
        }

        internal RelationshipState State()
        {
            // The name comes from the live agent when there is one, so a renamed agent saves its
            // current name.
            return new RelationshipState()
            {
                AgentName = Agent?.Name ?? agentName,  // For pre-0.7.0 compatibility
                Value = Value.RawValue,
                Flags = (int)Flags,
                AgentUniqueId = AgentUniqueId
            };
        }

        internal void Update(FixedPoint deltaSeconds)
        {
            increase.Update(deltaSeconds);
            decrease.Update(deltaSeconds);
        }

        internal void Improve(FixedPoint gain)
        {
            Improve(gain, NeedThingId.Social);
        }

        internal void Improve(FixedPoint gain, ThingId reason)
        {
            // The gain is logged before clamping; the value is only capped at the top here, while
            // Deteriorate only caps it at zero.
            increase.UpdateForChange(gain, reason);
            Value += gain;
            if(Value > Values.Max)
            {
                Value = Values.Max;
            }
        }

        internal void Deteriorate(FixedPoint reduction)
        {
            Deteriorate(reduction, NeedThingId.Social);
        }

        internal void Deteriorate(FixedPoint reduction, ThingId reason)
        {
            decrease.UpdateForChange(reduction, reason);
            Value -= reduction;
            if(Value < FixedPoint.Zero)
            {
                Value = FixedPoint.Zero;
            }
        }

        internal RelationshipDisplay DisplayModel(Relationship relationshipFrom, bool isSelectable)
        {
            // Percent of half of Max away from Indifferent: Value 135 gives (135 - 90) / 90 * 100
            // = 50, Value 0 gives -100 and Value 180 gives +100.
            var half = Max / FixedPoint.FromInt(2);
            int display = (((Value - Indifferent) / half) * FixedPoint.FromInt(100)).IntValue;
            // A missing counterpart relationship shows "(?)"; otherwise its value gets the same
            // scaling with an explicit sign, such as "(+50)" or "(-20)". An absent agent is shown
            // with id 0.
            string fromValueDisplay = relationshipFrom == null ? "(?)" : "(" + ValueToString((((relationshipFrom.Value - Indifferent) / half) * FixedPoint.FromInt(100)).IntValue) + ")";
            return new RelationshipDisplay(Agent?.Name ?? agentName, Agent != null ? Agent.Id : 0, Description(), display, fromValueDisplay, increase.CurrentMagnitude, increase.CurrentReason, decrease.CurrentMagnitude, decrease.CurrentReason, isSelectable);
        }

        /// <summary>
        /// Positive bands are checked first from the strongest, then negative ones, so each name
        /// includes its bound; anything from 75 to 105 stays Indifferent.
        /// </summary>
        private string Description()
        {
            if(Value >= Love)
                return "Loved";
            if(Value >= Admire)
                return "Admired";
            if(Value >= Like)
                return "Liked";
            if(Value >= Respect)
                return "Respected";
            if(Value >= Accept)
                return "Accepted";
            if(Value <= Hate)
                return "Hated";
            if(Value <= Detest)
                return "Detested";
            if(Value <= Dislike)
                return "Disliked";
            if(Value <= Disrespect)
                return "Disrespected";
            if(Value <= Begrudge)
                return "Begrudged";
            return "Indifferent";
        }

        /// <summary>
        /// Positive numbers get an explicit "+", negatives a "-" before their magnitude, and zero
        /// has no sign.
        /// </summary>
        private string ValueToString(int value)
        {
            if(value == 0)
            {
                return "0";
            }
            if(value > 0)
            {
                return "+" + value;
            }
            return "-" + (-value);
        }
    }
}
