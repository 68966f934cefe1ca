using System.Collections.Generic;
using Velraren.Zalrivo.Model;

namespace Velraren.Net.Console.Network.ViewModels
{
	/// <summary>
	/// Provides access to the exclusions setting of the device, the native property whose path
	/// the caller gives; the context of ExclusionsSettingsView.
	/// </summary>
	public class ExclusionSettingsViewModel : ManagedClientSettingsViewModel
	{
		private readonly string _exclusionsPropertyPath;
		private NativeProperty _exclusionsProperty;

		/// <summary>
		/// Gets or sets the exclusions as the client stores them, in the property's own text.
		/// </summary>
		public string Exclusions
		{
			get
			{
				if (_exclusionsProperty == null)
				{
					_exclusionsProperty = FindProperty(_exclusionsPropertyPath);
				}
				return _exclusionsProperty.PropertyValue;
			}
			set
			{
				_exclusionsProperty.PropertyValue = value;
				RaisePropertyChanged("Exclusions");
			}
		}

		public ExclusionSettingsViewModel(IEnumerable<NativeProperty> nativeProperties, string exclusionsPropertyPath)
			: base(nativeProperties)
		{
			_exclusionsPropertyPath = exclusionsPropertyPath;
		}
	}
}
