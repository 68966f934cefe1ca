/*
 * Renders a report with Stimulsoft and writes it to the reports directory. GenerateReport loads
 * the report's template and replaces its data sources with one SQL connection built from the
 * constructor's connection string. It then passes the culture as the Language variable, renders,
 * and exports in the requested format. The format drives three helpers: GetExtension names the
 * file, GetExportFormat picks the exporter, and GetSettingsForExportFormat supplies image
 * settings. The returned ReportFile is only built in memory, and storing it is left to the caller.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;

using Velraren.Zalrivo.Model;

using log4net;

using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Export;


namespace Velraren.Zalrivo.Reports.Iface
{
    public class StiReportGenerator : IReportGenerator
    {
        /// <summary>
        /// Image quality and resolution, applied only by the Pdf, Docx and Xlsx exports.
        /// </summary>
        private const float DEFAULT_IMAGE_QUALITY = 1.5f;
        private const float DEFAULT_IMAGE_RESOLUTION = 200f;
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly string _connectionString;

        public StiReportGenerator(string connectionString)
        {
            if (connectionString == null)
            {
                throw new ArgumentNullException("connectionString");
            }
            _connectionString = connectionString;
        }

        public ReportFile GenerateReport(Report report, ReportFormat reportFormat, ReportsConfiguration reportsConfiguration, System.Globalization.CultureInfo culture)
        {
            //need to check the nulls outside
            if (reportsConfiguration == null)
            {
                throw new ArgumentNullException("reportsConfiguration");
            }

            if (culture == null)
            {
                culture = Thread.CurrentThread.CurrentUICulture;
            }

            var sti = new StiReport();
            // One UTC timestamp serves both the file name and the record's Timestamp, so the two
            // always agree.
            var timestamp = DateTime.UtcNow;

            // The template path is the current directory, then ReportsTemplatesDirectory, then
            // report.TemplatePath; if TemplatePath is absolute, Path.Combine drops the earlier
            // parts.
            sti.Load(System.IO.Path.Combine(Directory.GetCurrentDirectory(), System.IO.Path.Combine(reportsConfiguration.ReportsTemplatesDirectory, report.TemplatePath)));

            // An unsupported format throws here from GetExtension, after the template is loaded
            // but before anything is rendered or written.
            string reportFileName = ReportFilePathGenerator.GetFilename(report.Name, timestamp, GetExtension(reportFormat));
            string fileSaveName = ReportFilePathGenerator.GetFullPath(reportsConfiguration.ReportsDirectory, reportFileName);

            // Clearing first leaves only the "Connection" database, so the template's queries run
            // against this generator's connection string.
            sti.Dictionary.Databases.Clear();
            sti.Dictionary.Databases.Add(new StiSqlDatabase("Connection", _connectionString));

            sti.Dictionary.Variables.Clear();
            // The template reads the culture tag, such as en-US, through the Language variable.
            sti.Dictionary.Variables.Add(new StiVariable("Language", culture.IetfLanguageTag));
            sti.Render(false);

            _log.Info("Saving report (language: " + culture.IetfLanguageTag + ") file to " + fileSaveName);

            var exportSettings = GetSettingsForExportFormat(reportFormat);
            // The file is written to the full path under ReportsDirectory.
            sti.ExportDocument(GetExportFormat(reportFormat), fileSaveName, exportSettings);

            _log.Info("Report saved sucessfully to path " + fileSaveName);
            // FilePath holds only the file name without the directory, and Job is null.
            return new ReportFile
            {
                ReportFileId = Guid.NewGuid(),
                FilePath = reportFileName,
                Report = report,
                ReportFormat = (int) reportFormat,
                Timestamp = timestamp,
                Job = null
            };
        }

        /// <summary>
        /// Returns null for Pptx, Html, Rtf and any other value, so those exports get no image
        /// settings from here.
        /// </summary>
        private static StiExportSettings GetSettingsForExportFormat(ReportFormat format)
        {
            switch (format)
            {
                case ReportFormat.Pdf:
                    return new StiPdfExportSettings
                       {
                           ImageQuality = DEFAULT_IMAGE_QUALITY,
                           ImageResolution = DEFAULT_IMAGE_RESOLUTION
                       };
                
                case ReportFormat.Docx:
                    return new StiWord2007ExportSettings
                       {
                           ImageQuality = DEFAULT_IMAGE_QUALITY,
                           ImageResolution = DEFAULT_IMAGE_RESOLUTION
                       };
                
                case ReportFormat.Xlsx:
                    return new StiExcel2007ExportSettings
                       {
                           ImageQuality = DEFAULT_IMAGE_QUALITY,
                           ImageResolution = DEFAULT_IMAGE_RESOLUTION
                       };

                // there are no special export settings for the following formats
                case ReportFormat.Pptx:
                case ReportFormat.Html:
                case ReportFormat.Rtf:
                default: return null;
            }
        }

        /// <summary>
        /// Maps the model format to the Stimulsoft exporter, and unknown values throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static StiExportFormat GetExportFormat(ReportFormat format)
        {
            switch (format)
            {
                case ReportFormat.Pdf: return StiExportFormat.Pdf;
                case ReportFormat.Docx: return StiExportFormat.Word2007;
                case ReportFormat.Xlsx: return StiExportFormat.Excel2007;
                case ReportFormat.Pptx: return StiExportFormat.Ppt2007;
                case ReportFormat.Html: return StiExportFormat.Html;
                case ReportFormat.Rtf: return StiExportFormat.Rtf;
                default: throw new ArgumentOutOfRangeException("format");
            }
        }

        /// <summary>
        /// Returns the extension in lowercase without the dot, which GetFilename adds, and throws
        /// ArgumentOutOfRangeException for unknown formats.
        /// </summary>
        public static string GetExtension(ReportFormat format)
        {
            switch (format)
            {
                case ReportFormat.Pdf: return "pdf";
                case ReportFormat.Docx: return "docx";
                case ReportFormat.Xlsx: return "xlsx";
                case ReportFormat.Pptx: return "pptx";
                case ReportFormat.Html: return "html";
                case ReportFormat.Rtf: return "rtf";
                default: throw new ArgumentOutOfRangeException("format");
            }
        }
    }
}
