using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using Velraren.Net.Util;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Util;

namespace Velraren.Zalrivo.Service.Core
{
    [ConfigurationClass("Server core")]
    public class ZalrivoServerConfiguration : AbstractConfiguration
    {
        [ConfigurationItem("Server port")]
        [Obsolete("Use Server port item in CommonConfiguration instead")]
        public short ServerPort;
        
    	[Obsolete("Use Secure server port item in CommonConfiguration instead")]
        [ConfigurationItem("Secure server port")]
        public short SecureServerPort;

        [ConfigurationItem("Listen protocol specifier")]
        public string ListenProtocol;

        [ConfigurationItem("Secure listen protocol specifier")] 
        public string SecureListenProtocol;

        [ConfigurationItem("Server application path")]
        public string ServerPath;

        [ConfigurationItem("Server full name", true)]
        public string ServerFullName;

        [ConfigurationItem("Web configuration location", true)]
        public string WebConfigurationLocation;

  		/// <summary>
  		/// Interval for auto-updating admin console
  		/// </summary>
        [ConfigurationItem("Dashboard status forced reload")]
        public int StatusReloadInterval;

        /// <summary>
        /// The value "undefined" marks that no authentication mode has been configured.
        /// </summary>
        [ConfigurationItem("Authentication mode")]
        public string AuthMode = "undefined";

        [ConfigurationItem("Update period (seconds)")]
        public int UpdatePeriod = 10;

        /// <summary>
        /// The value is in milliseconds, while UpdatePeriod above is in seconds.
        /// </summary>
        [ConfigurationItem("Nodes update pause (miliseconds)")]
        public int NodesUpdatePauseMiliseconds = 30;

    	/// <summary>
    	/// Number of node IDs assigned to one scheduler request during update
    	/// </summary>
        [ConfigurationItem("Nodes update chunk count")]
        public int NodesUpdateChunkCount = 40;

    	/// <summary>
    	/// Time in seconds in which an activity is concidered recent and within "probably running" bound.
    	/// </summary>
    	[ConfigurationItem("Activity window (seconds)")]
    	public int ActivityWindow = 30;

    	/// <summary>
    	/// Maximum number of results to send in one response
    	/// </summary>
    	[ConfigurationItem("Maximum result count per request")]
    	public int ResultMaxChunkSize = 1500;

  		/// <summary>
        /// Web service timeout in minutes
        /// </summary>
        [ConfigurationItem("Web service timeout (minutes)")]
        public int WebServiceTimeout;

        /// <summary>
        /// Parameter for SQL Access - network type
        /// </summary>
        [ConfigurationItem("Managed network type")]
        public ManagedNetworkType NetworkType;

        /// <summary>
        /// Parameter for SQL Access - network adapter name
        /// </summary>
        [ConfigurationItem("Network adapter name", true)]
        public string NetworkAdapterName;

        /// <summary>
        /// Parameter for SQL Access - network IP address to listen on
        /// </summary>
        [ConfigurationItem("Network IP address", true)]
        public string NetworkIPAddress;

        /// <summary>
        /// Parameter for SQL Access - network MAC address
        /// </summary>
        [ConfigurationItem("Network MAC address", true)]
        public string NetworkMACAddress;

		/// <summary>
		/// Absolute path of Velraren license file
		/// </summary>
		[ConfigurationItem("Licence file location")]
		public string LicenceFileLocation = @"" + ProductPaths.Instance.ProgramData + @"license.avastlic";

		/// <summary>
		/// Time in ms used for timeout when polling for engine provider status
		/// </summary>
		[ConfigurationItem("Engine provider status poll timeout (milliseconds)")]
		public int EngineProviderPollTimeout = 60000;

		/// <summary>
		/// Time in ms used for timeout when polling for velraren and all providers status for msg queue
		/// </summary>
		[ConfigurationItem("Message queue poll timeout (milliseconds)")]
		public int MessageQueuePollTimeout = 30000;

		/// <summary>
		/// Min age in ms required to push node for scheduler job and receive node for console jobs again
		/// in case of no get result response for historically delivered jobs
		/// Tells how long to wait until node is not delivered again
		/// </summary>
		[ConfigurationItem("Message queue resend threshold (milliseconds)")]
		public int MessageQueueResendThreshold = 10000;

		/// <summary>
		/// The idle delay between polling for engine provider status in milliseconds 
		/// </summary>
		[ConfigurationItem("Engine polling delay (milliseconds)")]
		public int EnginePollDelay = 30000;

		/// <summary>
		/// The idle delay between polling for system monitor status in milliseconds
		/// </summary>
		[ConfigurationItem("System monitor polling delay (milliseconds)")]
		public int SystemMonitorPollDelay = 500;

