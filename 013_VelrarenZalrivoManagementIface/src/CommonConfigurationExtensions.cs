namespace Velraren.Zalrivo.Management.Iface {
	/// <summary>
	/// Common utilities handling web configuration data.
	/// </summary>
	public static class CommonConfigurationExtensions {
		/// <summary>
		/// Returns true, if this port number is the default port for HTTP(S) protocol. 
		/// </summary>
		/// <param name="port"></param>
		/// <returns></returns>
		public static bool IsDefaultPort(this int port) {
			// Only 80 counts; 443 is not treated as a default here.
			return port == 80;
		}
	}
}
