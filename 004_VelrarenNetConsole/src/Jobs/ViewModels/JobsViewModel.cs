using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Velraren.Net.Console.Common;
using Velraren.Net.Console.Controls;
using Velraren.Net.Console.Infrastructure.Commands;
using Velraren.Net.Console.Jobs.Views;
using Velraren.Net.Console.ZalrivoServiceConnectionPoint;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Scheduler.Iface;

namespace Velraren.Net.Console.Jobs.ViewModels
{
    /// <summary>
    /// Data context of the jobs page, which creates it and disposes it when the user leaves the
    /// page. It lists the server's jobs, kept current by the job changes that the server sends,
    /// filtered here by name, family and type; Create job and each listed job open the job dialog.
    /// </summary>
    public class JobsViewModel : LocallyFilteredViewModel<Job>
    {
        private readonly JobFilter _filter = new JobFilter();
        private TextFilter _nameFilter;
        private TextFilter _familyFilter;
        private TextFilter _taskTypeFilter;
        private ICommand _createJobCommand;
        private ICommand _showJobCommand;

        public TextFilter NameFilter
        {
            get { return _nameFilter; }
            set
            {
                _nameFilter = value;
                RaisePropertyChanged("NameFilter");
                RaisePropertyChanged("Filters");
            }
        }

        public TextFilter FamilyFilter
        {
            get { return _familyFilter; }
            set
            {
                _familyFilter = value;
                RaisePropertyChanged("FamilyFilter");
                RaisePropertyChanged("Filters");
            }
        }

        public TextFilter TaskTypeFilter
        {
            get { return _taskTypeFilter; }
            set
            {
                _taskTypeFilter = value;
                RaisePropertyChanged("TaskTypeFilter");
                RaisePropertyChanged("Filters");
            }
        }

        public override ObservableCollection<FilterViewModel> Filters
        {
            get { return new ObservableCollection<FilterViewModel> { NameFilter, FamilyFilter, TaskTypeFilter }; }
        }

        /// <summary>
        /// Opens the job dialog on a new job.
        /// </summary>
        public ICommand CreateJobCommand
        {
            get { return _createJobCommand ?? (_createJobCommand = new DelegateCommand<object>(x => new JobDetailView(null).Show())); }
        }

        /// <summary>
        /// Opens the job dialog on the given job, which the dialog reads again from the server.
        /// </summary>
        public ICommand ShowJobCommand
        {
            get { return _showJobCommand ?? (_showJobCommand = new DelegateCommand<Job>(job => new JobDetailView(job).Show())); }
        }

        public JobsViewModel()
        {
            NameFilter = new TextFilter("Name");
            FamilyFilter = new TextFilter("Family");
            TaskTypeFilter = new TextFilter("TaskType");

            // Paired with NotifyWorkDone in the completion handler.
            BusyIndicator.NotifyWorkStarted();
            ZalrivoApplication.ZalrivoConnectionPoint.SchedulerGetAllJobsCompleted += OnSchedulerGetAllJobsCompleted;
            ZalrivoApplication.ZalrivoConnectionPoint.SchedulerGetAllJobsAsync();
        }

        /// <summary>
        /// One-shot handler. The job changes are subscribed once the list is there to apply them to.
        /// </summary>
        private void OnSchedulerGetAllJobsCompleted(object sender, SchedulerGetAllJobsCompletedEventArgs e)
        {
            ZalrivoApplication.ZalrivoConnectionPoint.SchedulerGetAllJobsCompleted -= OnSchedulerGetAllJobsCompleted;

            if (e.Error != null)
            {
                new ErrorWindow(e.Error).Show();
            }
            else
            {
                SourceCollection = e.Result;
                ZalrivoApplication.ZalrivoConnectionPoint.SchedulerJobChangedReceived += OnSchedulerJobChangedReceived;
                ZalrivoApplication.ZalrivoConnectionPoint.SchedulerSubscribeJobsChangedAsync(true);
            }

            BusyIndicator.NotifyWorkDone();
        }

        /// <summary>
        /// A deleted job leaves the list, a listed job is replaced by its changed copy and a created
        /// one is added; a change of a job that is not listed (such as a system job) is ignored.
        /// </summary>
        private void OnSchedulerJobChangedReceived(object sender, SchedulerJobChangedReceivedEventArgs e)
        {
            var listedJob = SourceCollection.FirstOrDefault(job => job.JobId == e.updatedJob.JobId);
            if (e.changeType == JobChangeType.Deleted)
            {
                if (listedJob != null)
                {
                    RemoveItem(listedJob);
                }
            }
            else if (listedJob != null)
            {
                ReplaceItem(listedJob, e.updatedJob);
            }
            else if (e.changeType == JobChangeType.Created)
            {
                AddItem(e.updatedJob);
            }
        }

        protected override bool DoFilter(Job item)
        {
            return _filter.BySearchPatternName(item, NameFilter.TextPattern.Trim(), NameFilter.MatchCase) &&
                   _filter.BySearchPatternFamily(item, FamilyFilter.TextPattern.Trim(), FamilyFilter.MatchCase) &&
                   _filter.BySearchPatternTaskType(item, TaskTypeFilter.TextPattern.Trim(), TaskTypeFilter.MatchCase);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A reply or change that arrives after the page is left is no longer handled.
                ZalrivoApplication.ZalrivoConnectionPoint.SchedulerGetAllJobsCompleted -= OnSchedulerGetAllJobsCompleted;
                ZalrivoApplication.ZalrivoConnectionPoint.SchedulerJobChangedReceived -= OnSchedulerJobChangedReceived;
                ZalrivoApplication.ZalrivoConnectionPoint.SchedulerSubscribeJobsChangedAsync(false);
            }
            base.Dispose(disposing);
        }
    }
}
