using System;

namespace Velraren.Zalrivo.Management.Iface {
	/// <summary>
	/// Used to declare the operation context of the service contract.
	/// </summary>
	public class VelrarenServiceContractAttribute : Attribute {
		/// <summary>
		/// If set, the value of the System.Type object is expected to be returned as a reply.
		/// If not set, void value is expected instead. Any other type will result in FaultException.
		/// </summary>
		public Type ReplyType;

		/// <summary>
		/// If not set, no session context will be checked. If the value is set, the operation
		/// context of type "string" and this name is required by the list of strongly-typed method
		/// parameters for this service's operations if this flag is set.
		/// </summary>
		public string OperationContextName;

		/// <summary>
		/// This has no documented meaning in this type and defaults to 0 when unset.
		/// </summary>
		public int ContractVersion;
	}
}
