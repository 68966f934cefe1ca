using System.Collections.Generic;
using Velraren.Zalrivo.Model;

namespace Velraren.Zalrivo.Management.Iface {
	/// <summary>
	/// Common bag structure for properties transmission.
	/// </summary>
	[VelrarenDataContract]
	public class VelrarenProperties {
		/// <summary>
		/// The propertyPath -> value for strings
		/// </summary>
		[VelrarenDataItem]
		public Dictionary<string, string> Strings;

		/// <summary>
		/// The propertyPath -> value for integers
		/// </summary>
		[VelrarenDataItem]
		public Dictionary<string, int> Integers;

		/// <summary>
		/// Creates empty property bag.
		/// </summary>
		public VelrarenProperties() : this(null) {}

		/// <summary>
		/// Creates the property bag and fills it with specified values.
		/// </summary>
		public VelrarenProperties(NativeProperty[] loadProperties) {
			// Both maps are created even when there is nothing to load, so callers never see null
			// dictionaries.
			Strings = new Dictionary<string, string>();
			Integers = new Dictionary<string, int>();

			// With no input, the bag stays empty.
			if (loadProperties == null) {
				return;
			}

			// Every native property lands in Strings; Integers is never filled here. If two
			// properties share a path, Dictionary.Add throws ArgumentException.
			foreach (var property in loadProperties) {
				Strings.Add(property.PropertyPath, property.PropertyValue);
			}
		}
	}
}
