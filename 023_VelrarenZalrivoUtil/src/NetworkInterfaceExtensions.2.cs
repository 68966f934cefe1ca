using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Collections.Generic;

namespace Velraren.Zalrivo.Util
{
    public static class NetworkInterfaceExtensions
    {
        public static IEnumerable<IPAddress> GetIPv4Addresses(this NetworkInterface nic)
        {
            // Keeps only IPv4 unicast addresses. The Where filter runs each time the result is
            // enumerated.
            return nic.GetIPProperties().UnicastAddresses
                .Where(ua => ua.Address.AddressFamily == AddressFamily.InterNetwork)
                .Select(ua => ua.Address);
        }
    }
}
