using System;

namespace Velraren.Zalrivo.Management.Iface {
	/// <summary>
	/// This exception signalizes that the Velraren ZALRIVO system is not able to verify
	/// that newer version is available. It ussually signalizes that some operation
	/// in the server_process directory is not available (e.g. the manifest file is
	/// not available).
	/// </summary>
	public class CannotPerformProgramUpdateCheckException : Exception {
		/// <summary>
		/// The inner exception carries the actual cause of the failed check.
		/// </summary>
		public CannotPerformProgramUpdateCheckException(string message, Exception innerException) : base(message, innerException) {}
	}
}
