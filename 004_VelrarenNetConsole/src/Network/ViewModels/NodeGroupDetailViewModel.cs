/*
 * Drives the dialog for creating or editing a node group and its settings. A new group starts as
 * an empty NodeGroup whose properties and shields are filled by copying the root group; an
 * existing group is read by id. After every load or copy, BindNativeProperties hands the group's
 * NativeProperties collection to nine section view models, building them anew. Shields are fetched
 * in both modes and the group list only for a new group. Save sends the whole NodeGroup and closes
 * the dialog only when the server reports success.
 */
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
using Velraren.Net.Console.Resources.Converters;
using Velraren.Net.Console.ZalrivoServiceConnectionPoint;
using Velraren.Zalrivo.Model.Faults;
using Velraren.Zalrivo.Util;
using Zalrivo = Velraren.Zalrivo;

namespace Velraren.Net.Console.Network.ViewModels
{
    using Strings = Velraren.Net.Console.Strings.Strings;

    public class NodeGroupDetailViewModel : DialogViewModelBase
    {
        private Zalrivo.Model.NodeGroup _nodeGroup;

        /// <summary>
        /// All nine sections are null until BindNativeProperties runs, so bindings and IsValid must
        /// cope with null sections while a load or copy is pending.
        /// </summary>
        private BasicSettingsViewModel _basicSettings;
        private UpdatesSettingsViewModel _updatesSettings;
        private ExclusionSettingsViewModel _exclusionSettings;
        private PasswordSettingsViewModel _passwordSettings;
        private StatusBarSettingsViewModel _statusBarSettings;
        private SoundsSettingsViewModel _soundSettings;
        private CommunitySettingsViewModel _communitySettings;
        private MaintenanceSettingsViewModel _maintenanceSettings;
        private TroubleshootingSettingsViewModel _troubleshootingSettings;

        private ObservableCollection<Zalrivo.Model.NodeGroup> _nodeGroups;
        private ObservableCollection<Zalrivo.Model.Shield> _shields;

        private ICommand _copySettingsCommand;
        /// <summary>
        /// True only from a copy started through CopySettingsCommand until its completion. It
        /// decides whether that completion shows a message.
        /// </summary>
        private bool _userCopy;
 
        public NodeGroupDetailViewModel()
            : this(null)
        {
        }

        public NodeGroupDetailViewModel(Zalrivo.Model.NodeGroup nodeGroup)
        {
            // A new group gets no busy indication, so the root copy and the group list read run
            // without one.
            if (nodeGroup == null)
            {
                NodeGroup = new Zalrivo.Model.NodeGroup();
                IsNew = true;

                DisplayTitle = Strings.L0371;

                // Example: a new group copies the properties and shields of RootNodeGroupId.
                // Because _userCopy stays false, no message follows.
                CopySettings(Zalrivo.Model.NodeGroup.RootNodeGroupId);

                ZalrivoApplication.ZalrivoConnectionPoint.CatalogGetNodeGroupsCompleted += OnCatalogGetNodeGroupsCompleted;
                ZalrivoApplication.ZalrivoConnectionPoint.CatalogGetNodeGroupsAsync();
            }
            else
            {
                BusyIndicator.NotifyWorkStarted();

                ZalrivoApplication.ZalrivoConnectionPoint.GetNodeGroupByIdCompleted += OnGetNodeGroupByIdCompleted;
                ZalrivoApplication.ZalrivoConnectionPoint.GetNodeGroupByIdAsync(nodeGroup.NodeGroupId);
            }

            // Shields are read in both modes, and this read completes independently of the others,
            // in any order.
            ZalrivoApplication.ZalrivoConnectionPoint.GetShieldsCompleted += OnGetShieldsCompleted;
            ZalrivoApplication.ZalrivoConnectionPoint.GetShieldsAsync();
        }

        public Zalrivo.Model.NodeGroup NodeGroup
        {
            get { return _nodeGroup; }
            set
            {
                _nodeGroup = value;
                ((INotifyPropertyChanged)_nodeGroup).PropertyChanged += HandleHasErrorsChanged;

                RaisePropertyChanged("NodeGroup");
            }
        }

        #region Properties

        public BasicSettingsViewModel BasicSettings
        {
            get { return _basicSettings; }
            set
            {
                _basicSettings = value;
                RaisePropertyChanged("BasicSettings");
            }
        }

        public UpdatesSettingsViewModel UpdatesSettings
        {
            get { return _updatesSettings; }
            set
            {
                _updatesSettings = value;
                RaisePropertyChanged("UpdatesSettings");
            }
        }

        public ExclusionSettingsViewModel ExclusionSettings
        {
            get { return _exclusionSettings; }
            set
            {
                _exclusionSettings = value;
                RaisePropertyChanged("ExclusionSettings");
            }
        }

