/*
 * Contract for configuration objects that can return a clone of themselves.
 */
namespace Velraren.Zalrivo.Management.Iface
{
	public interface IConfigurationClass
	{
		IConfigurationClass Clone();
	}
}
