namespace Fentato.Dwergheim.Models
{
    using System.Collections.Generic;

    using ProtoBuf;

    /// <summary>
    /// A whole simulation: its world and the tribes in it. The form of a save game and of the
    /// world a host sends to its peers.
    /// </summary>
    [ProtoContract]
    public class SimState
    {
        [ProtoMember(1)]
        public int Version { get; set; }
        [ProtoMember(2)]
        public WorldState World { get; set; }
        [ProtoMember(3)]
        public List<TribeState> Tribes { get; } = new List<TribeState>();
    }
}
