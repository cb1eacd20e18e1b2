/*
 * Finds the machine's outbound IPv4 address, or loopback if that fails.
 */
using System.Net;
using System.Net.Sockets;
using Fentato.Dwergheim.Shared.Network;

namespace Fentato.Dwergheim.Network
{
  public class NetworkUtility : NetworkUtilising
  {
    public IPAddress GetMyAddress()
    {
      using (var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.IP))
      {
        try
        {
          // Connecting a UDP socket sends nothing; it only makes the OS choose a route and local
          // address, which LocalEndPoint reports.
          socket.Connect("8.8.8.8", 65530);
          var endPoint = socket.LocalEndPoint as IPEndPoint;
          return endPoint.Address;
        }
        catch
        {
          // EndPoint to localhost
          return IPAddress.Parse("127.0.0.1");
        }
      }
    }
  }
}
