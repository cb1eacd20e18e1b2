/*
 * Declares one entry point for handing a JobCommand to an implementation.
 */
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Shared
{
	public interface JobCommandHandling
    {
	    void HandleJobCommand(JobCommand command);
    }
}
