using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Path = System.IO.Path;
using Velraren.Zalrivo.MaintainancePlugin.Iface;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Scheduler.Iface;
using Velraren.Zalrivo.Service.Core;
using Velraren.Zalrivo.Util;
using log4net;
using System.Reflection;

namespace Velraren.Zalrivo.Management.Core
{
    [TaskDescription(
        "@L0738",
        "@L0739",
        "@L1007",
        "d0434d59-4cbd-4e7a-90ed-a4db6710d75b",
        "@L0987",
        typeof(SystemBackupPlugin),
        "Velraren.Net.Console.MaintainancePlugin",
        "SystemBackupPluginConfig",
        true
        )]
    public class SystemBackupPlugin : TaskDescriptionBase, IDefaultTaskPropertiesProvider
    {
        /// <summary>
        /// Plugin phase.
        /// </summary>
        private class PluginPhase
        {
            /// <summary>
            /// A phase's ratio is its share of the job's 0-100 progress; the list's ratios must sum
            /// to 100.
            /// </summary>
            public PluginPhase(string name, int ratio, Action<Job, IPluginContext> body)
            {
                Name = name;
                Ratio = ratio;
                Body = body;
            }

            /// <summary>
            /// Gets name of the phase.
            /// </summary>
            public string Name { get; private set; }

            /// <summary>
            /// Gets ratio of the phase.
            /// </summary>
            public int Ratio { get; private set; }

            /// <summary>
            /// Gets action to be called in the phase.
            /// </summary>
            public Action<Job, IPluginContext> Body { get; private set; }
        }

        /// <summary>
        /// Phase names.
        /// </summary>
        private static class PhaseNames
        {
            public const string PREPARE = "prepare";
            public const string BACKUP_DATABASE = "backupDatabase";
            public const string BACKUP_LICENSE = "backupLicense";
            public const string COMPRESS_STORE = "compressStore";
        }

        /// <summary>
        /// Gets list of phases.
        /// </summary>
        private IList<PluginPhase> _phases;

        /// <summary>
        /// Gets phase names that are invalid (won't be executed).
        /// </summary>
        private readonly ISet<string> _invalidPhaseNames = new HashSet<string>();

        private string _tempFolderPath;

        private PluginPhase _currentPhase;

        private int _currentProgress;

        private int _phaseStartProgress;

        private ManagementConfiguration _managementConfiguration;

        private ZalrivoServerConfiguration _zalrivoServerConfiguration;

        private SystemBackupDataAdapter _dataAdapter;

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemBackupPlugin"/> class.
        /// </summary>
        public SystemBackupPlugin()
        {
            // Each instance builds its own phase list bound to its own methods.
            _phases = new List<PluginPhase>();
            // Order matters: Prepare creates the temp folder and loads configuration that every
            // later phase reads, and CompressStore zips whatever earlier phases left there.
            _phases.Add(new PluginPhase(PhaseNames.PREPARE, 5, Prepare));
            _phases.Add(new PluginPhase(PhaseNames.BACKUP_LICENSE, 5, BackupLicense));
            _phases.Add(new PluginPhase(PhaseNames.BACKUP_DATABASE, 60, BackupDatabase));
            _phases.Add(new PluginPhase(PhaseNames.COMPRESS_STORE, 30, CompressStore));

            // Throws during construction if the ratios do not sum to 100, so a bad phase table
            // fails before any job runs.
            CheckValidPhases();
        }

