/*
 * Opens a child window that downloads a report file, with a view model built from that file as its
 * data context. It also supplies a one-way converter that maps a report name to the path of its
 * preview image.
 */
using System.Windows.Controls;
using Velraren.Net.Console.Reports.ViewModels;
using System.Windows.Data;
using System;
using Velraren.Zalrivo.Model;


namespace Velraren.Net.Console.Reports.Views
{
    public partial class ReportDownloadDialog : ChildWindow
    {
        public ReportDownloadDialog(ReportFile reportFile)
        {
            InitializeComponent();
            DataContext = new ReportDownloadViewModel(reportFile);
        }
    }

    public class ReportNameToReportPreviewImagePathConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var reportName = value as string;
            var reportImagesFolderPath = ReportsHelper.GetReportsPreviewsFolderPath();
            if (!string.IsNullOrEmpty(reportName))           
            {
                // No separator is inserted, so the folder path needs to end with one. For example,
                // the name "Summary" becomes the folder path followed by "Summary.png".
                return reportImagesFolderPath + reportName + ".png";
            }
            // A null, empty or non-string value falls back to this fixed placeholder image.
            return reportImagesFolderPath + "report-preview-not-found.png";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException("TwoWay binding is not supported");
        }
    }
}
