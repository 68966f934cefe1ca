using System;

namespace Velraren.Zalrivo.Management.Iface {
	/// <summary>
	/// Marks this class as "communication data transfer" type - i.e. it is to be
	/// serialized over service channel.
	/// Its implementation exists just for historical reasons.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class VelrarenDataContractAttribute : Attribute {
		/// <summary>
		/// This is a marker only: it carries no data and changes nothing by itself.
		/// </summary>
		public VelrarenDataContractAttribute() {}
	}
}
