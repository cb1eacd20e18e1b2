/*
 * Tracks one kind of settler need as a value that climbs at a fixed rate per simulated second up
 * to Max, then feeds a second, extreme value that climbs toward a death value. Each instance
 * copies its rates, death value, terminal description and job factory from the static Templates
 * table by need id. Update advances the value and hands the time spent past Max to
 * CreateSatisfactionJobForValue. That method grows the extreme value and creates, keeps, replaces
 * or gives up on a job meant to satisfy the need. Satisfy and Satiate lower both values, and State
 * and the NeedState constructor round-trip them as raw fixed-point numbers.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.Dwergheim.Simulation.Jobs;
using Fentato.Dwergheim.Simulation.Jobs.JobFactories;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Entities.Agents
{
    internal class Need
    {
        internal static readonly FixedPoint TinySatisfy = FixedPoint.FromFloat(0.9f);
        internal static readonly FixedPoint SmallSatisfy = FixedPoint.FromFloat(1.8f);

        /// <summary>
        /// The share of a full rest need a settler starts a day with; a new settler's rest need
        /// lies between it and twice it.
        /// </summary>
        internal const float Baseline = 0.5f;

        internal static readonly FixedPoint MoodImprovement = FixedPoint.FromFloat(2.422f);
        internal static readonly FixedPoint ComplaintSignificanceFactor = FixedPoint.FromFloat(2f / 24f); // when an agent fails a needs job or something, the magnitude of the need value is turned into a change in attitude times the agents Emotionality and this value
        #region Rates
        /// <summary>
        /// Rates are in need units per second, since Update multiplies them by deltaSeconds; at
        /// ThirstRate (3/16) a need climbs from 0 to Max (180) in 960 seconds, and at HungerRate
        /// (3/32) in 1920.
        /// </summary>
        internal static readonly FixedPoint HungerRate = FixedPoint.FromFloat(3f / 32f);
        internal static readonly FixedPoint ThirstRate = FixedPoint.FromFloat(3f / 16f);
        internal static readonly FixedPoint SocialRate = FixedPoint.FromFloat(3f / 96f);
        internal static readonly FixedPoint SleepRate = FixedPoint.FromFloat(3f / 64f);
        /// <summary>
        /// A zero rate means Update never raises the value by itself.
        /// </summary>
        internal static readonly FixedPoint JoyRate = FixedPoint.FromFloat(0f);
        #endregion
        #region Values
        /// <summary>
        /// Named levels in steps of 16 from 10 to 170, ending at Max (180), where the value stops
        /// and the extreme value starts to grow.
        /// </summary>
        internal static readonly FixedPoint Quenched = FixedPoint.FromInt(10);
        internal static readonly FixedPoint Satisfied = FixedPoint.FromInt(26);
        internal static readonly FixedPoint Gratified = FixedPoint.FromInt(42);
        internal static readonly FixedPoint Appeased = FixedPoint.FromInt(58);
        internal static readonly FixedPoint Unnecessary = FixedPoint.FromInt(74);
        internal static readonly FixedPoint Normal = FixedPoint.FromInt(90);
        internal static readonly FixedPoint Wanted = FixedPoint.FromInt(106);
        internal static readonly FixedPoint Needed = FixedPoint.FromInt(122);
        internal static readonly FixedPoint Required = FixedPoint.FromInt(138);
        internal static readonly FixedPoint Imperative = FixedPoint.FromInt(154);
        internal static readonly FixedPoint Desperate = FixedPoint.FromInt(170);
        internal static readonly FixedPoint Max = FixedPoint.FromInt(180);
        #endregion
        /// <summary>
        /// MoodModifier only turns the extreme value into a penalty once it exceeds this.
        /// </summary>
        internal static readonly FixedPoint ExtremeValueDistressThreshold = FixedPoint.FromInt(8);
        internal static readonly ThingId[] All =
        {
            NeedThingId.Food,
            NeedThingId.Drink,
            NeedThingId.Comfort,
            NeedThingId.Sleep,
            NeedThingId.Health,
            NeedThingId.Social,
            NeedThingId.Entertainment,
        };

        /// <summary>
        /// Static readonly fields are initialized in textual order, so this table must stay below
        /// the rate fields it reads, or it would capture zero rates. The arguments are rate,
        /// extreme rate, death value, terminal description and job factory; Drink dies at 900
        /// extreme units, which at its 3/16 extreme rate takes 4800 seconds spent at Max.
        /// </summary>
        static readonly Dictionary<ThingId, Need> Templates = new Dictionary<ThingId, Need>()
        {
            {NeedThingId.Food, new Need(FixedPoint.FromFloat(0), FixedPoint.FromFloat(0.001f), FixedPoint.MaxValue, "internal organ failure", new EatJobFactory())},
            {NeedThingId.Drink, new Need(ThirstRate, ThirstRate, FixedPoint.FromInt(15 * 60), "dehydration", new DrinkJobFactory())},
            {NeedThingId.Comfort, new Need(HungerRate, HungerRate, FixedPoint.FromInt(45 * 60), "starvation", new EatJobFactory())},
            {NeedThingId.Sleep, new SleepNeed()},
            {NeedThingId.Health, new Need(FixedPoint.FromFloat(0), FixedPoint.FromFloat(0.001f), FixedPoint.MaxValue, "disease", new EatJobFactory())},
            {NeedThingId.Social, new Need(SocialRate, SocialRate, FixedPoint.MaxValue, "suicide", new ConverseJobFactory())},
            {NeedThingId.Entertainment, new Need(JoyRate, FixedPoint.FromFloat(0.001f), FixedPoint.MaxValue, "suicide", new SeakEntertainmentJobFactory())},
        };

        internal readonly ThingId Id;
        protected readonly FixedPoint rate;

        private readonly JobCreating jobFactory;
        private readonly FixedPoint extremeRate;
        private readonly FixedPoint deathValue;
        private readonly FeatureChange increase;
        private readonly FeatureChange decrease;
        internal readonly string TerminalDescription;

        private FixedPoint value;
        private FixedPoint extremeValue;

        internal Workable SatisfactionJob {get; private set;}

        internal FixedPoint Value => value;

        /// <summary>
        /// Both conditions are needed because the extreme value only rises while the value sits at
        /// Max.
        /// </summary>
        internal bool IsTerminal => value >= Max && extremeValue >= deathValue;
        /// <summary>
        /// True once the extreme value is within one daylight duration's worth of growth at
        /// extremeRate of the death value.
        /// </summary>
        internal bool IsLifeThreatening => value >= Max && extremeValue >= deathValue - DwergDateTime.DaylightDuration * extremeRate;

        /// <summary>
        /// A fresh need starts at Normal (90) with no extreme value.
        /// </summary>
        internal Need(ThingId needId) : this(needId, Normal)
        {
        }

        internal Need(ThingId needId, FixedPoint value) : this(needId, value, FixedPoint.Zero)
        {
        }

        internal Need(NeedState state) : this(state.Id, FixedPoint.FromRaw(state.Value), FixedPoint.FromRaw(state.ExtremeValue))
        {
        }

        /// <summary>
        /// Reads the Templates entry for the id, so an id missing from the table throws from the
        /// dictionary indexer; only instances built here get an Id and change trackers, the
        /// template instances themselves do not.
        /// </summary>
        protected Need(ThingId needId, FixedPoint value, FixedPoint extremeValue) : this(Templates[needId].rate, Templates[needId].extremeRate, Templates[needId].deathValue, Templates[needId].TerminalDescription, Templates[needId].jobFactory) 
        {
            this.Id = needId;
            this.value = value;
            this.extremeValue = extremeValue;
            this.increase = new FeatureChange(TinySatisfy);
            this.decrease = new FeatureChange(TinySatisfy);
        }

        /// <summary>
        /// Set when a satisfaction job fails; while it holds a reason no new job is created, until
        /// AllowSatisfactionJobFor is called with that same reason.
        /// </summary>
        private Provision isUnableToSatisfyReason = Provision.Nothing;

        protected Need(FixedPoint rate, FixedPoint extremeRate, FixedPoint deathValue, string terminalDescription, JobCreating jobFactory)
        {
            this.rate = rate;
            this.extremeRate = extremeRate;
            this.deathValue = deathValue;
            this.TerminalDescription = terminalDescription;
            this.jobFactory = jobFactory;
        }

        internal void ClearSatisfactionJob()
        {
            SatisfactionJob = null;
        }

        internal NeedState State()
        {
            return new NeedState {Id = Id, Value = value.RawValue, ExtremeValue = extremeValue.RawValue};
        }

        internal virtual void Update(string tribeId, FixedPoint deltaSeconds, ActivityInteractable world)
        {
            var adjustment = rate * deltaSeconds;
            value = value + adjustment;
            if(value >= Max)
            {
                // On overshoot deltaSeconds is cut to the time spent past Max, so the extreme
                // value only grows for that part of the step: at rate 3/16, value 179 and a
                // 16-second step, the value reaches 182 and the 2-unit overshoot becomes about
                // 10.7 seconds. If the value was already at Max, the whole step counts.
                adjustment = value - Max;
                deltaSeconds = adjustment / rate;
                value = Max;
            }

            // Called every step: at Max it grows the extreme value and manages the job, below Max
            // it only drops a job that has finished.
            CreateSatisfactionJobForValue(Max, tribeId, deltaSeconds, world);

            increase.Update(deltaSeconds);
            decrease.Update(deltaSeconds);
        }

        internal FixedPoint MoodModifier()
        {
            var moodMod = FixedPoint.Zero;
            // Beyond the threshold the penalty grows with the extreme value, capped at Max, so
            // extremeValue 50 gives -42; a nearly met need gives a bonus instead, so value 3 gives
            // +7 against Quenched (10).
            if(value >= Max && extremeValue > ExtremeValueDistressThreshold)
            {
                moodMod = -FixedPoint.Min(Max, extremeValue - ExtremeValueDistressThreshold);
            }
            else if(value < Quenched)
            {
                moodMod = Quenched - value;
            }
            return moodMod;
        }

        protected void CreateSatisfactionJobForValue(FixedPoint maxValue, string tribeId, FixedPoint deltaSeconds, ActivityInteractable world)
        {
            if(value >= maxValue)
            {
                // The cap check is done in floats; on reaching deathValue the extreme value is
                // pinned to it exactly, which is what IsTerminal tests for.
                var adjustment = extremeRate * deltaSeconds;
                if(extremeValue.FloatValue + adjustment.FloatValue >= deathValue.FloatValue)
                {
                    extremeValue = deathValue;
                }
                else
                {
                    extremeValue = extremeValue + adjustment;
                }
                if(isUnableToSatisfyReason == Provision.Nothing)
                {
                    if(SatisfactionJob == null)
                    {
                        CreateSatisfactionJob(tribeId, world);
                    }
                    else if(SatisfactionJob.IsComplete && !SatisfactionJob.DidSucceed)
                    {
                        // A failed job is remembered by its fail reason and dropped; returning
                        // here leaves the need without a job until AllowSatisfactionJobFor clears
                        // that reason.
                        isUnableToSatisfyReason = SatisfactionJob.FailReason;
                        SatisfactionJob = null;
                        return;
                    }
                    else
                    {
                        // Priority follows the extreme value, capped at 175, as in
                        // CreateSatisfactionJob; an outdated job that has not progressed is
                        // replaced so its priority rises with urgency, while one already underway
                        // is kept.
                        int priority;
                        if(extremeValue > FixedPoint.FromInt(175))
                            priority = 175;
                        else
                            priority = extremeValue.IntValue;
                        if(SatisfactionJob.Priority != priority && !SatisfactionJob.HasProgressed)
                        {
                            CreateSatisfactionJob(tribeId, world);
                        }
                    }
                }
            }
            else if(SatisfactionJob != null && SatisfactionJob.IsComplete)
            {
                // Below the limit a finished job, whether it succeeded or not, is dropped so the
                // next climb to the limit starts a new one.
                SatisfactionJob = null;
            }
        }

        /// <summary>
        /// Only lifts the block if the given reason is the one recorded, so an unrelated provision
        /// does not re-enable jobs.
        /// </summary>
        internal void AllowSatisfactionJobFor(Provision failReason)
        {
            if(isUnableToSatisfyReason == failReason)
            {
                isUnableToSatisfyReason = Provision.Nothing;
            }
        }

        internal Workable CreateSatisfactionJob(string tribeId, ActivityInteractable world)
        {
            var planner = new JobGroup(tribeId,  UserToolId.Hand);
            int priority;
            if(extremeValue > FixedPoint.FromInt(175))
                priority = 175;
            else
                priority = extremeValue.IntValue;
            // The new job replaces any earlier one in SatisfactionJob; extremeValue 200 gives
            // priority 175 and extremeValue 0 gives 0.
            SatisfactionJob = jobFactory.MakeJob(planner, Location.Anywhere, priority, world);
            return SatisfactionJob;
        }

        internal void Satisfy(ThingId reason)
        {
            // The whole current value is recorded as the increase before both values are zeroed,
            // and the job is dropped since the need is met.
            increase.UpdateForChange(value, reason);
            value = FixedPoint.Zero;
            extremeValue = FixedPoint.Zero;
            SatisfactionJob = null;
        }

        internal void Satiate(FixedPoint amount, ThingId reason)
        {
            this.increase.UpdateForChange(amount, reason);
            // The same amount comes off the value and the extreme value, each clamped at zero; the
            // job is only dropped when the value itself reaches zero, so a partial satiation keeps
            // the job running.
            value = value - amount;
            if(value <= FixedPoint.Zero)
            {
                value = FixedPoint.Zero;
                SatisfactionJob = null;
            }
            extremeValue = extremeValue - amount;
            if(extremeValue < FixedPoint.Zero)
            {
                extremeValue = FixedPoint.Zero;
            }
        }

        internal BarValues DisplayModel()
        {
            // The bar shows how much of the need is met as 1 - value/Max, truncated to hundredths:
            // value 60 gives 33.3 percent, truncated to 33, so 0.67.
            return new BarValues(1f - (int)((value / Need.Max).FloatValue * 100f) / 100f, increase.CurrentMagnitude, increase.CurrentReason, decrease.CurrentMagnitude, decrease.CurrentReason);
        }
    }
}
