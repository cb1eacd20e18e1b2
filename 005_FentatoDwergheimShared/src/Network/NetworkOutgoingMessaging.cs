namespace Fentato.Dwergheim.Shared.Network
{
    /// <summary>
    /// Wraps an outgoing message, abstracted from any implementation
    /// </summary>
    public interface NetworkOutgoingMessaging
    {
        void Write(byte byteValue);
        void Write(int intValue);
        void Write(string stringValue);
        void Write(byte[] data);
    }
}
