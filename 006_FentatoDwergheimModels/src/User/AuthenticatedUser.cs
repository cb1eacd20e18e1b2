/*
 * Protobuf message for a signed-in user: email, peer id, three tokens and their lifetime in
 * seconds.
 */
using System.ComponentModel;

using ProtoBuf;

namespace Fentato.Dwergheim.Models.User
{
    [ProtoContract]
    public class AuthenticatedUser
    {
        /// <summary>
        /// Each string starts as "" and declares "" as its default, so protobuf-net leaves empty
        /// strings off the wire and a missing field reads back as "", not null.
        /// </summary>
        [ProtoMember(1)]
        [DefaultValue("")]
        public string Email { get; set; } = "";

        [ProtoMember(2)]
        [DefaultValue("")]
        public string PeerId { get; set; } = "";

        [ProtoMember(3)]
        [DefaultValue("")]
        public string IdToken { get; set; } = "";

        [ProtoMember(4)]
        [DefaultValue("")]
        public string AccessToken { get; set; } = "";

        [ProtoMember(5)]
        [DefaultValue("")]
        public string RefreshToken { get; set; } = "";

        [ProtoMember(6)]
        public int ExpiresInSeconds { get; set; }
    }
}