        public PasswordSettingsViewModel PasswordSettings
        {
            get { return _passwordSettings; }
            set
            {
                _passwordSettings = value;
                // Of the nine sections, only this one is hooked, matching IsValid, which checks
                // PasswordSettings.IsValid alongside the group. Each BindNativeProperties call
                // creates a new instance and attaches to it.
                _passwordSettings.PropertyChanged += HandleHasErrorsChanged;

                RaisePropertyChanged("PasswordSettings");
            }
        }

        public StatusBarSettingsViewModel StatusBarSettings
        {
            get { return _statusBarSettings; }
            set
            {
                _statusBarSettings = value;
                RaisePropertyChanged("StatusBarSettings");
            }
        }

        public SoundsSettingsViewModel SoundsSettings
        {
            get { return _soundSettings; }
            set
            {
                _soundSettings = value;
                RaisePropertyChanged("SoundsSettings");
            }
        }

        public CommunitySettingsViewModel CommunitySettings
        {
            get { return _communitySettings; }
            set
            {
                _communitySettings = value;
                RaisePropertyChanged("CommunitySettings");
            }
        }

        public MaintenanceSettingsViewModel MaintenanceSettings
        {
            get { return _maintenanceSettings; }
            set
            {
                _maintenanceSettings = value;
                RaisePropertyChanged("MaintenanceSettings");
            }
        }

        public TroubleshootingSettingsViewModel TroubleshootingSettings
        {
            get { return _troubleshootingSettings; }
            set
            {
                _troubleshootingSettings = value;
                RaisePropertyChanged("TroubleshootingSettings");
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
                // Raised so anything bound to the selection re-reads it after the list of
                // available shields changes.
                RaisePropertyChanged( "SelectedShields" );
            }
        }

        public Zalrivo.Model.TrackableCollection<Zalrivo.Model.Shield> SelectedShields
        {
            // The selection is the group's own Shields collection, so selecting shields edits the
            // NodeGroup that Save sends.
            get { return NodeGroup == null ? null : NodeGroup.Shields; }
            set
            {
                NodeGroup.Shields = value;

                RaisePropertyChanged("SelectedShields");
            }
        }

        #endregion

        public ICommand CopySettingsCommand
        {
            get
            {
                if (_copySettingsCommand == null)
                {
                    // The command parameter is the group to copy from; a null parameter does
                    // nothing in the overload below.
                    _copySettingsCommand = new DelegateCommand<Zalrivo.Model.NodeGroup>(CopySettings);
                }

                return _copySettingsCommand;
            }
        }

        #region Private Methods

        private void CopySettings(Zalrivo.Model.NodeGroup copiedNodeGroup)
        {
            if (copiedNodeGroup != null)
            {
                // Only this overload sets _userCopy, so the constructor's root copy, which calls
                // the Guid overload directly, stays silent.
                _userCopy = true;

                CopySettings(copiedNodeGroup.NodeGroupId);
            }
        }

        private void CopySettings(System.Guid copiedNodeGroupId)
        {
            // Any GetNodeGroupByIdCompleted raised while this handler is attached reaches it, and
            // the handler detaches on the first one.
            ZalrivoApplication.ZalrivoConnectionPoint.GetNodeGroupByIdCompleted += OnCopySettingsNodeGroupLoaded;
            ZalrivoApplication.ZalrivoConnectionPoint.GetNodeGroupByIdAsync(copiedNodeGroupId);
        }

        private void OnCopySettingsNodeGroupLoaded(object sender, GetNodeGroupByIdCompletedEventArgs e)
        {
            ZalrivoApplication.ZalrivoConnectionPoint.GetNodeGroupByIdCompleted -= OnCopySettingsNodeGroupLoaded;

            // On error, the group keeps its current properties and shields and no message is
            // shown. No busy indication was started for a copy, so none is ended.
            if (e.Error == null)
            {
                var copiedNodeGroup = e.Result;

                // clear the collection
                NodeGroup.NativeProperties.Clear();

                // copy the colection
                foreach (var nativeProperty in copiedNodeGroup.NativeProperties)
                {
                    // Each copy gets a fresh PropertyId, so the group holds its own property rows
                    // carrying the source's path and value rather than rows that share the
                    // source's ids.
                    NodeGroup.NativeProperties.Add(new Zalrivo.Model.NativeProperty
                                                        {
                                                            PropertyId = System.Guid.NewGuid(),
                                                            PropertyPath = nativeProperty.PropertyPath,
                                                            PropertyValue = nativeProperty.PropertyValue
                                                        });
                }

                // Rebuilt because the section view models were built over the previous contents,
                // or were not built yet for a new group.
                BindNativeProperties();

                NodeGroup.Shields.Clear();
                // Unlike properties, shields are added as the same instances the service returned
                // for the source group.
                foreach (var shield in copiedNodeGroup.Shields)
                {
                    NodeGroup.Shields.Add(shield);
                }

                if (_userCopy)
                {
                    // Reset before the message, so the next completion stays silent unless another
                    // command copy sets the flag again.
                    _userCopy = false;

                    new MessageDialog
                    {
                        Title = Strings.L0520,
                        Message = Strings.L0521,
                        Buttons = MessageDialogButtons.OkCancel
                    }.Show();
                }
            }
        }
 
