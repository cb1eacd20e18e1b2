namespace Fentato.Dwergheim.Models
{
    using ProtoBuf;

    /// <summary>
    /// Ties a creature a script spawned to the name the script knows it by.
    /// </summary>
    [ProtoContract]
    public class ScriptedSpawnState
    {
        [ProtoMember(1)]
        public string ScriptId { get; set; }
        [ProtoMember(2)]
        public string SpawnUniqueId { get; set; }
    }
}
