/*
 * Keeps a list of TCP ports that the Windows Firewall's current profile holds open for every
 * program, adding each port enabled, with a name and scope, and removing ports by number.
 */
using NetFwTypeLib;

namespace Velraren.Zalrivo.Service
{
    /// <summary>
    /// Opens and closes the server's TCP ports in the Windows Firewall's current profile.
    /// </summary>
    internal class FirewallWrapper
    {
        /// <summary>
        /// Read once, from the profile that is current when the wrapper is built.
        /// </summary>
        private readonly INetFwOpenPorts _openPorts = new NetFwMgr().LocalPolicy.CurrentProfile.GloballyOpenPorts;

        public void AddPort(int port, string name, NET_FW_SCOPE_ scope)
        {
            _openPorts.Add(new NetFwOpenPort
            {
                Port = port,
                Name = name,
                Protocol = NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP,
                Scope = scope,
                Enabled = true
            });
        }

        public void RemovePort(int port, string name)
        {
            // The firewall finds the port by number and TCP only.
            _openPorts.Remove(port, NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP);
        }
    }
}