	  	/// <summary>
	  	/// Names of entities used for troubleshooting. Each entity must be either clean root entity, 
	  	///     or a navigation property that can produce records
	  	/// </summary>
	  	[ConfigurationItem("Entity names for troubleshooting")]
	  	public string[] TroubleshootEntityNames = new[] { "Configuration", "NativeProperty", "Node", "NodeGroup", "Job",
															"ScheduleItem" };

	  	/// <summary>
	  	/// Name of culture used on server to localize console language, if really needed. Use "system" value to
	  	/// use system culture (with no additional overhead)
	  	/// </summary>
	  	[ConfigurationItem("System language name")]
	  	public string SystemCulture = "system";

		/// <summary>
		/// Time in ms used to cache node list for assignment in Control
		/// </summary>
		[ConfigurationItem("Node cache validity (milliseconds)")]
		public int NodeCacheValidity = 30000;

		/// <summary>
		/// Time interval between checks for identifying active components inside Scheduler
		/// </summary>
		[ConfigurationItem("Activity check interval (milliseconds)")]
		public int ActivityCheckInterval = 5000;

		/// <summary>
		/// File path of file where last known program version is stored
		/// </summary>
		[ConfigurationItem("Last known version file location")]
		public string LastKnownVersionFileLocation = @"" + ProductPaths.Instance.ProgramData + @"LastKnown.version";

		/// <summary>
		/// Interval in minutes which determines how long is the gap between checks for SMC update
		/// </summary>
		[ConfigurationItem("Program update check interval (minutes)")]
		public int ProgramUpdateCheckInterval = 60;// check every hour

		/// <summary>
		/// Interval in minutes which determines how often are the old aggregation results pruned
		/// </summary>
		[ConfigurationItem("Provider status cleanup interval (minutes)")]
		public int ProviderStatusCleanupInterval = 60;
		/// <summary>
		/// The value is in seconds, not minutes: 5 * 60 = 300 seconds before aggregation starts.
		/// </summary>
		[ConfigurationItem("Common aggregation delay (secs)")]
		public int ProviderStatusAggregateDelay = 5 * 60;// 5 minutes before aggregation start

		/// <summary>
		/// The four aggregation intervals below are in minutes, unlike the delay above, which is in
		/// seconds.
		/// </summary>
		[ConfigurationItem("Aggregation interval for monthly results (minutes)")]
		public int ProviderStatusAggregateMonthInterval = 30; // every 30 minutes

		[ConfigurationItem("Aggregation interval for daily results (minutes)")]
		public int ProviderStatusAggregateTodayInterval = 2; // every 2nd minute

		[ConfigurationItem("Aggregation interval for week results (minutes)")]
		public int ProviderStatusAggregateWeekInterval = 10; // every 10th minute

		[ConfigurationItem("Aggregation interval for year results (minutes)")]
		public int ProviderStatusAggregateYearInterval = 90; // every 90th minute


  		/// <summary>
  		/// Gets or sets the program update manifest URL.
  		/// </summary>
  		/// <value>The manifest URL format.</value>
  		[ConfigurationItem("Program update manifest URL")]
		public string ProgramUpdateManifestUrl = "http://files.updates.example/iavs5x/{ProductCode}_console.info.ver";

		/// <summary>
		/// If this option is enabled, login requests from nodes not in the database are tracked
		/// for later troubleshooting
		/// </summary>
		[ConfigurationItem("Track unknown node login requests")]
		public bool TrackUnknownNodeLoginRequests = true;

		/// <summary>
		/// Interval in minutes specifying how often should the server trigger system monitor tasks
		/// </summary>
		[ConfigurationItem("Healt monitor trigger interval (minutes)")]
		public int HealthMonitorTriggerInterval = 60;

		/// <summary>
		/// Time in milliseconds specifying how long should service controller wait before retry
		/// </summary>
		[ConfigurationItem("Service controller timeout (milliseconds)")]
		public int ServiceControllerTimeout = 60000;

		/// <summary>
		/// Number of retries 
		/// </summary>
		[ConfigurationItem("Service controller attempts")]
		public int ServiceControllerRetries = 3;

		/// <summary>
		/// Enable sending billing informations to console service
		/// </summary>
		[ConfigurationItem("Legacy console service enabled")]
		public bool LegacyConsoleServiceEnabled = true;

		/// <summary>
		/// No default is set, so this is false unless configured.
		/// </summary>
		[ConfigurationItem("Legacy console service test")]
		public bool LegacyConsoleServiceTest;

		/// <summary>
		/// Interval in minutes specifying how often is billing informations send to console service
		/// </summary>
		[ConfigurationItem("Legacy console service interval (minutes)")]
		public int LegacyConsoleServiceInterval = 20160; // 14 days

		/// <summary>
		/// Enable exporting configuration values for AVS4X migration
		/// </summary>
		[ConfigurationItem("Migration config export enabled")]
		public bool MigrationConfigExportEnabled = true;

