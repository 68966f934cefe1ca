using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Velraren.Net.Console.Common;
using Velraren.Net.Console.Commands;
using Velraren.Net.Console.Controls;
using Velraren.Net.Console.Infrastructure.Commands;
using Velraren.Net.Console.Iface;
using Velraren.Net.Console.Infrastructure.Common;
using Velraren.Net.Console.Network.Views;
using Velraren.Net.Console.Resources.Converters;
using Velraren.Net.Console.ZalrivoServiceConnectionPoint;
using Velraren.Zalrivo.ComputerCatalog.Iface;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Util;
using Velraren.Net.Console.Strings;

namespace Velraren.Net.Console.Network.ViewModels
{
    /// <summary>
    /// View model for computer catalog - computers and groups
    /// </summary>
    public class ComputerCatalogViewModel : LocallyFilteredViewModel<Node>
    {
        // indicated whether node changes have been subscribed already (shouldn't be done more then once per view model)
        private bool _nodeChangesSubscribed;

        // indicated whether node group changes have been subscribed already (shouldn't be done more then once per view model)
        private bool _nodeGroupChangesSubscribed;

        // collection of node groups
        private ObservableCollection<NodeGroup> _nodeGroups;

        // collection of seleced nodes
        private ObservableCollection<Node> _selectedNodes;

        // create new node command
        private ICommand _createNewNodeCommand;

        // update node command
        private ICommand _updateNodeCommand;

        // delete node command
        private ICommand _deleteNodeCommand;

        // create new node group command
        private ICommand _createNewNodeGroupCommand;

        // update node group command
        private ICommand _updateNodeGroupCommand;

        // delete node group command
        private ICommand _deleteNodeGroupCommand;

        // commit node changes command
        private ICommand _commitNodeChangesCommand;

        // move nodes to target group command
        private ICommand _moveToGroupCommand;

        // remove selected node from node catalog command
        private ICommand _removeSelectedNodesCommand;

        // move selected nodes to new group command
        private ICommand _moveNodesToNewGroupCommand;

        // search pattern filter
        private TextFilter _searchPatternFilter;

        // active operating system filter
        private ItemsFilter<OperatingSystem> _operatingSystemsFilter;

        // active node group filter
        private ItemsFilter<NodeGroup> _nodeGroupsFilter;

        // active shields filter
        private ItemsFilter<Shield> _shieldsFilter;

	    // active node status filter
	    private ItemsFilter<NodeStatusEnum> _statusesFilter;

	    // active auto-discovery filter
	    private BooleanFilter _autoDiscoveryFilter;

        // object used for filtering nodes
        private readonly NodeFilter _filter = new NodeFilter();

        // indicates whether nodes collection can be filtered
        public override bool CanFilter
        {
            get { return this.SourceCollection.Count > 0; }
        }

        // Collection of node groups
        public ObservableCollection<NodeGroup> NodeGroups
        {
            get
            {
                if(_nodeGroups == null)
                {
                    _nodeGroups = new ObservableCollection<NodeGroup>();
                }
                return _nodeGroups;
            }
            set
            {
                _nodeGroups = value;
                RaisePropertyChanged("NodeGroups");
            }
        }

        // Collection of seleced nodes
        public ObservableCollection<Node> SelectedNodes
        {
            get
            {
                if (_selectedNodes == null)
                {
                    _selectedNodes = new ObservableCollection<Node>();
                }
                return _selectedNodes;
            }
            set
            {
                _selectedNodes = value;
                RaisePropertyChanged("SelectedNodes");
            }
        }

        // create new node command
        public ICommand CreateNewNodeCommand
        {
            get
            {
                if (_createNewNodeCommand == null)
                {
                    _createNewNodeCommand = new DelegateCommand<NodeGroup>(CreateNewNode);
                }
                return _createNewNodeCommand;
            }
        }

