#pragma warning disable 1591
using System;
using Velraren.Zalrivo.Model;

namespace Velraren.Zalrivo.Management.Iface
{
	/// <summary>
	/// This interface has to check if there is a new version of the program available and return it.
	/// </summary>
	public interface IProgramUpdateChecker
	{
		/// <summary>
		/// Returns the manifest's product info when its version differs from currentVersion,
		/// otherwise null.
		/// </summary>
		ZalrivoProductInfo CheckNewVersion(Version currentVersion);
	}
}
