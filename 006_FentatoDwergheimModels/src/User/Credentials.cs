/*
 * Protobuf message of credentials: identity id, access key id, secret key, session token and
 * expiration.
 */
using System.ComponentModel;

using ProtoBuf;

namespace Fentato.Dwergheim.Models.User
{
    [ProtoContract]
    public class Credentials
    {
        [ProtoMember(1)]
        [DefaultValue("")]
        public string IdentityId { get; set; } = "";

        [ProtoMember(2)]
        [DefaultValue("")]
        public string AccessKeyId { get; set; } = "";

        [ProtoMember(3)]
        [DefaultValue("")]
        public string SecretAccessKey { get; set; } = "";

        [ProtoMember(4)]
        [DefaultValue("")]
        public string SessionToken { get; set; } = "";

        /// <summary>
        /// Expiration is a plain string, not a date type, and like every field here defaults to ""
        /// rather than null, so it is never null after construction or reading.
        /// </summary>
        [ProtoMember(5)]
        [DefaultValue("")]
        public string Expiration { get; set; } = "";
    }
}