        // update node command
        public ICommand UpdateNodeCommand
        {
            get
            {
                if (_updateNodeCommand == null)
                {
                    _updateNodeCommand = new DelegateCommand<Node>(UpdateNode);
                }
                return _updateNodeCommand;
            }
        }

        // delete node command
        public ICommand DeleteNodeCommand
        {
            get
            {
                if(_deleteNodeCommand == null)
                {
                    _deleteNodeCommand = new DelegateCommand<Node>(DeleteNode);
                }
                return _deleteNodeCommand;
            }
        }

        // create new node group command
        public ICommand CreateNewNodeGroupCommand
        {
            get
            {
                if (_createNewNodeGroupCommand == null)
                {
                    _createNewNodeGroupCommand = new DelegateCommand<object>(execute => CreateNewNodeGroup());
                }
                return _createNewNodeGroupCommand;
            }
        }

        // update node group command
        public ICommand UpdateNodeGroupCommand
        {
            get
            {
                if (_updateNodeGroupCommand == null)
                {
                    _updateNodeGroupCommand = new DelegateCommand<NodeGroup>(UpdateNodeGroup);
                }
                return _updateNodeGroupCommand;
            }
        }

        // delete node group command
        public ICommand DeleteNodeGroupCommand
        {
            get
            {
                if (_deleteNodeGroupCommand == null)
                {
                    _deleteNodeGroupCommand = new DelegateCommand<NodeGroup>(DeleteNodeGroup);
                }
                return _deleteNodeGroupCommand;
            }
        }

        // commit node changes command
        public ICommand CommitNodeChangesCommand
        {
            get
            {
                if (_commitNodeChangesCommand == null)
                {
                    _commitNodeChangesCommand = new DelegateCommand<Node>(CommitNodeChanges);
                }
                return _commitNodeChangesCommand;
            }
        }

        // move nodes to target group command
        public ICommand MoveToGroupCommand
        {
            get 
            {
                if (_moveToGroupCommand == null)
                {
                    _moveToGroupCommand = new MoveNodesToGroupCommand(() => SelectedNodes);
                }
                return _moveToGroupCommand;
            }
        }

        // remove selected node from node catalog command
        public ICommand RemoveSelectedNodesCommand
        {
            get 
            {
                if (_removeSelectedNodesCommand == null)
                {
                    _removeSelectedNodesCommand = new RemoveNodesCommand(() => SelectedNodes);
                }
                return _removeSelectedNodesCommand;
            }
        }

        // move selected nodes to new group command
        public ICommand MoveNodesToNewGroupCommand
        {
            get
            {
                if (_moveNodesToNewGroupCommand == null)
                {
                    _moveNodesToNewGroupCommand = new MoveNodesToNewGroupCommand(() => SelectedNodes);
                }
                return _moveNodesToNewGroupCommand;
            }
        }

        // search pattern filter
        public TextFilter SearchPatternFilter
        {
            get
            {
                return _searchPatternFilter;
            }
            set
            {
                _searchPatternFilter = value;
                RaisePropertyChanged("SearchPatternFilter");
                RaisePropertyChanged("Filters");
            }
        }

        // operating system filter
        public ItemsFilter<OperatingSystem> OperatingSystemsFilter
        {
            get
            {
                return _operatingSystemsFilter;
            }
            set
            {
                _operatingSystemsFilter = value;
                RaisePropertyChanged("OperatingSystemsFilter");
                RaisePropertyChanged("Filters");
            }
        }

        // node group filter
        public ItemsFilter<NodeGroup> NodeGroupsFilter
        {
            get
            {
                return _nodeGroupsFilter;
            }
            set
            {
                _nodeGroupsFilter = value;
                RaisePropertyChanged("NodeGroupsFilter");
                RaisePropertyChanged("Filters");
            }
        }

        // shields filter
        public ItemsFilter<Shield> ShieldsFilter
        {
            get
            {
                return _shieldsFilter;
            }
            set
            {
                _shieldsFilter = value;
                RaisePropertyChanged("ShieldsFilter");
                RaisePropertyChanged("Filters");
            }
        }

