/*
 * Tests the host and client lobby networkers by polling both on the test thread. Each test
 * installs a plain SynchronizationContext and sets LIDGREN_LOCAL_ADDRESS before creating and
 * setting up each side, so each side binds its own loopback address. It clears the variable
 * afterwards. RunUntil pumps both sides until a condition holds or ten seconds pass, and
 * ClientListener records the client callbacks that the conditions read. The second test takes the
 * client's lobby port first.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Fentato.Dwergheim.Network;
using Fentato.Dwergheim.Server;
using Fentato.Dwergheim.Shared.GameNetwork;
using Xunit;

namespace Fentato.Dwergheim.Network.Tests
{
    /// <summary>
    /// The LAN lobby over real UDP on loopback: the host binds 127.0.0.1 and the client 127.0.0.2,
    /// both on the same lobby port, as two machines would.
    /// </summary>
    public class LobbyTests
    {
        /// <summary>
        /// Both sides use this same lobby port, each on its own loopback address.
        /// </summary>
        private const int LobbyPort = 47398;
        private const int GamePort = 47399;

        [Fact]
        public void ClientFindsHostJoinsAndBothLearnTheOthersPeerId()
        {
            // The current context is saved and put back in finally, so the plain one installed
            // next does not outlive the test.
            var previousContext = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            var network = new NetworkFactory("Fentato.Dwergheim.Tests");
            var clientListener = new ClientListener();
            Environment.SetEnvironmentVariable("LIDGREN_LOCAL_ADDRESS", "127.0.0.1");
            // The host's description is the single byte 7, which discovery must deliver unchanged.
            var host = new HostLobbyNetworker(network, LobbyPort, GamePort, "host-peer", new byte[] { 7 }, TaskScheduler.Default);
            host.SetupServer();
            Environment.SetEnvironmentVariable("LIDGREN_LOCAL_ADDRESS", "127.0.0.2");
            var client = new ClientLobbyNetworker(network, LobbyPort, "client-peer") { Listener = clientListener };
            client.SetupClient();
            // Cleared once both sides are set up, so later networkers in the process do not pick
            // up a bound address.
            Environment.SetEnvironmentVariable("LIDGREN_LOCAL_ADDRESS", null);
            try
            {
                // Discovery goes to LIDGREN_DISCOVERY_ADDRESS, 127.0.0.1 when unset: the host.
                RunUntil(() => clientListener.HostAddress != null, host, client);
                Assert.Equal(new byte[] { 7 }, clientListener.ServerDescription);

                client.ConnectToHostLobby(clientListener.HostAddress);
                // Both are needed: the client hears it is waiting, and the host has recorded the
                // client's peer id.
                RunUntil(() => clientListener.IsWaitingForHost && host.RemotePeerIdentities.PeerIds.Contains("client-peer"), host, client);

                host.OnStartGame();
                RunUntil(() => clientListener.HasGameStarted, host, client);
                Assert.Equal(new List<string> { "host-peer" }, client.RemotePeerIdentities.PeerIds);
                Assert.Equal(new List<string> { "client-peer" }, host.RemotePeerIdentities.PeerIds);
                // The host's peer entry uses the game port, not the lobby port.
                Assert.Equal(GamePort, host.RemotePeerIdentities.PeersToConnectTo[0].EndPoint.Port);
            }
            finally
            {
                // Runs even when RunUntil times out, releasing both ports for the next test.
                client.Shutdown();
                host.Shutdown();
                SynchronizationContext.SetSynchronizationContext(previousContext);
            }
        }

        /// <summary>
        /// A client whose lobby port is taken on its address keeps updating; it just finds no host.
        /// </summary>
        [Fact]
        public void ClientWhoseLobbyPortIsTakenKeepsUpdating()
        {
            var previousContext = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            using var taken = new UdpClient(new IPEndPoint(IPAddress.Parse("127.0.0.3"), LobbyPort));
            Environment.SetEnvironmentVariable("LIDGREN_LOCAL_ADDRESS", "127.0.0.3");
            var clientListener = new ClientListener();
            var client = new ClientLobbyNetworker(new NetworkFactory("Fentato.Dwergheim.Tests"), LobbyPort, "client-peer") { Listener = clientListener };
            client.SetupClient();
            Environment.SetEnvironmentVariable("LIDGREN_LOCAL_ADDRESS", null);
            try
            {
                var clock = Stopwatch.StartNew();
                while (clock.Elapsed < TimeSpan.FromSeconds(1))
                {
                    // Passes 1.1 as the elapsed value on every call, far more than the 0.02
                    // RunUntil uses. The test only needs Update not to throw and no host to be
                    // reported.
                    client.Update(1.1f);
                    Thread.Sleep(20);
                }

                Assert.Null(clientListener.HostAddress);
            }
            finally
            {
                client.Shutdown();
                SynchronizationContext.SetSynchronizationContext(previousContext);
            }
        }

        /// <summary>
        /// Updates host then client in turn, with 20 ms sleeps so packets can arrive, and fails
        /// with "timed out" after ten seconds.
        /// </summary>
        private static void RunUntil(Func<bool> isDone, HostLobbyNetworker host, ClientLobbyNetworker client)
        {
            var clock = Stopwatch.StartNew();
            while (!isDone())
            {
                Assert.True(clock.Elapsed < TimeSpan.FromSeconds(10), "timed out");
                host.Update();
                client.Update(0.02f);
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Stores client callbacks in fields that the tests poll; the disconnect and error
        /// callbacks are left empty.
        /// </summary>
        private class ClientListener : ClientLobbyNetworkListening
        {
            internal string HostAddress;
            internal byte[] ServerDescription;
            internal bool IsWaitingForHost;
            internal bool HasGameStarted;

            public void ReceiveServerDescription(byte[] serverDescription, string serverAddress, int serverPort)
            {
                ServerDescription = serverDescription;
                // The host's port is dropped; only the address is kept, for ConnectToHostLobby.
                HostAddress = serverAddress;
            }

            public void WaitingForHostToStartGame() => IsWaitingForHost = true;

            public void HostDidDisconnect()
            {
            }

            public void OnStartClientGame() => HasGameStarted = true;

            public void OnNetworkError()
            {
            }
        }
    }
}
