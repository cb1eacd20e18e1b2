/*
 * A protobuf snapshot of a job provider: job groups and their proxies, move job groups and their
 * proxies, and one record per responsibility.
 */
namespace Fentato.Dwergheim.Models
{
    using System.Collections.Generic;

    using ProtoBuf;

    [ProtoContract]
    public class JobProviderState
    {
        [ProtoMember(1)]
        public List<JobGroupState> JobGroups { get; } = new List<JobGroupState>();
        [ProtoMember(2)]
        public List<JobProxyState> JobProxies { get; } = new List<JobProxyState>();
        /// <summary>
        /// Move job groups share JobGroupState with ordinary groups but sit in their own list, with
        /// their own proxy type.
        /// </summary>
        [ProtoMember(3)]
        public List<JobGroupState> MoveJobGroups { get; } = new List<JobGroupState>();
        [ProtoMember(4)]
        public List<MoveJobProxyState> MoveJobProxies { get; } = new List<MoveJobProxyState>();
        [ProtoMember(5)]
        public List<JobProviderForResponsibilityState> WorkForResponsibilities { get; } = new List<JobProviderForResponsibilityState>();
    }
}
