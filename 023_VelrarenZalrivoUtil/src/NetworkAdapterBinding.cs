/*
 * Chooses the local IP address and the fully qualified host name to bind to and advertise, based
 * on a managed network type and optional adapter name, MAC and IP hints. A single shared instance
 * is created by InitializeCommon and read through Common. GetPreferredAddress resolves the address
 * once and caches it until ResetPreferredAddress. GetFQDN caches a name taken from the registry,
 * then from reverse DNS on that address, then from a chain of legacy guesses each checked by
 * VerifyHost, and finally from the machine name. Each cache has its own lock, and GetFQDN takes
 * the address lock while holding the name lock.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices.ActiveDirectory;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using Microsoft.Win32;
using log4net;

namespace Velraren.Zalrivo.Util
{
    /// <summary>
    /// Applies network settings to WCF protocol binding
    /// </summary>
    public class NetworkAdapterBinding
    {
        /// <summary>
        /// Registry key under HKLM that GetFQDN reads first; a non-empty string value named by
        /// FQDN_REG_KEY_NAME there wins over every DNS-based lookup.
        /// </summary>
        private const string REG_PATH = @"SOFTWARE\VELRAREN Software\Administration Console";
        private const string FQDN_REG_KEY_NAME = "DnsHostname";
        /// <summary>
        /// Used both to join host and domain parts (host + "." + domain) and as the suffix handed
        /// to RemoveSuffix.
        /// </summary>
        private const string NameDelimiter = ".";
        protected static ILog _log = LogManager.GetLogger(typeof(NetworkAdapterBinding));
        #region Properties

        /// <summary>
        /// Set only by InitializeCommon; it stays null until that call, so Common throws before it.
        /// </summary>
        private static NetworkAdapterBinding _common;

        /// <summary>
        /// Gets the common <see cref="NetworkAdapterBinding"/> instance.
        /// </summary>
        public static NetworkAdapterBinding Common
        {
            get
            {
                if(_common == null)
                {
                    throw new InvalidOperationException("Network adapter binding hasn't been initialized!");
                }

                return _common;
            }
        }

		/// <summary>
		/// Cached result of GetPreferredAddress, read and written only under
		/// _preferredIPAddressSyncRoot; null means not yet resolved, and ResetPreferredAddress sets
		/// it back to null to force a new lookup.
		/// </summary>
		private IPAddress _preferredIPAddress;
		private readonly object _preferredIPAddressSyncRoot = new object();
		
		/// <summary>
		/// Cached result of GetFQDN, guarded by _fqdnSyncRoot; once set it is never cleared, so
		/// ResetPreferredAddress does not make the name resolve again.
		/// </summary>
		private string _fqdn;
		private readonly object _fqdnSyncRoot = new object();
        /// <summary>
        /// Gets or sets the managed network type.
        /// </summary>
        /// <value>The managed network type.</value>
        public ManagedNetworkType ManagedNetworkType { get; set; }
        
        /// <summary>
        /// Gets or sets the preferred MAC address.
        /// </summary>
        /// <value>The preferred MAC address.</value>
        public PhysicalAddress SpecifiedMACAddress { get; set; }

        /// <summary>
        /// Gets or sets the preferred Network Adapter name.
        /// </summary>
        /// <value>The preferred Network Adapter name.</value>
        public string SpecifiedAdapterName { get; set; }

        /// <summary>
        /// Gets or sets the local IP address to be used.
        /// </summary>
        /// <value>The local IP addresses to filter.</value>
        public IPAddress SpecifiedIPAddress { get; set; }

        #endregion

        #region Construction

        /// <summary>
        /// Text based constructor.
        /// </summary>
        public NetworkAdapterBinding(ManagedNetworkType managedNetworkType, string macAddress, string adapterName, string ipAddress)
        {
            // Stored for every type, but the adapter hints below are parsed only for Specified;
            // for All and Active the three Specified* properties stay null.
            ManagedNetworkType = managedNetworkType;

            _log.DebugFormat("Managed network type evaluated to {0}.", managedNetworkType);

            if (managedNetworkType == ManagedNetworkType.Specified)
            {
                if (!string.IsNullOrEmpty(macAddress))
                {
                    // A malformed MAC is logged and dropped rather than thrown, leaving
                    // SpecifiedMACAddress null so GetPreferredNetworkInterface skips the MAC
                    // match.
                    try
                    {
                        this.SpecifiedMACAddress = PhysicalAddress.Parse(macAddress);
                    }
                    catch (FormatException e)
                    {
                        _log.WarnFormat("Invalid MAC address! ({0}).", e.Message);
                    }
                }
                else
                {
                    _log.Warn("Preferred MAC address is null or empty!");
                }

                if (!string.IsNullOrEmpty(adapterName))
                {
                    this.SpecifiedAdapterName = adapterName;
                }
                else
                {
                    _log.Warn("Preferred Network Adapter name is null or empty!");
                }

                if (!string.IsNullOrEmpty(ipAddress))
                {
                    // Same pattern: an unparsable address leaves SpecifiedIPAddress null, which
                    // sends GetPreferredAddress straight to the adapter-based fallback.
                    try
                    {
                        this.SpecifiedIPAddress = IPAddress.Parse(ipAddress);
                    }
                    catch (FormatException e)
                    {
                        _log.WarnFormat("Invalid IP address! ({0}).", e.Message);
                    }
                }
                else
                {
                    _log.Warn("Preferred IP address is null or empty!");
                }
            }
        }

        #endregion

        #region Public methods

        public IPAddress GetPreferredAddress()
        {
			lock(_preferredIPAddressSyncRoot)
			{
				// Resolution runs once per cache lifetime; later calls return the cached value
				// without enumerating interfaces.
				if(_preferredIPAddress == null)
				{
					if(ManagedNetworkType == ManagedNetworkType.All)
					{
						// All yields the wildcard address; GetFQDN checks for exactly this value
						// and then looks up by host name instead of by address.
						_preferredIPAddress = IPAddress.Any;
					}
					// Active, the configuration's default, specifies nothing and so takes the
					// preferred adapter below.
					else if(ManagedNetworkType == ManagedNetworkType.Specified || ManagedNetworkType == ManagedNetworkType.Active)
					{
						if (SpecifiedIPAddress != null)
						{
						    var ipAddresses = GetAvailableIPAddresses();
                            // Exact match against every unicast address on every interface,
                            // whatever the adapter state; SingleOrDefault gives null when nothing
                            // matches but throws InvalidOperationException if two interfaces
                            // report the same address.
                            _preferredIPAddress = ipAddresses.Where(x => x.Equals(SpecifiedIPAddress)).SingleOrDefault();
						}

					    if (_preferredIPAddress != null)
					    {
					        _log.InfoFormat("Found preferred IP address {0}.", _preferredIPAddress);
					    }
					    else
					    {
					        // Also reached when no IP was given (Active, or Specified without a
					        // valid IP), in which case the logged address is blank.
					        _log.WarnFormat("Unable to find preferred IP address {0} among available Network Adapters.", SpecifiedIPAddress);

					        // Falls back to the adapter chosen by name, then by MAC, then the
					        // first usable interface, and takes the first entry GetIPv4Addresses
					        // returns for it.
					        var networkInterface = GetPreferredNetworkInterface();
					        var ipAddresses = networkInterface.GetIPv4Addresses();
					        _preferredIPAddress = ipAddresses.FirstOrDefault();

					        if (_preferredIPAddress == null)
					        {
					            // Thrown when the chosen adapter yields no address, e.g. the
					            // fallback landed on interfaces[0] with no IPv4 entry; the cache
					            // stays null, so the next call retries.
					            throw new InvalidOperationException(
					                "There are no IP addresses available to bind. Please check your network configuration.");
					        }

					        _log.InfoFormat("Using first IP address of the selected network adapter {0}.", _preferredIPAddress);
					    }
				    }
				    else
                    {
                        // This covers any ManagedNetworkType value other than All, Specified or Active.
                        throw new InvalidOperationException("Invalid managed network type!");
				    }
                }
			}

			return _preferredIPAddress;
        }

        /// <summary>
        /// Clears only the address cache; the next GetPreferredAddress re-evaluates the network
        /// type and hints against the current interfaces.
        /// </summary>
        public void ResetPreferredAddress()
        {
            lock (_preferredIPAddressSyncRoot)
            {
                _preferredIPAddress = null;
            }
        }

        public string GetFQDN()
        {
        	// Held for the whole resolution, including DNS calls, pings and the nested lock in
        	// GetPreferredAddress, so concurrent callers wait for the first one and then read the
        	// cache. Keep the nesting order name lock then address lock; GetPreferredAddress never
        	// takes the name lock.
        	lock (_fqdnSyncRoot)
            {
				if (_fqdn == null)
				{
					_log.Info("Trying to resolve fully qualified domain name.");

                    // As per documentation try to get stored FQDN from registry first
                    using (var internalApplicationInfoKey = Registry.LocalMachine.OpenSubKey(REG_PATH))
				    {
				        // A missing key, a missing value, a non-string value or an empty string
				        // all fall through to DNS resolution.
				        if (internalApplicationInfoKey != null)
				        {
                            var registryFqdn = internalApplicationInfoKey.GetValue(FQDN_REG_KEY_NAME) as string;
                            if (!String.IsNullOrEmpty(registryFqdn))
                            {
                                _fqdn = registryFqdn;
                                _log.InfoFormat("Resolved DNS hostname {0} from registry.", _fqdn);
                                // Returning here leaves the using block and the lock, releasing
                                // both.
                                return _fqdn;
                            }
						}
				    }
					
                    string dnsFqdn = null;

				    try
				    {
				        // Any exception here, including the InvalidOperationException
				        // GetPreferredAddress throws when nothing can be bound, is swallowed below
				        // and leaves dnsFqdn null, which sends resolution to the legacy chain.
				        var address = GetPreferredAddress();
				        IPHostEntry hostEntry;
				        if (!address.Equals(IPAddress.Any))
				        {
				            _log.InfoFormat("Using IP address {0}.", address);
				            // Reverse lookup of the chosen address; the wildcard has no single
				            // address to look up, so the local host name is resolved forward
				            // instead.
				            hostEntry = Dns.GetHostEntry(address);
				        }
				        else
				        {
				            var hostname = Dns.GetHostName();
                            _log.InfoFormat("Using hostname {0}.", hostname);
				            hostEntry = Dns.GetHostEntry(hostname);
				        }

				        // Lower-cased so it matches the lower-cased names the legacy chain builds;
				        // e.g. "SRV01.Corp.Local." becomes "srv01.corp.local." before RemoveSuffix
				        // is given the dot.
				        dnsFqdn = hostEntry.HostName.ToLower().RemoveSuffix(NameDelimiter);
				    }
				    catch (Exception)
				    {
				        _log.Info("Unable to perform reverse DNS lookup.");
				    }

				    if(dnsFqdn != null)
					{
						// A name DomainUtil.IsFQDN rejects, such as a bare "srv01", is replaced by
						// the legacy attempt rather than verified.
						if(!DomainUtil.IsFQDN(dnsFqdn))
						{
					        _log.Info("Resolved plain hostname, attempting legacy method.");
					        _fqdn = AttemptLegacyFQDNRetrieval();
						}
						else
						{
                            // Check that discovered FQDN is meaningful 
							//  see http://support.microsoft.com/kb/245085 for more info
                            _log.InfoFormat("Resolved DNS name {0}, trying to verify reachability.", dnsFqdn);
                            // If verification fails here the legacy chain is not tried; _fqdn
                            // stays null and the machine name is used below.
                            if (VerifyHost(dnsFqdn))
					        {
					            _fqdn = dnsFqdn;
					        }
						}
					}
					else
					{
                        _log.Info("Unable to resolve DNS hostname, attempting legacy method.");
                        _fqdn = AttemptLegacyFQDNRetrieval();
					}


                    _log.InfoFormat("DNS name resolved to {0}.", _fqdn);

				    // Reached when verification or every legacy step failed; the lower-cased
				    // machine name is cached like any other result and is not retried later.
				    if (_fqdn == null)
					{
						_fqdn = Environment.MachineName.ToLower();
						_log.InfoFormat("Using plain hostname {0}.", _fqdn);
					}
				}

				return _fqdn;
			}
        }

        /// <summary>
        /// Gets the available ip addresses.
        /// </summary>
        public static IPAddress[] GetAvailableIPAddresses()
        {
            // Collects unicast addresses of every interface, including loopback, adapters that are
            // down and IPv6 entries; the same address can appear more than once.
            var ipAddresses = new List<IPAddress>();
            var availableInterfaces = NetworkInterface.GetAllNetworkInterfaces();

            foreach (var networkInterface in availableInterfaces)
            {
                ipAddresses.AddRange(networkInterface.GetIPProperties().UnicastAddresses.Select(ua => ua.Address));
            }

            return ipAddresses.ToArray();
        }

        #endregion

        #region FQDN retrieval helpers

        /// <summary>
        /// Pokus o ziskani FQDN pro stroje kde neni nastaveno RDNS.
        /// 
        /// IP Global Properties
        /// ---> connection specific DNS suffix
        /// ---------> AD DNSDomain
        /// </summary>
        /// <returns></returns>
        private string AttemptLegacyFQDNRetrieval()
        {
            _log.Info("Fallback to modified old implementation.");
            // The three sources below are tried in order, each only while fqdn is still null, and
            // every candidate must pass VerifyHost to be accepted.
            string fqdn = null;

            // 1.) zkusit ziskat FQDN z IP GLobal Properites
            var globalProperties = IPGlobalProperties.GetIPGlobalProperties();

            if (!String.IsNullOrEmpty(globalProperties.DomainName))
            {
                _log.Info("Using IP global properties.");
                var properties = IPGlobalProperties.GetIPGlobalProperties();
                // Joins the IP stack's host and domain names, e.g. HostName "SRV01" and DomainName
                // "corp.local" give "srv01.corp.local".
                string dnsAttempt =
                    properties.HostName.ToLower() + NameDelimiter + properties.DomainName.ToLower();
                dnsAttempt = dnsAttempt.RemoveSuffix(NameDelimiter);
                if (VerifyHost(dnsAttempt))
                {
                    _log.InfoFormat("FQDN {0} successfully looked up.", dnsAttempt);
                    fqdn = dnsAttempt;
                }
                else
                {
                      _log.Warn("Unable to lookup via IP global properties.");
                }
            }

            // 2.) zkusit ziskat FQDN z connection specifid DNS suffix
            if (fqdn == null)
            {
                _log.InfoFormat("Using connection specific DNS suffix.");
                var networkInterface = GetPreferredNetworkInterface();
                IPInterfaceProperties ipif = networkInterface.GetIPProperties();

                // Uses the machine name with the preferred adapter's suffix; an empty suffix
                // yields e.g. "srv01.", which is what RemoveSuffix is given next.
                string dnsAttempt =
                    Environment.MachineName.ToLower() + NameDelimiter + ipif.DnsSuffix.ToLower();
                dnsAttempt = dnsAttempt.RemoveSuffix(NameDelimiter);
                if (VerifyHost(dnsAttempt))
                {
                    _log.InfoFormat("FQDN {0} successfully looked up.", dnsAttempt);
                    fqdn = dnsAttempt;
                }
                else
                {
                      _log.Warn("Unable to lookup via connection specifid DNS suffix.");
                }
            }

            if (fqdn == null)
            {
                try
                {
                    _log.InfoFormat("Using AD domain info.");
                    // Throws ActiveDirectoryObjectNotFoundException when the computer is not
                    // joined to a domain, which is caught below; other exceptions from this call
                    // are not caught here.
                    var domain = Domain.GetComputerDomain();
                    string dnsAttempt =
                        Environment.MachineName.ToLower() + NameDelimiter + domain.Name.ToLower();
                    dnsAttempt = dnsAttempt.RemoveSuffix(NameDelimiter);
                    if (VerifyHost(dnsAttempt))
                    {
                        _log.InfoFormat("FQDN {0} successfully looked up.", dnsAttempt);
                        fqdn = dnsAttempt;
                    }
                    else
                    {
                         _log.Warn("Unable to lookup via AD domain info.");
                    }
                }
                catch (ActiveDirectoryObjectNotFoundException)
                {
                    _log.Info("Unable to query AD domain.");
                }
            }

            // Null when all three candidates fail; GetFQDN then falls back to the machine name.
            return fqdn;
        }

        private NetworkInterface GetPreferredNetworkInterface()
        {
            var availableInterfaces = NetworkInterface.GetAllNetworkInterfaces();
            NetworkInterface preferredNetworkInterface = null;

            if (SpecifiedAdapterName != null)
            {
                // Name match ignores case; SingleOrDefault throws if two adapters share the name.
                preferredNetworkInterface =
                    availableInterfaces.Where(n => n.Name.Equals(SpecifiedAdapterName, StringComparison.OrdinalIgnoreCase))
                                       .SingleOrDefault();
            }

            if (preferredNetworkInterface != null)
            {
                _log.InfoFormat("Found preferred Network Adapter by name {0}.", SpecifiedAdapterName);
            }
            else
            {
                _log.InfoFormat("Unable to find preferred Network Adapter by name {0}.", SpecifiedAdapterName);

                // Tried only when no adapter name was given or none matched it.
                if (SpecifiedMACAddress != null)
                {
                    // Compares hardware addresses byte for byte; a MAC reported by two interfaces
                    // makes SingleOrDefault throw.
                    preferredNetworkInterface =
                        availableInterfaces.Where(n => n.GetPhysicalAddress().Equals(SpecifiedMACAddress))
                                           .SingleOrDefault();
                }

                if (preferredNetworkInterface != null)
                {
                    _log.InfoFormat("Found preferred Network Adapter ({0}) by MAC address {1}", preferredNetworkInterface.Name, SpecifiedMACAddress);
                }
                else
                {
                    _log.InfoFormat("Unable to find preferred Network Adapter by MAC address {0}.", SpecifiedMACAddress);

                    // This is a fresh enumeration in system order: the first adapter that is up, not
                    // loopback and has an IPv4 address, else the first one. It throws
                    // IndexOutOfRangeException when the machine has no interfaces at all.
                    var interfaces = NetworkInterface.GetAllNetworkInterfaces();
                    preferredNetworkInterface = interfaces.FirstOrDefault(n => n.OperationalStatus == OperationalStatus.Up
                        && n.NetworkInterfaceType != NetworkInterfaceType.Loopback && n.GetIPv4Addresses().Any()) ?? interfaces[0];

                    _log.InfoFormat("Using first Network Adapter named {0}.", preferredNetworkInterface.Name);
                }
            }

            return preferredNetworkInterface;
        }

        /// <summary>
        /// Oznaci stroj jako dosazitelny pouze v pripade ze:
        /// * je mozne ziskat IP adresu
        /// * stroj odpovida na ping
        /// * IP adresy hostu odpovidaji IP adresam stroje
        /// </summary>
        /// <param name="host">Host to verify.</param>
        /// <returns></returns>
        private static bool VerifyHost(string host)
        {
            try
            {
                // Resolves both the local host name and the candidate forward, so a name is
                // accepted only if it maps to this machine's own address list.
                var selfEntry = Dns.GetHostEntry(Dns.GetHostName());
                var hostEntry = Dns.GetHostEntry(host);

                // Checked before pinging, so a name that resolves to other addresses fails without
                // a ping being sent.
                if (!HostEntriesEqual(hostEntry, selfEntry))
                {
                    return false;
                }


                Ping pinger = new Ping();

                // Synchronous ICMP echo with the default timeout; a host that drops ICMP fails
                // verification even when the DNS entries matched.
                PingReply reply = pinger.Send(host);

                if (reply.Status == IPStatus.Success)
                {
                    _log.InfoFormat("Target successfully reached using {0}.", host);
                    return true;
                }
                _log.InfoFormat("Unable to reach target host (reply status: {0}).", reply.Status);

                return false;
            }
            catch (Exception e)
            {
                // DNS resolution failures and ping errors both land here and count as unverified.
                _log.InfoFormat("Unable to ping target hostname ({0}).",e.Message);
            }

            return false;
        }

        #endregion

        #region Helpers

        private static bool HostEntriesEqual(IPHostEntry entry1, IPHostEntry entry2)
        {
            return entry1.AddressList.SequenceEqual(entry2.AddressList);
        }

        #endregion

        public static void InitializeCommon(ManagedNetworkType networkType, string macAddress, string adapterName, string ipAddress)
        {
            // Each call replaces the shared instance, discarding any address or name cached on the
            // previous one.
            _common = new NetworkAdapterBinding(networkType, macAddress, adapterName, ipAddress);
        }
    }
}