        // node statuses filter
        public ItemsFilter<NodeStatusEnum> StatusesFilter
        {
            get
            {
            	return _statusesFilter;
            }
            set
            {
            	_statusesFilter = value;
                RaisePropertyChanged("StatusesFilter");
                RaisePropertyChanged("Filters");
            }
        }

        // auto-discovery filter
        public BooleanFilter AutoDiscoveryFilter
        {
            get
            {
            	return _autoDiscoveryFilter;
            }
            set
            {
            	_autoDiscoveryFilter = value;
                RaisePropertyChanged("AutoDiscoveryFilter");
                RaisePropertyChanged("Filters");
            }
        }

        public override ObservableCollection<FilterViewModel> Filters
        {
            get 
            {
                var filtersCollection = new ObservableCollection<FilterViewModel>();
                filtersCollection.Add(NodeGroupsFilter);
                filtersCollection.Add(ShieldsFilter);
                filtersCollection.Add(OperatingSystemsFilter);
                filtersCollection.Add(SearchPatternFilter);
                filtersCollection.Add(StatusesFilter);
                return filtersCollection; 
            }
        }

        // current sorting strategy
        private SortingStrategy _currentSortingStrategy;

        // current sorting strategy with direction indicator
        private bool _sortAscending = true;

        /// <summary>
        /// View model constructor
        /// </summary>
        public ComputerCatalogViewModel()
        {
            RegisterServices();

            // prepare filters
            SearchPatternFilter = new TextFilter(Strings.Strings.L0065);
            // The auto-discovery filter is built here but is not part of Filters, so it takes part
            // in DoFilter without being listed with the other filters.
            AutoDiscoveryFilter = new BooleanFilter(Strings.Strings.L0066, Strings.Strings.L0436);
            StatusesFilter = new ItemsFilter<NodeStatusEnum>(EnumHelper.GetValues<NodeStatusEnum>(), Strings.Strings.L0715, x => ResourceMapper.GetLocalizedEnum("NodeStatusEnum", (int)x));

            // Setting the strategy through the property applies the sort at once, ascending by
            // default, so the first entry of SortingStrategies decides the initial order.
            CurrentSortingStrategy = SortingStrategies.First();
        }

        /// <summary>
        /// Connects command methods with the Zalrivo service
        /// </summary>
        private void RegisterServices()
        {
            // Groups are requested first; their completion handler starts the node request, so
            // nodes are only loaded once the groups are in place.
            RetrieveGroups();

            // register services
            //invokes the get shield service
            ZalrivoApplication.ZalrivoConnectionPoint.GetShieldsCompleted += OnGetShieldsCompleted;
            // Shields, operating systems and help steps are requested in parallel with the groups;
            // each handler detaches itself, so each answer is handled once.
            ZalrivoApplication.ZalrivoConnectionPoint.GetShieldsAsync();

            //invokes the get operating system service
            ZalrivoApplication.ZalrivoConnectionPoint.GetOperatingSystemsCompleted += OnGetOperatingSystemsCompleted;
            ZalrivoApplication.ZalrivoConnectionPoint.GetOperatingSystemsAsync();

            // retrieve the help file dynamic part name
            ZalrivoApplication.ZalrivoConnectionPoint.GetHelpStepsCompleted += OnGetHelpStepsCompleted;
            // The help steps request passes the fixed key "network" for this screen.
            ZalrivoApplication.ZalrivoConnectionPoint.GetHelpStepsAsync("network");
        }

