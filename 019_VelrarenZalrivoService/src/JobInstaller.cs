/*
 * Seeds the scheduler with a fixed set of maintenance, deployment, discovery, licence and scan
 * jobs, each found by a fixed job Guid or built fresh when absent. Install handles the jobs one
 * after another inside a single try block. For each job it fetches or builds the Job, sets its
 * name and task type, configures schedule items and fills default native properties from the
 * plugin matching the task type. It then applies any property overrides and hands the job to the
 * scheduler's UpdateJob. The scheduler and the job factory are created together in the constructor
 * and share one factory instance, and the scheduler is stopped when Install ends, with or without
 * an error.
 */
using System;
using System.Linq;
using System.Reflection;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Scheduler.Core.Helper;
using Velraren.Zalrivo.Scheduler.Iface;
using Velraren.Zalrivo.Service.Database;
using Velraren.Zalrivo.Util;
using log4net;
using VelrarenJobGuids = Velraren.Zalrivo.Scheduler.Iface.VelrarenJobGuids;
using DefinitionsUpdateData = Velraren.Zalrivo.MaintainancePlugin.Iface.DefinitionsUpdateData;
using ComputerLoginVisitorDataAdapter = Velraren.Zalrivo.MaintainancePlugin.Iface.ComputerLoginVisitorDataAdapter;

namespace Velraren.Zalrivo.Service
{
    /// <summary>
    /// Holds the scheduler that jobs are read from and written through, and the job factory that
    /// both that scheduler and BuildJobNativeProperties use. The database comes from the base
    /// class.
    /// </summary>
    class JobInstaller : DatabaseEntityInstaller
    {
        #region Fields

        // ReSharper disable PossibleNullReferenceException
        private static readonly ILog _log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Created in the constructor over the same database and factory; Install reads and writes
        /// every job through it and calls Stop on it in its finally block.
        /// </summary>
        private IScheduler _scheduler;
        /// <summary>
        /// Shared with the scheduler, so the scheduler and BuildJobNativeProperties work from the
        /// same set of loaded task plugins.
        /// </summary>
        private readonly IServerExecutableJobFactory _serverJobFactory;

        #endregion

        /// <summary>
        /// Builds a plugin loader over task descriptions found from this assembly's location, minus
        /// the shared exclude list, and wraps it in the job factory. It then creates the scheduler
        /// on the database handed to the base class.
        /// </summary>
        public JobInstaller(IZalrivoDatabase database)
            : base(database)
        {
            // The factory has to exist before the scheduler, which receives it as a constructor
            // argument just below.
            _serverJobFactory =
                new ServerExecutableJobFactory(
                    new PluginLoader<ITaskDescription>(Assembly.GetExecutingAssembly().Location,
                                                       PluginLoaderExcludes.Excludes));
            // Database is the base-class member filled through base(database), so the scheduler
            // works on the same database the installer was given.
            _scheduler = new Scheduler.Core.Scheduler(Database, _serverJobFactory);
        }