		/// <summary>
		/// Interval in minutes specifying how often should the configuration export module run
		/// </summary>
		[ConfigurationItem("Migration config export interval (minutes)")]
		public int MigrationConfigExportInterval = 60;

		/// <summary>
		/// Ctor
		/// </summary>
		public ZalrivoServerConfiguration()
        {
            // set default port numbers
        	this.ServerPort = 8731;
        	// These defaults stay assigned even though both port fields are marked obsolete in
        	// favour of CommonConfiguration.
        	this.SecureServerPort = 8732;
			this.ListenProtocol = "http";
			this.SecureListenProtocol = "https";
			// This relative path is the service address segment that follows host and port.
			this.ServerPath = @"Design_Time_Addresses/Velraren.Zalrivo.Service.Core/ZalrivoConnectionPoint/";

			// 60 * 60 = 3600 for the dashboard forced reload.
			this.StatusReloadInterval = 60 * 60;

			this.NetworkType = ManagedNetworkType.Active;
			// Empty rather than null, so the IsNullOrEmpty checks in ProcessNetworkConfiguration
			// treat these as unset and may fill them in.
			this.NetworkIPAddress = string.Empty;
			this.NetworkMACAddress = string.Empty;
			this.NetworkAdapterName = string.Empty;
        }

        /// <summary>
        /// Fills in missing adapter, IP and MAC values from the machine's adapters. Any failure
        /// surfaces as an InvalidOperationException carrying the original exception as its inner
        /// exception.
        /// </summary>
        public void ProcessObsoleteItems()
        {
            try
            {
                this.ProcessNetworkConfiguration();
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("Unable to process obsolete configuration items!", ex);
            }
        }

        private void ProcessNetworkConfiguration()
        {
            // check if network information exists, if not try to fetch it from active adapter
            NetworkInterface adapter = null;

            // With no adapter name configured, no lookup happens and the IP and MAC fields are
            // left as they are.
            if (!string.IsNullOrEmpty(this.NetworkAdapterName))
            {
                IPAddress ipAddress;
                // An adapter name that parses as an IP address is treated as an address to look
                // up. On a match, the name is replaced with the adapter's real name and the IP is
                // taken from the parsed value.
                if (IPAddress.TryParse(this.NetworkAdapterName, out ipAddress))
                {
                    var allAdapter = NetworkInterface.GetAllNetworkInterfaces();

                    // An adapter matches when any of its unicast addresses equals the parsed IP.
                    // SingleOrDefault throws if two adapters carry that address;
                    // ProcessObsoleteItems then wraps the error in an InvalidOperationException.
                    adapter = allAdapter.Where(n => n.GetIPProperties().UnicastAddresses.Where(ua => ua.Address.Equals(ipAddress)).Count() > 0)
                        .SingleOrDefault();

                    if (adapter != null)
                    {
                        this.NetworkAdapterName = adapter.Name;
                        this.NetworkIPAddress = ipAddress.ToString();
                    }
                }
                else
                {
                    var allAdapter = NetworkInterface.GetAllNetworkInterfaces();

                    // The name is compared ignoring case. If several adapters share the name,
                    // SingleOrDefault throws; if none match, adapter stays null and nothing below
                    // is changed.
                    adapter = allAdapter.Where(n => n.Name.Equals(this.NetworkAdapterName, StringComparison.OrdinalIgnoreCase))
                        .SingleOrDefault();

                    // An IP address that is already configured is kept; only an empty one is
                    // filled in, from the adapter's first IPv4 address. First throws if the
                    // adapter has no IPv4 address.
                    if (adapter != null && string.IsNullOrEmpty(this.NetworkIPAddress))
                    {
                        this.NetworkIPAddress = adapter.GetIPv4Addresses().First().ToString();
                    }
                }
            }

            // The MAC address is filled in only when one of the lookups above found an adapter and
            // no MAC is configured yet. An existing value is never overwritten.
            if (adapter != null && string.IsNullOrEmpty(this.NetworkMACAddress))
            {
                this.NetworkMACAddress = adapter.GetPhysicalAddress().ToString();
            }
        }

		/// <summary>
		/// Set program update manifest URL back to default.
		/// </summary>
		public void ForceSetDefaultOnProgramUpdateManifestUrl()
		{
			// A fresh instance carries the field initializer value, so the default URL lives in
			// one place. Building it also runs the constructor defaults.
			ZalrivoServerConfiguration cfg = new ZalrivoServerConfiguration();
			this.ProgramUpdateManifestUrl = cfg.ProgramUpdateManifestUrl;
		}
    }

    public static class ZalrivoServerConfigurationExtensions
    {
        /// <summary>
        /// The configuration argument is not read; the name comes from NetworkAdapterBinding.Common
        /// alone.
        /// </summary>
        public static string SafeGetServerFullName(this ZalrivoServerConfiguration config)
        {
			return NetworkAdapterBinding.Common.GetFQDN();
        }
    }
}
