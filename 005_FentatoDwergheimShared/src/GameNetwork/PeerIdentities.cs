/*
 * Holds a list of peer id strings alongside the peers to connect to. It converts both lists to and
 * from the PeerIdentityStates form, mapping each peer through PeerIdentity's own state conversion.
 */
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models.Network;

namespace Fentato.Dwergheim.Shared.GameNetwork
{
    public class PeerIdentities
    {
        public List<string> PeerIds { get; }
        public List<PeerIdentity> PeersToConnectTo { get; }

        public PeerIdentities(): this(new List<string>(), new List<PeerIdentity>()){}
        public PeerIdentities(List<string> peerIds, List<PeerIdentity> peersToConnectTo)
        {
            PeerIds = peerIds;
            PeersToConnectTo = peersToConnectTo;
        }

        public PeerIdentities(PeerIdentityStates state)
        {
            PeerIds = state.PeerIds;
            PeersToConnectTo = state.States.Select((peerState) => new PeerIdentity(peerState)).ToList();
        }

        public PeerIdentityStates State()
        {
            // AddRange needs the new state's States and PeerIds collections to exist already;
            // peers are added in PeersToConnectTo order.
            var state = new PeerIdentityStates();
            state.States.AddRange(PeersToConnectTo.Select((peer) => peer.State()));
            state.PeerIds.AddRange(PeerIds);
            return state;
        }
    }
}
