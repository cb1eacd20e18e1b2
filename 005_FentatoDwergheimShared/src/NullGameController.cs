/*
 * Implements GameControlling and JobCommandHandling with methods that do nothing, so ticks, job
 * commands and pause toggles are ignored.
 */
namespace Fentato.Dwergheim.Shared
{
    public class NullGameController : GameControlling, JobCommandHandling
    {
        public void AdvanceGameOneTick()
        {
        }

        public void HandleJobCommand(Models.JobCommand command)
        {
        }

        public void TogglePause()
        {
        }
    }
}