        private void OnCatalogGetNodeGroupsCompleted(object sender, CatalogGetNodeGroupsCompletedEventArgs e)
        {
            ZalrivoApplication.ZalrivoConnectionPoint.CatalogGetNodeGroupsCompleted -= OnCatalogGetNodeGroupsCompleted;

            // Leaves out the group whose id equals UnmanagedNodeGroupId. On error, the list stays
            // empty.
            if (e.Error == null)
                NodeGroups = e.Result.Where(x => x.NodeGroupId != Zalrivo.Model.NodeGroup.UnmanagedNodeGroupId).ToObservableCollection();
        }

        private void OnGetNodeGroupByIdCompleted(object sender, GetNodeGroupByIdCompletedEventArgs e)
        {
            ZalrivoApplication.ZalrivoConnectionPoint.GetNodeGroupByIdCompleted -= OnGetNodeGroupByIdCompleted;

            if (e.Error == null)
            {
                NodeGroup = e.Result;
                // Needed because the NodeGroup setter does not raise SelectedShields. The group
                // name is passed through ResourceLookupConverter before it is formatted into the
                // title, the same conversion applied to server validation messages.
                RaisePropertyChanged("SelectedShields");

                DisplayTitle = string.Format(Strings.L0372, ResourceLookupConverter.Convert(NodeGroup.Name));

                BindNativeProperties();
            }

            BusyIndicator.NotifyWorkDone();
        }

        private void BindNativeProperties()
        {
            // All nine sections receive the same collection object, NodeGroup.NativeProperties,
            // which is what Save sends along with the group.
            var nativeProperties = NodeGroup.NativeProperties;

            BasicSettings = new BasicSettingsViewModel(nativeProperties);
            UpdatesSettings = new UpdatesSettingsViewModel(nativeProperties);
            // Only the exclusion section takes a second argument, a fixed property path string
            // passed as it stands.
            ExclusionSettings = new ExclusionSettingsViewModel(nativeProperties, "avastcfg://velraren5/Common/Exclude");
            PasswordSettings = new PasswordSettingsViewModel(nativeProperties);
            StatusBarSettings = new StatusBarSettingsViewModel(nativeProperties);
            SoundsSettings = new SoundsSettingsViewModel(nativeProperties);
            CommunitySettings = new CommunitySettingsViewModel(nativeProperties);
            MaintenanceSettings = new MaintenanceSettingsViewModel(nativeProperties);
            TroubleshootingSettings = new TroubleshootingSettingsViewModel(nativeProperties);
        }

        public override bool IsValid
        {
            get
            {
                // Stays false until both the group and the password section exist, which in either
                // mode happens only after the first load or copy completes.
                if (NodeGroup == null || PasswordSettings == null) return false;
                return base.IsValid && !NodeGroup.HasErrors && PasswordSettings.IsValid;
            }
        }

        #endregion

        protected override void Save()
        {
            if (IsValid)
            {
                BusyIndicator.NotifyWorkStarted();
                ZalrivoApplication.ZalrivoConnectionPoint.CatalogUpdateNodeGroupCompleted += OnCatalogUpdateNodeGroupCompleted;
                ZalrivoApplication.ZalrivoConnectionPoint.CatalogUpdateNodeGroupAsync(NodeGroup);
            }
            else
            {
                // Unlike the node dialog, an invalid group is reported in an error window instead
                // of being ignored.
                new ErrorWindow( Strings.L0522 ).Show();
            }
        }

        private void OnCatalogUpdateNodeGroupCompleted(object sender, AsyncCompletedEventArgs e)
        {
            ZalrivoApplication.ZalrivoConnectionPoint.CatalogUpdateNodeGroupCompleted -= OnCatalogUpdateNodeGroupCompleted;

            // The busy indication ends first, before the dialog closes or an error window opens. A
            // ValidationFault lists one ValidationResult per item, with its message converted and
            // tied to PropertyName. Other errors show the fixed L0522 string rather than the
            // exception. On any error the dialog stays open.
            BusyIndicator.NotifyWorkDone();

            if (e.Error == null)
            {
                RaiseCloseDialogRequested(true);
            }
            else if (e.Error is FaultException<ValidationFault>)
            {
                var faultException = (FaultException<ValidationFault>)e.Error;

                // validation error
                new ValidationErrorWindow(faultException.Detail.ValidationItems.Select(item => new ValidationResult(ResourceLookupConverter.Convert(item.ErrorMessage), new[] { item.PropertyName }))).Show();
            }
            else
            {
                new ErrorWindow(Strings.L0522).Show();
            }
        }
 
        private void OnGetShieldsCompleted(object sender, GetShieldsCompletedEventArgs e)
        {
            ZalrivoApplication.ZalrivoConnectionPoint.GetShieldsCompleted -= OnGetShieldsCompleted;

            // Internal shields are hidden. On error, the list stays as it was.
            if (e.Error == null)
                Shields = e.Result.Where(s => s.Internal == false).ToObservableCollection();
        }
    }
}
