/*
 * Runs an action once after a timeout unless Cancel is called first. The constructor immediately
 * starts a long-running task that polls the elapsed UTC time, waiting about a millisecond between
 * checks.
 */
using System;
using System.Threading.Tasks;

namespace Fentato.Threading.Tasks
{
    public class TimeoutTask
    {
        private readonly TimeSpan timeout;
        private readonly Action timeoutAction;
        private bool taskCancelled;

        public TimeoutTask(TimeSpan timeout, Action timeoutAction)
        {
            this.timeout = timeout;
            this.timeoutAction = timeoutAction;

            Task.Factory.StartNew(OnTimeout, TaskCreationOptions.LongRunning);
        }

        public void Cancel()
            => taskCancelled = true;

        private void OnTimeout()
        {
            var start = DateTime.UtcNow;

            while (!taskCancelled)
            {
                if ((DateTime.UtcNow - start) < timeout)
                {
                    Task.Delay(1).Wait();
                    continue;
                }

                // A null action is skipped, and returning here means the action runs at most once.
                timeoutAction?.Invoke();
                return;
            }
        }
    }
}
