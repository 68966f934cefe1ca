/*
 * Declares the calls a Zalrivo engine connection point accepts: login and help requests, reports
 * about computers, sessions and providers, queries for task definitions and for global and
 * provider properties, and confirmations of task and scan commands. Every method returns void and
 * takes an IOperationContext as its first parameter. Most methods identify the machine by a
 * computer Guid, but the last six confirmations carry only a task Guid or a provider name.
 */
using System;
using System.Net;
using Velraren.Zalrivo.Management.Iface;

namespace Velraren.Zalrivo.Service.Iface {
    [VelrarenServiceContract(ContractVersion = 1)]
    public interface IContextZalrivoEngineConnectionPoint {
        void Help(IOperationContext context, string computerName, Guid computerGuid, IPEndPoint responseEndPoint);
        void LoginRequest(IOperationContext context, string computerName, Guid computerGUID, int version, string productCode);
        /// <summary>
        /// The whole status is passed as positional parameters, many of them adjacent ints and
        /// DateTimes, so a caller that swaps two of them still compiles; callers and
        /// implementations must keep this exact order.
        /// </summary>
        void ReportMainStatus(IOperationContext context, Guid computerGUID, int mainStatus, int urgentNotifs, int warningNotifs, int noticeNotifs, int expStatus, int licType, int trialPeriodLength, int licExpDays, DateTime licExpire, int currDefsVer, DateTime currDefsTime, long currNumOfDefs, int currProgVer, int latestDefsVer, int latestProgVer, DateTime lastUpdateCheck, string incompatProductList, string modifiedFileList);
        void QueryTasksDefinition(IOperationContext context, Guid computerGUID);
        void QueryGlobalProperties(IOperationContext context, Guid computerGUID);
        void QueryProviderProperties(IOperationContext context, Guid computerGUID, string providerName);
        /// <summary>
        /// Carries an installation Guid as well as the computer Guid, and the same int sessionId
        /// that ReportSessionResult takes.
        /// </summary>
        void ReportSessionStatus(IOperationContext context, Guid computerGUID, Guid installationGuid, int sessionId, int type, Guid taskGUID, long testedFiles, long testedFolders, long testedData, long infectedFiles, DateTime tStarted, long runTime, int status, long error, long percent, string lastScanned, DateTime tCallTime);
        void ReportSessionResult(IOperationContext context, Guid computerGUID, int sessionId, DateTime pfTime, string path, string virus, long type, long error, long flags, long virusFlags);
        void ReportProviderStatus(IOperationContext context, Guid computerGUID, string providerName, int status, string lastScan, string lastInf, int numOfScanned, int numOfInfected);
        /// <summary>
        /// Takes the same trailing fields as ReportSessionResult, but is keyed by provider name
        /// instead of by session id.
        /// </summary>
        void ReportProviderResult(IOperationContext context, Guid computerGUID, string providerName, DateTime pfTime, string path, string virus, long type, long error, long flags, long virusFlags);
        void TaskCreateConfirm(IOperationContext context, Guid computerGUID, Guid taskGuid);
        void TaskDeleteConfirm(IOperationContext context, Guid computerGUID, Guid taskGuid);
        void ReportOSVersion(IOperationContext context, Guid computerGUID, int majorVersion, int minorVersion, int buildNumber, int platformId, string csdVersion, int servicePackMajor, int servicePackMinor, int suiteMask, int productType);
        void NotifyProviderStatusHistory(IOperationContext context, DateTime start, int type, Guid computerGUID, string providerName, int numOfScanned, int numOfInfected);
        /// <summary>
        /// Replaces the start time and the scanned and infected counts of
        /// NotifyProviderStatusHistory with a single data string.
        /// </summary>
        void NotifyProviderStatusHistory2(IOperationContext context, int type, Guid computerGUID, string providerName, string data);
        void ScanStartConfirmation(IOperationContext context, Guid taskGuid);
        void StopScanConfirmation(IOperationContext context, Guid taskGUID);
        void PauseScanConfirmation(IOperationContext context, Guid taskGUID);
        void ResumeScanConfirmation(IOperationContext context, Guid taskGUID);
        void ProviderStartConfirmation(IOperationContext context, string providerName);
        void ProviderStopConfirmation(IOperationContext context, string providerName);
    }
}
