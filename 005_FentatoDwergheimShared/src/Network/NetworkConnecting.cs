namespace Fentato.Dwergheim.Shared.Network
{
    /// <summary>
    /// A reference to the remote end of a connection.
    /// </summary>
    public interface NetworkConnecting
    {
        /// <summary>
        /// Moves through the states of NetworkConnectionStatus as the handshake goes on.
        /// </summary>
        NetworkConnectionStatus Status { get; }
        NetworkIncomingMessaging RemoteHailMessage { get; }
        float AverageRoundtripTime { get; }
        /// <summary>
        /// Accepts a pending connection; the hail message is sent back to the remote end.
        /// </summary>
        void Approve(NetworkOutgoingMessaging approvalHail);
        void Disconnect(string message);
    }
}
