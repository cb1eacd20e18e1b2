namespace Fentato.Dwergheim.Models
{
    using ProtoBuf;

    /// <summary>
    /// Protobuf writes enum numbers, so keep existing members in their current order and add new
    /// ones at the end.
    /// </summary>
    [ProtoContract]
    public enum ContinueType
    {
        None,
        Local,
        LanClient,
        LanHost,
        Cloud,
    }
}
