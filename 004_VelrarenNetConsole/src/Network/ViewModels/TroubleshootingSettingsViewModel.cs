/*
 * Exposes five troubleshooting switches as bindable booleans backed by native configuration
 * properties whose keys come from four sections: AAVM, Scanner, SelfDefense and Common. Each
 * getter finds and caches its property on first read and converts the stored string to bool. Each
 * setter converts the value back, writes through the cache and notifies under its own name, so a
 * getter must run before its setter.
 */
using System;
using System.Collections.Generic;
using Velraren.Net.Console.Common;
using Velraren.Zalrivo.Model;
namespace Velraren.Net.Console.Network.ViewModels
{
	public class TroubleshootingSettingsViewModel : ManagedClientSettingsViewModel
	{
		/// <summary>
		/// Cached native properties, each null until its first read.
		/// </summary>
		private NativeProperty _enableRootkitScanOnStartupProperty;
		private NativeProperty _enableRawDiskAccessDuringScanProperty;
		private NativeProperty _skipSignatureChecksProperty;
		private NativeProperty _enableSelfDefenseProperty;
		private NativeProperty _lateServiceStartProperty;
		public bool EnableRootkitScanOnStartup
		{
			get
			{
				if (_enableRootkitScanOnStartupProperty == null)
				{
					_enableRootkitScanOnStartupProperty =
						FindProperty("avastcfg://velraren5/AAVM/StartupRootkitScan");
				}
				return ConvertToBool(_enableRootkitScanOnStartupProperty.PropertyValue);
			}
			set
			{
				_enableRootkitScanOnStartupProperty.PropertyValue = ConvertToString(value);
				RaisePropertyChanged("EnableRootkitScanOnStartup");
			}
		}

		public bool EnableRawDiskAccessDuringScan
		{
			get
			{
				if (_enableRawDiskAccessDuringScanProperty == null)
				{
					// This key lives in the Scanner section under a name that differs from the
					// property name, so look it up by the key, not by the property name.
					_enableRawDiskAccessDuringScanProperty =
						FindProperty("avastcfg://velraren5/Scanner/RawBootTimeScan");
				}
				return ConvertToBool(_enableRawDiskAccessDuringScanProperty.PropertyValue);
			}
			set
			{
				_enableRawDiskAccessDuringScanProperty.PropertyValue = ConvertToString(value);
				RaisePropertyChanged("EnableRawDiskAccessDuringScan");
			}
		}

		public bool SkipSignatureChecks
		{
			get
			{
				if (_skipSignatureChecksProperty == null)
				{
					_skipSignatureChecksProperty =
						FindProperty("avastcfg://velraren5/Scanner/SkipSignatureChecks");
				}
				return ConvertToBool(_skipSignatureChecksProperty.PropertyValue);
			}
			set
			{
				_skipSignatureChecksProperty.PropertyValue = ConvertToString(value);
				RaisePropertyChanged("SkipSignatureChecks");
			}
		}

		public bool EnableSelfDefense
		{
			get
			{
				if (_enableSelfDefenseProperty == null)
				{
					_enableSelfDefenseProperty =
						FindProperty("avastcfg://velraren5/SelfDefense/SelfDefense");
				}
				return ConvertToBool(_enableSelfDefenseProperty.PropertyValue);
			}
			set
			{
				// No other setting in this class reacts to this one, and every switch here is
				// independent.
				_enableSelfDefenseProperty.PropertyValue = ConvertToString(value);
				RaisePropertyChanged("EnableSelfDefense");
			}
		}

		public bool LateServiceStart
		{
			get
			{
				if (_lateServiceStartProperty == null)
				{
					_lateServiceStartProperty =
						FindProperty("avastcfg://velraren5/Common/LateServiceStart");
				}
				return ConvertToBool(_lateServiceStartProperty.PropertyValue);
			}
			set
			{
				_lateServiceStartProperty.PropertyValue = ConvertToString(value);
				RaisePropertyChanged("LateServiceStart");
			}
		}

		/// <summary>
		/// Only forwards the collection to the base; all lookups are deferred to the getters.
		/// </summary>
		public TroubleshootingSettingsViewModel(IEnumerable<NativeProperty> nativeProperties)
			: base(nativeProperties)
		{
		}
	}
}
