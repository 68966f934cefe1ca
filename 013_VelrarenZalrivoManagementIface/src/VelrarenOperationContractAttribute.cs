using System;

namespace Velraren.Zalrivo.Management.Iface {
	/// <summary>
	/// Used to declare the service contract operation details.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class VelrarenOperationContractAttribute : Attribute {
		/// <summary>
		/// Used to declare the service contract operation details.
		/// </summary>
		public VelrarenOperationContractAttribute() {
			// By default, duplicates are removed without checking and the operation waits for a
			// suitable system state.
			RemoveDuplicates = true;
			// Required and Confirmation keep their language defaults: false and null.
			ForceProcessing = false;
		}


		/// <summary>
		/// If set (not empty string), the framework should ask user for confirmation of
		/// this operation. The string is the text that should be displayed.
		/// </summary>
		public string Confirmation { get; set; }

		/// <summary>
		/// If set to true, the operation must be implemented. If false, throws NotImplementedException
		/// </summary>
		public bool Required { get; set; }

		/// <summary>
		/// If set to true, the duplicates are removed automatically. If false, the checking is invoked.
		/// </summary>
		public bool RemoveDuplicates { get; set; }

		/// <summary>
		/// If set to true, the operation is executed/queued regardless the system state.
		/// </summary>
		public bool ForceProcessing { get; set; }
	}
}
