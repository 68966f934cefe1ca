/*
 * Exposes update settings as bindable properties of three kinds: UpdateType choices stored as the
 * strings Ask, Auto and Manual, an integer period, and booleans. Native properties are looked up
 * by key on first read and cached, and setters write through the cache, so reads must come first.
 * Two booleans are stored inverted because their keys hold suppression flags. Switching mirror
 * updating off also forces the internet fallback off.
 */
using System;
using System.Collections.Generic;
using Velraren.Net.Console.Common;
using Velraren.Zalrivo.Model;
namespace Velraren.Net.Console.Network.ViewModels
{
	public class UpdatesSettingsViewModel : ManagedClientSettingsViewModel
	{
		private NativeProperty _vpsUpdateProperty;
		private NativeProperty _programUpdateProperty;
		private NativeProperty _updatePeriodProperty;
		private NativeProperty _askRebootProperty;
		private NativeProperty _updateFromMirrorProperty;
		private NativeProperty _updateFromInternetIfMirrorFailsProperty;
		private NativeProperty _showNotificationAfterUpdateProperty;
		private NativeProperty _showNotificationOnErrorProperty;
		/// <summary>
		/// Reading throws InvalidOperationException if the stored string is not one of the three
		/// known values.
		/// </summary>
		public UpdateType VpsUpdate
		{
			get
			{
				if (_vpsUpdateProperty == null)
				{
					_vpsUpdateProperty = FindProperty("avastcfg://velraren5/Common/VPSUpdate");
				}
				return ConvertToUpdateType(_vpsUpdateProperty.PropertyValue);
			}
			set
			{
				_vpsUpdateProperty.PropertyValue = ConvertToString(value);
				RaisePropertyChanged("VpsUpdate");
			}
		}

		public UpdateType ProgramUpdate
		{
			get
			{
				if (_programUpdateProperty == null)
				{
					_programUpdateProperty = FindProperty("avastcfg://velraren5/Common/ProgramUpdate");
				}
				return ConvertToUpdateType(_programUpdateProperty.PropertyValue);
			}
			set
			{
				_programUpdateProperty.PropertyValue = ConvertToString(value);
				RaisePropertyChanged("ProgramUpdate");
			}
		}

		public int UpdatePeriod
		{
			get
			{
				if (_updatePeriodProperty == null)
				{
					_updatePeriodProperty = FindProperty("avastcfg://velraren5/InetWD/UpdatePeriod");
				}
				return ConvertToInt(_updatePeriodProperty.PropertyValue);
			}
			set
			{
				_updatePeriodProperty.PropertyValue = ConvertToString(value);
				RaisePropertyChanged("UpdatePeriod");
			}
		}

		public bool AskReboot
		{
			get
			{
				if (_askRebootProperty == null)
				{
					_askRebootProperty = FindProperty("avastcfg://velraren5/iAVS/AskReboot");
				}
				return ConvertToBool(_askRebootProperty.PropertyValue);
			}
			set
			{
				_askRebootProperty.PropertyValue = ConvertToString(value);
				RaisePropertyChanged("AskReboot");
			}
		}

		public bool UpdateFromMirror
		{
			get
			{
				if (_updateFromMirrorProperty == null)
				{
					_updateFromMirrorProperty = FindProperty("avastcfg://velraren5/Common/UpdateFromMirror");
				}
				return ConvertToBool(_updateFromMirrorProperty.PropertyValue);
			}
			set
			{
				_updateFromMirrorProperty.PropertyValue = ConvertToString(value);
				RaisePropertyChanged("UpdateFromMirror");
				// The dependent rule runs after this notification, so listeners see the mirror
				// change before the fallback change.
				OnUpdateFromMirrorChanged();
			}
		}

		public bool UpdateFromInternetIfMirrorFails
		{
			get
			{
				if (_updateFromInternetIfMirrorFailsProperty == null)
				{
					_updateFromInternetIfMirrorFailsProperty =
						FindProperty("avastcfg://velraren5/Common/UpdateFromInternetIfMirrorFails");
				}
				return ConvertToBool(_updateFromInternetIfMirrorFailsProperty.PropertyValue);
			}
			set
			{
				_updateFromInternetIfMirrorFailsProperty.PropertyValue = ConvertToString(value);
				RaisePropertyChanged("UpdateFromInternetIfMirrorFails");
			}
		}

		public bool ShowNotificationAfterUpdate
		{
			get
			{
				if (_showNotificationAfterUpdateProperty == null)
				{
					_showNotificationAfterUpdateProperty =
						FindProperty("avastcfg://velraren5/iAVS/SuppressUpdatedInfo");
				}
				// The key stores a suppress flag, so reading negates it. A stored value that
				// converts to true yields false here, and setting true writes the string for
				// false.
				return !ConvertToBool(_showNotificationAfterUpdateProperty.PropertyValue);
			}
			set
			{
				_showNotificationAfterUpdateProperty.PropertyValue = ConvertToString(!value);
				RaisePropertyChanged("ShowNotificationAfterUpdate");
			}
		}

		public bool ShowNotificationOnError
		{
			get
			{
				if (_showNotificationOnErrorProperty == null)
				{
					_showNotificationOnErrorProperty =
						FindProperty("avastcfg://velraren5/iAVS/SuppressUpdateErrorInfo");
				}
				return !ConvertToBool(_showNotificationOnErrorProperty.PropertyValue);
			}
			set
			{
				_showNotificationOnErrorProperty.PropertyValue = ConvertToString(!value);
				RaisePropertyChanged("ShowNotificationOnError");
			}
		}

		public UpdatesSettingsViewModel(IEnumerable<NativeProperty> nativeProperties) : base(nativeProperties)
		{
		}

		/// <summary>
		/// Keeps the fallback from staying on without a mirror. Turning UpdateFromMirror off writes
		/// false to UpdateFromInternetIfMirrorFails, while turning it on leaves the fallback as it
		/// was. The fallback's setter uses its cached field, so its getter must have run before
		/// this.
		/// </summary>
		private void OnUpdateFromMirrorChanged()
		{
			if (!UpdateFromMirror)
			{
				UpdateFromInternetIfMirrorFails = false;
			}
		}

		/// <summary>
		/// Inverse of ConvertToUpdateType. For example, Automatic becomes "Auto", not "Automatic".
		/// Any value outside the three named members, such as a cast integer, throws.
		/// </summary>
		private string ConvertToString(UpdateType value)
		{
			switch (value)
			{
				case UpdateType.Ask:
					return "Ask";
				case UpdateType.Automatic:
					return "Auto";
				case UpdateType.Manual:
					return "Manual";
				default:
					throw new InvalidOperationException("unknown update type");
			}
		}

		/// <summary>
		/// Matching is exact and case-sensitive, so "auto" or "Automatic" throws. A null value
		/// matches no case and also reaches the throw.
		/// </summary>
		private UpdateType ConvertToUpdateType(string propertyValue)
		{
			switch (propertyValue)
			{
				case "Ask":
					return UpdateType.Ask;
				case "Auto":
					return UpdateType.Automatic;
				case "Manual":
					return UpdateType.Manual;
			}
			throw new InvalidOperationException("Unknown Update type string representation");
		}
	}
}
