/*
 * Protobuf record of a spawner: spawn counts per creature type and the ids of spawned creatures.
 */
namespace Fentato.Dwergheim.Models
{
    using System.Collections.Generic;

    using ProtoBuf;

    [ProtoContract]
    public class SpawnerState
    {
        [ProtoMember(1)]
        public List<SpawnCount> SpawnCounts { get; } = new List<SpawnCount>();
        [ProtoMember(2)]
        public List<string> SpawnedCreatureIds { get; } = new List<string>();
    }
}
