/*
 * A protobuf record pairing a responsibility number with the proxies that failed under it.
 */
namespace Fentato.Dwergheim.Models
{
    using System.Collections.Generic;

    using ProtoBuf;

    [ProtoContract]
    public class JobProviderForResponsibilityState
    {
        [ProtoMember(1)]
        public uint Responsibility { get; set; }
        [ProtoMember(2)]
        public List<FailedProxyState> FailedProxies { get; } = new List<FailedProxyState>();
    }
}
