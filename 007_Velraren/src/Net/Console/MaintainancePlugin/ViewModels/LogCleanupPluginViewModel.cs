/*
 * Lets the user pick the log cleanup aggression level. The chosen level lives only in the adapter
 * built from the job's native properties. The selectable levels are every value of the level enum,
 * filled once in the constructor.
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
    public class LogCleanupPluginViewModel : ViewModelBase
    {
        private readonly LogCleanerDataAdapter _logCleanerDataAdapter;
        private ObservableCollection<CleanupAgressionLevel> _aggressionLevels;

        public CleanupAgressionLevel AgressionLevel
        {
            // Reads and writes pass straight through to the adapter, and this view model keeps no
            // copy.
            get { return _logCleanerDataAdapter.AgressionLevel; }
            set
            {
                _logCleanerDataAdapter.AgressionLevel = value;
                RaisePropertyChanged("AgressionLevel");
            }
        }

        public ObservableCollection<CleanupAgressionLevel> AggressionLevels
        {
            get { return _aggressionLevels ?? (_aggressionLevels = new ObservableCollection<CleanupAgressionLevel>()); }
            set
            {
                _aggressionLevels = value;
                RaisePropertyChanged("AggressionLevels");
            }
        }

        public LogCleanupPluginViewModel(IEnumerable<Velraren.Zalrivo.Model.NativeProperty> nativeProperties)
        {
            _logCleanerDataAdapter = new LogCleanerDataAdapter(nativeProperties);
            // The choices keep the order EnumHelper returns and are not changed afterwards.
            AggressionLevels = EnumHelper.GetValues<CleanupAgressionLevel>().ToObservableCollection();
        }
    }
}
