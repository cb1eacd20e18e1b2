/*
 * Implements Analysing with members that do nothing, so enabling it and sending events records
 * nothing.
 */
namespace Fentato.Dwergheim.Shared
{
    public class NullAnalytics : Analysing
    {
        public void Enable(string anonymousUserId)
        {
        }

        public void Disable()
        {
        }

        public void SendEvent(string eventCatagory, string eventAction, string eventLabel)
        {
        }

        public void SendEvent(string eventCatagory, string eventAction, string eventLabel, long eventValue)
        {
        }
    }
}
