namespace Velraren.Zalrivo.Management.Iface
{
	/// <summary>
	/// abstraction over physical storage of the configuration class, use this
	/// interface if you need to persist your configuration objects.
	/// </summary>
	public interface IConfigurationDAO<T> where T: IConfigurationClass, new ()
	{
		/// <summary>
		/// loads the impemented configration and returns the object
		/// </summary>
		T Load();
		/// <summary>
		/// stores the configuration object
		/// </summary>
		void Save(T configuration);
	}
}
