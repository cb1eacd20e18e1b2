namespace Fentato
{
    /// <summary>
    /// Usage analytics. Nothing is sent until Enable is called with the user's anonymous id.
    /// </summary>
    public interface Analysing
    {
        void Enable(string anonymousUserId);

        void Disable();

        void SendEvent(string eventCatagory, string eventAction, string eventLabel);

        void SendEvent(string eventCatagory, string eventAction, string eventLabel, long eventValue);
    }
}
