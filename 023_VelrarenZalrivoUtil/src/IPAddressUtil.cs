/*
 * Subnet arithmetic on IP addresses. A network address is the byte-wise AND of an address and a
 * mask, and two addresses share a subnet when those results are equal.
 */
using System;
using System.Net;
using System.Net.Sockets;


namespace Velraren.Zalrivo.Util
{
    public static class IPAddressUtil
    {
        public static IPAddress IPV4_APIPNetworkAddress = IPAddress.Parse("169.254.0.0");
        public static IPAddress IPV4_APIPSubnet = IPAddress.Parse("255.255.0.0");

        public static IPAddress GetNetworkAddress(this IPAddress address, IPAddress subnetMask)
        {
            byte[] ipAddressBytes = address.GetAddressBytes();
            byte[] subnetMaskBytes = subnetMask.GetAddressBytes();

            // An IPv4 address with an IPv6 mask, or the reverse, compares 4 bytes with 16 and is
            // rejected.
            if (ipAddressBytes.Length != subnetMaskBytes.Length)
            {
                throw new ArgumentException("Lengths of IP address and subnet mask do not match.");
            }

            byte[] networkAddressBytes = new byte[ipAddressBytes.Length];
            for (int i = 0; i < networkAddressBytes.Length; i++)
            {
                networkAddressBytes[i] = (byte)(ipAddressBytes[i] & (subnetMaskBytes[i]));
            }
            return new IPAddress(networkAddressBytes);
        }

        public static bool IsInSameSubnet(this IPAddress address2, IPAddress address, IPAddress subnetMask)
        {
            IPAddress network1 = address.GetNetworkAddress(subnetMask);
            IPAddress network2 = address2.GetNetworkAddress(subnetMask);

            return network1.Equals(network2);
        }
    }
}
