/*
 * Deletes old files from the product logs folder and the configured reports folder, keeping a time
 * window set by the job's aggression level. Execute turns the level into _nonDeleteSpan and then
 * calls cleanFolder for each folder. cleanFolder stores the folder in _currentFolder and calls
 * cleanCurrentFolderFiles once per file mask. Both fields are instance state, so the span must be
 * set before any folder is cleaned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Model.Helpers;
using Velraren.Zalrivo.Reports.Iface;
using Velraren.Zalrivo.Scheduler.Iface;
using Velraren.Zalrivo.Service.Database;
using Velraren.Zalrivo.Util;

using log4net;

namespace Velraren.Zalrivo.MaintainancePlugin.Iface
{
    [TaskDescription("@L0755",
                     "@L0756",
                     "@L1007",
                     "d5554d59-4cbd-4e7a-90ed-a4db6710d75b",
                     "@L0987",
					 typeof(LogCleanerPlugin),
                     "Velraren.Net.Console.MaintainancePlugin",
                     "LogCleanerPluginConfig",
                     true)]
    public class LogCleanerPlugin : TaskDescriptionBase, IDefaultTaskPropertiesProvider
    {
        static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// The age a file must exceed before it may be deleted; Execute sets it on each run.
        /// </summary>
        TimeSpan _nonDeleteSpan;
        DirectoryInfo _currentFolder;

        #region TaskDescriptionBase Members

        public override void Execute(Job job, IPluginContext context)
        {
            var cleanerAdapter = new LogCleanerDataAdapter(job.NativeProperties);
            // High keeps no age window, Normal keeps a week and Low keeps 31 days; a number
            // outside the enum reaches the default case and stops the run before any deletion.
            switch (cleanerAdapter.AgressionLevel)
            {
                case CleanupAgressionLevel.High:
                    _nonDeleteSpan = TimeSpan.Zero;
                    break;
                case CleanupAgressionLevel.Normal:
                    _nonDeleteSpan = TimeSpan.FromDays(7);
                    break;
                case CleanupAgressionLevel.Low:
                    _nonDeleteSpan = TimeSpan.FromDays(31);
                    break;
                default:
                    throw new InvalidOperationException("Unknown agression level");
            }

            _log.Info("Deleting all logs last written to before " + DateTime.UtcNow.Subtract(_nonDeleteSpan));

            cleanFolder(Velraren.Net.Util.ProductPaths.Instance.LogsFolder);

            // Reports are cleaned with the same masks and window as the logs; the folder comes
            // from the stored ReportsConfiguration.
            var reportSettings = context.DatabaseContext.ConfigurationDatabase.LoadConfiguration<ReportsConfiguration>();
            cleanFolder(reportSettings.ReportsDirectory);
        }

        private void cleanCurrentFolderFiles(string searchMask)
        {
            // Only files older than the window are listed, newest first; with Normal, files last
            // written 2, 10 and 20 days ago give the list 10, 20.
            var filesByTime = from f in _currentFolder.GetFiles(searchMask, SearchOption.TopDirectoryOnly)
                              where (DateTime.UtcNow - f.LastWriteTimeUtc) > _nonDeleteSpan
                              orderby f.LastWriteTime
                              descending
                              select f;

            // Continuing the example, the 10-day file is skipped and only the 20-day file is
            // deleted, so the newest old file survives alongside all recent ones.
            var filesToDelete = filesByTime.Skip(1);//always keep the latest file
            foreach (var file in filesToDelete)
            {
                try
                {
                    file.Delete();
                }
                catch (Exception ex)
                {
                    // Suppress exceptions except logging
                    _log.Error("Error during deleting log files. ", ex);
                }
            }
        }
        private void cleanFolder(string folder)
        {
            _log.Info("Cleaning up log directory: " + folder);

            _currentFolder = new DirectoryInfo(folder);

            cleanCurrentFolderFiles("*.log");
            // Each mask from *.log.0 to *.log.9 is cleaned in its own call, so every mask keeps
            // its own newest old file.
            for (int i = 0; i < 10; i++)
            {
                cleanCurrentFolderFiles(String.Concat("*.log.", i)); //logrotated logs
            }

            cleanCurrentFolderFiles("*.zip"); //zipped logs
        }

        #endregion

        #region IDefaultTaskPropertiesProvider Members
        
        public IEnumerable<NativeProperty> GetDefaultProperties()
        {
            // Each call creates a fresh property id; the value is the text of Normal's number, 1.
            return new List<NativeProperty>() {
                new NativeProperty() {
                    PropertyId = Guid.NewGuid(),
                    PropertyPath = "avastcfg://zalrivo/maintainance/logCleanup/AgressionLevel",
                    PropertyValue = ((int)CleanupAgressionLevel.Normal).ToString()
                }
            };
        }
        #endregion
    }
}
