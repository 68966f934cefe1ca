/*
 * Exposes a managed client's password-protection settings as bindable properties. Each one is
 * backed by a native configuration property that is looked up by key on first read and then cached
 * in a field. The two password entries each call UpdatePassword, which writes a salted MD5 hash
 * into Password only while both entries are equal. Turning protection off clears both entries,
 * which runs UpdatePassword again. Setters write through the cached native property, so a
 * property's getter must have run once before its setter is used.
 */
using System;
using System.Collections.Generic;
using Velraren.Net.Console.Common;
using Velraren.Net.Console.Iface;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Model.Validation;
using Velraren.Net.Console.Strings;
namespace Velraren.Net.Console.Network.ViewModels
{
	public class PasswordSettingsViewModel : ManagedClientSettingsViewModel
	{
		/// <summary>
		/// Text of the first entry. The constructor seeds it with the stored hash, not with a typed
		/// password.
		/// </summary>
		private string _enteredPassword;
		private string _reenteredPassword;
		/// <summary>
		/// Each native property stays null until its getter first looks it up by key, and the same
		/// instance is then reused for reads and writes.
		/// </summary>
		private NativeProperty _protectWithPasswordProperty;
		private NativeProperty _passwordProperty;
		private NativeProperty _programAccessProtectedProperty;
		private NativeProperty _programSettingsProtectedProperty;
		private NativeProperty _protectionControlProtectedProperty;
		private NativeProperty _protectionSettingsProtectedProperty;
		private NativeProperty _scanControlProtectedProperty;
		private NativeProperty _scanSettingsProtectedProperty;
		private NativeProperty _updateControlProtectedProperty;
		private NativeProperty _virusChestProtectedProperty;
		/// <summary>
		/// Each entry is validated against the other. Each setter raises notifications for both
		/// names so bound views re-read both fields, then tries to update the stored hash.
		/// </summary>
		[MatchesPropertyValue("ReenteredPassword", ErrorMessageResourceName = "L0511", ErrorMessageResourceType = typeof(Strings.Strings))]
		public string EnteredPassword
		{
			get { return _enteredPassword; }
			set
			{
				_enteredPassword = value;
				RaisePropertyChanged("EnteredPassword");
				RaisePropertyChanged("ReenteredPassword");
				UpdatePassword();
			}
		}
		[MatchesPropertyValue("EnteredPassword", ErrorMessageResourceName = "L0511", ErrorMessageResourceType = typeof(Strings.Strings))]
		public string ReenteredPassword
		{
			get { return _reenteredPassword; }
			set
			{
				_reenteredPassword = value;
				RaisePropertyChanged("ReenteredPassword");
				RaisePropertyChanged("EnteredPassword");
				UpdatePassword();
			}
		}
		public bool ProtectWithPassword
		{
			get
			{
				if (_protectWithPasswordProperty == null)
				{
					_protectWithPasswordProperty = FindProperty("avastcfg://velraren5/Common/PasswordEnabled");
				}
				return ConvertToBool(_protectWithPasswordProperty.PropertyValue);
			}
			set
			{
				// This writes through the cached field, which exists only once the getter has run.
				// The clear-out runs before this notification, so listeners see the emptied
				// entries first.
				_protectWithPasswordProperty.PropertyValue = ConvertToString(value);
				OnProtectWithPasswordChanged();
				RaisePropertyChanged("ProtectWithPassword");
			}
		}
		public string Password
		{
			get
			{
				if (_passwordProperty == null)
				{
					_passwordProperty =
						FindProperty("avastcfg://velraren5/Common/Password");
				}
				return _passwordProperty.PropertyValue;
			}
			set
			{
				// Comparing first means an unchanged hash raises no notification, so entering the
				// same password again leaves the native value untouched.
				if (_passwordProperty.PropertyValue != value)
				{
					_passwordProperty.PropertyValue = value;
					RaisePropertyChanged("Password");
				}
			}
		}
		public bool ProgramAccessProtected
		{
			get
			{
				if (_programAccessProtectedProperty == null)
				{
					_programAccessProtectedProperty = FindProperty("avastcfg://velraren5/Common/PasswordUI");
				}
				return ConvertToBool(_programAccessProtectedProperty.PropertyValue);
			}
			set
			{
				_programAccessProtectedProperty.PropertyValue = ConvertToString(value);
				RaisePropertyChanged("ProgramAccessProtected");
			}
		}
		public bool ProgramSettingsProtected
		{
			get
			{
				if (_programSettingsProtectedProperty == null)
				{
					_programSettingsProtectedProperty = FindProperty("avastcfg://velraren5/Common/PasswordSettings");
				}
				return ConvertToBool(_programSettingsProtectedProperty.PropertyValue);
			}
			set
			{
				_programSettingsProtectedProperty.PropertyValue = ConvertToString(value);
				RaisePropertyChanged("ProgramSettingsProtected");
			}
		}
		public bool ProtectionControlProtected
		{
			get
			{
				if (_protectionControlProtectedProperty == null)
				{
					_protectionControlProtectedProperty = FindProperty("avastcfg://velraren5/Common/PasswordProt");
				}
				return ConvertToBool(_protectionControlProtectedProperty.PropertyValue);
			}
			set
			{
				_protectionControlProtectedProperty.PropertyValue = ConvertToString(value);
				RaisePropertyChanged("ProtectionControlProtected");
			}
		}
		public bool ProtectionSettingsProtected
		{
			get
			{
				if (_protectionSettingsProtectedProperty == null)
				{
					_protectionSettingsProtectedProperty = FindProperty("avastcfg://velraren5/Common/PasswordProtSettings");
				}
				return ConvertToBool(_protectionSettingsProtectedProperty.PropertyValue);
			}
			set
			{
				_protectionSettingsProtectedProperty.PropertyValue = ConvertToString(value);
				RaisePropertyChanged("ProtectionSettingsProtected");
			}
		}
		public bool ScanControlProtected
		{
			get
			{
				if (_scanControlProtectedProperty == null)
				{
					_scanControlProtectedProperty = FindProperty("avastcfg://velraren5/Common/PasswordScan");
				}
				return ConvertToBool(_scanControlProtectedProperty.PropertyValue);
			}
			set
			{
				_scanControlProtectedProperty.PropertyValue = ConvertToString(value);
				RaisePropertyChanged("ScanControlProtected");
			}
		}
		public bool ScanSettingsProtected
		{
			get
			{
				if (_scanSettingsProtectedProperty == null)
				{
					_scanSettingsProtectedProperty = FindProperty("avastcfg://velraren5/Common/PasswordScanSettings");
				}
				return ConvertToBool(_scanSettingsProtectedProperty.PropertyValue);
			}
			set
			{
				_scanSettingsProtectedProperty.PropertyValue = ConvertToString(value);
				RaisePropertyChanged("ScanSettingsProtected");
			}
		}
		public bool UpdateControlProtected
		{
			get
			{
				if (_updateControlProtectedProperty == null)
				{
					_updateControlProtectedProperty = FindProperty("avastcfg://velraren5/Common/PasswordUpdate");
				}
				return ConvertToBool(_updateControlProtectedProperty.PropertyValue);
			}
			set
			{
				_updateControlProtectedProperty.PropertyValue = ConvertToString(value);
				RaisePropertyChanged("UpdateControlProtected");
			}
		}
		public bool VirusChestProtected
		{
			get
			{
				if (_virusChestProtectedProperty == null)
				{
					_virusChestProtectedProperty = FindProperty("avastcfg://velraren5/Common/PasswordChest");
				}
				return ConvertToBool(_virusChestProtectedProperty.PropertyValue);
			}
			set
			{
				_virusChestProtectedProperty.PropertyValue = ConvertToString(value);
				RaisePropertyChanged("VirusChestProtected");
			}
		}
		/// <summary>
		/// Reading Password here looks up and caches the native password property. A stored hash is
		/// copied into both entry fields directly, not through the setters, so no hashing or
		/// notification runs and the existing hash is kept. The entries match, so the form starts
		/// valid.
		/// </summary>
		public PasswordSettingsViewModel(IEnumerable<NativeProperty> nativeProperties) : base(nativeProperties)
		{
			// Set EnteredPassword & ReenteredPassword already...
			if (!string.IsNullOrEmpty(Password))
			{
				_enteredPassword = Password;
				_reenteredPassword = Password;
			}
		}
		/// <summary>
		/// Only the false case acts. Emptying both entries makes them equal on the second
		/// assignment, so UpdatePassword then stores the hash of the fixed prefix and suffix with
		/// nothing between them.
		/// </summary>
		private void OnProtectWithPasswordChanged()
		{
			// Cleanup the gui password fields/properties if possible...
			if (!ProtectWithPassword)
			{
				EnteredPassword = string.Empty;
				ReenteredPassword = string.Empty;
			}
		}
		/// <summary>
		/// The hash input is fixed prefix + entered text + fixed suffix. For example, typing "abc"
		/// in both fields hashes prefix + "abc" + suffix. While the entries differ, Password keeps
		/// its last value.
		/// </summary>
		private void UpdatePassword()
		{
			if (EnteredPassword == ReenteredPassword)
			{
				Password = Md5Helper.GetHashString("(*$!#*%velraren! ZalriVo" + EnteredPassword + "velraren! ZALRIVO $%#@");
			}
		}
	}
}