        /// <summary>
        /// Main part of the plugin code.
        /// </summary>
        /// <param name="job">Job object context.</param>
        /// <param name="context">Plugin context.</param>
        public override void Execute(Job job, IPluginContext context)
        {
            if (job == null)
            {
                throw new ArgumentNullException("job");
            }

            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            // Reset per run because the instance fields carry over between executions.
            _currentProgress = 0;
            _phaseStartProgress = 0;

            // The skip set belongs to this instance; it is cleared and refilled from this job's
            // properties on each run.
            _invalidPhaseNames.Clear();
            _dataAdapter = new SystemBackupDataAdapter(job.NativeProperties);
            if (!_dataAdapter.BackupLicense)
            {
                _invalidPhaseNames.Add(PhaseNames.BACKUP_LICENSE);
            }

            if (!_dataAdapter.BackupDatabase)
            {
                _invalidPhaseNames.Add(PhaseNames.BACKUP_DATABASE);
            }

            try
            {
                foreach (var phase in _phases)
                {
                    // Set before the body runs because NotifyPhaseProgress scales by this phase's
                    // ratio.
                    _currentPhase = phase;
                    if (!_invalidPhaseNames.Contains(_currentPhase.Name))
                    {
                        _currentPhase.Body(job, context);
                    }
                    // Skipped phases still advance progress by their ratio, so the job always ends
                    // at 100.
                    _phaseStartProgress += _currentPhase.Ratio;
                    _currentProgress = _phaseStartProgress;
                    OnProgress(job.JobId, _currentProgress);
                }
            }
            finally
            {
                // The temp folder is removed even when a phase throws; an exception from Cleanup
                // replaces any exception already propagating.
                Cleanup(job, context);
            }
        }

        /// <summary>
        /// Prepares for backup process.
        /// </summary>
        /// <param name="job">Job object.</param>
        /// <param name="context">Plugin context.</param>
        protected void Prepare(Job job, IPluginContext context)
        {
            try
            {
                var configurationDatabase = context.DatabaseContext.ConfigurationDatabase;
                _managementConfiguration = configurationDatabase.LoadConfiguration<ManagementConfiguration>();
                _zalrivoServerConfiguration = configurationDatabase.LoadConfiguration<ZalrivoServerConfiguration>();

                // A GUID in the name keeps concurrent or leftover runs from sharing a temp folder.
                var tmpFolderName = String.Concat("av_tmp_", Guid.NewGuid());
                _tempFolderPath = Path.Combine(Path.GetTempPath(), tmpFolderName);
                _log.DebugFormat("Creating temporary directory {0}", _tempFolderPath);
                Directory.CreateDirectory(_tempFolderPath);
            }
            catch (Exception e)
            {
                throw new TaskException("Unable to prepare job environment!", e);
            }

            // Reports the end of this phase, for example 5 for Prepare.
            NotifyPhaseProgress(job, 100);
        }

        /// <summary>
        /// Backups license file.
        /// </summary>
        /// <param name="job">Job object.</param>
        /// <param name="context">Plugin context.</param>
        protected void BackupLicense(Job job, IPluginContext context)
        {
            _log.Debug("Trying to backup license file");

            // The fixed name "license" places it ahead of "database" in the name-sorted archive.
            var targetFilePath = Path.Combine(_tempFolderPath, "license");
            // File.Copy throws if the target exists, which cannot happen in a freshly created temp
            // folder.
            File.Copy(_zalrivoServerConfiguration.LicenceFileLocation, targetFilePath);

            NotifyPhaseProgress(job, 100);
        }

        /// <summary>
        /// Backups database.
        /// </summary>
        /// <param name="job">Job object.</param>
        /// <param name="context">Plugin context.</param>
        protected void BackupDatabase(Job job, IPluginContext context)
        {
            _log.Debug("Trying to backup database");

            var databaseTargetFilePath = Path.Combine(_tempFolderPath, "database");
            var progressMonitor = new ProgressMonitor();
            // Backup progress (0-100) is mapped into this phase's 60-point band, for example 50
            // becomes 10 + 30 = 40 when the license phase ran before it.
            progressMonitor.Progressed += (sender, eventArgs) => NotifyPhaseProgress(job, eventArgs.Progress);

            context.DatabaseContext.Backup(databaseTargetFilePath, progressMonitor);
            NotifyPhaseProgress(job, 100);
        }

        /// <summary>
        /// Compresses & stores all files backed up so far.
        /// </summary>
        /// <param name="job">Job object.</param>
        /// <param name="context">Plugin context.</param>
        protected void CompressStore(Job job, IPluginContext context)
        {
            _log.Debug("Compressing & storing backup files");
            try
            {
                var targetFilename = GetTargetfileName();
                var archiveFilePath = Path.Combine(_managementConfiguration.BackupFilesPath, targetFilename);
                // With the Rewrite strategy the same file name is reused on every run.
                using (var zipArchive = new ZipArchive(archiveFilePath) { ProgressStep = 20 })
                {
                    var progressMonitor = new ProgressMonitor();
                    progressMonitor.Progressed +=
                        (s, e) => NotifyPhaseProgress(job, e.Progress);

                    var directoryInfo = new DirectoryInfo(_tempFolderPath);
                    // Sorting by name gives a stable entry order in the archive.
                    var filePaths = directoryInfo
                        .GetFiles()
                        .OrderBy(f => f.Name)
                        .Select(f => f.FullName);
                    zipArchive.AddFiles(filePaths, progressMonitor);
                }
            }
            catch (Exception e)
            {
                throw new TaskException("Unable to perform compression & storage of backed up files!", e);
            }

            NotifyPhaseProgress(job, 100);
        }

