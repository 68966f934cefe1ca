/*
 * Builds report file names from a name, a timestamp and an extension, and joins them to a
 * directory.
 */
using System;
using System.IO;


namespace Velraren.Zalrivo.Reports.Iface
{
    public class ReportFilePathGenerator
    {
        public static string GetFilename(string reportName, DateTime timeStamp, string extension)
        {
            // The hour is not zero-padded, so hour 9 gives "9" and hour 14 gives "14", while
            // minutes and seconds always have two digits.
            string timeString = String.Format("{0:yyMMdd-H-mm-ss}", timeStamp);
            return reportName + "-" + timeString + "." + extension;
        }

        public static string GetFullPath(string reportsDirectoryPath, string fileName)
        {
            return Path.Combine(reportsDirectoryPath, fileName);
        }
    }
}
