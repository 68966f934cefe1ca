namespace Velraren.Zalrivo.Management.Iface {
	/// <summary>
	/// Common ancestor for all configuration classes. Its purpose is to provide a way to mark the classes
	///	and to be able to provide a common interface to some operations.
	/// </summary>
	public abstract class AbstractConfiguration : IConfigurationClass {
		/// <summary>
		/// Returns a shallow copy. Reference-typed fields such as string arrays are shared with the
		/// source instance.
		/// </summary>
		public IConfigurationClass Clone() {
			return (IConfigurationClass) MemberwiseClone();
		}
	}
}