        /// <summary>
        /// Forwards node changes to UI
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        void ZalrivoConnectionPoint_CatalogNodesChangedReceived(object sender, CatalogNodesChangedReceivedEventArgs e)
        {
            // apply node changes to collection
            foreach (var updatedNode in e.updatedNodes)
            {
                switch (e.changeType)
                {
                    case ComputerCatalogChange.NodeAdded:
                        AddItem(updatedNode);
                        break;
                    case ComputerCatalogChange.MultipleNodesDeleted:
                        // SingleOrDefault throws if two local nodes share a NodeId, so the source
                        // collection is expected to hold each NodeId once. A delete for an unknown
                        // node is ignored.
                        var nodeToBeDeleted = SourceCollection.SingleOrDefault(node => node.NodeId == updatedNode.NodeId);
                        if (nodeToBeDeleted != null)
                        {
                            RemoveItem(nodeToBeDeleted);
                        }
                        break;
                    case ComputerCatalogChange.NodeUpdated:
                        var nodeToBeReplaced = SourceCollection.SingleOrDefault(node => node.NodeId == updatedNode.NodeId);

                        // A modification of a node that is not in the list is ignored rather than
                        // added.
                        if (nodeToBeReplaced != null)
                        {
                            ReplaceItem(nodeToBeReplaced, updatedNode);
                        }
                        break;
                    case ComputerCatalogChange.NodeSynchronizationStatusChanged:
                        var nodeToBeUpdatedStatus = SourceCollection.SingleOrDefault(node => node.NodeId == updatedNode.NodeId);
                        if (nodeToBeUpdatedStatus != null)
                        {
                            // A status event copies only the status, last-seen and version fields
                            // onto the existing object, so other local values of the node stay as
                            // they are.
                            nodeToBeUpdatedStatus.NodeStatusEnum = updatedNode.NodeStatusEnum;
                            nodeToBeUpdatedStatus.LastSeen = updatedNode.LastSeen;
                            nodeToBeUpdatedStatus.LastSeenIp = updatedNode.LastSeenIp;

                            nodeToBeUpdatedStatus.VpsLastUpdate = updatedNode.VpsLastUpdate;
                            nodeToBeUpdatedStatus.VpsVersion = updatedNode.VpsVersion;
                            nodeToBeUpdatedStatus.ProgramVersion = updatedNode.ProgramVersion;
                        }
                        // UpdateItem gets the received node, not the local object that was just
                        // changed.
                        UpdateItem(updatedNode);
                        break;
                    case ComputerCatalogChange.NodeMergedToDefaultGroup:
                    case ComputerCatalogChange.NodeGroupDeleted:
                        // For group changes only the owning group id is copied onto the local
                        // node.
                        var movedNode = SourceCollection.SingleOrDefault(node => node.NodeId == updatedNode.NodeId);
                        if (movedNode != null)
                        {
                            movedNode.OwnerGroupId = updatedNode.OwnerGroupId;
                        }
                        // UpdateItem is reached even when no local node matched, in which case it
                        // gets null.
                        UpdateItem(movedNode);
                        break;
                }
            }
        }

        // local instance of network view model
        private NetworkListViewModel _networkListViewModel;

        // current instance of network view model, created on first access
        public NetworkListViewModel NetworkListViewModel
        {
            get
            {
                if (_networkListViewModel == null)
                {
                    NetworkListViewModel = new NetworkListViewModel();
                }
                return _networkListViewModel;
            }
            set
            {
            	_networkListViewModel = value;
                RaisePropertyChanged("NetworkListViewModel");
            }
        }

