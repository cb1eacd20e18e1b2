namespace Fentato.Dwergheim.Cloud.Shared
{
    /// <summary>
    /// The JSON body of the connect-to-game function: where the player is and who asks.
    /// </summary>
    public class ConnectToGameRequest
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string GameName { get; set; }
        public string IdentityId { get; set; }
    }
}
