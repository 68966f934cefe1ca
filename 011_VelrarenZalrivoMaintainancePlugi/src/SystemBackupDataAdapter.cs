/*
 * Exposes the system backup job's three settings: whether to back up the database, whether to back
 * up the license, and a file strategy stored as an integer. The constructor finds all three native
 * properties up front. The accessors then only convert between the stored text and typed values
 * through NativePropertiesAdapter's ConvertTo methods.
 */
using System;
using System.Collections.Generic;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Model.Helpers;

namespace Velraren.Zalrivo.MaintainancePlugin.Iface
{
    public class SystemBackupDataAdapter
    {
        public static class PropertyNames
        {
            public const string BackupDatabase = "avastcfg://zalrivo/maintainance/systemBackup/BackupDatabase";
            public const string BackupLicense = "avastcfg://zalrivo/maintainance/systemBackup/BackupLicense";
            public const string BackupFileStrategy = "avastcfg://zalrivo/maintainance/systemBackup/BackupFileStrategy";
        }
        
        private readonly NativePropertiesAdapter _adapter;

        private readonly NativeProperty _backupDatabaseProperty;
        private readonly NativeProperty _backupLicenseProperty;
        private readonly NativeProperty _backupFileStrategyProperty;
        
        /// <summary>
        /// Construct adapter.
        /// </summary>
        /// <param name="nativeProperties">Source list of native properties.</param>
        public SystemBackupDataAdapter(IEnumerable<NativeProperty> nativeProperties)
        {
            if (nativeProperties == null)
            {
                throw new ArgumentNullException("nativeProperties");
            }

            _adapter = new NativePropertiesAdapter(nativeProperties);

            // All three lookups run once here, so every accessor below uses the property found at
            // construction.
            _backupDatabaseProperty = _adapter.FindProperty(PropertyNames.BackupDatabase);
            _backupLicenseProperty = _adapter.FindProperty(PropertyNames.BackupLicense);
            _backupFileStrategyProperty = _adapter.FindProperty(PropertyNames.BackupFileStrategy);
        }

        public bool BackupDatabase
        {
            // Reads and writes both go through the adapter's conversions, so the stored text keeps
            // the form that ConvertToString produces.
            get { return _adapter.ConvertToBool(_backupDatabaseProperty.PropertyValue); }
            set
            {
                _backupDatabaseProperty.PropertyValue = _adapter.ConvertToString(value);
            }
        }

        public bool BackupLicense
        {
            get
            {
                return _adapter.ConvertToBool(_backupLicenseProperty.PropertyValue);
            }
            set
            {
                _backupLicenseProperty.PropertyValue = _adapter.ConvertToString(value);
            }
        }

        public BackupFileStrategy BackupFileStrategy
        {
            // The cast does not check the range, so any stored integer becomes a
            // BackupFileStrategy value, even one that matches no named member.
            get { return (BackupFileStrategy)_adapter.ConvertToInt(_backupFileStrategyProperty.PropertyValue); }
            set
            {
                _backupFileStrategyProperty.PropertyValue = _adapter.ConvertToString((int)value);
            }
        }
    }
}
