namespace Fentato.Dwergheim.Models
{
    using ProtoBuf;

    /// <summary>
    /// Sent by the host so each peer can check its simulation at a tick against the host's.
    /// </summary>
    [ProtoContract]
    public class ChecksumCommand
    {
        [ProtoMember(1)]
        public ulong TickToCheckOn { get; set; }
        [ProtoMember(2)]
        public ulong Checksum { get; set; }
    }
}
