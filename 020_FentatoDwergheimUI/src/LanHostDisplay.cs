using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.UI
{
    /// <summary>
    /// A host found on the local network, as the join screen lists it: where it answered from and
    /// the description it sent.
    /// </summary>
    public class LanHostDisplay
    {
        public string Address { get; set; }
        public int Port { get; set; }
        public ServerDescription Description { get; set; }
    }
}
