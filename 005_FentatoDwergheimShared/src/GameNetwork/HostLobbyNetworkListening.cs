/*
 * Callback through which a host lobby hands its listener a list of client endpoints, each holding
 * an address and a port.
 */
using System.Collections.Generic;
using System.Net;

namespace Fentato.Dwergheim.Shared.GameNetwork
{
    public interface HostLobbyNetworkListening
    {
        void ClientsChanged(List<IPEndPoint> clientEndpoints);
    }
}
