namespace Fentato.Dwergheim.Models
{
    using ProtoBuf;

    /// <summary>
    /// A simulation at a tick, as a host sends it to a peer that joins.
    /// </summary>
    [ProtoContract]
    public class GameState
    {
        [ProtoMember(1)]
        public ulong Tick { get; set; }
        [ProtoMember(2)]
        public SimState Simulation { get; set; }
    }
}
