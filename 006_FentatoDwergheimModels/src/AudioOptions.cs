namespace Fentato.Dwergheim.Models
{
    using ProtoBuf;

    /// <summary>
    /// The volumes the player chose, each from 0 to 1.
    /// </summary>
    [ProtoContract]
    public class AudioOptions
    {
        [ProtoMember(1)]
        public float MasterVolume { get; set; }
        [ProtoMember(2)]
        public float MusicVolume { get; set; }
        [ProtoMember(3)]
        public float SoundEffectsVolume { get; set; }
        [ProtoMember(4)]
        public float AmbienceVolume { get; set; }
        /// <summary>
        /// Saves of version 0 had no UI volume and take the sound effects volume.
        /// </summary>
        [ProtoMember(5)]
        public float UIVolume { get; set; }
        [ProtoMember(6)]
        public uint Version { get; set; }

        public override bool Equals(object obj)
        {
            return obj is AudioOptions other && MasterVolume == other.MasterVolume && MusicVolume == other.MusicVolume
                && SoundEffectsVolume == other.SoundEffectsVolume && AmbienceVolume == other.AmbienceVolume
                && UIVolume == other.UIVolume && Version == other.Version;
        }

        public override int GetHashCode() => System.HashCode.Combine(MasterVolume, MusicVolume, SoundEffectsVolume, AmbienceVolume, UIVolume, Version);
    }
}
