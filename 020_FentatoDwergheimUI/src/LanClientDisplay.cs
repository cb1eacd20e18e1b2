namespace Fentato.Dwergheim.UI
{
    /// <summary>
    /// A client connected to the host's lobby, as the host lobby lists it.
    /// </summary>
    public class LanClientDisplay
    {
        public readonly string Address;
        public readonly int Port;

        public LanClientDisplay(string address, int port)
        {
            Address = address;
            Port = port;
        }
    }
}
