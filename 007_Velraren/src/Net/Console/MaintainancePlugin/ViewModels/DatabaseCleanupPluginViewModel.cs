/*
 * Lets the user pick how aggressive database cleanup is. The selected level is read from and
 * written to the adapter built from the job's native properties, and the view model keeps no copy
 * of it. The list of choices is every value of the level enum, built once in the constructor.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Velraren.Zalrivo.Util;
using Velraren.Net.Console.Infrastructure.Common;
using Velraren.Zalrivo.MaintainancePlugin.Iface;

#endregion

namespace Velraren.Net.Console.MaintainancePlugin.ViewModels
{
    public class DatabaseCleanupPluginViewModel : ViewModelBase
    {
        private readonly DatabaseCleanupDataAdapter _databaseCleanupDataAdapter;
        private ObservableCollection<DatabaseCleanupAgression> _aggressionLevels;

        public DatabaseCleanupAgression CleanupAgression
        {
            // Reads and writes go straight through to the adapter, so its value is always the one
            // shown.
            get { return _databaseCleanupDataAdapter.CleanupAgression; }
            set
            {
                _databaseCleanupDataAdapter.CleanupAgression = value;
                RaisePropertyChanged("CleanupAgression");
            }
        }

        public ObservableCollection<DatabaseCleanupAgression> AggressionLevels
        {
            get { return _aggressionLevels ?? (_aggressionLevels = new ObservableCollection<DatabaseCleanupAgression>()); }
            set
            {
                _aggressionLevels = value;
                RaisePropertyChanged("AggressionLevels");
            }
        }

        public DatabaseCleanupPluginViewModel(IEnumerable<Velraren.Zalrivo.Model.NativeProperty> nativeProperties)
        {
            _databaseCleanupDataAdapter = new DatabaseCleanupDataAdapter(nativeProperties);
            // The choices are filled in the order EnumHelper returns the enum values. No level is
            // added or removed afterwards.
            AggressionLevels = EnumHelper.GetValues<DatabaseCleanupAgression>().ToObservableCollection();
        }
    }
}
