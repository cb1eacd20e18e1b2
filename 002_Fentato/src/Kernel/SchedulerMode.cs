/*
 * Two scheduler modes. Low latency is zero, which makes it the default value.
 */
namespace Fentato.Kernel
{
    public enum SchedulerMode : uint
    {
        SCHEDULER_MODE_LOW_LATENCY = 0,
        SCHEDULER_MODE_POWER_SAVING = 1,
    }
}
