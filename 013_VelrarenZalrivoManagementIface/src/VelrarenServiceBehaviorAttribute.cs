using System;

namespace Velraren.Zalrivo.Management.Iface {
	/// <summary>
	/// Declares how the implementation of an engine service contract treats incoming calls.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class VelrarenServiceBehaviorAttribute : Attribute {
		/// <summary>
		/// Data items that the contract does not know are skipped instead of failing the call.
		/// </summary>
		public bool IgnoreExtraDataItems;
	}
}
