using System;

namespace Velraren.Zalrivo.Management.Iface {
	/// <summary>
	/// This is used to declare the exact size of an array that is expected
	/// at this point (if IsAbsolute == true) or this array should not exceed
	/// the specified size (absolute == false).
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false)]
	public class ArraySizeContractAttribute : Attribute {
		/// <summary>
		/// The size is stored as text, and the attribute always starts as an exact-size contract
		/// because IsAbsolute has only a private setter.
		/// </summary>
		public ArraySizeContractAttribute(int expectedSize) {
			// For example, 5 becomes "5". Consumers have to parse it back to compare it with an
			// actual length.
			ExpectedSize = expectedSize.ToString();
			IsAbsolute = true;
		}

		/// <summary>
		/// Returns the expected size of the array or array-like collection.
		/// </summary>
		public string ExpectedSize { get; private set; }

		/// <summary>
		/// Determines whether the expected array size is the exact size or just
		/// the maximal permitted size. It will always throw exception if the actual
		/// arrays has smaller size than expected.
		/// </summary>
		public bool IsAbsolute { get; private set; }
	}
}
