/*
 * Exposes eleven status-bar display toggles as bindable booleans, each mapped to one native
 * configuration property in the Common section. Every getter looks up its key the first time,
 * caches the NativeProperty in a matching field and converts the stored string to bool. Every
 * setter converts the value back to a string, writes through that cached field and raises a
 * notification under its own name. No toggle depends on another, so they can be read or set in any
 * order, provided each one's getter has run before its setter.
 */
using System;
using System.Collections.Generic;
using Velraren.Net.Console.Common;
using Velraren.Zalrivo.Model;
namespace Velraren.Net.Console.Network.ViewModels
{
	public class StatusBarSettingsViewModel : ManagedClientSettingsViewModel
	{
		/// <summary>
		/// One cached native property per toggle. Each stays null until its getter first runs, and
		/// each setter dereferences it without doing a lookup.
		/// </summary>
		private NativeProperty _fileSystemShieldEnabledProperty;
		private NativeProperty _mailShieldEnabledProperty;
		private NativeProperty _webShieldEnabledProperty;
		private NativeProperty _peerToPeerShieldEnabledProperty;
		private NativeProperty _imShieldEnabledProperty;
		private NativeProperty _networkShieldEnabledProperty;
		private NativeProperty _scriptShieldEnabledProperty;
		private NativeProperty _behaviorShieldEnabledProperty;
		private NativeProperty _vpsVersionsEnabledProperty;
		private NativeProperty _programVersionsEnabledProperty;
		private NativeProperty _vpsAutoUpdateEnabledProperty;

		/// <summary>
		/// Pattern shared by every toggle below: look up the key on first read, then convert the
		/// stored string value to bool.
		/// </summary>
		public bool FileSystemShieldEnabled
		{
			get
			{
				if (_fileSystemShieldEnabledProperty == null)
				{
					_fileSystemShieldEnabledProperty = FindProperty("avastcfg://velraren5/Common/PropertyPowerbarFS");
				}
				return ConvertToBool(_fileSystemShieldEnabledProperty.PropertyValue);
			}
			set
			{
				_fileSystemShieldEnabledProperty.PropertyValue = ConvertToString(value);
				// The notification name must match the property name exactly for bindings to
				// refresh, so renaming the property means renaming this string too. Writing the
				// same value again still writes and notifies.
				RaisePropertyChanged("FileSystemShieldEnabled");
			}
		}

		public bool MailShieldEnabled
		{
			get
			{
				if (_mailShieldEnabledProperty == null)
				{
					_mailShieldEnabledProperty = FindProperty("avastcfg://velraren5/Common/PropertyPowerbarMail");
				}
				return ConvertToBool(_mailShieldEnabledProperty.PropertyValue);
			}
			set
			{
				_mailShieldEnabledProperty.PropertyValue = ConvertToString(value);
				RaisePropertyChanged("MailShieldEnabled");
			}
		}

		public bool WebShieldEnabled
		{
			get
			{
				if (_webShieldEnabledProperty == null)
				{
					_webShieldEnabledProperty = FindProperty("avastcfg://velraren5/Common/PropertyPowerbarWeb");
				}
				return ConvertToBool(_webShieldEnabledProperty.PropertyValue);
			}
			set
			{
				_webShieldEnabledProperty.PropertyValue = ConvertToString(value);
				RaisePropertyChanged("WebShieldEnabled");
			}
		}

		public bool PeerToPeerShieldEnabled
		{
			get
			{
				if (_peerToPeerShieldEnabledProperty == null)
				{
					_peerToPeerShieldEnabledProperty = FindProperty("avastcfg://velraren5/Common/PropertyPowerbarP2P");
				}
				return ConvertToBool(_peerToPeerShieldEnabledProperty.PropertyValue);
			}
			set
			{
				_peerToPeerShieldEnabledProperty.PropertyValue = ConvertToString(value);
				RaisePropertyChanged("PeerToPeerShieldEnabled");
			}
		}

