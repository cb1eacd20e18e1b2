namespace Fentato.Dwergheim.Cloud.Shared
{
    /// <summary>
    /// The JSON reply of the tribe functions; an empty ErrorMessage means success.
    /// </summary>
    public class TribeResponse
    {
        public string ErrorMessage { get; set; }
        public bool DoesTribeExist { get; set; }
        /// <summary>
        /// Round-trip ("o") UTC date of the stored tribe.
        /// </summary>
        public string SaveDate { get; set; }
        /// <summary>
        /// Base-64 of the serialized StoriedTribeState.
        /// </summary>
        public string TribeState { get; set; }
    }
}
