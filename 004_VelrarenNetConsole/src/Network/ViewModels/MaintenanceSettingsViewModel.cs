/*
 * Exposes six maintenance settings of a node group as typed properties for binding. Each property
 * finds its native property by configuration path on its first read, keeps it in a field, and
 * converts the stored text to bool or int through the base class. Writing converts the value back
 * to text, stores it in that same property object and raises PropertyChanged, so saving the group
 * sends it. A setter relies on its getter having run first, since only the getter fills the field.
 */
using System.Collections.Generic;
using Velraren.Zalrivo.Model;

namespace Velraren.Net.Console.Network.ViewModels
{
	/// <summary>
	/// Provides access to maintenance settings of the device; the context of MaintenanceSettingsView.
	/// </summary>
	public class MaintenanceSettingsViewModel : ManagedClientSettingsViewModel
	{
		/// <summary>
		/// Each field stays null until its property's getter first runs; after that it holds the
		/// group's own property object, which the setter writes into.
		/// </summary>
		private NativeProperty _deleteLogsProperty;
		private NativeProperty _deleteLogsOlderThanProperty;
		private NativeProperty _deleteTemporaryProperty;
		private NativeProperty _deleteTemporaryOlderThanProperty;
		private NativeProperty _maxLogSizeProperty;
		private NativeProperty _enableDebugLoggingProperty;

		public bool DeleteLogs
		{
			get
			{
				if (_deleteLogsProperty == null)
				{
					// Throws ArgumentException on this first read if the group has no property
					// with this path.
					_deleteLogsProperty = FindProperty("avastcfg://velraren5/Common/CleanUpScanLogs");
				}
				// The stored text "1" reads as true and "0" as false, through the base adapter.
				return ConvertToBool(_deleteLogsProperty.PropertyValue);
			}
			set
			{
				_deleteLogsProperty.PropertyValue = ConvertToString(value);
				// Raised after the write, so bindings read the new value back through the getter.
				RaisePropertyChanged("DeleteLogs");
			}
		}

		public int DeleteLogsOlderThan
		{
			get
			{
				if (_deleteLogsOlderThanProperty == null)
				{
					_deleteLogsOlderThanProperty = FindProperty("avastcfg://velraren5/UserInterface/AutoDelete");
				}
				// Read as an int through the adapter; the setter writes the number back as text
				// into the same property object.
				return ConvertToInt(_deleteLogsOlderThanProperty.PropertyValue);
			}
			set
			{
				_deleteLogsOlderThanProperty.PropertyValue = ConvertToString(value);
				RaisePropertyChanged("DeleteLogsOlderThan");
			}
		}

		public bool DeleteTemporary
		{
			get
			{
				if (_deleteTemporaryProperty == null)
				{
					_deleteTemporaryProperty = FindProperty("avastcfg://velraren5/Common/CleanUpScanLogsTemp");
				}
				return ConvertToBool(_deleteTemporaryProperty.PropertyValue);
			}
			set
			{
				_deleteTemporaryProperty.PropertyValue = ConvertToString(value);
				RaisePropertyChanged("DeleteTemporary");
			}
		}

		public int DeleteTemporaryOlderThan
		{
			get
			{
				if (_deleteTemporaryOlderThanProperty == null)
				{
					_deleteTemporaryOlderThanProperty = FindProperty("avastcfg://velraren5/Common/AutoDeleteSessions");
				}
				return ConvertToInt(_deleteTemporaryOlderThanProperty.PropertyValue);
			}
			set
			{
				_deleteTemporaryOlderThanProperty.PropertyValue = ConvertToString(value);
				RaisePropertyChanged("DeleteTemporaryOlderThan");
			}
		}

		public int MaxLogSize
		{
			get
			{
				if (_maxLogSizeProperty == null)
				{
					_maxLogSizeProperty = FindProperty("avastcfg://velraren5/Common/LogMaxSize");
				}
				return ConvertToInt(_maxLogSizeProperty.PropertyValue);
			}
			set
			{
				_maxLogSizeProperty.PropertyValue = ConvertToString(value);
				RaisePropertyChanged("MaxLogSize");
			}
		}

		public bool EnableDebugLogging
		{
			get
			{
				if (_enableDebugLoggingProperty == null)
				{
					_enableDebugLoggingProperty = FindProperty("avastcfg://velraren5/Common/DebugLogging");
				}
				return ConvertToBool(_enableDebugLoggingProperty.PropertyValue);
			}
			set
			{
				_enableDebugLoggingProperty.PropertyValue = ConvertToString(value);
				RaisePropertyChanged("EnableDebugLogging");
			}
		}

		/// <summary>
		/// The base constructor maps the properties by path; no setting is looked up until its
		/// first read.
		/// </summary>
		public MaintenanceSettingsViewModel(IEnumerable<NativeProperty> nativeProperties) : base(nativeProperties)
		{
		}
	}
}
