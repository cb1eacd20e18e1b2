/*
 * Keeps the kind of the last session with its save file name, LAN host address, latitude and
 * longitude, and turns them into a button label.
 */
namespace Fentato.Dwergheim.Models
{
    using ProtoBuf;

    /// <summary>
    /// What the Continue button of the title screen goes back to.
    /// </summary>
    [ProtoContract]
    public class ContinueOptions
    {
        [ProtoMember(1)]
        public ContinueType Type { get; set; }
        [ProtoMember(2)]
        public string FileName { get; set; }
        [ProtoMember(3)]
        public string LanHostIpAddress { get; set; }
        [ProtoMember(4)]
        public double Latitude { get; set; }
        [ProtoMember(5)]
        public double Longitude { get; set; }

        /// <summary>
        /// The label of the Continue button.
        /// </summary>
        public override string ToString()
        {
            // Local and LanHost both use the file name, so "saves/fort.dat" gives "Continue fort"
            // with the folder and extension dropped. LanClient with a host address gives "Rejoin "
            // followed by that address. An empty or null value, or any other Type, falls back to
            // plain "Continue".
            switch (Type)
            {
                case ContinueType.Local:
                case ContinueType.LanHost:
                    return string.IsNullOrEmpty(FileName) ? "Continue" : $"Continue {System.IO.Path.GetFileNameWithoutExtension(FileName)}";
                case ContinueType.LanClient:
                    return string.IsNullOrEmpty(LanHostIpAddress) ? "Continue" : $"Rejoin {LanHostIpAddress}";
                default:
                    return "Continue";
            }
        }
    }
}
