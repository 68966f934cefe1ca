using System;

namespace Velraren.Zalrivo.Management.Iface
{
	/// <summary>
	/// provides the product(s) information
	/// </summary>
	public interface IProductInfoProvider
	{
		/// <summary>
		/// Returns the version of the CentralVision/CentralUpdater
		/// </summary>
		Version GetProgramVersion();
	}
}
