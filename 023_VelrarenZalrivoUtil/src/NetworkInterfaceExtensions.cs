/*
 * Adds an extension that lists a network interface's unicast IPv4 addresses, leaving out IPv6 and
 * any other address family.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Velraren.Zalrivo.Util
{
	public static class NetworkInterfaceExtensions
	{
		public static IEnumerable<IPAddress> GetIPv4Addresses(this NetworkInterface nic)
		{
			return (from ua in nic.GetIPProperties().UnicastAddresses
				where ua.Address.AddressFamily == AddressFamily.InterNetwork
				select ua.Address);
		}
	}
}
