/*
 * Exposes the system backup options: whether to back up the database and the license, and the file
 * strategy to use. All three are read and written straight through to an adapter built from the
 * job's native properties. The adapter is also exposed as a property.
 */
#region

using System;
using System.Collections.Generic;
using Velraren.Net.Console.Infrastructure.Common;
using Velraren.Zalrivo.MaintainancePlugin.Iface;
using Velraren.Zalrivo.Model;

#endregion

namespace Velraren.Net.Console.MaintainancePlugin.ViewModels
{
    public class SystemBackupPluginViewModel : ViewModelBase
    {
        private SystemBackupDataAdapter _systemBackupDataAdapter;

        /// <summary>
        /// The option properties read the field directly, so after a replacement they return the
        /// new adapter's values on their next read. Only this property's change is raised.
        /// </summary>
        public SystemBackupDataAdapter SystemBackupDataAdapter
        {
            get { return _systemBackupDataAdapter; }
            set
            {
                _systemBackupDataAdapter = value;
                RaisePropertyChanged("SystemBackupDataAdapter");
            }
        }

        public bool BackupDatabase
        {
            get { return _systemBackupDataAdapter.BackupDatabase; }
            set
            {
                _systemBackupDataAdapter.BackupDatabase = value;
                RaisePropertyChanged("BackupDatabase");
            }
        }

        public BackupFileStrategy BackupFileStrategy
        {
            get { return _systemBackupDataAdapter.BackupFileStrategy; }
            set
            {
                _systemBackupDataAdapter.BackupFileStrategy = value;
                RaisePropertyChanged("BackupFileStrategy");
            }
        }

        public bool BackupLicense
        {
            get { return _systemBackupDataAdapter.BackupLicense; }
            set
            {
                _systemBackupDataAdapter.BackupLicense = value;
                RaisePropertyChanged("BackupLicense");
            }
        }

        public SystemBackupPluginViewModel(IEnumerable<Velraren.Zalrivo.Model.NativeProperty> nativeProperties)
        {
            // The field is set directly, so building the view model raises no change
            // notifications.
            _systemBackupDataAdapter = new SystemBackupDataAdapter(nativeProperties);
        }
    }
}
