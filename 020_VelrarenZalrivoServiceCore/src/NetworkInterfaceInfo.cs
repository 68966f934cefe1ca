using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.Serialization;
using Velraren.Zalrivo.Util;

namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// A server network adapter as the console lists it when choosing the adapter the server
    /// listens on (ZalrivoServerConfiguration.NetworkAdapterName, NetworkIPAddress and
    /// NetworkMACAddress).
    /// </summary>
    [DataContract]
    public class NetworkInterfaceInfo
    {
        /// <summary>
        /// Takes a snapshot of the adapter; later changes to it are not seen.
        /// </summary>
        public NetworkInterfaceInfo(NetworkInterface nic)
        {
            if (nic == null)
            {
                throw new ArgumentNullException("nic");
            }

            Id = nic.Id;
            Name = nic.Name;
            Description = nic.Description;
            MacAddress = nic.GetPhysicalAddress().ToString();
            IPv4Addresses = nic.GetIPv4Addresses().Select(a => a.ToString()).ToList();
        }

        [DataMember]
        public string Id { get; set; }

        /// <summary>
        /// The adapter's connection name, the value stored as NetworkAdapterName.
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Hex digits without separators, as PhysicalAddress.ToString gives them.
        /// </summary>
        [DataMember]
        public string MacAddress { get; set; }

        /// <summary>
        /// IPv4 unicast addresses in dotted form.
        /// </summary>
        [DataMember]
        public List<string> IPv4Addresses { get; set; }
    }
}
