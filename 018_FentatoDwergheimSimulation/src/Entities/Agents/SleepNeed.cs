/*
 * Sleep need whose job follows the night: each Update runs the base need logic, then, if no
 * satisfaction job exists and it is Night2, starts one aimed at half of Need.Max.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Jobs.JobFactories;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Entities.Agents;

internal class SleepNeed : Need
{
    internal SleepNeed()
        : base(
            Need.SleepRate,
            Need.SleepRate,
            FixedPoint.FromInt(2700),
            "sleep deprivation",
            new SleepJobFactory()
        )
    { }

    internal SleepNeed(FixedPoint value)
        : base(ThingId.SleepNeed, value, FixedPoint.Zero)
    { }

    internal SleepNeed(NeedState state): base(state) { }

    internal override void Update(string tribeId, FixedPoint deltaSeconds, ActivityInteractable world)
    {
        base.Update(tribeId, deltaSeconds, world);
        if (SatisfactionJob == null)
        {
            if (world.DateTime.GetTimeOfDay() == TimeOfDay.Night2)
            {
                CreateSatisfactionJobForValue(Need.Max / FixedPoint.Two, tribeId, deltaSeconds, world);
            }
        }
        else if (SatisfactionJob.HasProgressed && Value < Need.Max / FixedPoint.Two)
        {
            // Reached only for a job that has made progress while the value is still under half.
            // Outside Night2 it is cancelled; during Night2 it keeps running.
            if (world.DateTime.GetTimeOfDay() != TimeOfDay.Night2)
            {
                SatisfactionJob.Cancel(world);
            }
        }
    }
}
