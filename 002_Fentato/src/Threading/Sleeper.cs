/*
 * Forwards sleeping and spin-waiting to System.Threading.Thread behind the Sleepy interface.
 */
using System.Threading;

namespace Fentato.Threading
{
    public class Sleeper
        : Sleepy
    {
        public void Sleep(int millisecondsTimeout) => Thread.Sleep(millisecondsTimeout);

        public void SpinWait(int ticks) => Thread.SpinWait(ticks);
    }
}
