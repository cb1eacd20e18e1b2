namespace Fentato.Dwergheim.Models
{
    using ProtoBuf;

    [ProtoContract]
    public class VideoOptions
    {
        [ProtoMember(1)]
        public int Width { get; set; }
        [ProtoMember(2)]
        public int Height { get; set; }
        [ProtoMember(3)]
        public bool IsFullscreen { get; set; }
        [ProtoMember(4)]
        public bool IsBorderless { get; set; }

        /// <summary>
        /// A 1280 by 720 window, the smallest size the video settings offer.
        /// </summary>
        public static VideoOptions Default() => new VideoOptions { Width = 1280, Height = 720 };
    }
}