        /// <summary>
        /// Removes the temporary data.
        /// </summary>
        /// <param name="job">Job object.</param>
        /// <param name="context">Plugin context.</param>
        protected void Cleanup(Job job, IPluginContext context)
        {
            _log.Debug("Performing cleanup");
            try
            {
                // The check covers failures before Prepare created the folder; Directory.Exists
                // returns false for a null path.
                if (Directory.Exists(_tempFolderPath))
                {
                    Directory.Delete(_tempFolderPath, true);
                }
            }
            catch (Exception e)
            {
                throw new TaskException("Unable to perform cleanup!", e);
            }
        }

        /// <inheritdoc />
        public IEnumerable<NativeProperty> GetDefaultProperties()
        {
            // Defaults enable both backups and add a new dated archive on each run.
            return new List<NativeProperty>()
            {
                new NativeProperty
                {
                    PropertyId = Guid.NewGuid(),
                    PropertyPath = "avastcfg://zalrivo/maintainance/systemBackup/BackupDatabase",
                    PropertyValue = "1"
                },
                new NativeProperty
                {
                    PropertyId = Guid.NewGuid(),
                    PropertyPath = "avastcfg://zalrivo/maintainance/systemBackup/BackupLicense",
                    PropertyValue = "1"
                },
                new NativeProperty
                {
                    PropertyId = Guid.NewGuid(),
                    PropertyPath = "avastcfg://zalrivo/maintainance/systemBackup/BackupFileStrategy",
                    PropertyValue = ((int)BackupFileStrategy.CreateNew).ToString()
                },
            };
        }

        /// <summary>
        /// Checks if phases specification is valid.
        /// </summary>
        private void CheckValidPhases()
        {
            // The constructor's ratios are 5 + 5 + 60 + 30 = 100.
            var overallRatio = _phases.Sum(p => p.Ratio);
            if (overallRatio != 100)
            {
                throw new InvalidOperationException("Invalid progress ratios!");
            }
        }

        /// <summary>
        /// Notifies current phase progress.
        /// </summary>
        /// <param name="job">Job object.</param>
        /// <param name="progress">Progress.</param>
        private void NotifyPhaseProgress(Job job, int progress)
        {
            // Maps phase-local percent onto the job scale; for example, at 20% of CompressStore,
            // 70 + 30 * 0.2 = 76.
            _currentProgress = (int)(_phaseStartProgress + _currentPhase.Ratio * (progress / 100.0));
            OnProgress(job.JobId, _currentProgress);
        }

        /// <summary>
        /// Composes the archive manager target file name.
        /// </summary>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        private string GetTargetfileName()
        {
            var currentTime = DateTime.UtcNow;
            // "HH" is the 24-hour clock, so morning and evening runs on the same day produce
            // different names.
            var formattedTime = String.Format("{0:yyMMddHHmmss}", currentTime);

            string filename = null;

            switch (_dataAdapter.BackupFileStrategy)
            {
                case BackupFileStrategy.CreateNew:
                    filename = _managementConfiguration.BackupFileNameTemplate.FormatWith(new { date = formattedTime });
                    break;
                case BackupFileStrategy.Overwrite:
                    // An empty date gives a fixed name, so each run overwrites the previous
                    // archive.
                    filename = _managementConfiguration.BackupFileNameTemplate.FormatWith(new { date = String.Empty });
                    break;
                default:
                    // Any strategy value other than CreateNew or Overwrite aborts the compression phase.
                    throw new ArgumentOutOfRangeException();
            }

            return filename;
        }

        /// <summary>
        /// Standard logger.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