        /// <summary>
        /// Forwards node group changes to UI
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void ZalrivoConnectionPoint_CatalogNodeGroupChangedReceived(object sender, CatalogNodeGroupChangedReceivedEventArgs e)
        {
            switch (e.changeType)
            {
                case ComputerCatalogChange.NodeGroupUpdated:
                        // Groups are matched by NodeGroupId; a modification of an unknown group
                        // does not add it here, but NetworkListViewModel is updated anyway.
                        var replacedGroupIndex = NodeGroups.IndexOf(group => group.NodeGroupId == e.updatedNodeGroup.NodeGroupId);
                        if (replacedGroupIndex != -1)
                        {
                            NodeGroups[replacedGroupIndex] = e.updatedNodeGroup;
                        }
                    NetworkListViewModel.UpdateGroup(e.updatedNodeGroup);
                    break;
                case ComputerCatalogChange.NodeGroupAdded:
                        NodeGroups.Add(e.updatedNodeGroup);
                    NetworkListViewModel.AddGroup(e.updatedNodeGroup);
                    break;
                case ComputerCatalogChange.NodeGroupDeleted:
                        // A delete for an unknown group touches neither NodeGroups nor
                        // NetworkListViewModel.
                        var nodeGroupToBeDeleted = NodeGroups.SingleOrDefault(group => group.NodeGroupId == e.updatedNodeGroup.NodeGroupId);
                        if (nodeGroupToBeDeleted != null)
                        {
                            NodeGroups.Remove(nodeGroupToBeDeleted); 
                            NetworkListViewModel.RemoveGroup(nodeGroupToBeDeleted);
                        }
                    break;
            }
            // The group filter is rebuilt after every group change so its choices follow
            // NodeGroups; any earlier group selection in the filter is replaced.
            NodeGroupsFilter = new ItemsFilter<NodeGroup>(NodeGroups, Strings.Strings.L0063, group => ResourceLookupConverter.Convert(group.Name));
        }

