using System;

namespace Velraren.Zalrivo.Management.Iface {
	/// <summary>
	/// Determines that this configuration class describes a group of configuration items.
	/// </summary>
	public class ConfigurationItemGroupAttribute : Attribute {}
}
