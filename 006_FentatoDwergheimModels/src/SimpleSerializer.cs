namespace Fentato.Dwergheim.Models
{
    using System;
    using System.IO;

    using Fentato.Dwergheim.Models.Network;

    using ProtoBuf;

    /// <summary>
    /// Protocol buffer reading and writing of the save and network data, and of single values.
    /// </summary>
    public static class SimpleSerializer
    {
        public static byte[] Serialize<T>(T value)
        {
            using (var stream = new MemoryStream())
            {
                Serializer.Serialize(stream, value);
                return stream.ToArray();
            }
        }

        public static T Deserialize<T>(byte[] data) => Deserialize<T>(data, 0, data.Length);

        /// <summary>
        /// Reads count bytes from offset, such as a message after its one-byte command.
        /// </summary>
        public static T Deserialize<T>(byte[] data, int offset, int count)
        {
            using (var stream = new MemoryStream(data, offset, count, false))
            {
                return Serializer.Deserialize<T>(stream);
            }
        }

        public static T FromStream<T>(Stream stream) => Serializer.Deserialize<T>(stream);

        public static void IntoStream<T>(T value, Stream stream) => Serializer.Serialize(stream, value);

        /// <summary>
        /// Builds the serializers of the large types up front, so the first save or message does
        /// not pause the game.
        /// </summary>
        public static void PrepareSerializers()
        {
            Serializer.PrepareSerializer<SimState>();
            Serializer.PrepareSerializer<GameState>();
            Serializer.PrepareSerializer<StoriedTribeState>();
            Serializer.PrepareSerializer<JobCommand>();
            Serializer.PrepareSerializer<ChecksumCommand>();
            Serializer.PrepareSerializer<PeerIdentityStates>();
            Serializer.PrepareSerializer<UserOptions>();
        }
    }
}
