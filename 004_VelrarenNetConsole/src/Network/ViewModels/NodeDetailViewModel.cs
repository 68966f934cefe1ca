/*
 * Drives the dialog for creating or editing one network node. Construction starts server reads for
 * shields and the node group list, plus a read of the node itself when an existing node is passed.
 * Each read's handler detaches itself from the shared connection point and ends the busy
 * indication it started. Group selection is deferred: _groupToSelect and _chooseGroup record which
 * group to pick once the group list arrives, or once the server announces a group created through
 * CreateNewNodeGroup. Save sends the node and closes the dialog only when the server accepts it.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.ServiceModel;
using System.Windows.Input;

using Velraren.Net.Console.Common;
using Velraren.Net.Console.Controls;
using Velraren.Net.Console.Infrastructure.Commands;
using Velraren.Net.Console.Infrastructure.Common;
using Velraren.Net.Console.Network.Views;
using Velraren.Net.Console.Resources.Converters;
using Velraren.Net.Console.ZalrivoServiceConnectionPoint;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Model.Faults;
using Velraren.Zalrivo.Util;

namespace Velraren.Net.Console.Network.ViewModels
{
    using Strings = Velraren.Net.Console.Strings.Strings;

    public class NodeDetailViewModel : DialogViewModelBase
    {
        /// <summary>
        /// Taken from ZalrivoApplication, so this client and its completion events are shared with
        /// other view models. Every handler therefore removes itself as its first step, so it does
        /// not run again on another caller's completion.
        /// </summary>
        private readonly ZalrivoConnectionPointServerClient _connectionPoint;

        /// <summary>
        /// Set when a specific group must be selected, either from the constructor's default group
        /// or after a new-group dialog closes with success. It stays true afterwards, which widens
        /// what OnNodeGroupChangedRecieved accepts.
        /// </summary>
        private bool _chooseGroup;
        private Zalrivo.Model.Node _node;
        private ObservableCollection<Zalrivo.Model.NodeGroup> _nodeGroups;
        private ObservableCollection<Zalrivo.Model.Shield> _shields;

        private ICommand _createNewNodeGroupCommand;

        public NodeDetailViewModel()
            : this(null, null)
        {
        }

        public NodeDetailViewModel(Zalrivo.Model.Node node, Zalrivo.Model.NodeGroup selectedDefaultGroup)
        {
            _connectionPoint = ZalrivoApplication.ZalrivoConnectionPoint;

            // Shields and groups are requested for both new and existing nodes. The node read, if
            // any, runs alongside them, so the three completions may arrive in any order.
            RegisterServices();

            if (node == null)
            {
                // A new node has no server copy, so no busy work starts for it. Without a default
                // group, _groupToSelect keeps its initializer, RootNodeGroupId, and IsNew alone
                // makes the group handler pick that group.
                Node = new Zalrivo.Model.Node();

                DisplayTitle = Strings.L0517;
                IsNew = true;

                if (selectedDefaultGroup != null)
                {
                    _groupToSelect = selectedDefaultGroup.NodeGroupId;
                    _chooseGroup = true;
                }
            }
            else
            {
                BusyIndicator.NotifyWorkStarted();

                // Subscribed before the call so the completion cannot be missed. Node stays null
                // until the completion arrives, so IsValid is false in the meantime.
                _connectionPoint.GetNodeByIdCompleted += OnGetNodeByIdCompleted;
                _connectionPoint.GetNodeByIdAsync(node.NodeId);
            }
        }

        public Zalrivo.Model.Node Node
        {
            get { return _node; }
            set
            {
                // Routes the node's property changes to HandleHasErrorsChanged, so IsValid can be
                // read again as fields are edited. The extra notifications cover the properties
                // derived from Node.
                _node = value;
                ((INotifyPropertyChanged)_node).PropertyChanged += HandleHasErrorsChanged;

                RaisePropertyChanged("Node");
                RaisePropertyChanged("SelectedNodeGroup");
                RaisePropertyChanged("SelectedShields");
                RaisePropertyChanged("ShowNeverConnectedWarning");
            }
        }

        public bool ShowNeverConnectedWarning
        {
            get
            {
                // For a loaded, existing node this is true only when LastSeen has no value.
                if (Node == null || IsNew) return false;
                return !Node.LastSeen.HasValue;
            }
        }

        [Required(ErrorMessageResourceType = typeof(Strings), ErrorMessageResourceName = "L0514")]
        public Zalrivo.Model.NodeGroup SelectedNodeGroup
        {
            get { return Node == null ? null : Node.NodeGroup; }
            set
            {
                // A null assignment is ignored, so Node.NodeGroup can be replaced through this
                // property but never cleared.
                if (value == null) return;

                Node.NodeGroup = value;
                RaisePropertyChanged("SelectedNodeGroup");
            }
        }

        public ObservableCollection<Zalrivo.Model.NodeGroup> NodeGroups
        {
            get
            {
                if (_nodeGroups == null) _nodeGroups = new ObservableCollection<Zalrivo.Model.NodeGroup>();

                return _nodeGroups;
            }
            set
            {
                _nodeGroups = value;
                RaisePropertyChanged("NodeGroups");
                RaisePropertyChanged("SelectedNodeGroup");
            }
        }

        public ObservableCollection<Zalrivo.Model.Shield> Shields
        {
            get
            {
                if (_shields == null) _shields = new ObservableCollection<Zalrivo.Model.Shield>();

                return _shields;
            }
            set
            {
                _shields = value;

                RaisePropertyChanged("Shields");
                RaisePropertyChanged("SelectedShields");
            }
        }

        public ICommand CreateNewNodeGroupCommand
        {
            get
            {
                if (_createNewNodeGroupCommand == null)
                {
                    _createNewNodeGroupCommand = new DelegateCommand<object>(delegate
                    {
                        CreateNewNodeGroup();
                    });
                }

                return _createNewNodeGroupCommand;
            }
        }

        public override bool IsValid
        {
            get
            {
                if (Node == null) return false;
                return base.IsValid && !Node.HasErrors;
            }
        }

        #region Private Methods
        /// <summary>
        /// Field initializers run before any constructor body, so the root group is the target
        /// unless the constructor or CreateNewNodeGroup overwrites it.
        /// </summary>
        private Guid _groupToSelect = Zalrivo.Model.NodeGroup.RootNodeGroupId;

        /// <summary>
        /// Each of the two NotifyWorkStarted calls is matched by a NotifyWorkDone in its handler,
        /// on both the success and the error path.
        /// </summary>
        private void RegisterServices()
        {
            _connectionPoint.GetShieldsCompleted += OnGetShieldsCompleted;
            BusyIndicator.NotifyWorkStarted();
            _connectionPoint.GetShieldsAsync();

            _connectionPoint.CatalogGetNodeGroupsCompleted += OnCatalogGetNodeGroupsCompleted;
            BusyIndicator.NotifyWorkStarted();
            _connectionPoint.CatalogGetNodeGroupsAsync();
        }

        private void OnGetNodeByIdCompleted(object sender, GetNodeByIdCompletedEventArgs e)
        {
            _connectionPoint.GetNodeByIdCompleted -= OnGetNodeByIdCompleted;

            if (e.Error == null)
            {
                // IsNew is set before Node because the Node setter raises
                // ShowNeverConnectedWarning, which reads IsNew. On error, Node stays null and no
                // title is set.
                IsNew = false;
                Node = e.Result;

                DisplayTitle = string.Format(Strings.L0518, Node.Name);
            }
            BusyIndicator.NotifyWorkDone();
        }

        private void OnGetShieldsCompleted(object sender, GetShieldsCompletedEventArgs e)
        {
            _connectionPoint.GetShieldsCompleted -= OnGetShieldsCompleted;

            // Internal shields are hidden from the user. A failed call leaves the list as it is.
            if (e.Error == null)
            {
                Shields = e.Result.Where(s => s.Internal == false).ToObservableCollection();
            }

            BusyIndicator.NotifyWorkDone();
        }

        private void OnCatalogGetNodeGroupsCompleted(object sender, CatalogGetNodeGroupsCompletedEventArgs e)
        {
            _connectionPoint.CatalogGetNodeGroupsCompleted -= OnCatalogGetNodeGroupsCompleted;
            if (e.Error != null)
            {
                BusyIndicator.NotifyWorkDone();
                return;
            }

            NodeGroups = e.Result;

            // Example: a new node opened with default group G sets _groupToSelect to G's id, so G
            // is selected here. When neither flag is set, the node's group is left as loaded.
            // SingleOrDefault throws if two groups share the id, and selects nothing if none
            // matches.
            if (IsNew || _chooseGroup)
            {
                var ngr = NodeGroups.SingleOrDefault(ng => ng.NodeGroupId == _groupToSelect);
                if (ngr != null)
                {
                    SelectedNodeGroup = ngr;
                }
            }

            BusyIndicator.NotifyWorkDone();
        }

        private void CreateNewNodeGroup()
        {
            var dialog = new NodeGroupDetailView();

            _connectionPoint.CatalogNodeGroupChangedReceived += OnNodeGroupChangedRecieved;
            // The new group's id is known before it is saved, and the server may announce the
            // group before the dialog closes.
            _groupToSelect = dialog.NodeGroupId;

            dialog.Show();

            // A null DialogResult counts as a cancel through GetValueOrDefault. On cancel the
            // change listener is removed; on success it stays attached until a counted addition
            // arrives.
            dialog.Closed += (sender, e) =>
            {
                if (dialog.DialogResult.GetValueOrDefault())
                {
                    _groupToSelect = dialog.NodeGroupId;
                    _chooseGroup = true;
                }
                else
                {
                    _connectionPoint.CatalogNodeGroupChangedReceived -= OnNodeGroupChangedRecieved;
                }
            };
        }

        /// <summary>
        /// _chooseGroup may already be true from the constructor's default group, in which case any
        /// addition counts from the start. Example: with the dialog open, _groupToSelect X and
        /// _chooseGroup false, an added Y is ignored, while an added X is appended and selected,
        /// and the handler then detaches.
        /// </summary>
        private void OnNodeGroupChangedRecieved(object sender, CatalogNodeGroupChangedReceivedEventArgs e)
        {
            // Only additions count: the new group's own, even while the dialog is still open, or
            // any once it closed with success. Any added group that counts is appended to the
            // list, but only the one with the matching id is selected.
            if (e.changeType == Zalrivo.Model.ComputerCatalogChange.NodeGroupAdded
                && (_chooseGroup || _groupToSelect == e.updatedNodeGroup.NodeGroupId))
            {
                var newNodeGroup = e.updatedNodeGroup;
                NodeGroups.Add(newNodeGroup);

                if (_groupToSelect == newNodeGroup.NodeGroupId)
                {
                    SelectedNodeGroup = newNodeGroup;
                }

                _connectionPoint.CatalogNodeGroupChangedReceived -= OnNodeGroupChangedRecieved;
            }
        }
        #endregion

        protected override void Cancel()
        {
            RaiseCloseDialogRequested(false);
        }
 
        protected override void Save()
        {
            // When the node is invalid, nothing is sent, no message is shown and the dialog stays
            // open.
            if (IsValid)
            {
                BusyIndicator.NotifyWorkStarted();

                _connectionPoint.CatalogUpdateNodeCompleted += OnCatalogUpdateNodeCompleted;

                Node.StopTracking();
                Node.Cleanup();
 
                _connectionPoint.CatalogUpdateNodeAsync(Node);
            }
        }

        private void OnCatalogUpdateNodeCompleted(object sender, AsyncCompletedEventArgs e)
        {
            _connectionPoint.CatalogUpdateNodeCompleted -= OnCatalogUpdateNodeCompleted;

            // Only success closes the dialog, with a true result. A ValidationFault becomes one
            // ValidationResult per item, with its message resolved through ResourceLookupConverter
            // and tied to PropertyName. Any other error shows the exception itself, and the dialog
            // stays open for another Save.
            if (e.Error == null)
            {
                RaiseCloseDialogRequested(true);
            }
            else if (e.Error is FaultException<ValidationFault>)
            {
                var faultException = (FaultException<ValidationFault>)e.Error;

                // Validation error
                new ValidationErrorWindow(faultException.Detail.ValidationItems.Select(item => new ValidationResult(ResourceLookupConverter.Convert(item.ErrorMessage), new[] { item.PropertyName }))).Show();
            }
            else
            {
                var error = new ErrorWindow(e.Error);
                error.Show();
            }

            BusyIndicator.NotifyWorkDone();
        }
    }
}
