/*
 * Serialized choice of how a game continues: five base values, None to Cloud, numbered 0 to 4, and
 * every other member an alias sharing one of those numbers.
 */
namespace Fentato.Dwergheim.Models
{
    using ProtoBuf;

    [ProtoContract]
    public enum ContinueType
    {
        None,
        Local,
        LanClient,
        LanHost,
        Cloud,
        NONE = None,
        NoSaveFilesFound = None,
        LocalGame = Local,
        SINGLEPLAYER = Local,
        NetworkClient = LanClient,
        LAN_JOIN = LanClient,
        NetworkHost = LanHost,
        LAN_HOST = LanHost,
        ContinueLan = LanHost,
        LoadGame = LanHost,
        CLOUD_GAME = Cloud,
    }
}
