/*
 * Adds pause toggling and single-tick stepping to job command handling.
 */
namespace Fentato.Dwergheim.Shared
{
	public interface GameControlling: JobCommandHandling
	{
		void TogglePause();
		void AdvanceGameOneTick();
	}
}
