/*
 * Thread states 1 to 6. Zero, the default value, has no member.
 */
namespace Fentato.Kernel
{
    public enum ThreadState : uint
    {
        ThreadRunning = 1,
        ThreadReady = 2,
        ThreadReceiving = 3,
        ThreadAsleep = 4,
        ThreadSuspended = 5,
        ThreadWaiting = 6,
    }
}
