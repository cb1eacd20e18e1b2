namespace Fentato.Dwergheim.Shared.Network
{
    /// <summary>
    /// Connection handshake states; they normally advance in the order declared, ending at
    /// Disconnected.
    /// </summary>
    public enum NetworkConnectionStatus
    {
        /// <summary>
        /// No connection, initial state
        /// </summary>
        None,
        /// <summary>
        /// Connect has not yet been handled
        /// </summary>
        InitiatedConnect,
        /// <summary>
        /// Connect has been handled
        /// </summary>
        ReceivedInitiation,
        /// <summary>
        /// Connect has been handled, and ApproveConnection() has been called, but still awaiting RespondConnect()
        /// </summary>
        RespondedAwaitingApproval,
        /// <summary>
        /// RespondConnect has been called but not yet sent
        /// </summary>
        RespondedConnect,
        /// <summary>
        /// Normal connection state
        /// </summary>
        Connected,
        /// <summary>
        /// A disconnect is in progress; waiting for acknowledgement
        /// </summary>
        Disconnecting,
        /// <summary>
        /// Disconnected, or disconnecting with unknown remote
        /// </summary>
        Disconnected,
    }


}
