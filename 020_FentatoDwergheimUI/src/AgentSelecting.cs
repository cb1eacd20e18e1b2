using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.UI
{
    /// <summary>
    /// Represents an interface for a view that allows users to browse agents.
    /// </summary>
    public interface AgentSelecting
    {
        /// <summary>
        /// Called whenever the user has selected the specified unit from the roster.
        /// </summary>
        /// <param name="agentId"></param>
        void SelectAgent(ThingId agentId);
    }
}