		public bool ImShieldEnabled
		{
			get
			{
				if (_imShieldEnabledProperty == null)
				{
					_imShieldEnabledProperty = FindProperty("avastcfg://velraren5/Common/PropertyPowerbarIM");
				}
				return ConvertToBool(_imShieldEnabledProperty.PropertyValue);
			}
			set
			{
				_imShieldEnabledProperty.PropertyValue = ConvertToString(value);
				RaisePropertyChanged("ImShieldEnabled");
			}
		}

		public bool NetworkShieldEnabled
		{
			get
			{
				if (_networkShieldEnabledProperty == null)
				{
					_networkShieldEnabledProperty = FindProperty("avastcfg://velraren5/Common/PropertyPowerbarNS");
				}
				return ConvertToBool(_networkShieldEnabledProperty.PropertyValue);
			}
			set
			{
				_networkShieldEnabledProperty.PropertyValue = ConvertToString(value);
				RaisePropertyChanged("NetworkShieldEnabled");
			}
		}

		public bool ScriptShieldEnabled
		{
			get
			{
				if (_scriptShieldEnabledProperty == null)
				{
					_scriptShieldEnabledProperty = FindProperty("avastcfg://velraren5/Common/PropertyPowerbarSS");
				}
				return ConvertToBool(_scriptShieldEnabledProperty.PropertyValue);
			}
			set
			{
				_scriptShieldEnabledProperty.PropertyValue = ConvertToString(value);
				RaisePropertyChanged("ScriptShieldEnabled");
			}
		}

		public bool BehaviorShieldEnabled
		{
			get
			{
				if (_behaviorShieldEnabledProperty == null)
				{
					// Key names do not follow the property names one-to-one, so match each field
					// to the key written here rather than guessing from the property name.
					_behaviorShieldEnabledProperty = FindProperty("avastcfg://velraren5/Common/PropertyPowerbarBehav");
				}
				return ConvertToBool(_behaviorShieldEnabledProperty.PropertyValue);
			}
			set
			{
				_behaviorShieldEnabledProperty.PropertyValue = ConvertToString(value);
				RaisePropertyChanged("BehaviorShieldEnabled");
			}
		}

		/// <summary>
		/// The last three toggles use keys in the same Common section as the shield toggles and are
		/// mapped and converted in exactly the same way.
		/// </summary>
		public bool VpsVersionsEnabled
		{
			get
			{
				if (_vpsVersionsEnabledProperty == null)
				{
					_vpsVersionsEnabledProperty = FindProperty("avastcfg://velraren5/Common/PropertyPowerbarDefsVer");
				}
				return ConvertToBool(_vpsVersionsEnabledProperty.PropertyValue);
			}
			set
			{
				_vpsVersionsEnabledProperty.PropertyValue = ConvertToString(value);
				RaisePropertyChanged("VpsVersionsEnabled");
			}
		}

		public bool ProgramVersionsEnabled
		{
			get
			{
				if (_programVersionsEnabledProperty == null)
				{
					_programVersionsEnabledProperty = FindProperty("avastcfg://velraren5/Common/PropertyPowerbarProgVer");
				}
				return ConvertToBool(_programVersionsEnabledProperty.PropertyValue);
			}
			set
			{
				_programVersionsEnabledProperty.PropertyValue = ConvertToString(value);
				RaisePropertyChanged("ProgramVersionsEnabled");
			}
		}

		public bool VpsAutoUpdateEnabled
		{
			get
			{
				if (_vpsAutoUpdateEnabledProperty == null)
				{
					_vpsAutoUpdateEnabledProperty = FindProperty("avastcfg://velraren5/Common/PropertyPowerbarAutoUpdate");
				}
				return ConvertToBool(_vpsAutoUpdateEnabledProperty.PropertyValue);
			}
			set
			{
				// As with the other toggles, assigning before the getter has ever run would
				// dereference a null field.
				_vpsAutoUpdateEnabledProperty.PropertyValue = ConvertToString(value);
				RaisePropertyChanged("VpsAutoUpdateEnabled");
			}
		}

		/// <summary>
		/// The constructor only passes the native properties to the base. No lookup happens until a
		/// getter runs.
		/// </summary>
		public StatusBarSettingsViewModel(IEnumerable<NativeProperty> nativeProperties) : base(nativeProperties)
		{
		}
	}
}
