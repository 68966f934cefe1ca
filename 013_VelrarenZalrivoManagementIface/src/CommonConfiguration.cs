using System.IO;
using Velraren.Net.Util;

#if Net2
#endif

namespace Velraren.Zalrivo.Management.Iface {
	[ConfigurationClass("Common")]
	public class CommonConfiguration : AbstractConfiguration {
		[ConfigurationItem ("Enable debug logging")]
		public bool DebugLoggingEnabled = false;

		[ConfigurationItem ("System monitor service address")]
		public string ManagerServiceAddress = "net.pipe://localhost/ZALRIVO/ManagerService";

		[ConfigurationItem ("Mirror service address")]
		public string MirrorServiceAddress = "net.pipe://localhost/ZALRIVO/MirrorService";

		[ConfigurationItem ("Zalrivo service address")]
		public string ZalrivoServiceAddress = "net.pipe://localhost/ZALRIVO/ZalrivoService";

		[ConfigurationItem ("Website virtual folder")]
		public string WebsiteVirtualFolderName = "";

		/// <summary>
		/// The port the website is hosted on for optimal network traffic.
		/// </summary>
		[ConfigurationItem ("Server port")]
		public short ServerPort = 8731;

		/// <summary>
		/// The port the website is hosted on for general network traffic (e.g. when browsing the website).
		/// </summary>
		[ConfigurationItem ("Secure server port")]
		public short SecureServerPort = 8732;

		[ConfigurationItem ("Website location")]
		public string WebsiteLocation = Path.Combine (ProductPaths.Instance.ProgramFiles, @"Web\");
	}
}
