using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Velraren.Net.Util;
using log4net;

namespace Velraren.Zalrivo.Service.Core
{
    /// <summary>
    /// Logs the health of the server process and of the disks holding its data and logs, and
    /// warns when such a disk runs low on free space. A failing check is logged and does not stop
    /// the others.
    /// </summary>
    public class SystemHealthMonitor : IMonitor
    {
        private static readonly ILog _log = LogManager.GetLogger(typeof(SystemHealthMonitor));

        /// <summary>
        /// Free space below which a disk is reported as low: 1 GiB, room for the database,
        /// reports, logs and mirror to grow between two checks.
        /// </summary>
        private const long MinimumFreeSpace = 1024L * 1024 * 1024;

        public void Execute()
        {
            _log.Debug("Running system health checks.");
            CheckProcess();

            var paths = ProductPaths.Instance;
            if (paths == null)
            {
                _log.Warn("Product paths are not set, disk space is not checked.");
                return;
            }
            // Both folders usually share one disk, which is then checked once.
            var folders = new[] { paths.ProgramData, paths.LogsFolder }
                .Where(x => !String.IsNullOrEmpty(x))
                .GroupBy(x => Path.GetPathRoot(Path.GetFullPath(x)), StringComparer.OrdinalIgnoreCase)
                .Select(x => x.First());
            foreach (var folder in folders)
            {
                CheckFreeSpace(folder);
            }
        }

        private static void CheckProcess()
        {
            try
            {
                using (var process = Process.GetCurrentProcess())
                {
                    _log.InfoFormat("Server process health: working set {0} MiB, private memory {1} MiB, {2} threads, managed heap {3} MiB.",
                                    process.WorkingSet64 / (1024 * 1024),
                                    process.PrivateMemorySize64 / (1024 * 1024),
                                    process.Threads.Count,
                                    GC.GetTotalMemory(false) / (1024 * 1024));
                }
            }
            catch (Exception ex)
            {
                _log.Warn("Unable to read the health of the server process.", ex);
            }
        }

        private static void CheckFreeSpace(string folder)
        {
            try
            {
                var drive = new DriveInfo(Path.GetPathRoot(Path.GetFullPath(folder)));
                if (drive.AvailableFreeSpace < MinimumFreeSpace)
                {
                    _log.WarnFormat("Low disk space: {0} MiB free of {1} MiB on {2}, which holds {3}.",
                                    drive.AvailableFreeSpace / (1024 * 1024), drive.TotalSize / (1024 * 1024), drive.Name, folder);
                }
                else
                {
                    _log.InfoFormat("Disk space: {0} MiB free of {1} MiB on {2}, which holds {3}.",
                                    drive.AvailableFreeSpace / (1024 * 1024), drive.TotalSize / (1024 * 1024), drive.Name, folder);
                }
            }
            catch (Exception ex)
            {
                _log.Warn("Unable to check free disk space for " + folder + ".", ex);
            }
        }
    }
}
