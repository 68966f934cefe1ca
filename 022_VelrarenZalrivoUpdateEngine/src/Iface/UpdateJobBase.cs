/*
 * Shared base for the mirror update tasks, and InitializeRun must be called first. It takes the
 * database from the plugin context, reads the job's properties into DefinitionsUpdateData and
 * creates the update engine from the stored MirrorConfiguration, state that the stage methods and
 * SaveLastMirrorStatus then use. Each stage calls SetBounds to claim a slice of the 0–100 scale,
 * and the OnProgress override maps the stage's own 0–100 progress into that slice. The visitor
 * thread method polls the engine's progress and reports it the same way until the stop event is
 * set.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using Velraren.Zalrivo.MaintainancePlugin.Iface;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Scheduler.Iface;
using Velraren.Zalrivo.Service.Database;
using Velraren.Zalrivo.Util;
using log4net;

namespace Velraren.Zalrivo.UpdateEngine.Iface
{
    public abstract class UpdateJobBase: TaskDescriptionBase, IDefaultTaskPropertiesProvider
    {
        private static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        protected IUpdateEngine _updateEngine;
        protected DefinitionsUpdateData _dataClass;

        //Mirror status monitoring/data retrieval
        protected readonly Thread _mirrorVisitor;
        /// <summary>
        /// Signalled to end MirrorVisitorThread; waiting on it also provides the pause between
        /// polls.
        /// </summary>
        private readonly ManualResetEvent _visitorStop;
        /// <summary>
        /// Start of the current stage's slice and its width, both set by SetBounds.
        /// </summary>
        private int _lowerProgressBound;
        private int _upperProgressBoundFactor;
        private IZalrivoDatabase _database;
        private Guid _jobId;

        protected UpdateJobBase()
        {
            _visitorStop = new ManualResetEvent(false);
            _mirrorVisitor = new Thread(MirrorVisitorThread);
            // Built from the defaults so that OperationRefreshTimeout has a value before
            // InitializeRun replaces this object with one built from the job's properties.
            _dataClass = new DefinitionsUpdateData(GetDefaultProperties());
        }



        /// <summary>
        /// The mirror visitor-thread method.
        /// </summary>
        protected void MirrorVisitorThread()
        {
            // Polls until the stop event is set. After an error the loop logs it and waits the
            // same interval before retrying, so one failed poll does not end the thread; no
            // progress is reported while no engine exists.
            while (true)
            {
                try
                {
                    if (_updateEngine != null)
                    {
                        int progress = _updateEngine.GetCurrentOperationProgress();
                        OnProgress(_jobId, progress);
                    }

                    if (_visitorStop.WaitOne(_dataClass.OperationRefreshTimeout))
                        return;
                }
                catch (Exception ex)
                {
                    _log.Error("Problem obtaining data from mirror.", ex);
                    if (_visitorStop.WaitOne(_dataClass.OperationRefreshTimeout))
                        return;
                }
            }
        }

        #region Protected initialization methods

        protected void InitializeRun(Job job, IPluginContext context)
        {
            _database = context.DatabaseContext;
            var config = _database.ConfigurationDatabase;
            _dataClass = new DefinitionsUpdateData(job.NativeProperties);
            _jobId = job.JobId;
            // Each run gets a new engine built from the mirror configuration loaded from the
            // database.
            _updateEngine = new UpdateEngineCore(config.LoadConfiguration<MirrorConfiguration>());
        }

        #endregion

        #region Protected job execution methods (used in descendants)


        protected void CheckUpdates(int lowerBound, int upperProgressBound)
        {
            SetBounds(lowerBound, upperProgressBound);
            // Reports 1 of the stage's range; with bounds 1–30 this maps to 1 + 29*1/100 = 1 in
            // integer arithmetic.
            OnProgress(_jobId, 1);
            _log.Info("Downloading mirror.");
            _updateEngine.CheckForUpdates();
        }

        protected void BuildSetup(int lowerBound, int upperBound)
        {
            SetBounds(lowerBound, upperBound);
            _log.Info("Building setup file.");
            _updateEngine.BuildSetup();
        }

        protected void BuildIniFile(int lowerBound, int upperBound)
        {
            SetBounds(lowerBound, upperBound);
            _log.Info("Creating INI file for setup.");
            // With no server name in the job's properties, the primary server address and port
            // from the messaging configuration are used; otherwise the job's own name and port
            // are.
            if (string.IsNullOrEmpty(_dataClass.ServerName))
            {
                var config = _database.ConfigurationDatabase.LoadConfiguration<Messaging.ZalrivoServerMessagingConfiguration>();
                _updateEngine.BuildIniFile(config.PrimaryServerAddress, config.PrimaryServerPort);
            }
            else 
                _updateEngine.BuildIniFile(_dataClass.ServerName, _dataClass.ServerPort);
        }

        protected void BuildMsiFile(int lowerBound, int upperBound)
        {
            SetBounds(lowerBound, upperBound);
            _log.Info("Creating MSI files for email deployment");
            _updateEngine.BuildMsiPackage();
        }
        
        #endregion
        
        #region Protected progress methods

        private void SetBounds(int lowerBound, int upperProgressBound)
        {
            // The order check comes first, so a pair like 50,50 fails with
            // InvalidOperationException before the range checks; valid pairs satisfy 0 <= lower <
            // upper <= 100.
            if (lowerBound >= upperProgressBound)
                throw new InvalidOperationException("Lower bound must be lower than upper bound.");

            if (lowerBound < 0 || lowerBound >= 100)
                throw new ArgumentException("The following must be true: 0 >= lowerBound < 100");
            if (upperProgressBound <= 0 || upperProgressBound > 100)
                throw new ArgumentException("The following must be true: 0 > upperBound <= 100");

            _lowerProgressBound = lowerBound;
            _upperProgressBoundFactor = upperProgressBound - lowerBound;
            // The base method is called directly because the override would scale the already
            // absolute lower bound a second time.
            base.OnProgress(_jobId, _lowerProgressBound);
        }

        public override void OnProgress(Guid jobId, int progress)
        {
            // Uses integer math on the current slice: for bounds 31–75 the width is 44, so stage
            // progress 50 becomes 31 + 44*50/100 = 53 and 100 becomes 75.
            base.OnProgress(jobId, _lowerProgressBound + (_upperProgressBoundFactor * (progress) / 100));
        }

        #endregion

        #region IDefaultTaskPropertiesProvider implementation
        /// <summary>
        /// Defaults are strings: an operation refresh timeout of 30 and a reschedule interval of
        /// 15, each with a new random property ID per call.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public System.Collections.Generic.IEnumerable<NativeProperty> GetDefaultProperties()
        {
            return new System.Collections.Generic.List<NativeProperty>
                {
                    new NativeProperty {PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://zalrivo/mirror/OperationRefreshTimeout", PropertyValue = "30"},
                    new NativeProperty {PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://zalrivo/mirror/RescheduleInterval", PropertyValue = "15"}
                };
        }
        #endregion
        #region Finalizing things
        protected void SaveProgramVersion(int lowerBound, int upperBound, DateTime stamp)
        {
            SetBounds(lowerBound, upperBound);
            // Version stages report 10 before the lookup and 100 after; in the 97–98 slice these
            // map to 97 and 98.
            OnProgress(_jobId, 10);
            var current = _updateEngine.CurrentProgramVersion;

            //Save the program version if the version in database doesn't exist
            var programVersionInDb = _database.Events.LoadProgramVersion(current);
            // A version already stored is left alone, so re-running with the same downloaded
            // version adds no duplicate record.
            if (programVersionInDb == null)
            {
                _log.Info("Downloaded new program version: " + current + ". Adding the version to the system.");
                _database.Events.SaveProgramVersion(new ProgramVersion {DownloadTimestamp = stamp, Version = current});
            }
            OnProgress(_jobId, 100);
        }

        protected void SaveVpsVersion(int lowerBound, int upperBound, DateTime stamp)
        {
            SetBounds(lowerBound, upperBound);
            OnProgress(_jobId, 10);
            string current = _updateEngine.CurrentVpsVersion;

            //Save the vps version if the version in database doesn't exist
            var vpsVersionInDb = _database.Events.LoadVpsVersion(current);
            // Same rule as for program versions: a VPS record is written only when LoadVpsVersion
            // finds none.
            if (vpsVersionInDb == null)
            {
                _log.Info("Downloaded new VPS version: " + current + ". Adding the version to the system.");
                _database.Events.SaveVpsVersion(new VpsVersion {DownloadTimestamp = stamp, Version = current});
            }
            OnProgress(_jobId, 100);
        }

        /// <summary>
        /// Method for saving last data from the mirror, regardless whether the download was successful or not.
        /// </summary>
        /// <param name="stamp">Next execution timestamp.</param>
        protected void SaveLastMirrorStatus(DateTime stamp)
        {
            _log.Debug("Finalizing operation with the mirror...");
            // Status and error are read from the engine at call time, so from a finally block this
            // records whatever state the last stage left, whether or not it failed.
            _database.ConfigurationDatabase.SaveLastMirrorUpdate(stamp, _updateEngine.MirrorStatus, _updateEngine.MirrorError);
        }

        #endregion
    }
}
