/*
 * Wraps a list of agent states as one protobuf message; the list starts empty, not null.
 */
namespace Fentato.Dwergheim.Models
{
    using System.Collections.Generic;

    using ProtoBuf;

    [ProtoContract]
    public class AgentsState
    {
        [ProtoMember(1)]
        public List<AgentState> Agents { get; } = new List<AgentState>();
    }
}
