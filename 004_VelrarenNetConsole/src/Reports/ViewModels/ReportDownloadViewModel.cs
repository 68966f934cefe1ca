/*
 * Dialog view model for one generated report file. The constructor builds the file's full address
 * from the reports folder path and the file's relative path, and the download command opens that
 * address in a new browser window.
 */
using System;
using System.Windows.Browser;
using System.Windows.Input;
using Velraren.Net.Console.Common;
using Velraren.Net.Console.Infrastructure.Commands;
using Velraren.Net.Console.Reports;
using Velraren.Zalrivo.Model;

namespace Velraren.Net.Console.Reports.ViewModels
{
	public class ReportDownloadViewModel : DialogViewModelBase
	{
		readonly ReportFile _reportFile;
		private string _reportFileFullPath;
		ICommand _downloadReportFileCommand;

		public string ReportFileFullPath
		{
			get { return _reportFileFullPath; }
			set { _reportFileFullPath = value; RaisePropertyChanged("ReportFileFullPath"); }
		}

		public ICommand DownloadReportFileCommand
		{
			get
			{
				if (_downloadReportFileCommand == null)
				{
					_downloadReportFileCommand = new DelegateCommand<object>(
						action => DownloadReportFile());
				}
				return _downloadReportFileCommand;
			}
		}


		public ReportDownloadViewModel(ReportFile reportFile)
		{
			_reportFile = reportFile;
			// The two strings are joined directly, not combined: the folder path ends in
			// "Reports/", so a FilePath of "a.pdf" gives ".../Reports/a.pdf".
			ReportFileFullPath = ReportsHelper.GetReportsFolderPath() + reportFile.FilePath;
		}

		private void DownloadReportFile()
		{
			// The Uri constructor throws unless ReportFileFullPath is an absolute address.
			HtmlPage.Window.Navigate(new Uri(ReportFileFullPath), "_blank");
		}
	}
}
