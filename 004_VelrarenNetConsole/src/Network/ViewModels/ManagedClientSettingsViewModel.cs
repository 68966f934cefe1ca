using System.Collections.Generic;
using Velraren.Net.Console.Infrastructure.Common;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Model.Helpers;

namespace Velraren.Net.Console.Network.ViewModels
{
	/// <summary>
	/// Base of the settings view models of a node group. Each setting is one of the group's native
	/// properties, found by its configuration path; the library's adapter finds the properties and
	/// converts their text values ("0"/"1" for booleans), the same way the server's plug-ins read
	/// them. Values are written into the group's own property objects, so saving the group sends
	/// them.
	/// </summary>
	public abstract class ManagedClientSettingsViewModel : ViewModelBase
	{
		private readonly NativePropertiesAdapter _adapter;

		/// <summary>
		/// The paths are mapped once here, so properties added to the collection later are not
		/// found; a duplicate or null path throws, as in the adapter.
		/// </summary>
		protected ManagedClientSettingsViewModel(IEnumerable<NativeProperty> nativeProperties)
		{
			_adapter = new NativePropertiesAdapter(nativeProperties);
		}

		/// <summary>
		/// Throws ArgumentException when the group has no property with this path.
		/// </summary>
		protected NativeProperty FindProperty(string propertyPath)
		{
			return _adapter.FindProperty(propertyPath);
		}

		protected bool ConvertToBool(string propertyValue)
		{
			return _adapter.ConvertToBool(propertyValue);
		}

		protected int ConvertToInt(string propertyValue)
		{
			return _adapter.ConvertToInt(propertyValue);
		}

		protected string ConvertToString(bool value)
		{
			return _adapter.ConvertToString(value);
		}

		protected string ConvertToString(int value)
		{
			return _adapter.ConvertToString(value);
		}
	}
}
