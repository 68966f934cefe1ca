#region Using Directives

using System.Collections.Generic;

#endregion

namespace Velraren.Zalrivo.ComputerCatalog.Iface
{
	/// <summary>
	/// An interface for any discovery provider.
	/// </summary>
	public interface INetworkDiscoveryProvider
	{

		/// <summary>
		/// Gets the name of the discovery provider. Knowing the name the workload 
		/// informations may be distributed to the discovery providers.
		/// </summary>
		/// <returns>The name of the discovery provider.</returns>
		string Name { get; }

		/// <summary>
		/// Gets nodes.
		/// </summary>
		/// <returns>A collection of computer names discovered. The collection is not 
		/// not sorted nor unpolished.
		/// </returns>
		IEnumerable<string> GetNodes();
	}
}
