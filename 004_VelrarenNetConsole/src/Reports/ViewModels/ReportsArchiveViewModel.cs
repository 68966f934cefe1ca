/*
 * Loads the list of archived report files once, when the view model is created. The constructor
 * starts the busy indicator, hooks the completion handler and sends the asynchronous request. The
 * handler unhooks itself, then either shows the error in an ErrorWindow or replaces ReportFiles
 * with the result, and stops the busy indicator in both cases.
 */
namespace Velraren.Net.Console.Reports.ViewModels
{
    using System;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;
    using Velraren.Net.Console.Controls;
    using Velraren.Net.Console.Infrastructure.Common;
    using Velraren.Net.Console.ZalrivoServiceConnectionPoint;
    using Velraren.Zalrivo.Model;

    public class ReportsArchiveViewModel : ViewModelBase
    {
        #region Properties

        private ObservableCollection<ReportFile> _reportFiles;
        public ObservableCollection<ReportFile> ReportFiles
        {
            get
            {
                // Created lazily, so bindings get an empty collection rather than null before the
                // reply arrives or when the request fails.
                if (this._reportFiles == null)
                {
                    this._reportFiles = new ObservableCollection<ReportFile>();
                }

                return this._reportFiles;
            }
            set
            {
                this._reportFiles = value;
                this.RaisePropertyChanged("ReportFiles");
            }
        }
        #endregion Properties

        public ReportsArchiveViewModel()
        {
            this.BusyIndicator.NotifyWorkStarted();
            ZalrivoApplication.ZalrivoConnectionPoint.GetReportFilesCompleted += this.OnGetReportFilesCompleted;
            ZalrivoApplication.ZalrivoConnectionPoint.GetReportFilesAsync();
        }

        private void OnGetReportFilesCompleted(object sender, GetReportFilesCompletedEventArgs e)
        {
            // Unhooking first means this instance handles only the first completion.
            ZalrivoApplication.ZalrivoConnectionPoint.GetReportFilesCompleted -= this.OnGetReportFilesCompleted;

            if (e.Error != null)
            {
                new ErrorWindow(e.Error).Show();
            }
            else
            {
                this.ReportFiles = e.Result;
            }

            this.BusyIndicator.NotifyWorkDone();
        }
    }
}
