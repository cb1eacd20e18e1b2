namespace Fentato.Threading
{
    /// <summary>
    /// Waiting on the current thread, so tests can replace real waiting.
    /// </summary>
    public interface Sleepy
    {
        void Sleep(int millisecondsTimeout);

        void SpinWait(int ticks);
    }
}
