/*
 * Pairs one failed provision with a list of locations; the list is created empty with the object,
 * so it is never null.
 */
namespace Fentato.Dwergheim.Models
{
    using System.Collections.Generic;

    using ProtoBuf;

    [ProtoContract]
    public class FailedProxyState
    {
        [ProtoMember(1)]
        public Provision FailProvision { get; set; }
        [ProtoMember(2)]
        public List<ProtoLocation> Locations { get; } = new List<ProtoLocation>();
    }
}
