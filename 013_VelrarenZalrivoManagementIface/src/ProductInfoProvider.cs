/*
 * Reports the version of the entry assembly, the executable that started the process.
 */
using System.Reflection;

namespace Velraren.Zalrivo.Management.Iface {
	public class ProductInfoProvider : IProductInfoProvider {
		public System.Version GetProgramVersion() {
			return Assembly.GetEntryAssembly().GetName().Version;
		}
	}
}
