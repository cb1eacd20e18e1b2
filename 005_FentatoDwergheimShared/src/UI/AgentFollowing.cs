/*
 * Camera control: follow one agent or stop, focus on an agent at once or not, or focus on a
 * location.
 */
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Shared.UI
{
    public interface AgentFollowing
    {
        void FollowAgent(ThingId agentId);
        void StopFollowing();
        void FocusOnAgent(ThingId agentId, bool instantly);
        void FocusOnLocation(Location location);
    }
}
