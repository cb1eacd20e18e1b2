namespace Fentato.Dwergheim.Cloud.Shared
{
    /// <summary>
    /// The JSON body of the tribe functions: upload, download and delete.
    /// </summary>
    public class TribeRequest
    {
        public string StorageKey { get; set; }
        public string IdentityId { get; set; }
        /// <summary>
        /// Base-64 of the serialized StoriedTribeState; empty when downloading or deleting.
        /// </summary>
        public string Tribe { get; set; }
        /// <summary>
        /// Round-trip ("o") UTC date; empty when deleting.
        /// </summary>
        public string ModificationDateUtc { get; set; }
        public string GameName { get; set; }
    }
}
