// Stand-in for Lidgren.Network (not the original library): the settings of one peer. Peers only
// talk to peers whose app identifier is the same.
using System;
using System.Net;

namespace Lidgren.Network
{
    public class NetPeerConfiguration
    {
        /// <summary>
        /// The address the socket binds to: LIDGREN_LOCAL_ADDRESS when set (so two peers on one
        /// machine can share a port on 127.0.0.1 and 127.0.0.2), else every local address.
        /// </summary>
        internal const string LocalAddressSetting = "LIDGREN_LOCAL_ADDRESS";

        internal readonly string AppIdentifier;
        internal readonly IPAddress LocalAddress;
        private NetIncomingMessageType enabledTypes;

        public bool AcceptIncomingConnections { get; set; }

        public int Port { get; set; }

        public int MaximumConnections { get; set; } = 32;

        public NetPeerConfiguration(string appIdentifier)
        {
            AppIdentifier = appIdentifier ?? throw new ArgumentNullException(nameof(appIdentifier));
            // Approval and unconnected data must be asked for; the other kinds arrive by default.
            enabledTypes = NetIncomingMessageType.StatusChanged | NetIncomingMessageType.Data
                           | NetIncomingMessageType.DiscoveryRequest | NetIncomingMessageType.DiscoveryResponse;
            var localAddress = Environment.GetEnvironmentVariable(LocalAddressSetting);
            LocalAddress = string.IsNullOrWhiteSpace(localAddress) ? IPAddress.Any : IPAddress.Parse(localAddress.Trim());
        }

        public void EnableMessageType(NetIncomingMessageType type) => enabledTypes |= type;

        internal bool IsMessageTypeEnabled(NetIncomingMessageType type) => (enabledTypes & type) == type;
    }
}
