using System;

namespace Velraren.Zalrivo.Management.Iface {
	/// <summary>
	/// Marks this field as data item
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class VelrarenDataItemAttribute : Attribute {
		/// <summary>
		/// This is a marker only. VelrarenProperties uses it on public fields.
		/// </summary>
		public VelrarenDataItemAttribute() {}
	}
}
