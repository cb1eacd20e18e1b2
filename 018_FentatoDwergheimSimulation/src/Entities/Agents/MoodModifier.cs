using System;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Entities.Agents
{
    /// <summary>
    /// A lasting shift of mood with a cause (a death, a near-fatal need...). Size is added to the
    /// mood for as long as the modifier lasts; duration is in game minutes, at most MaxDuration so
    /// the seconds left fit a FixedPoint.
    /// </summary>
    internal class MoodModifier
    {
        /// <summary>
        /// A mood drop of this size or more leaves a lasting modifier of one point per
        /// LongTermFactor of the drop.
        /// </summary>
        internal static readonly FixedPoint LongTermFactor = FixedPoint.FromInt(16);

        private const int MaxDuration = 540;

        internal readonly ThingId Cause;
        internal readonly string Description;
        internal readonly FixedPoint Size;

        internal FixedPoint SecondsLeft { get; private set; }
        internal bool HasExpired => SecondsLeft <= FixedPoint.Zero;

        internal MoodModifier(ThingId cause, string description, FixedPoint size, int duration)
        {
            Cause = cause;
            Description = description;
            Size = size;
            SecondsLeft = FixedPoint.FromInt(Math.Min(duration, MaxDuration)) * DwergDateTime.Minute;
        }

        internal MoodModifier(MoodModifierState state)
        {
            Cause = state.Cause;
            Description = state.Description;
            Size = FixedPoint.FromRaw(state.Size);
            SecondsLeft = FixedPoint.FromRaw(state.SecondsLeft);
        }

        internal MoodModifierState State() => new MoodModifierState
        {
            Cause = Cause,
            Description = Description,
            Size = Size.RawValue,
            SecondsLeft = SecondsLeft.RawValue,
        };

        internal void Update(FixedPoint deltaSeconds)
        {
            SecondsLeft -= deltaSeconds;
        }

        internal MoodModifierDisplay DisplayModel() => new MoodModifierDisplay(Cause, Description, Size);
    }
}
