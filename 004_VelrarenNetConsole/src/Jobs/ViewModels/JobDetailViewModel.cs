/*
 * Drives the job detail dialog for creating a new scheduled job or viewing and editing an existing
 * one. The constructor starts asynchronous requests for nodes, node groups and task families, each
 * handled once by a handler that detaches itself. It then either builds a fresh job or fetches the
 * given job by id. Picking a task family requests that family's task types, and picking a task
 * type loads the type's plugin configuration control; for new jobs it also copies the type's
 * default native properties onto the job. Save runs the plugin's checks, the data-annotation
 * checks and the job and schedule validity checks, then sends the job to the service, and the
 * dialog closes only when the service reports success.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Velraren.Net.Console.Common;
using Velraren.Net.Console.Controls;
using Velraren.Net.Console.Infrastructure.Commands;
using Velraren.Net.Console.Infrastructure.Common;
using Velraren.Net.Console.Resources.Converters;
using Velraren.Net.Console.ZalrivoServiceConnectionPoint;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Util;

#endregion

namespace Velraren.Net.Console.Jobs.ViewModels
{
    #region

    using Strings = Velraren.Net.Console.Strings.Strings;

    #endregion

    public class JobDetailViewModel : DialogViewModelBase
    {
        #region Data Members

        #region fields

        private Zalrivo.Model.Job _job;
        private JobSchedulingViewModel _jobSchedulingViewModel;
        private string _selectedTaskFamily;
        private TaskType _currentTaskType;
        private bool _isCompleted;

        private ObservableCollection<Node> _nodes;

        private ObservableCollection<NodeGroup> _nodeGroups;
        private ObservableCollection<string> _taskFamilies;
        private ObservableCollection<TaskType> _taskTypes;
        private Iface.PluginConfig _pluggedControl;
        private bool _isEditable;
        private bool _isPluginLoaderBusy;
        /// <summary>
        /// Counts task-type requests sent by RefreshTaskTypes that have no reply yet.
        /// OnSchedulerGetJobTypesCompleted decrements it and acts only once it reaches zero. For
        /// example, two family changes in quick succession raise it to 2: the first reply drops it
        /// to 1 and is ignored, and the second drops it to 0 and is applied.
        /// </summary>
        private int _pendingTaskTypeRequests;
        private ICommand _addTargetCommand;
        private ICommand _removeTargetCommand;

        #endregion

        #region props

        public Zalrivo.Model.Job Job
        {
            get { return _job;}
            // Hooks HandleHasErrorsChanged to every property change on the new job; the cast
            // requires a non-null job.
            set
            {
                _job = value;
                ((System.ComponentModel.INotifyPropertyChanged)_job).PropertyChanged += HandleHasErrorsChanged;
                RaisePropertyChanged("Job");
            }
        }

        public JobSchedulingViewModel SchedulerViewModel
        {
            get 
            {
                // Built lazily from Scheduler, which reads Job, so Job must be set first; IsValid
                // checks Job before reaching this.
                if (_jobSchedulingViewModel == null) RefreshSchedulerViewModel();
                return _jobSchedulingViewModel;
            }
            set
            {
                _jobSchedulingViewModel = value;
                _jobSchedulingViewModel.PropertyChanged += HandleHasErrorsChanged;
                RaisePropertyChanged("SchedulerViewModel");
            }
        }

        public ScheduleItem Scheduler
        {
            get { return Job.ActiveScheduleItem; }
            set
            {
                // Edits are kept in the job's first schedule item: index 0 is replaced if any item
                // exists, otherwise the value is appended.
                if (Job.ScheduleItems.Count > 0)
                {
                    Job.ScheduleItems[0] = value;    
                }
                else
                {
                    Job.ScheduleItems.Add(value);
                }
                RaisePropertyChanged("Scheduler");
                // Rebuilds the scheduler view model so it wraps the item just stored rather than
                // the one it replaced.
                RefreshSchedulerViewModel();
            }
        }

        /// <summary>
        /// Checked by Validator.TryValidateObject in Save; the message text is taken from the
        /// Strings resources.
        /// </summary>
        [Required(ErrorMessageResourceName = "L0598", ErrorMessageResourceType = typeof (Strings))]
        public string SelectedTaskFamily
        {
            get { return _selectedTaskFamily; }
            set
            {
                _selectedTaskFamily = value;
                RaisePropertyChanged("SelectedTaskFamily");
                // A new family immediately requests its task types; a null or empty family sends
                // no request.
                RefreshTaskTypes();
            }
        }

        [Required(ErrorMessageResourceName = "L0599", ErrorMessageResourceType = typeof (Strings))]
        public TaskType CurrentTaskType
        {
            get { return _currentTaskType; }
            set
            {
                _currentTaskType = value;
                RaisePropertyChanged("CurrentTaskType");
                // IsServerSide and IsTargeted are both read from the task type, so bindings are
                // told about them whenever the type changes.
                RaisePropertyChanged("IsServerSide");
                RaisePropertyChanged("IsTargeted");
                OnCurrentTaskTypeChanged();
            }
        }

        private void OnCurrentTaskTypeChanged()
        {
            LoadPluginConfigByTaskType();

            // Only new jobs take the type's defaults. An existing job keeps its own properties and
            // icon, because OnSchedulerGetJobByIdCompleted sets IsNew to false before assigning
            // the type.
            if (CurrentTaskType != null && IsNew)
            {
                // Cleared first so that switching types does not mix properties from two types;
                // each copy gets a fresh PropertyId.
                Job.NativeProperties.Clear();

                foreach (var nativeProperty in CurrentTaskType.NativeProperties)
                {
                    Job.NativeProperties.Add(new NativeProperty
                                                 {
                                                     PropertyId = Guid.NewGuid(),
                                                     PropertyPath = nativeProperty.PropertyPath,
                                                     PropertyValue = nativeProperty.PropertyValue
                                                 });
                }
                Job.IconPath = CurrentTaskType.IconPath;
            }
        }

        public bool IsCompleted
        {
            get { return _isCompleted; }
            set
            {
                _isCompleted = value;
                RaisePropertyChanged("IsCompleted");
            }
        }

        public bool IsServerSide
        {
            get
            {
                return (CurrentTaskType == null) ? false : CurrentTaskType.ServerSide;
            }
        }

        public bool IsTargeted
        {
            get
            {
                return (CurrentTaskType == null) ? false : CurrentTaskType.IsTargeted;
            }
        }

        public ObservableCollection<Node> Nodes
        {
			// Lazily creates an empty list, so bindings have a collection before the catalog reply
			// replaces it; the same applies to the lists below.
			get { return _nodes ?? (_nodes = new ObservableCollection<Node>()); }
            set
            {
                _nodes = value;
                RaisePropertyChanged("Nodes");
            }
        }

        public ObservableCollection<NodeGroup> NodeGroups
        {
            get { return _nodeGroups ?? (_nodeGroups = new ObservableCollection<NodeGroup>()); }
            set
            {
                _nodeGroups = value;
                RaisePropertyChanged("NodeGroups");
            }
        }

        public ObservableCollection<string> TaskFamilies
        {
            get { return _taskFamilies ?? (_taskFamilies = new ObservableCollection<string>()); }
            set
            {
                _taskFamilies = value;
                RaisePropertyChanged("TaskFamilies");
            }
        }

        public ObservableCollection<TaskType> TaskTypes
        {
            get { return _taskTypes ?? (_taskTypes = new ObservableCollection<TaskType>()); }
            set
            {
                _taskTypes = value;
                RaisePropertyChanged("TaskTypes");
            }
        }

        public Iface.PluginConfig PluggedControl
        {
            get { return _pluggedControl; }
            set
            {
                _pluggedControl = value;
                RaisePropertyChanged("PluggedControl");
            }
        }

        public override bool IsValid
        {
            get
            {
                // A null Job is invalid. Otherwise the base checks, the job's own errors and the
                // scheduler view model must all pass.
                return Job != null && (
                            base.IsValid
                            && !Job.HasErrors
                            && SchedulerViewModel.IsValid);
            }
        }

        public bool IsEditable
        {
            get { return _isEditable; }
            set
            {
                _isEditable = value;
                RaisePropertyChanged("IsEditable");
            }
        }

        /// <summary>
        /// Adds a computer of Nodes or a group of NodeGroups to the job's targets, once.
        /// </summary>
        public ICommand AddTargetCommand
        {
            get { return _addTargetCommand ?? (_addTargetCommand = new DelegateCommand<object>(AddTarget)); }
        }

        /// <summary>
        /// Removes a computer or a group from the job's targets.
        /// </summary>
        public ICommand RemoveTargetCommand
        {
            get { return _removeTargetCommand ?? (_removeTargetCommand = new DelegateCommand<object>(RemoveTarget)); }
        }

        #endregion

        #endregion

        #region .ctor, public methods, event handlers
        public JobDetailViewModel(Zalrivo.Model.Job job, bool editingEnabled)
        {
            // Set first because the title chosen after loading an existing job depends on it.
            IsEditable = editingEnabled;
            // Without a logged-in user no catalog or family requests are sent, and the lists stay
            // empty.
            if (ZalrivoApplication.Current.IsLogged)
            {
                ZalrivoApplication.ZalrivoConnectionPoint.CatalogGetNodesCompleted += OnCatalogGetNodesCompleted;
                ZalrivoApplication.ZalrivoConnectionPoint.CatalogGetNodesAsync(false);

                ZalrivoApplication.ZalrivoConnectionPoint.CatalogGetNodeGroupsCompleted += OnCatalogNodesGroupsUpdateReceived;
                ZalrivoApplication.ZalrivoConnectionPoint.CatalogGetNodeGroupsAsync();

                ZalrivoApplication.ZalrivoConnectionPoint.SchedulerGetJobTypeFamiliesCompleted +=
                    OnSchedulerGetJobTypeFamiliesCompleted;
                ZalrivoApplication.ZalrivoConnectionPoint.SchedulerGetJobTypeFamiliesAsync();

                // No family is selected yet at this point, so this returns without sending a
                // request.
                RefreshTaskTypes();
            }

            if (job == null)
            {
                Job = new Zalrivo.Model.Job();
                // Job must exist before this, because the Scheduler setter writes into
                // Job.ScheduleItems.
                Scheduler = new ScheduleItem(DateTime.Today, new TimeSpan(1, 0, 0));
                DisplayTitle = Strings.L0528;
                IsNew = true;
                IsCompleted = false;
                Job.TargetAllNodes = false;
            }
            else
            {
                // Paired with NotifyWorkDone at the end of OnSchedulerGetJobByIdCompleted, which
                // runs whether the fetch fails or succeeds.
                BusyIndicator.NotifyWorkStarted();
                ZalrivoApplication.ZalrivoConnectionPoint.SchedulerGetJobByIdCompleted += OnSchedulerGetJobByIdCompleted;
                ZalrivoApplication.ZalrivoConnectionPoint.SchedulerGetJobByIdAsync(job.JobId);
            }
        }

        private void OnSchedulerGetJobByIdCompleted(object sender, SchedulerGetJobByIdCompletedEventArgs e)
        {
            ZalrivoApplication.ZalrivoConnectionPoint.SchedulerGetJobByIdCompleted -= OnSchedulerGetJobByIdCompleted;

            if (e.Error != null)
            {
                new ErrorWindow(e.Error).Show();
            }
            else
            {
                IsNew = false;
                IsCompleted = true;
                // Replaces the passed-in job with the service's full copy; the setter hooks the
                // new job's change events.
                Job = e.Result;
                RefreshSchedulerViewModel();
                DisplayTitle = string.Format(IsEditable ? Strings.L0530 : Strings.L0597,
                                             ResourceLookupConverter.Convert(Job.Name));
                if (Job.TaskType != null)
                {
                    // The family is set before the type: setting the family requests its task
                    // types, and when that reply arrives CurrentTaskType is kept because its
                    // family matches the selection.
                    SelectedTaskFamily = Job.TaskType.Family;
                    CurrentTaskType = Job.TaskType;
                }
            }
            BusyIndicator.NotifyWorkDone();
        }

        private void OnCatalogGetNodesCompleted(object sender, CatalogGetNodesCompletedEventArgs e)
        {
            ZalrivoApplication.ZalrivoConnectionPoint.CatalogGetNodesCompleted -= OnCatalogGetNodesCompleted;
            if (e.Error != null)
            {
                new ErrorWindow(e.Error).Show();
                return;
            }
            // Nodes are offered sorted by name.
            Nodes = e.Result.OrderBy(node => node.Name).ToObservableCollection();
        }

        private void OnCatalogNodesGroupsUpdateReceived(object sender, CatalogGetNodeGroupsCompletedEventArgs e)
        {
            ZalrivoApplication.ZalrivoConnectionPoint.CatalogGetNodeGroupsCompleted -= OnCatalogNodesGroupsUpdateReceived;
            if (e.Error != null)
            {
                new ErrorWindow(e.Error).Show();
                return;
            }
            // The unmanaged node group is filtered out, so it cannot be chosen as a target.
            NodeGroups = e.Result.Where(x => x.NodeGroupId != NodeGroup.UnmanagedNodeGroupId).OrderBy(group => group.Name).ToObservableCollection();
        }

        private void OnSchedulerGetJobTypeFamiliesCompleted(object sender,
                                                            SchedulerGetJobTypeFamiliesCompletedEventArgs e)
        {
            ZalrivoApplication.ZalrivoConnectionPoint.SchedulerGetJobTypeFamiliesCompleted -=
                OnSchedulerGetJobTypeFamiliesCompleted;
            
            // On an error or a null result the family list keeps its current contents.
            if (e.Error != null || e.Result == null) return;
            TaskFamilies = e.Result;
        }

        private void OnSchedulerGetJobTypesCompleted(object sender,
                                                     SchedulerGetJobTypesCompletedEventArgs e)
        {
            // Stale replies only decrement the counter; the handler stays attached until the last
            // outstanding reply.
            if (--_pendingTaskTypeRequests > 0) return;
            ZalrivoApplication.ZalrivoConnectionPoint.SchedulerGetJobTypesCompleted -= OnSchedulerGetJobTypesCompleted;
            // A failed final reply leaves TaskTypes and the current type unchanged.
            if (e.Error != null) return;
            TaskTypes = e.Result;

            if (CurrentTaskType == null || CurrentTaskType.Family != SelectedTaskFamily)
            {
                // if current task type is null or current task type and selected task family do not correspond
                // (e.g. when "scan now" is clicked from node view), set it to the first job type
                CurrentTaskType = TaskTypes.FirstOrDefault();
            }
        }
        #endregion

        #region private methods

        /// <summary>
        /// Each call keeps a single handler attached; it applies only the reply to the latest
        /// request and then detaches itself.
        /// </summary>
        private void RefreshTaskTypes()
        {
            if (string.IsNullOrEmpty(SelectedTaskFamily)) return;

            ZalrivoApplication.ZalrivoConnectionPoint.SchedulerGetJobTypesCompleted -= OnSchedulerGetJobTypesCompleted;
            ZalrivoApplication.ZalrivoConnectionPoint.SchedulerGetJobTypesCompleted += OnSchedulerGetJobTypesCompleted;
            // Each increment here is matched by one decrement in OnSchedulerGetJobTypesCompleted.
            _pendingTaskTypeRequests++;
            ZalrivoApplication.ZalrivoConnectionPoint.SchedulerGetJobTypesAsync(SelectedTaskFamily);
        }

        private void LoadPluginConfigByTaskType()
        {
            // With no type there is nothing to load, and the previous control stays in place.
            if (CurrentTaskType == null)
                return;

            // Cleared first so the previous type's control is not shown while the new one loads.
            PluggedControl = null;
            IsPluginLoaderBusy = true;
            var pluginLoader = new PluginConfigLoader(CurrentTaskType.FrontendAssembly, CurrentTaskType.FrontendType);
            pluginLoader.PluginConfigLoaded += (sender, e) =>
                                                   {
                                                       // Once loaded, the control is handed the current Job
                                                       // and the busy flag drops.
                                                       PluggedControl = e.Control;
                                                       PluggedControl.AssignJob(Job);
                                                       IsPluginLoaderBusy = false;
                                                   };
            pluginLoader.LoadPluginAsync();
        }

        public bool IsPluginLoaderBusy
        {
            get { return _isPluginLoaderBusy; }
            set
            {
                _isPluginLoaderBusy = value;
                RaisePropertyChanged("IsPluginLoaderBusy");
            }
        }

        protected override void Save()
        {
            // A read-only dialog closes with a false result and sends nothing.
            if (!IsEditable)
            {
                RaiseCloseDialogRequested(false);
                return;
            }

            // Stays false when no plugin control is loaded, so the check below then refuses the
            // save.
            bool isPluginValid = false;
            try
            {
                // Assigned before any check, so the job carries the chosen type even if validation
                // then stops the save.
                Job.TaskType = CurrentTaskType;
                
                if (PluggedControl != null)
                {
                    isPluginValid = PluggedControl.IsValid;

                    // Any plugin error shows the list of errors and stops the save.
                    var errors = PluggedControl.Validate(true);
                    if (errors.Count > 0)
                    {
                        new ValidationErrorWindow(errors).Show();
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception from plugin validation is shown and aborts the save.
                new ErrorWindow(ex).Show();
                return;
            }

            var errlist = new List<ValidationResult>();
            var context = new ValidationContext(this, null, null);
            // The true argument validates all properties, including the Required family and task
            // type.
            var result = Validator.TryValidateObject(this, context, errlist, true);
            
            // All three checks must pass; any failure shows a single generic message, not the
            // individual errors.
            if (!IsValid || !result || !isPluginValid)
            {
                new ValidationErrorWindow(new ValidationResult[]
                                              {
                                                  new ValidationResult("Please check input fields in the Details tab")
                                              }, "Unable to save job.").Show();
                return;
            }
            
            // A listed job goes as modified, as its settings, schedule or targets may have changed
            // while it stayed unchanged itself. The save request is sent and the base save runs
            // straight away; the dialog closes only when the service reports success.
            if (!IsNew) Job.MarkAsModified();
            // Detached again in OnSaveJobCompleted, so each save attaches one handler for its own
            // reply.
            ZalrivoApplication.ZalrivoConnectionPoint.SchedulerSaveJobCompleted += OnSaveJobCompleted;
            ZalrivoApplication.ZalrivoConnectionPoint.SchedulerSaveJobAsync(Job);
            base.Save();
        }

        private void OnSaveJobCompleted(object sender, SchedulerSaveJobCompletedEventArgs e)
        {
            //unregister the handler
            ZalrivoApplication.ZalrivoConnectionPoint.SchedulerSaveJobCompleted -= OnSaveJobCompleted;

            // Needs both no transport error and a true result; otherwise the dialog stays open and
            // shows an error.
            if (e.Error == null && e.Result)
            {
                RaiseCloseDialogRequested(true);
            }
            else
            {
                //handle the error
                new ErrorWindow(Strings.L0531).Show();
            }
        }

        private void AddTarget(object target)
        {
            var node = target as Node;
            // Duplicates are detected by NodeId, so a different instance of an already-targeted
            // node is not added again. Targets of any other type are ignored.
            if (node != null && Job.TargetNodes.All(x => x.NodeId != node.NodeId))
                Job.TargetNodes.Add(node);
            var nodeGroup = target as NodeGroup;
            // The same id-based guard applies to groups, using NodeGroupId.
            if (nodeGroup != null && Job.TargetNodeGroups.All(x => x.NodeGroupId != nodeGroup.NodeGroupId))
                Job.TargetNodeGroups.Add(nodeGroup);
        }

        private void RemoveTarget(object target)
        {
            var node = target as Node;
            // Removal uses the collection's own Remove, which matches by item equality rather than
            // by the ids AddTarget compares.
            if (node != null)
                Job.TargetNodes.Remove(node);
            var nodeGroup = target as NodeGroup;
            if (nodeGroup != null)
                Job.TargetNodeGroups.Remove(nodeGroup);
        }

        private void RefreshSchedulerViewModel()
        {
            // Runs when a schedule item is stored, when a job is fetched, and on first access.
            // Through the setter, it also hooks the new view model's change events.
            SchedulerViewModel = new JobSchedulingViewModel(Scheduler);
        }

        #endregion
    }
}
