using System.Collections.Generic;
using Velraren.Zalrivo.Model;

namespace Velraren.Net.Console.Network.ViewModels
{
	/// <summary>
	/// Provides access to maintenance settings of the device; the context of MaintenanceSettingsView.
	/// </summary>
	public class MaintenanceSettingsViewModel : ManagedClientSettingsViewModel
	{
		public MaintenanceSettingsViewModel(IEnumerable<NativeProperty> nativeProperties) : base(nativeProperties)
		{
		}
	}
}
