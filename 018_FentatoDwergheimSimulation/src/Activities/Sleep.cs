/*
 * Reduces the performer's sleep need each tick until it reaches zero, then wakes the performer and
 * succeeds. Once more than three seconds have passed, it starts a looped snoring sound and keeps
 * its handle so that finishing or Reverse can stop it.
 */
using System;
using Fentato.Dwergheim.Simulation.AI;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Activities
{
    class Sleep : BaseActivity
    {
        internal static readonly FixedPoint OwnBedSleepFactor = FixedPoint.FromInt(2);
        internal static readonly FixedPoint AnyBedSleepFactor = FixedPoint.FromFloat(1.6667f);
        internal static readonly FixedPoint StrawPileSleepFactor = FixedPoint.FromFloat(1.333f);
        internal static readonly FixedPoint InsideSleepFactor = FixedPoint.FromInt(1);
        internal static readonly FixedPoint OutsideSleepFactor = FixedPoint.FromFloat(0.6667f);
        internal static readonly FixedPoint WetGroundSleepFactor = FixedPoint.FromFloat(0.333f);
        internal static readonly FixedPoint SleepRate = FixedPoint.FromFloat(1.333f);
        private static readonly FixedPoint StartSoundTime = FixedPoint.FromFloat(3f);

        private FixedPoint soundTimer;
        private IntPtr snoringSoundHandle = IntPtr.Zero;

        public override void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world) {
            soundTimer += deltaSeconds;
            if (soundTimer > StartSoundTime) {
                snoringSoundHandle = world.PlayLoopedSound("InGame/Dwerg/dwergSnoring", performer.Location);
                // Setting the timer to the minimum value keeps it below the threshold for the rest
                // of the run, so snoring starts once per run until Reset.
                soundTimer = FixedPoint.MinValue;
            }

            // Need falls by OutsideSleepFactor × SleepRate per second, about 0.6667 × 1.333 ≈
            // 0.889; one second of sleep lowers need by roughly 0.889.
            performer.Sleep(deltaSeconds * OutsideSleepFactor * SleepRate);
            if (performer.SleepNeed <= FixedPoint.Zero) {
                world.StopLoopedSound(snoringSoundHandle);
                snoringSoundHandle = IntPtr.Zero;
                performer.Wake();
                Succeeded();
            }
        }

        public override void Reset() {
            // Rewinding the timer lets snoring start again on the next run.
            soundTimer = FixedPoint.Zero;
            base.Reset();
        }

        public override void Reverse(Acting performer, ActivityInteractable world) {
            world.StopLoopedSound(snoringSoundHandle);
            snoringSoundHandle = IntPtr.Zero;
            performer.Wake();
            base.Reverse(performer, world);
        }
    }
}
