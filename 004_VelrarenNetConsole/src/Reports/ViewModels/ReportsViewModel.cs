/*
 * Loads the server's report list and asks the server to generate a chosen report in one of six
 * formats, opening a download dialog for each file that comes back. The constructor starts two
 * asynchronous requests, one for the report list and one for the help steps of "reports", and each
 * completion handler detaches itself on its first reply. All pending generations share one
 * response handler, tracked by a counter, and each request pairs one busy-indicator start with one
 * stop.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using Velraren.Net.Console.Controls;
using Velraren.Net.Console.Infrastructure.Commands;
using Velraren.Net.Console.Infrastructure.Common;
using Velraren.Net.Console.Reports;
using Velraren.Net.Console.Reports.Views;
using Velraren.Net.Console.ZalrivoServiceConnectionPoint;
using Velraren.Net.Console.Strings;
using Velraren.Zalrivo.Model;

namespace Velraren.Net.Console.Reports.ViewModels
{
	public class ReportsViewModel : ViewModelBase
	{
		private ObservableCollection<Report> _reports;
		private Report _selectedReport;
		/// <summary>
		/// Number of GenerateReport calls still waiting for a reply; the shared response handler
		/// stays attached while this is above zero.
		/// </summary>
		private int _pendingReportCount;
		ICommand _generateWordReportCommand;
		ICommand _generatePdfReportCommand;
		ICommand _generatePowerpointReportCommand;
		ICommand _generateExcelReportCommand;
		ICommand _generateRtfReportCommand;
		ICommand _generateHtmlReportCommand;

		#region Binding properties

		public ObservableCollection<Report> Reports
		{
			// The getter never returns null: a null field, whether before the list arrives or
			// after a null set, is replaced by a new empty collection.
			get { return _reports ?? (_reports = new ObservableCollection<Report>()); }
			set { _reports = value; RaisePropertyChanged("Reports"); }
		}

		public Report SelectedReport
		{
			get { return _selectedReport; }
			set
			{
				_selectedReport = value;
				RaisePropertyChanged("SelectedReport");
				// CanGenerateReport is derived only from SelectedReport, so its change notice is
				// raised here as well.
				RaisePropertyChanged("CanGenerateReport");
			}
		}

		public bool CanGenerateReport
		{
			get { return SelectedReport != null; }
		}

		public ICommand GenerateWordReportCommand
		{
			get
			{
				if (_generateWordReportCommand == null)
				{
					// Each command is built on its first read and then reused; the six differ only
					// in the format they pass. The report comes from the command parameter, not
					// from SelectedReport.
					_generateWordReportCommand = new DelegateCommand<Report>(report =>
						GenerateReport(report, ReportFormat.Word));
				}
				return _generateWordReportCommand;
			}
		}

		public ICommand GeneratePdfReportCommand
		{
			get
			{
				if (_generatePdfReportCommand == null)
				{
					_generatePdfReportCommand = new DelegateCommand<Report>(report =>
						   GenerateReport(report, ReportFormat.Pdf));
				}
				return _generatePdfReportCommand;
			}
		}

		public ICommand GeneratePowerPointReportCommand
		{
			get
			{
				if (_generatePowerpointReportCommand == null)
				{
					_generatePowerpointReportCommand = new DelegateCommand<Report>(report =>
						GenerateReport(report, ReportFormat.PowerPoint));
				}
				return _generatePowerpointReportCommand;
			}
		}

		public ICommand GenerateExcelReportCommand
		{
			get
			{
				if (_generateExcelReportCommand == null)
				{
					_generateExcelReportCommand = new DelegateCommand<Report>(report =>
							GenerateReport(report, ReportFormat.Excel));
				}
				return _generateExcelReportCommand;
			}
		}

		public ICommand GenerateRtfReportCommand
		{
			get
			{
				if (_generateRtfReportCommand == null)
				{
					_generateRtfReportCommand = new DelegateCommand<Report>(report =>
							GenerateReport(report, ReportFormat.Rtf));
				}
				return _generateRtfReportCommand;
			}
		}

		public ICommand GenerateHtmlReportCommand
		{
			get
			{
				if (_generateHtmlReportCommand == null)
				{
					_generateHtmlReportCommand = new DelegateCommand<Report>(report =>
							GenerateReport(report, ReportFormat.Html));
				}
				return _generateHtmlReportCommand;
			}
		}
		#endregion Binding properties

		public ReportsViewModel()
		{
			ZalrivoApplication.ZalrivoConnectionPoint.GetReportsCompleted += OnGetReportsCompleted;
			ZalrivoApplication.ZalrivoConnectionPoint.GetReportsAsync();

			ZalrivoApplication.ZalrivoConnectionPoint.GetHelpStepsCompleted += OnGetHelpStepsCompleted;
			ZalrivoApplication.ZalrivoConnectionPoint.GetHelpStepsAsync("reports");
		}

		private void OnGetHelpStepsCompleted(object sender, GetHelpStepsCompletedEventArgs e)
		{
			ZalrivoApplication.ZalrivoConnectionPoint.GetHelpStepsCompleted -= OnGetHelpStepsCompleted;

			// A failed help request is dropped without any message.
			if (e.Error != null)
				return;

			ZalrivoApplication.Current.HelpManager.TryShowHelp(e.Result);
		}

		private void OnGetReportsCompleted(object sender, GetReportsCompletedEventArgs e)
		{
			ZalrivoApplication.ZalrivoConnectionPoint.GetReportsCompleted -= OnGetReportsCompleted;

			if (e.Error != null)
			{
				// Shows the error's inner exception and leaves Reports unchanged.
				new ErrorWindow(e.Error.InnerException).Show();
				return;
			}
			// A null result keeps the current list, which may still be empty.
			if (e.Result != null)
				Reports = e.Result;
		}

		/// <summary>
		/// The busy indicator and the handler subscription come before the call so the response
		/// cannot arrive with no handler attached. The handler is attached once while any
		/// generation is pending, so each reply fires it exactly once.
		/// </summary>
		private void GenerateReport(Report report, ReportFormat reportFormat)
		{
			BusyIndicator.NotifyWorkStarted();
			if (_pendingReportCount++ == 0)
				ZalrivoApplication.ZalrivoConnectionPoint.GenerateReportResponseReceived += OnGenerateReportResponseReceived;

			// The language is the current user's LanguageCode, or the thread's culture name, such
			// as "en-US", when that code is null.
			ZalrivoApplication.ZalrivoConnectionPoint.GenerateReportAsync(report.Name, reportFormat,
				(ZalrivoApplication.Current.CurrentUser.LanguageCode ?? System.Threading.Thread.CurrentThread.CurrentCulture.Name));
		}

		private void OnGenerateReportResponseReceived(object sender, GenerateReportResponseReceivedEventArgs e)
		{
			// Unsubscribed once every pending GenerateReport call has had its one response.
			if (--_pendingReportCount == 0)
				ZalrivoApplication.ZalrivoConnectionPoint.GenerateReportResponseReceived -= OnGenerateReportResponseReceived;

			// Called before the null check so that a failed generation still balances the
			// NotifyWorkStarted made for it.
			BusyIndicator.NotifyWorkDone();

			if (e.reportFile == null)
			{
				// A null file means the generation failed, and a fixed localized message is shown
				// instead of a dialog.
				new ErrorWindow(Velraren.Net.Console.Strings.Strings.L0677).Show();
				return;
			}

			// Each successful reply opens its own download dialog, so several pending requests can
			// open several dialogs.
			new ReportDownloadDialog(e.reportFile).Show();
		}

	}
}
