/*
 * Contract for turning a manifest source string into a ZalrivoProductInfo.
 */
#pragma warning disable 1591

using Velraren.Zalrivo.Model;

namespace Velraren.Zalrivo.Management.Iface
{
	public interface IProgramUpdateManifestParser
	{
		ZalrivoProductInfo Parse( string source );
	}
}
