/*
 * Binds one on/off setting to the native configuration property under the SoundsEnabled key, which
 * is looked up and cached on first read.
 */
using System;
using System.Collections.Generic;
using Velraren.Net.Console.Common;
using Velraren.Zalrivo.Model;
namespace Velraren.Net.Console.Network.ViewModels
{
	public class SoundsSettingsViewModel : ManagedClientSettingsViewModel
	{
		/// <summary>
		/// Null until EnableSounds is first read. The setter writes through this field, so a read
		/// must come before any write.
		/// </summary>
		private NativeProperty _enableSoundsProperty;

		public bool EnableSounds
		{
			get
			{
				if (_enableSoundsProperty == null)
				{
					_enableSoundsProperty = FindProperty("avastcfg://velraren5/Common/SoundsEnabled");
				}
				return ConvertToBool(_enableSoundsProperty.PropertyValue);
			}
			set
			{
				_enableSoundsProperty.PropertyValue = ConvertToString(value);
				RaisePropertyChanged("EnableSounds");
			}
		}

		public SoundsSettingsViewModel(IEnumerable<NativeProperty> nativeProperties) : base(nativeProperties)
		{
		}
	}
}