        /// <summary>
        /// Install new jobs into database.
        /// </summary>
        public void Install()
        {
            // Every job below follows one order: LoadOrInsertJob, Init, schedule items,
            // BuildJobNativeProperties, property overrides, UpdateJob. A value set through
            // UpdateProperty after BuildJobNativeProperties wins, because that method always
            // overwrites the values of the default paths it knows.
            _log.Info("Installing jobs...");
            // All jobs share one try block, so the first exception skips every job after it. Jobs
            // already passed to UpdateJob before that point are not undone here.
            try
            {
                // Remove unused logs job
                _log.Debug("Installing \"Remove unused logs\"");
                // The job Guid is the same on every run, so a second Install finds the stored job
                // and reconfigures it instead of building another.
                var removeUnusedLogsJob = LoadOrInsertJob(VelrarenJobGuids.RemoveUnusedLogs,
                                                          VelrarenTaskTypes.LogCleanup);
                // Init gets the job, a name token, a description token and the task type again;
                // the tokens are passed through as given.
                JobInstallHelper.Init(removeUnusedLogsJob, "@L0853", "@L0854", VelrarenTaskTypes.LogCleanup);
                // The schedule item gets a fixed Guid as well, so every run hands
                // DefaultScheduleItem the same identity for this slot.
                var removeUnusedLogsJobScheduleItem = JobInstallHelper.DefaultScheduleItem(removeUnusedLogsJob,
                                                                                           new Guid(
                                                                                               "E83638F0-8A73-4F8A-ABEA-C6AB6CFEED86"));
                // Two hours here; most of the jobs below use two hours too, while the scan jobs
                // use four and the licence check 23.
                removeUnusedLogsJobScheduleItem.Span = TimeSpan.FromHours(2);
                // Midnight UTC today plus 26 hours is 02:00 UTC tomorrow; the loop then moves
                // forward one day at a time until it reaches a Sunday. Example: a run on a
                // Wednesday gives Thursday 02:00, then Friday, Saturday, and stops at Sunday 02:00
                // UTC. If tomorrow is already Sunday the loop body never runs.
                removeUnusedLogsJobScheduleItem.StartTime = DateTime.UtcNow.Date.AddHours(26);
                while (removeUnusedLogsJobScheduleItem.StartTime.DayOfWeek != DayOfWeek.Sunday)
                    removeUnusedLogsJobScheduleItem.StartTime = removeUnusedLogsJobScheduleItem.StartTime.AddDays(1);
                removeUnusedLogsJobScheduleItem.DaysInt = 6;
                removeUnusedLogsJobScheduleItem.Reoccurence = ReoccurencePattern.Weekly;
                // Properties are built before UpdateJob so the stored job carries the plugin
                // defaults for the log cleanup task type.
                BuildJobNativeProperties(removeUnusedLogsJob);
                _scheduler.UpdateJob(removeUnusedLogsJob);

                // Database cleanup job
                _log.Debug("Installing \"Database cleanup job\"");
                var dbCleanupJob = LoadOrInsertJob(VelrarenJobGuids.CleanUnusedDatabaseEntries,
                                                   VelrarenTaskTypes.DatabaseCleanup);
                // Same Init pattern as above, with its own pair of tokens and the database cleanup
                // task type.
                JobInstallHelper.Init(dbCleanupJob, "@L1032", "@L1033", VelrarenTaskTypes.DatabaseCleanup);
                var dbCleanupJobParams = JobInstallHelper.DefaultScheduleItem(dbCleanupJob,
                                                                              new Guid(
                                                                                  "0F5EBB48-152B-4329-870B-10540BD1FD8F"));
                dbCleanupJobParams.Span = TimeSpan.FromHours(12);
                // Starts from 02:00 UTC today, not tomorrow, then moves to the next Saturday. If
                // today is Saturday the loop body never runs, and the start is today at 02:00 UTC
                // even when that hour has already passed.
                dbCleanupJobParams.StartTime = DateTime.UtcNow.Date.AddHours(2);
                while (dbCleanupJobParams.StartTime.DayOfWeek != DayOfWeek.Saturday)
                    dbCleanupJobParams.StartTime = dbCleanupJobParams.StartTime.AddDays(1);
                // Monthly recurrence is applied on top of the Saturday start found just above.
                dbCleanupJobParams.Reoccurence = ReoccurencePattern.Monthly;
                BuildJobNativeProperties(dbCleanupJob);

                _scheduler.UpdateJob(dbCleanupJob);

                // Mirror check job
                _log.Debug("Installing \"Check VPS\"");
                // No default schedule item is made for this job; its items come from
                // BuildRepeatingScheduleItems below, driven by an interval read from the job's own
                // properties.
                var checkVpsJob = LoadOrInsertJob(VelrarenJobGuids.SystemVpsCheck,
                                                  VelrarenTaskTypes.MirrorCheck);
                // System jobs such as this one pass plain text as name and description instead of
                // an @ token.
                JobInstallHelper.Init(checkVpsJob, "System - mirror check", "System - mirror check",
                                      VelrarenTaskTypes.MirrorCheck);
                // Must run before DefinitionsUpdateData is built, because the adapter reads
                // RescheduleInterval from NativeProperties; on a new job that collection holds
                // only what this call just added.
                BuildJobNativeProperties(checkVpsJob);

                // Adapter over the job's native properties; only its RescheduleInterval is used,
                // as a step in minutes.
                var did = new DefinitionsUpdateData(checkVpsJob.NativeProperties);

                // Items are added only when the job holds no non-deleted items, so a job installed
                // on an earlier run keeps its existing items and the interval read now is not
                // applied to them.
                BuildRepeatingScheduleItems(checkVpsJob, did.RescheduleInterval);

                _scheduler.UpdateJob(checkVpsJob);

                // VPS download job
                _log.Debug("Installing \"Mirror download\"");
                // This job gets two schedule items: a daily slot and an immediate one, each with
                // its own fixed Guid.
                var vpsDownloadJob = LoadOrInsertJob(VelrarenJobGuids.MirrorDownload,
                                                         VelrarenTaskTypes.MirrorDownload);
                // Uses @ tokens for name and description, like the other user-facing jobs.
                JobInstallHelper.Init(vpsDownloadJob, "@L0675", "@L0676",
                                      VelrarenTaskTypes.MirrorDownload);
                var vpsDownloadParams = JobInstallHelper.DefaultScheduleItem(vpsDownloadJob,
                                                                             new Guid(
                                                                                 "876017E6-A1C2-4223-9F78-7EB95D2CF084"));
                vpsDownloadParams.Span = TimeSpan.FromMinutes(120);
                // Tomorrow's UTC midnight plus 640 minutes, which is 10:40 UTC tomorrow.
                vpsDownloadParams.StartTime = DateTime.UtcNow.Date.AddDays(1).AddMinutes(640);
                vpsDownloadParams.Reoccurence = ReoccurencePattern.Daily;
                vpsDownloadParams.Days = DaysOfWeek.All;//we must set days... 

                // single vps download on start
                var singleVpsDownloadParams = JobInstallHelper.DefaultScheduleItem(vpsDownloadJob,
                                                                            new Guid(
                                                                                "3864E045-18A4-4B95-A30E-AD135D5144D8"));
                // No StartTime is set on this second item, so it keeps whatever
                // DefaultScheduleItem gave it; the Immediatelly recurrence is what sets it apart
                // from the daily slot.
                singleVpsDownloadParams.Span = TimeSpan.FromMinutes(120);
                singleVpsDownloadParams.Reoccurence = ReoccurencePattern.Immediatelly;
                // Deleted is set to false explicitly and the item is marked system managed, like
                // the immediate discovery item further down; the daily item above sets neither.
                singleVpsDownloadParams.Deleted = false;
                singleVpsDownloadParams.IsSystemManaged = true;

                // Both items are configured before properties are built, and the job goes to
                // UpdateJob once with both.
                BuildJobNativeProperties(vpsDownloadJob);
                _scheduler.UpdateJob(vpsDownloadJob);

                // Login check job
                _log.Debug("Installing \"Check logins\"");
                // Same pattern as the mirror check: properties first, then repeating items whose
                // interval comes from those properties.
                var loginCheckVisitorJob = LoadOrInsertJob(VelrarenJobGuids.NodeLoginsCheck, VelrarenTaskTypes.LoginCheck);
                JobInstallHelper.Init(loginCheckVisitorJob, "System-security check", "System-security check",
                                      VelrarenTaskTypes.LoginCheck);
                BuildJobNativeProperties(loginCheckVisitorJob);

                // Only RepeatInterval is read from this adapter; it becomes the minute step for
                // BuildRepeatingScheduleItems, so for example 30 yields 48 daily items.
                var da = new ComputerLoginVisitorDataAdapter(loginCheckVisitorJob.NativeProperties);

                BuildRepeatingScheduleItems(loginCheckVisitorJob, da.RepeatInterval);

                _scheduler.UpdateJob(loginCheckVisitorJob);

                // Discovery cycle
                _log.Debug("Default discovery job.");
                var discoveryJob = LoadOrInsertJob(VelrarenJobGuids.NetworkDiscovery, VelrarenTaskTypes.NetworkDiscovery);
                // The user slot and the system slot below both belong to this one job, each under
                // its own fixed Guid.
                JobInstallHelper.Init(discoveryJob, "@L0671", "@L0672", VelrarenTaskTypes.NetworkDiscovery);

                var discoveryJobScheduleUserJob = JobInstallHelper.DefaultScheduleItem(discoveryJob,
                                                                                       new Guid(
                                                                                           "74F4298B-61CB-4EB4-9423-2E803A821B3B"));
                discoveryJobScheduleUserJob.Span = TimeSpan.FromHours(2);
                // Based on UtcNow rather than a date boundary, so the daily slot keeps the time of
                // day at which Install ran, plus 20 minutes, starting tomorrow. Example: a run at
                // 09:15 UTC gives 09:35 UTC the next day.
                discoveryJobScheduleUserJob.StartTime = DateTime.UtcNow.AddDays(1).AddMinutes(20);
                discoveryJobScheduleUserJob.Reoccurence =
                    ReoccurencePattern.Daily;

                // An extra immediate item makes discovery run when the scheduler next starts, in
                // addition to the daily user slot.
                var discoveryJobScheduleSystemJob = JobInstallHelper.DefaultScheduleItem(discoveryJob,
                                                                                         new Guid(
                                                                                             "FCDC2E4A-2579-41F6-88A1-6747FDAF75EF"));
                discoveryJobScheduleSystemJob.Span = TimeSpan.FromHours(2);
                discoveryJobScheduleSystemJob.Reoccurence =
                    ReoccurencePattern.Immediatelly;
                discoveryJobScheduleSystemJob.IsSystemManaged = true;

                // Both discovery items exist before BuildJobNativeProperties and UpdateJob, so a
                // single UpdateJob call hands over both.
                BuildJobNativeProperties(discoveryJob);
                _scheduler.UpdateJob(discoveryJob);

                // Full reinstall - ALL computers
                _log.Debug("Installing \"Computers install/update job - ALL COMPUTERS\"");
                // Shares its task type and the AllNewNodes override with the selected-computers
                // job further down; it differs in Guid, names, schedule Guid and start time.
                var deployAllJob = LoadOrInsertJob(VelrarenJobGuids.UnattendedInstallAll,
                                                   VelrarenTaskTypes.UnattendedDeployment);
                JobInstallHelper.Init(deployAllJob, "@L0673", "@L0674", VelrarenTaskTypes.UnattendedDeployment);
                // IconPath is set after Init here, while the selected-computers job sets it before
                // Init.
                deployAllJob.IconPath = "icon_deployment";
                var deployAllParamJob = JobInstallHelper.DefaultScheduleItem(deployAllJob,
                                                                             new Guid(
                                                                                 "AA0CE84B-2E07-467D-8EA2-6A8A12E28A02"));
                deployAllParamJob.Span = TimeSpan.FromHours(2);

                deployAllParamJob.Reoccurence = ReoccurencePattern.Daily;
                // Like discovery, based on UtcNow: tomorrow at the install time of day plus 75
                // minutes, so 09:15 UTC gives 10:30 UTC the next day.
                deployAllParamJob.StartTime = DateTime.UtcNow.AddDays(1).AddMinutes(75);

                BuildJobNativeProperties(deployAllJob);

                // Called after BuildJobNativeProperties, so this value replaces whatever default
                // the plugin supplied for this path; called before it, the default would overwrite
                // it again.
                JobInstallHelper.UpdateProperty(deployAllJob, "avastcfg://zalrivo/deployment/unattended/AllNewNodes", "1");
                _scheduler.UpdateJob(deployAllJob);

                // Quick scan job

                _log.Debug("Installing \"Quick scan job definition\"");
                _log.Debug("Quick scan job definition ");
                // Quick, full, removable-media and folder scans all use the ScanJob task type and
                // are told apart by Guid, names, icon, schedule and property values.
                var oQuickScanJob = LoadOrInsertJob(VelrarenJobGuids.QuickScan, VelrarenTaskTypes.ScanJob);
                JobInstallHelper.Init(oQuickScanJob, "@L0661", "@L0662", VelrarenTaskTypes.ScanJob);
                oQuickScanJob.IconPath = "icon_scan_quick";
                var oQuickScanScheduleJob = JobInstallHelper.DefaultScheduleItem(oQuickScanJob,
                                                                                 new Guid(
                                                                                     "D5A74AD8-0D0D-4D2B-B7A6-61F807DF04D3"));
                // DateTime.Today is local midnight, not UTC like the maintenance jobs; adding 18
                // days gives local midnight eighteen days from now.
                oQuickScanScheduleJob.StartTime = DateTime.Today.AddDays(18);
                oQuickScanScheduleJob.Reoccurence = ReoccurencePattern.Daily;
                oQuickScanScheduleJob.DayOfMonth = 1;
                oQuickScanScheduleJob.DaysInt = 31;
                oQuickScanScheduleJob.Span = TimeSpan.FromHours(4);
                // Defaults are built before the overrides below, so each UpdateProperty value is
                // the one kept. All scan property paths share one prefix with a segment between
                // asterisks that is written literally.
                BuildJobNativeProperties(oQuickScanJob);
                JobInstallHelper.UpdateProperty(oQuickScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ActionOnPackedFile",
                                                "onlyfile");
                JobInstallHelper.UpdateProperty(oQuickScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/AutomaticallyApplyActionsDuringScan",
                                                "0");
                // Comment and Label repeat the description and name tokens passed to Init, here
                // @L0662 and @L0661; the other scan jobs use the same pairing with their own
                // tokens.
                JobInstallHelper.UpdateProperty(oQuickScanJob, "avastcfg://velraren5/***TaskGUID***/Comment", "@L0662");
                // ConsultUsn is 1 and PopulateUsn further down is 0 for the quick scan; the full
                // scan uses the reverse, 0 and 1, and the removable and folder scans match the
                // quick scan.
                JobInstallHelper.UpdateProperty(oQuickScanJob, "avastcfg://velraren5/***TaskGUID***/ConsultUsn", "1");
                JobInstallHelper.UpdateProperty(oQuickScanJob, "avastcfg://velraren5/***TaskGUID***/DefaultTask", "1");
                JobInstallHelper.UpdateProperty(oQuickScanJob, "avastcfg://velraren5/***TaskGUID***/Deleted", "0");
                JobInstallHelper.UpdateProperty(oQuickScanJob, "avastcfg://velraren5/***TaskGUID***/Job", "Scan");
                JobInstallHelper.UpdateProperty(oQuickScanJob, "avastcfg://velraren5/***TaskGUID***/Label", "@L0661");
                JobInstallHelper.UpdateProperty(oQuickScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/LastScanPath", "");
                JobInstallHelper.UpdateProperty(oQuickScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/LocalizedLabel", "0");
                JobInstallHelper.UpdateProperty(oQuickScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/NetAlert", "");
                JobInstallHelper.UpdateProperty(oQuickScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/OverwriteReport", "0");
                JobInstallHelper.UpdateProperty(oQuickScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/PerformActionOnStartup", "1");
                JobInstallHelper.UpdateProperty(oQuickScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/PopulateUsn", "0");
                // Priority 1 here; the full scan uses 2, and the removable and folder scans 1.
                JobInstallHelper.UpdateProperty(oQuickScanJob, "avastcfg://velraren5/***TaskGUID***/Priority", "1");
                JobInstallHelper.UpdateProperty(oQuickScanJob, "avastcfg://velraren5/***TaskGUID***/PUPAction", "");
                JobInstallHelper.UpdateProperty(oQuickScanJob, "avastcfg://velraren5/***TaskGUID***/Report",
                                                "None");
                JobInstallHelper.UpdateProperty(oQuickScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ReportName", "*");
                JobInstallHelper.UpdateProperty(oQuickScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ReportRecords",
                                                "Start;Stop;Infected;HardErrors");
                // Scan areas differ per job: this quick scan uses the system disk with a
                // superquick and startup area, the full scan all hard disks, the removable scan
                // AllMedia and the folder scan Interactive.
                JobInstallHelper.UpdateProperty(oQuickScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ScanAreas",
                                                "SystemDisk;*RTK-SUPERQUICK;QuickStartup");
                JobInstallHelper.UpdateProperty(oQuickScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ScanExclusions", "");
                JobInstallHelper.UpdateProperty(oQuickScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ScanFor",
                                                "Standard;Polymorphic;Macro");
                JobInstallHelper.UpdateProperty(oQuickScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ScanFullFiles", "0");
                JobInstallHelper.UpdateProperty(oQuickScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ScanIgnoreTargeting", "0");
                JobInstallHelper.UpdateProperty(oQuickScanJob, "avastcfg://velraren5/***TaskGUID***/ScanLinks", "1");
                JobInstallHelper.UpdateProperty(oQuickScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ScanPackers",
                                                "EXE;WinExec;Streams;Drop");
                JobInstallHelper.UpdateProperty(oQuickScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ScanPUP", "0");
                JobInstallHelper.UpdateProperty(oQuickScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ScanResults",
                                                "Infected;HardErrors;Excluded");
                // Extensions for the quick scan; the other three scan jobs use Content.
                JobInstallHelper.UpdateProperty(oQuickScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ScanType", "Extensions");
                JobInstallHelper.UpdateProperty(oQuickScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ScanTypes", "Default");
                JobInstallHelper.UpdateProperty(oQuickScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ShutDownMachine", "0");
                JobInstallHelper.UpdateProperty(oQuickScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/SpecialTask", "0");
                JobInstallHelper.UpdateProperty(oQuickScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/StoreLastScannedItem", "0");
                JobInstallHelper.UpdateProperty(oQuickScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/StoreResults", "1");
                JobInstallHelper.UpdateProperty(oQuickScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/SuspiciousAction", "");
                JobInstallHelper.UpdateProperty(oQuickScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/TaskImage", "quick");
                // Sensitivity 40 for the quick scan against 80 for the other three;
                // UseCodeEmulation below is likewise 0 here and 1 for them.
                JobInstallHelper.UpdateProperty(oQuickScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/TaskSensitivity", "40");
                JobInstallHelper.UpdateProperty(oQuickScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/TemporaryTask", "0");
                JobInstallHelper.UpdateProperty(oQuickScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/UseCodeEmulation", "0");
                JobInstallHelper.UpdateProperty(oQuickScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/VirusAction", "");
                JobInstallHelper.UpdateProperty(oQuickScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/WakeUpMachine", "0");
                // The scheduler receives the job only after all overrides, so the stored job
                // carries the final values.
                _scheduler.UpdateJob(oQuickScanJob);

                // Full scan job
                _log.Debug("Installing \"full system scan\"");
                var oFullScanJob = LoadOrInsertJob(VelrarenJobGuids.FullScan, VelrarenTaskTypes.ScanJob);
                // Full system scan, with its own token pair and an icon distinct from the quick
                // scan's.
                JobInstallHelper.Init(oFullScanJob, "@L0665", "@L0666", VelrarenTaskTypes.ScanJob);
                oFullScanJob.IconPath = "icon_scan_system";
                var oFullScanScheduleJob = JobInstallHelper.DefaultScheduleItem(oFullScanJob,
                                                                                new Guid(
                                                                                    "62F9D86C-F906-4614-8934-4549E31961A5"));
                // Four-hour Span like the quick scan, but a weekly pattern restricted to Sunday.
                oFullScanScheduleJob.Span = TimeSpan.FromHours(4);
                oFullScanScheduleJob.Reoccurence = ReoccurencePattern.Weekly;
                oFullScanScheduleJob.Days = DaysOfWeek.Sunday;
                // Local midnight tomorrow plus 18 hours, which is 18:00 local time tomorrow.
                oFullScanScheduleJob.StartTime = DateTime.Today.AddDays(1).AddHours(18);
                JobInstallHelper.UpdateProperty(oFullScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ActionOnPackedFile",
                                                "onlyfile");
                JobInstallHelper.UpdateProperty(oFullScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/AutomaticallyApplyActionsDuringScan",
                                                "0");
                JobInstallHelper.UpdateProperty(oFullScanJob, "avastcfg://velraren5/***TaskGUID***/Comment", "@L0666");
                JobInstallHelper.UpdateProperty(oFullScanJob, "avastcfg://velraren5/***TaskGUID***/ConsultUsn", "0");
                JobInstallHelper.UpdateProperty(oFullScanJob, "avastcfg://velraren5/***TaskGUID***/DefaultTask", "1");
                JobInstallHelper.UpdateProperty(oFullScanJob, "avastcfg://velraren5/***TaskGUID***/Deleted", "0");
                JobInstallHelper.UpdateProperty(oFullScanJob, "avastcfg://velraren5/***TaskGUID***/Job", "Scan");
                JobInstallHelper.UpdateProperty(oFullScanJob, "avastcfg://velraren5/***TaskGUID***/Label", "@L0665");
                JobInstallHelper.UpdateProperty(oFullScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/LastScanPath", "");
                JobInstallHelper.UpdateProperty(oFullScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/LocalizedLabel", "0");
                JobInstallHelper.UpdateProperty(oFullScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/NetAlert", "");
                JobInstallHelper.UpdateProperty(oFullScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/OverwriteReport", "0");
                JobInstallHelper.UpdateProperty(oFullScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/PerformActionOnStartup", "1");
                JobInstallHelper.UpdateProperty(oFullScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/PopulateUsn", "1");
                JobInstallHelper.UpdateProperty(oFullScanJob, "avastcfg://velraren5/***TaskGUID***/Priority", "2");
                JobInstallHelper.UpdateProperty(oFullScanJob, "avastcfg://velraren5/***TaskGUID***/PUPAction", "");
                JobInstallHelper.UpdateProperty(oFullScanJob, "avastcfg://velraren5/***TaskGUID***/Report",
                                                "None");
                JobInstallHelper.UpdateProperty(oFullScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ReportName", "*");
                JobInstallHelper.UpdateProperty(oFullScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ReportRecords",
                                                "Start;Stop;Infected;HardErrors");
                // All hard disks plus a quick area and startup memory, wider than the quick scan's
                // areas.
                JobInstallHelper.UpdateProperty(oFullScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ScanAreas",
                                                "AllHarddisks;*RTK-QUICK;QuickStartupMem");
                JobInstallHelper.UpdateProperty(oFullScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ScanExclusions", "");
                JobInstallHelper.UpdateProperty(oFullScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ScanFor",
                                                "Standard;Polymorphic;Macro");
                JobInstallHelper.UpdateProperty(oFullScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ScanFullFiles", "0");
                JobInstallHelper.UpdateProperty(oFullScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ScanIgnoreTargeting", "0");
                JobInstallHelper.UpdateProperty(oFullScanJob, "avastcfg://velraren5/***TaskGUID***/ScanLinks", "1");
                JobInstallHelper.UpdateProperty(oFullScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ScanPackers",
                                                "EXE;WinExec;Streams;Drop");
                JobInstallHelper.UpdateProperty(oFullScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ScanPUP", "0");
                JobInstallHelper.UpdateProperty(oFullScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ScanResults",
                                                "Infected;HardErrors;Excluded");
                JobInstallHelper.UpdateProperty(oFullScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ScanType", "Content");
                JobInstallHelper.UpdateProperty(oFullScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ScanTypes", "Default");
                JobInstallHelper.UpdateProperty(oFullScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ShutDownMachine", "0");
                JobInstallHelper.UpdateProperty(oFullScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/SpecialTask", "0");
                JobInstallHelper.UpdateProperty(oFullScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/StoreLastScannedItem", "0");
                JobInstallHelper.UpdateProperty(oFullScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/StoreResults", "1");
                JobInstallHelper.UpdateProperty(oFullScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/SuspiciousAction", "");
                JobInstallHelper.UpdateProperty(oFullScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/TaskImage", "full");
                JobInstallHelper.UpdateProperty(oFullScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/TaskSensitivity", "80");
                JobInstallHelper.UpdateProperty(oFullScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/TemporaryTask", "0");
                JobInstallHelper.UpdateProperty(oFullScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/UseCodeEmulation", "1");
                JobInstallHelper.UpdateProperty(oFullScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/VirusAction", "");
                JobInstallHelper.UpdateProperty(oFullScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/WakeUpMachine", "0");
                _scheduler.UpdateJob(oFullScanJob);


                // Removable media scan job
                _log.Debug("Installing \"removable media scan\".");
                // Removable media scan, again keyed by a fixed Guid and the shared ScanJob task
                // type.
                var oRemovableMediaScanJob = LoadOrInsertJob(VelrarenJobGuids.RemovableMediaScan,
                                                             VelrarenTaskTypes.ScanJob);
                JobInstallHelper.Init(oRemovableMediaScanJob, "@L0667", "@L0668", VelrarenTaskTypes.ScanJob);
                oRemovableMediaScanJob.IconPath = "icon_scan_removable";
                var oRemovableMediaScanScheduleJob =
                    JobInstallHelper.DefaultScheduleItem(oRemovableMediaScanJob,
                                                         new Guid(
                                                             "B2191045-FB44-4A38-84DB-61F79589DC22"));
                // Starts at local midnight today and recurs Once; no Span is set here, so the item
                // keeps what DefaultScheduleItem gave it. The folder scan below uses the same
                // start and recurrence.
                oRemovableMediaScanScheduleJob.StartTime = DateTime.Today;
                oRemovableMediaScanScheduleJob.Reoccurence = ReoccurencePattern.Once;
                oRemovableMediaScanScheduleJob.DayOfMonth = 1;
                JobInstallHelper.UpdateProperty(oRemovableMediaScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ActionOnPackedFile",
                                                "onlyfile");
                JobInstallHelper.UpdateProperty(oRemovableMediaScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/AutomaticallyApplyActionsDuringScan",
                                                "0");
                JobInstallHelper.UpdateProperty(oRemovableMediaScanJob, "avastcfg://velraren5/***TaskGUID***/Comment",
                                                "@L0668");
                JobInstallHelper.UpdateProperty(oRemovableMediaScanJob, "avastcfg://velraren5/***TaskGUID***/ConsultUsn",
                                                "1");
                JobInstallHelper.UpdateProperty(oRemovableMediaScanJob, "avastcfg://velraren5/***TaskGUID***/DefaultTask",
                                                "1");
                JobInstallHelper.UpdateProperty(oRemovableMediaScanJob, "avastcfg://velraren5/***TaskGUID***/Deleted",
                                                "0");
                JobInstallHelper.UpdateProperty(oRemovableMediaScanJob, "avastcfg://velraren5/***TaskGUID***/Job",
                                                "Scan");
                JobInstallHelper.UpdateProperty(oRemovableMediaScanJob, "avastcfg://velraren5/***TaskGUID***/Label",
                                                "@L0667");
                JobInstallHelper.UpdateProperty(oRemovableMediaScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/LastScanPath", "");
                JobInstallHelper.UpdateProperty(oRemovableMediaScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/LocalizedLabel", "0");
                JobInstallHelper.UpdateProperty(oRemovableMediaScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/NetAlert", "");
                JobInstallHelper.UpdateProperty(oRemovableMediaScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/OverwriteReport", "0");
                JobInstallHelper.UpdateProperty(oRemovableMediaScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/PerformActionOnStartup", "1");
                JobInstallHelper.UpdateProperty(oRemovableMediaScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/PopulateUsn", "0");
                JobInstallHelper.UpdateProperty(oRemovableMediaScanJob, "avastcfg://velraren5/***TaskGUID***/Priority",
                                                "1");
                JobInstallHelper.UpdateProperty(oRemovableMediaScanJob, "avastcfg://velraren5/***TaskGUID***/PUPAction",
                                                "");
                JobInstallHelper.UpdateProperty(oRemovableMediaScanJob, "avastcfg://velraren5/***TaskGUID***/Report",
                                                "None");
                JobInstallHelper.UpdateProperty(oRemovableMediaScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ReportName", "*");
                // Only Infected and HardErrors are recorded here; the other three scan jobs also
                // record Start and Stop.
                JobInstallHelper.UpdateProperty(oRemovableMediaScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ReportRecords",
                                                "Infected;HardErrors");
                JobInstallHelper.UpdateProperty(oRemovableMediaScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ScanAreas", "AllMedia");
                JobInstallHelper.UpdateProperty(oRemovableMediaScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ScanExclusions", "");
                JobInstallHelper.UpdateProperty(oRemovableMediaScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ScanFor",
                                                "Standard;Polymorphic;Macro");
                JobInstallHelper.UpdateProperty(oRemovableMediaScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ScanFullFiles", "0");
                JobInstallHelper.UpdateProperty(oRemovableMediaScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ScanIgnoreTargeting", "0");
                JobInstallHelper.UpdateProperty(oRemovableMediaScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ScanLinks", "1");
                JobInstallHelper.UpdateProperty(oRemovableMediaScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ScanPackers",
                                                "EXE;WinExec;Streams;Drop");
                JobInstallHelper.UpdateProperty(oRemovableMediaScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ScanPUP", "0");
                JobInstallHelper.UpdateProperty(oRemovableMediaScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ScanResults",
                                                "Infected;HardErrors;Excluded");
                JobInstallHelper.UpdateProperty(oRemovableMediaScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ScanType", "Content");
                JobInstallHelper.UpdateProperty(oRemovableMediaScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ScanTypes", "Default");
                JobInstallHelper.UpdateProperty(oRemovableMediaScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ShutDownMachine", "0");
                JobInstallHelper.UpdateProperty(oRemovableMediaScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/SpecialTask", "0");
                JobInstallHelper.UpdateProperty(oRemovableMediaScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/StoreLastScannedItem", "0");
                JobInstallHelper.UpdateProperty(oRemovableMediaScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/StoreResults", "1");
                JobInstallHelper.UpdateProperty(oRemovableMediaScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/SuspiciousAction", "");
                JobInstallHelper.UpdateProperty(oRemovableMediaScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/TaskImage", "media");
                JobInstallHelper.UpdateProperty(oRemovableMediaScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/TaskSensitivity", "80");
                JobInstallHelper.UpdateProperty(oRemovableMediaScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/TemporaryTask", "0");
                JobInstallHelper.UpdateProperty(oRemovableMediaScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/UseCodeEmulation", "1");
                JobInstallHelper.UpdateProperty(oRemovableMediaScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/VirusAction", "");
                JobInstallHelper.UpdateProperty(oRemovableMediaScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/WakeUpMachine", "0");
                _scheduler.UpdateJob(oRemovableMediaScanJob);

                // Single folder scan job
                _log.Debug("Installing \"select folder to scan\"");
                var oSelectFolderScanJob = LoadOrInsertJob(VelrarenJobGuids.SelectFolderScan,
                                                           VelrarenTaskTypes.ScanJob);
                // Folder scan, set up like the removable media scan apart from its tokens, icon,
                // image name and scan area.
                JobInstallHelper.Init(oSelectFolderScanJob, "@L0669", "@L0670", VelrarenTaskTypes.ScanJob);
                oSelectFolderScanJob.IconPath = "icon_scan_folder";
                var oSelectFolderScanScheduleJob = JobInstallHelper.DefaultScheduleItem(oSelectFolderScanJob,
                                                                                        new Guid(
                                                                                            "756152B6-9428-4EF5-8C36-86881FE2E113"));
                oSelectFolderScanScheduleJob.StartTime = DateTime.Today;
                oSelectFolderScanScheduleJob.Reoccurence = ReoccurencePattern.Once;
                oSelectFolderScanScheduleJob.DayOfMonth = 1;
                JobInstallHelper.UpdateProperty(oSelectFolderScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ActionOnPackedFile",
                                                "onlyfile");
                JobInstallHelper.UpdateProperty(oSelectFolderScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/AutomaticallyApplyActionsDuringScan",
                                                "0");
                JobInstallHelper.UpdateProperty(oSelectFolderScanJob, "avastcfg://velraren5/***TaskGUID***/Comment",
                                                "@L0670");
                JobInstallHelper.UpdateProperty(oSelectFolderScanJob, "avastcfg://velraren5/***TaskGUID***/ConsultUsn",
                                                "1");
                JobInstallHelper.UpdateProperty(oSelectFolderScanJob, "avastcfg://velraren5/***TaskGUID***/DefaultTask",
                                                "1");
                JobInstallHelper.UpdateProperty(oSelectFolderScanJob, "avastcfg://velraren5/***TaskGUID***/Deleted",
                                                "0");
                JobInstallHelper.UpdateProperty(oSelectFolderScanJob, "avastcfg://velraren5/***TaskGUID***/Job",
                                                "Scan");
                JobInstallHelper.UpdateProperty(oSelectFolderScanJob, "avastcfg://velraren5/***TaskGUID***/Label",
                                                "@L0669");
                JobInstallHelper.UpdateProperty(oSelectFolderScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/LastScanPath", "");
                JobInstallHelper.UpdateProperty(oSelectFolderScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/LocalizedLabel", "0");
                JobInstallHelper.UpdateProperty(oSelectFolderScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/NetAlert", "");
                JobInstallHelper.UpdateProperty(oSelectFolderScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/OverwriteReport", "0");
                JobInstallHelper.UpdateProperty(oSelectFolderScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/PerformActionOnStartup", "1");
                JobInstallHelper.UpdateProperty(oSelectFolderScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/PopulateUsn", "0");
                JobInstallHelper.UpdateProperty(oSelectFolderScanJob, "avastcfg://velraren5/***TaskGUID***/Priority",
                                                "1");
                JobInstallHelper.UpdateProperty(oSelectFolderScanJob, "avastcfg://velraren5/***TaskGUID***/PUPAction",
                                                "");
                JobInstallHelper.UpdateProperty(oSelectFolderScanJob, "avastcfg://velraren5/***TaskGUID***/Report",
                                                "None");
                JobInstallHelper.UpdateProperty(oSelectFolderScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ReportName", "*");
                JobInstallHelper.UpdateProperty(oSelectFolderScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ReportRecords",
                                                "Start;Stop;Infected;HardErrors");
                // The Interactive area is used only by this scan job.
                JobInstallHelper.UpdateProperty(oSelectFolderScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ScanAreas", "Interactive");
                JobInstallHelper.UpdateProperty(oSelectFolderScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ScanExclusions", "");
                JobInstallHelper.UpdateProperty(oSelectFolderScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ScanFor",
                                                "Standard;Polymorphic;Macro");
                JobInstallHelper.UpdateProperty(oSelectFolderScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ScanFullFiles", "0");
                JobInstallHelper.UpdateProperty(oSelectFolderScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ScanIgnoreTargeting", "0");
                JobInstallHelper.UpdateProperty(oSelectFolderScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ScanLinks", "1");
                JobInstallHelper.UpdateProperty(oSelectFolderScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ScanPackers",
                                                "EXE;WinExec;Streams;Drop");
                JobInstallHelper.UpdateProperty(oSelectFolderScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ScanPUP", "0");
                JobInstallHelper.UpdateProperty(oSelectFolderScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ScanResults",
                                                "Infected;HardErrors;Excluded");
                JobInstallHelper.UpdateProperty(oSelectFolderScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ScanType", "Content");
                JobInstallHelper.UpdateProperty(oSelectFolderScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ScanTypes", "Default");
                JobInstallHelper.UpdateProperty(oSelectFolderScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/ShutDownMachine", "0");
                JobInstallHelper.UpdateProperty(oSelectFolderScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/SpecialTask", "0");
                JobInstallHelper.UpdateProperty(oSelectFolderScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/StoreLastScannedItem", "0");
                JobInstallHelper.UpdateProperty(oSelectFolderScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/StoreResults", "1");
                JobInstallHelper.UpdateProperty(oSelectFolderScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/SuspiciousAction", "");
                JobInstallHelper.UpdateProperty(oSelectFolderScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/TaskImage", "folder");
                JobInstallHelper.UpdateProperty(oSelectFolderScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/TaskSensitivity", "80");
                JobInstallHelper.UpdateProperty(oSelectFolderScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/TemporaryTask", "0");
                JobInstallHelper.UpdateProperty(oSelectFolderScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/UseCodeEmulation", "1");
                JobInstallHelper.UpdateProperty(oSelectFolderScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/VirusAction", "");
                JobInstallHelper.UpdateProperty(oSelectFolderScanJob,
                                                "avastcfg://velraren5/***TaskGUID***/WakeUpMachine", "0");
                _scheduler.UpdateJob(oSelectFolderScanJob);

                // Install/update job - selected computers
                _log.Debug("Installing \"Install/update selected computers\"");
                // Same task type and AllNewNodes override as the all-computers job, with its own
                // job Guid, schedule Guid and start time.
                var deploySelectedJob = LoadOrInsertJob(VelrarenJobGuids.UnattendedInstallSelected,
                                                        VelrarenTaskTypes.UnattendedDeployment);
                deploySelectedJob.IconPath = "icon_deployment";
                JobInstallHelper.Init(deploySelectedJob, "@L0851", "@L0852",
                                      VelrarenTaskTypes.UnattendedDeployment);
                var deploySelectedParamJob = JobInstallHelper.DefaultScheduleItem(deploySelectedJob,
                                                                                  new Guid(
                                                                                      "A9321C69-211E-43F9-B697-4C7F253F19CB"));
                deploySelectedParamJob.Span = TimeSpan.FromHours(2);
                deploySelectedParamJob.Reoccurence = ReoccurencePattern.Daily;
                // Local midnight today plus 27 hours is 03:00 local time tomorrow; Days is set to
                // all days as for the daily mirror download slot.
                deploySelectedParamJob.StartTime = DateTime.Today.AddHours(27);
                deploySelectedParamJob.Days = DaysOfWeek.All;

                BuildJobNativeProperties(deploySelectedJob);

                // As with the all-computers job, set after BuildJobNativeProperties so the plugin
                // default does not replace it.
                JobInstallHelper.UpdateProperty(deploySelectedJob, "avastcfg://zalrivo/deployment/unattended/AllNewNodes",
                                                "1");
                _scheduler.UpdateJob(deploySelectedJob);

                // Licence validation - daily
                _log.Debug("Installing \"licence validation job\"");
                var oLicenceJack =
                    LoadOrInsertJob(VelrarenJobGuids.LicenceCheck,
                                    VelrarenTaskTypes.SecurityLicenceCheck);
                // Plain-text name and description, like the other system jobs.
                JobInstallHelper.Init(oLicenceJack, "System-security:licence check", "System-security:licence check",
                                      VelrarenTaskTypes.SecurityLicenceCheck);
                var oLicenceValdating = JobInstallHelper.DefaultScheduleItem(oLicenceJack,
                                                                             new Guid(
                                                                                 "63C781B7-7C08-4D19-A0F0-00B375F8FD79"));
                // A 23-hour Span on a daily item, the longest window of any job here.
                oLicenceValdating.Span = TimeSpan.FromHours(23);
                oLicenceValdating.Reoccurence = ReoccurencePattern.Daily;
                // Today is local midnight; two days plus seven hours gives, for an install on a
                // Monday, Wednesday at 07:00 local time.
                oLicenceValdating.StartTime = DateTime.Today.AddDays(2).AddHours(7);

                BuildJobNativeProperties(oLicenceJack);

                _scheduler.UpdateJob(oLicenceJack);
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the caller of Install is not told
                // that installation stopped part way; a later Install call starts again from the
                // first job.
                _log.Error("Error installing jobs", ex);
            }
            finally
            {
                // Runs on success and failure alike, so every Install call ends with Stop called
                // on the scheduler.
                _scheduler.Stop();
            }
        }


        /// <summary>
        /// Adds one daily item for each step of rescheduleInterval minutes across a day, so the job
        /// repeats all day. rescheduleInterval must be positive: the counter only grows by it, and
        /// zero or a negative value never ends the loop. If the job already holds items that are
        /// not deleted, nothing is added, and nothing removes older items here.
        /// </summary>
        private void BuildRepeatingScheduleItems(Job job, int rescheduleInterval)
        {
            // The test != true treats a null Deleted as not deleted, so any item whose Deleted is
            // null or false blocks new items. Only a job with no items, or with all items marked
            // deleted, gets a fresh set.
            if (job.ScheduleItems.Any(i => i.Deleted != true))
                return;

            const int secondsPerMinute = 60;
            int elapsedMinutes = 0;
            // One second shorter than the step, so with a 60-minute step each item spans 3599
            // seconds and ends just before the next one starts.
            var span = TimeSpan.FromSeconds(rescheduleInterval * secondsPerMinute - 1);
            // Read once, so every item is offset from the same instant rather than from times
            // taken while the loop runs.
            var top = DateTime.UtcNow;
            // Counts up to 1440 minutes. The step is added before each item is built, so the first
            // item starts one step after now and the last at or just past 24 hours. Example: a
            // step of 60 gives items at +60 through +1440 minutes, 24 in all; a step of 7 gives
            // 206 items, the last at +1442.
            while (elapsedMinutes < TimeSpan.FromDays(1).TotalMinutes)
            {
                elapsedMinutes += rescheduleInterval;

                // Each item recurs daily on all days, so the set of start times spread over the
                // first day repeats every day.
                var itm = new ScheduleItem
                              {
                                  Reoccurence = ReoccurencePattern.Daily,
                                  StartTime = top.AddMinutes(elapsedMinutes),
                                  Span = span,
                                  Days =
                                      DaysOfWeek.All
                              };

                // Nothing is saved here; Install passes the job to UpdateJob afterwards.
                job.ScheduleItems.Add(itm);
            }
        }

        /// <summary>
        /// Returns the stored job when the scheduler has one. Otherwise it builds a new Job with
        /// the given id and task type, which nothing here saves; Install passes it to UpdateJob
        /// later.
        /// </summary>
        private Job LoadOrInsertJob(Guid jobId, Guid taskTypeId)
        {
            Job job = _scheduler.GetJobById(jobId);

            // Single throws when no task type, or more than one, has taskTypeId; inside Install
            // that exception lands in the catch and skips the remaining jobs. An existing job
            // keeps its stored task type and is not checked against taskTypeId.
            if (job == null)
                job = new Job
                          {
                              TaskType =
                                  Database.SchedulerDatabase.TaskTypes.Where(
                                      tt => tt.Id == taskTypeId).Single(),
                              JobId = jobId
                          };

            return job;
        }

        /// <summary>
        /// Build job native properties.
        /// </summary>
        private void BuildJobNativeProperties(Job job)
        {
            // The as cast yields null when the created job does not offer default properties, and
            // then the job's properties are left unchanged.
            var serverExecutableJob = _serverJobFactory.CreateServerExecutableJob(job) as IDefaultTaskPropertiesProvider;

            if (serverExecutableJob != null)
            {
                foreach (var property in serverExecutableJob.GetDefaultProperties())
                {
                    // search for missing properties
                    NativeProperty j;
                    {
                        // SingleOrDefault throws if two stored properties share this path, and
                        // that exception reaches Install's catch.
                        j = job.NativeProperties.Where(p => p.PropertyPath == property.PropertyPath).
                            SingleOrDefault();
                    }
                    
                    // Whether found or just added, the property's value is then overwritten with
                    // the default, so a value stored for a default path is reset on each Install;
                    // paths with no default are left alone.
                    if (j == null)
                    {
                        // A new property gets a fresh Guid and a reference back to the job, and is
                        // added to the job's collection so adapters and later lookups see it.
                        j = new NativeProperty
                                {
                                    PropertyPath = property.PropertyPath,
                                    Job = job,
                                    PropertyId = Guid.NewGuid()
                                };
                        job.NativeProperties.Add(j);
                    }

                    // always update value
                    j.PropertyValue = property.PropertyValue;
                }
            }

            // Logged once per call, after a single job's properties are built, not once at the end
            // of Install.
            _log.Debug("Jobs successufully installed.");
        }
    }
}
