using System;

namespace Velraren.Zalrivo.Management.Iface {
	/// <summary>
	/// Marks a class as a configuration class and gives it a human-readable name.
	/// </summary>
	public class ConfigurationClassAttribute : Attribute {
		/// <summary>
		/// Name is the human-readable label returned by ConfigurationClassHelpers.Class.
		/// </summary>
		public ConfigurationClassAttribute(string name) {
			Name = name;
		}

		/// <summary>
		/// Gets the name of the configuration class.
		/// </summary>
		public string Name { get; private set; }
	}
}
