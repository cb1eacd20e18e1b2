/*
 * Utility that returns an IPAddress for the local machine.
 */
using System.Net;

namespace Fentato.Dwergheim.Shared.Network
{
    public interface NetworkUtilising
    {
        IPAddress GetMyAddress();
    }
}
