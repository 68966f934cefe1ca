/*
 * Edits which directory domains a job covers. The adapter stores them as one comma-separated
 * expression, and the view model mirrors that expression as an editable collection. The
 * constructor requests the available domains and keeps the busy indicator on until the reply. On
 * success, the reply fills AvailiableDomains and the expression is split into DiscoveredDomains.
 * After that, every change to that collection joins it back into the expression, so the adapter
 * always holds the current selection.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Velraren.Net.Console.Infrastructure.Common;
using Velraren.Zalrivo.Util;
using Velraren.Zalrivo.MaintainancePlugin.Iface;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

#endregion

namespace Velraren.Net.Console.MaintainancePlugin.ViewModels
{
    public class ActiveDirectoryPluginViewModel : ViewModelBase
    {
        private readonly ActiveDirectoryDataAdapter _activeDirectoryDataAdapter;
        private ObservableCollection<string> _discoveredDomains;
        private ObservableCollection<string> _availiableDomains;

        /// <summary>
        /// Validation reports an error when the expression is empty.
        /// </summary>
        [Required(ErrorMessage = "@L0746")]
        public string DiscoveredDomainsExpression
        {
            get { return _activeDirectoryDataAdapter.DiscoveredDomainsExpression; }
            set
            {
                _activeDirectoryDataAdapter.DiscoveredDomainsExpression = value;
                RaisePropertyChanged("DiscoveredDomainsExpression");
            }
        }

        public ObservableCollection<string> DiscoveredDomains
        {
            // The getter goes through the setter, so even the lazily created empty collection gets
            // the change handler attached.
            get { return _discoveredDomains ?? (DiscoveredDomains = new ObservableCollection<string>()); }
            set
            {
                _discoveredDomains = value;
                // Every collection assigned here gets the handler, so later adds and removes
                // rewrite the expression. Assigning the collection itself does not raise
                // CollectionChanged, so loading does not rewrite the expression.
                _discoveredDomains.CollectionChanged += OnDiscoveredDomainsCollectionChanged;
                RaisePropertyChanged("DiscoveredDomains");
            }
        }

        public ObservableCollection<string> AvailiableDomains
        {
            get { return _availiableDomains ?? (_availiableDomains = new ObservableCollection<string>()); }
            set
            {
                _availiableDomains = value;
                RaisePropertyChanged("AvailiableDomains");
            }
        }

        public ActiveDirectoryPluginViewModel(IEnumerable<Velraren.Zalrivo.Model.NativeProperty> nativeProperties)
        {
            _activeDirectoryDataAdapter = new ActiveDirectoryDataAdapter(nativeProperties);
            // The busy indicator stays on until the domain list request completes, with success or
            // error.
            BusyIndicator.NotifyWorkStarted();
            ZalrivoApplication.ZalrivoConnectionPoint.ActiveDirectoryGetDomainsCompleted += OnActiveDirectoryGetDomainsCompleted;
            ZalrivoApplication.ZalrivoConnectionPoint.ActiveDirectoryGetDomainsAsync();
        }

        private void OnActiveDirectoryGetDomainsCompleted(object sender, Velraren.Net.Console.ZalrivoServiceConnectionPoint.ActiveDirectoryGetDomainsCompletedEventArgs e)
        {
            ZalrivoApplication.ZalrivoConnectionPoint.ActiveDirectoryGetDomainsCompleted -= OnActiveDirectoryGetDomainsCompleted;
            // On error, the window shows the failure, the busy indicator is cleared and both lists
            // keep their previous contents.
            if (e.Error != null)
            {
                var window = new Velraren.Net.Console.Controls.ErrorWindow(e.Error);
                window.Show();
                BusyIndicator.NotifyWorkDone();
                return;
            }

            AvailiableDomains = e.Result;
            // For example, "a.local,b.local" becomes two entries. An empty expression yields one
            // empty-string entry, because Split returns the whole input when there is no
            // separator.
            DiscoveredDomains = DiscoveredDomainsExpression.Split(',').ToObservableCollection();
            BusyIndicator.NotifyWorkDone();
        }

        private void OnDiscoveredDomainsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // For example, entries ["a.local", "b.local"] become "a.local,b.local". The setter
            // then raises the expression's change notification, which refreshes its validation
            // state.
            DiscoveredDomainsExpression = string.Join(",", DiscoveredDomains);
        }
    }
}