        /// <summary>
        /// Called when view model's collection view has been changed
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        protected override void OnCollectionViewChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // apply the changes to network view model by group view model, if such is available
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // Only the first item of an Add or Remove notification is forwarded, so
                    // changes that add or remove several items at once reach NetworkListViewModel
                    // only in part; Replace and Move are not forwarded.
                    var newNode = e.NewItems[0] as Node;
                    NetworkListViewModel.AddOrReplaceNode(newNode);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    var nodeToBeDeleted = e.OldItems[0] as Node;
                    NetworkListViewModel.RemoveNode(nodeToBeDeleted);
                    break;
                case NotifyCollectionChangedAction.Reset:
                    // On Reset the network list is rebuilt from the filtered and sorted view, not
                    // from the whole source collection.
                    NetworkListViewModel.RefreshNodes(CollectionView.Cast<Node>());
                    break;
            }
        }

        /// <summary>
        /// Executed when <see cref="CurrentSortingStrategy"/> or <see cref="SortAscending"/> is changed
        /// </summary>
        private void OnSortingStrategyChanged()
        {
            // The member names given by SortingStrategies are passed straight to SortBy and have
            // to match Node properties.
            SortBy(CurrentSortingStrategy.SortMember, SortAscending ? ListSortDirection.Ascending : ListSortDirection.Descending);
        }

        /// <summary>
        /// Called by Zalrivo when help steps had been retrieved
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void OnGetHelpStepsCompleted(object sender, GetHelpStepsCompletedEventArgs e)
        {
            // unregister service
            ZalrivoApplication.ZalrivoConnectionPoint.GetHelpStepsCompleted -= OnGetHelpStepsCompleted;
            
            if (e.Error == null)
            {
                ZalrivoApplication.Current.HelpManager.TryShowHelp(e.Result);
            }
        }

        /// <summary>
        /// Called by Zalrivo when node list had been retrieved
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void OnCatalogGetNodesCompleted(object sender, CatalogGetNodesWithOperatingSystemAndGroupCompletedEventArgs e)
        {
            // unregister service
            ZalrivoApplication.ZalrivoConnectionPoint.CatalogGetNodesWithOperatingSystemAndGroupCompleted -= OnCatalogGetNodesCompleted;
            if (e.Error != null)
            {
                BusyIndicator.NotifyWorkDone();
                return;
            }

            // retrieved values
            SourceCollection = e.Result;
            // A full reload replaces the source collection and hands the whole list to the network
            // view.
            NetworkListViewModel.RefreshNodes(SourceCollection);

            // The flag keeps repeated reloads from adding the change handler and subscription
            // again, which would apply every change more than once.
            if (!_nodeChangesSubscribed)
            {
                // register to events and subscribe node catalog events
                ZalrivoApplication.ZalrivoConnectionPoint.CatalogNodesChangedReceived += ZalrivoConnectionPoint_CatalogNodesChangedReceived;
                ZalrivoApplication.ZalrivoConnectionPoint.CatalogSubscribeNodeChangedAsync(true);
                _nodeChangesSubscribed = true;
            }

            // Pairs with NotifyWorkStarted in RetrieveNodes; without a completion the busy
            // indicator stays on.
            BusyIndicator.NotifyWorkDone();
        }

        /// <summary>
        /// Called by Zalrivo when node groups list had been retrieved
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void OnCatalogGetNodeGroupsCompleted(object sender, CatalogGetNodeGroupsCompletedEventArgs e)
        {
            // unregister service
            ZalrivoApplication.ZalrivoConnectionPoint.CatalogGetNodeGroupsCompleted -= OnCatalogGetNodeGroupsCompleted;

            // retrieved values
            NodeGroups = e.Result;
            // The filter is built from the same group list that has just become NodeGroups.
            NodeGroupsFilter = new ItemsFilter<NodeGroup>(e.Result, Strings.Strings.L0063, group => ResourceLookupConverter.Convert(group.Name));

            // fill network view model with created collection
            foreach (var nodeGroup in NodeGroups)
            {
                NetworkListViewModel.AddGroup(nodeGroup);
            }

            // The flag keeps the group change handler and server subscription to one per view
            // model across repeated group loads.
            if (!_nodeGroupChangesSubscribed)
            {
                // register to events and subscribe node catalog events
                ZalrivoApplication.ZalrivoConnectionPoint.CatalogNodeGroupChangedReceived += ZalrivoConnectionPoint_CatalogNodeGroupChangedReceived;
                ZalrivoApplication.ZalrivoConnectionPoint.CatalogSubscribeNodeGroupChangedAsync(true);
                _nodeGroupChangesSubscribed = true;
            }

            //after node groups are retrieved, start node retrieving
            RetrieveNodes();
        }

        /// <summary>
        /// Called by Zalrivo when shields list had been retrieved
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void OnGetShieldsCompleted(object sender, GetShieldsCompletedEventArgs e)
        {
            // unregister service
            ZalrivoApplication.ZalrivoConnectionPoint.GetShieldsCompleted -= OnGetShieldsCompleted;

            // retrieved values
            ShieldsFilter = new ItemsFilter<Shield>(e.Result.Where(s => !s.Internal), Strings.Strings.L0067, shield => ResourceLookupConverter.Convert(shield.ShieldName));
        }

        /// <summary>
        /// Called by Zalrivo when operating systems list had been retrieved
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void OnGetOperatingSystemsCompleted(object sender, GetOperatingSystemsCompletedEventArgs e)
        {
            // unregister service
            ZalrivoApplication.ZalrivoConnectionPoint.GetOperatingSystemsCompleted -= OnGetOperatingSystemsCompleted;

            // retrieved values
            OperatingSystemsFilter = new ItemsFilter<OperatingSystem>(e.Result, Strings.Strings.L0064, os => ResourceLookupConverter.Convert(os.Name));
        }

        /// <summary>
        /// Retrieves node catalog from server
        /// </summary>
        public void RetrieveNodes()
        {
            // Every call has to be matched by OnCatalogGetNodesCompleted, which calls
            // NotifyWorkDone.
            BusyIndicator.NotifyWorkStarted();

            // The handler is attached per request and detached in the completion handler.
            ZalrivoApplication.ZalrivoConnectionPoint.CatalogGetNodesWithOperatingSystemAndGroupCompleted += OnCatalogGetNodesCompleted;
            ZalrivoApplication.ZalrivoConnectionPoint.CatalogGetNodesWithOperatingSystemAndGroupAsync();
        }

        /// <summary>
        /// Retrieves node group list from server
        /// </summary>
        public void RetrieveGroups()
        {
            ZalrivoApplication.ZalrivoConnectionPoint.CatalogGetNodeGroupsCompleted += OnCatalogGetNodeGroupsCompleted;
            ZalrivoApplication.ZalrivoConnectionPoint.CatalogGetNodeGroupsAsync();
        }

        /// <summary>
        /// Creates node creation window
        /// </summary>
        /// <param name="defaultSelectedGroup">Default group to create node in</param>
        private void CreateNewNode(NodeGroup defaultSelectedGroup)
        {
            // and show dialog
            var nodeDetailWindow = new NodeDetailView(defaultSelectedGroup);
            nodeDetailWindow.Show();
        }

        /// <summary>
        /// Creates node modification window
        /// </summary>
        /// <param name="node">Node to be modified</param>
        private void UpdateNode(Node node)
        {
            // and show dialog
            var nodeDetailWindow = new NodeDetailView(node);
            nodeDetailWindow.Show();
        }

        /// <summary>
        /// Creates message window for node deletion
        /// </summary>
        /// <param name="node">Node to be deleted</param>
        private void DeleteNode(Node node)
        {
            // A null node opens no dialog.
            if (node == null)
            {
                return;
            }

            var dialog = new MessageDialog();
            dialog.Title = ResourceMapper.GetString("L0077");
            dialog.Message = string.Format(ResourceMapper.GetString("L0078"), node.Name);
            // Only a confirmed dialog sends the deletion; closing or cancelling leaves the node as
            // it is. The local list changes only once the server reports the deletion.
            dialog.Closed += (sender, e) => { 
                if (dialog.DialogResult.GetValueOrDefault())
                {
                    ZalrivoApplication.ZalrivoConnectionPoint.CatalogDeleteNodeAsync(node);
                    // Local changes are accepted at once after the call is sent, without waiting
                    // for the server answer.
                    node.AcceptChanges();
                }
            };
            dialog.Tag = node;
            dialog.Show();
        }

        /// <summary>
        /// Creates node group creation window
        /// </summary>
        private void CreateNewNodeGroup()
        {
            // and show dialog
            var nodeGroupDetailWindow = new NodeGroupDetailView();
            nodeGroupDetailWindow.Show();
        }

        /// <summary>
        /// Creates node group modification window
        /// </summary>
        /// <param name="nodeGroup">Node group to be modified</param>
        private void UpdateNodeGroup(NodeGroup nodeGroup)
        {
            // and show dialog
            var nodeGroupDetailWindow = new NodeGroupDetailView(nodeGroup);
            nodeGroupDetailWindow.Show();
        }

        /// <summary>
        /// Creates message window for node group deletion
        /// </summary>
        /// <param name="nodeGroup">Node group to be deleted</param>
        private void DeleteNodeGroup(NodeGroup nodeGroup)
        {
            var dialog = new MessageDialog();
            dialog.Title = ResourceMapper.GetString("L0075");
            // The group name goes through the resource lookup, so built-in groups show their
            // localized name in the question.
            dialog.Message = string.Format(ResourceMapper.GetString("L0076"), ResourceLookupConverter.Convert(nodeGroup.Name));
            dialog.Closed += (sender, e) =>
            {
                if (dialog.DialogResult.GetValueOrDefault())
                {
                    ZalrivoApplication.ZalrivoConnectionPoint.CatalogDeleteNodeGroupAsync(nodeGroup);
                    nodeGroup.AcceptChanges();
                }
            };
            dialog.Show();
        }

        /// <summary>
        /// Sends node modifications to server
        /// </summary>
        /// <param name="node">Node modifications to be sent</param>
        private void CommitNodeChanges(Node node)
        {
            if (node == null)
            {
                return;
            }

            // Local changes are accepted right after the asynchronous update is sent; the server
            // result is not awaited.
            ZalrivoApplication.ZalrivoConnectionPoint.CatalogUpdateNodeAsync(node);
            node.AcceptChanges();
        }

        /// <summary>
        /// Applies filters on current source collection
        /// </summary>
        /// <param name="item">Item for filtering</param>
        /// <returns>True if item match filters</returns>
        protected override bool DoFilter(Node item)
        {
            // A node is shown only if it passes every filter; the search text is trimmed, so
            // leading or trailing spaces never affect matching. The shields and operating systems
            // filters are set only after their server answers arrive; until then they pass every
            // node.
            return _filter.ByNodeGroups(item, NodeGroupsFilter.SelectedItems, NodeGroupsFilter.FilterOption) &&
                   (OperatingSystemsFilter == null || _filter.ByOperatingSystems(item, OperatingSystemsFilter.SelectedItems, OperatingSystemsFilter.FilterOption)) &&
                   _filter.BySearchPattern(item, SearchPatternFilter.TextPattern.Trim(), SearchPatternFilter.MatchCase) &&
                   _filter.ByAutoDiscoveryEnabled(item, AutoDiscoveryFilter.Enabled) &&
                   (ShieldsFilter == null || _filter.ByShields(item, ShieldsFilter.SelectedItems, ShieldsFilter.FilterOption)) &&
                   _filter.ByStatus(item, StatusesFilter.SelectedItems, StatusesFilter.FilterOption);
        }

        protected override void Dispose(bool disposing)
        {
            // unregister service - just to be sure
            if (disposing)
            {
                // Detaching and unsubscribing here stops server change events from updating a
                // disposed view model. The completion handlers of the nodes and help steps
                // requests are not detached here.
                ZalrivoApplication.ZalrivoConnectionPoint.CatalogNodesChangedReceived -= ZalrivoConnectionPoint_CatalogNodesChangedReceived;
                ZalrivoApplication.ZalrivoConnectionPoint.CatalogNodeGroupChangedReceived -= ZalrivoConnectionPoint_CatalogNodeGroupChangedReceived;
                ZalrivoApplication.ZalrivoConnectionPoint.CatalogGetNodeGroupsCompleted -= OnCatalogGetNodeGroupsCompleted;

                // Tells the server to stop sending node and group change events for this client.
                ZalrivoApplication.ZalrivoConnectionPoint.CatalogSubscribeNodeChangedAsync(false);
                ZalrivoApplication.ZalrivoConnectionPoint.CatalogSubscribeNodeGroupChangedAsync(false);

                ZalrivoApplication.ZalrivoConnectionPoint.GetShieldsCompleted -= OnGetShieldsCompleted;
                ZalrivoApplication.ZalrivoConnectionPoint.GetOperatingSystemsCompleted -= OnGetOperatingSystemsCompleted;
            }
            base.Dispose(disposing);
        }

        public ICollection<SortingStrategy> SortingStrategies
        {
            get
            {
                // A new list is built on every read, so its items are new objects each time and
                // are not the same instances as CurrentSortingStrategy.
                return new List<SortingStrategy>
                           {
                               new SortingStrategy(Strings.Strings.L0768, "Name"),
                               new SortingStrategy(Strings.Strings.L0769, "LastSeen"),
                               new SortingStrategy(Strings.Strings.L0770, "NodeStatusEnum"),
                           };
            }
        }

        /// <summary>
        /// Backs selected sorting strategy
        /// </summary>
        public SortingStrategy CurrentSortingStrategy
        {
            get { return _currentSortingStrategy; }
            set
            {
                _currentSortingStrategy = value;
                RaisePropertyChanged("CurrentSortingStrategy");
                // The sort is applied on every set, even when the same strategy is set again; a
                // null strategy would fail here.
                OnSortingStrategyChanged();
            }
        }

        /// <summary>
        /// Backs sorting direction indicator
        /// </summary>
        public bool SortAscending
        {
            get { return _sortAscending; }
            set
            {
                // Setting the same direction again changes nothing and does not sort again.
                if (_sortAscending != value)
                {
                    _sortAscending = value;
                    RaisePropertyChanged("SortAscending");
                    OnSortingStrategyChanged();
                }
            }
        }
    }
}
