/*
 * A mutable bundle of per-frame values, from frame time to camera placement, tile size and tile
 * shares, handed to an audio player's Update.
 */
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Shared
{
    public class DwergheimAudioUpdate
    {
        public float DeltaSeconds;
        public Location CameraPosition;
        public Location PixelOffset;
        public Size CameraSize;
        public int TileSize;
        public float PerFrameOutdoorTilePercentage;
        public float PerFrameWaterTilePercentage;
        public ViewAxis DrawAxis;
    }
}
