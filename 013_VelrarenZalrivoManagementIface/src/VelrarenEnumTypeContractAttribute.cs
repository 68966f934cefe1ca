using System;

namespace Velraren.Zalrivo.Management.Iface {
	/// <summary>
	/// Marks this enumeration type explicitly as serializable if it is returned
	/// or accepted as service parameter.
	/// </summary>
	public class VelrarenEnumTypeContractAttribute : Attribute {}
}
