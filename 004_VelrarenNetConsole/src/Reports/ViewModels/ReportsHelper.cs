/*
 * Builds the reports folder path and its thumbs subfolder path under the application's web root,
 * each ending in a slash.
 */
using System;
using System.IO;

namespace Velraren.Net.Console.Reports.ViewModels
{
	public static class ReportsHelper
	{
		public static string GetReportsFolderPath()
		{
			return Path.Combine(ZalrivoApplication.Current.WebRootPath, "Reports/");
		}

		public static string GetReportsPreviewsFolderPath()
		{
			return Path.Combine(GetReportsFolderPath(), "thumbs/");
		}
	}
}
