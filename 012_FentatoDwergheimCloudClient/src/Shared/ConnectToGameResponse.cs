namespace Fentato.Dwergheim.Cloud.Shared
{
    /// <summary>
    /// The JSON reply of the connect-to-game function; an empty ErrorMessage means success.
    /// </summary>
    public class ConnectToGameResponse
    {
        public string ErrorMessage { get; set; }
        public string IpAddress { get; set; }
        public int LobbyPort { get; set; }
        public int GamePort { get; set; }
    }
}
