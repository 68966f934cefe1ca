/*
 * Lets the user pick network groups from a list fetched from the service, and stores the choice in
 * a native property as one comma-separated string. The constructor wraps the properties in an
 * adapter, marks the busy indicator and starts the async fetch. The completion handler fills the
 * available list and splits the stored string into the selected list. After that, each add or
 * remove on the selected collection is joined back into the string through the adapter.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Controls;
using System.Linq;
using System.Windows.Input;
using Velraren.Net.Console.Controls;
using Velraren.Net.Console.Infrastructure.Commands;
using Velraren.Net.Console.Infrastructure.Common;
using Velraren.Zalrivo.Util;
using Velraren.Net.Console.ZalrivoServiceConnectionPoint;
using Velraren.Zalrivo.MaintainancePlugin.Iface;
using Velraren.Zalrivo.Model;

namespace Velraren.Net.Console.MaintainancePlugin.ViewModels
{
  public class NetworkNeighborhoodPluginViewModel : ViewModelBase
  {
    #region Fields (5)

    private readonly NetworkNeighborhoodDataAdapter _adapter;
    private ObservableCollection<String> _selectedNetworkGroups;
    private ObservableCollection<String> _availableNetworkGroups;
    private ICommand _addNetworkGroupCommand;
    private ICommand _removeNetworkGroupCommand;

    #endregion // Fields
    
    #region Constructors (1)

    public NetworkNeighborhoodPluginViewModel(IEnumerable<NativeProperty> nativeProperties)
    {
      _adapter = new NetworkNeighborhoodDataAdapter(nativeProperties);

      // Fetch network groups list
      BusyIndicator.NotifyWorkStarted();
      // The handler is subscribed before the call so the completion is not missed, and
      // OnGetNetworkGroupsCompleted removes it again.
      ZalrivoApplication.ZalrivoConnectionPoint.GetNetworkGroupsCompleted += OnGetNetworkGroupsCompleted;
      ZalrivoApplication.ZalrivoConnectionPoint.GetNetworkGroupsAsync();
    }

    #endregion // Constructors

    #region Properties (5)

    private String SelectedNetworkGroupsPropertyValue
    {
      get { return _adapter.NetworkGroupNamesPropertyValue; }
      set 
      {
        _adapter.NetworkGroupNamesPropertyValue = value; 
        // Each write raises an errors-changed notification under this name.
        RaiseErrorsChanged("SelectedNetworkGroupsProperty");
      }
    }

    public ObservableCollection<String> SelectedNetworkGroups 
    {
      get { return _selectedNetworkGroups ?? (_selectedNetworkGroups = new ObservableCollection<string>()); }
      set
      {
        _selectedNetworkGroups = value;
        // Only a collection assigned here is watched, so the lazily created one from the getter
        // reports no changes to the adapter.
        _selectedNetworkGroups.CollectionChanged += OnSelectedNetworkGroupsCollectionsChanged;
        RaisePropertyChanged("SelectedNetworkGroups");
      }
    }

    public ObservableCollection<String> AvailableNetworkGroups 
    {
      get { return _availableNetworkGroups ?? (_availableNetworkGroups = new ObservableCollection<string>()); }
      set
      {
        _availableNetworkGroups = value;
        RaisePropertyChanged("AvailableNetworkGroups");
      }
    }

    public ICommand AddNetworkGroupCommand
    {
      get { return _addNetworkGroupCommand ?? (_addNetworkGroupCommand = new DelegateCommand<string>(AddNetworkGroup)); }
    }

    public ICommand RemoveNetworkGroupCommand
    {
      get { return _removeNetworkGroupCommand ?? (_removeNetworkGroupCommand = new DelegateCommand<string>(RemoveNetworkGroup)); }
    }

    #endregion // Properties

    #region Methods (4)

    // Protected Methods (2) 
    protected virtual void OnSelectedNetworkGroupsCollectionsChanged(Object sender, NotifyCollectionChangedEventArgs eventArgs)
    {
      // For items A and B this stores "A,B", and an empty list stores an empty string.
      SelectedNetworkGroupsPropertyValue = String.Join(','.ToString(), SelectedNetworkGroups);
    }

    protected virtual void OnGetNetworkGroupsCompleted(object sender, GetNetworkGroupsCompletedEventArgs e)
    {
      ZalrivoApplication.ZalrivoConnectionPoint.GetNetworkGroupsCompleted -= OnGetNetworkGroupsCompleted;

      if (e.Error != null)
      {
        new ErrorWindow(e.Error).Show();
      }
      else
      {
        AvailableNetworkGroups = e.Result;
        // Rebuilds the selection from the stored string, so "A,B" becomes A and B, and assigning
        // through the setter hooks up the write-back. An empty stored string splits into one empty
        // entry.
        SelectedNetworkGroups = SelectedNetworkGroupsPropertyValue.Split(',').ToObservableCollection();
      }

      // This runs after both success and error, balancing NotifyWorkStarted from the constructor.
      BusyIndicator.NotifyWorkDone();
    }

    // Private Methods (2)
    private void AddNetworkGroup(String networkGroup)
    {
      // A group already selected is ignored, so this command never adds it twice.
      if (!SelectedNetworkGroups.Contains(networkGroup))
        SelectedNetworkGroups.Add(networkGroup);
    }

    private void RemoveNetworkGroup(String networkGroup)
    {
      SelectedNetworkGroups.Remove(networkGroup);
    }

    #endregion // Methods
  }
}
