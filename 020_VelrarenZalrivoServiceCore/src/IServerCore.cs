/*
 * Contract for the server core object. It exposes the database, system monitor manager,
 * configuration tracker, messaging configuration and computer catalog, and many operations over
 * catalog nodes and groups, scheduler jobs, users, reports, licences, system messages, log files,
 * logos and the setup wizard. Most console-facing members take a session id string first.
 * Subscribe members take a bool. Query members hand back a RemoteQueryResult through an out
 * parameter alongside the items. Initialize receives the database, progress notifier,
 * authentication and licence provider, and Stop takes a progress notifier.
 */
using System;
using System.Collections.Generic;
using Velraren.Net.Util;
using Velraren.Zalrivo.ComputerCatalog.Iface;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Model.DataAdapters;
using Velraren.Zalrivo.NagScreens;
using Velraren.Zalrivo.Service.Database;
using Velraren.Zalrivo.Service.Iface;
using Velraren.Messaging;

namespace Velraren.Zalrivo.Service.Core
{
    public interface IServerCore
    {
        /// <summary>
        /// Database has a setter as well as a getter, and Initialize also receives a database, so
        /// an implementation can be given its database either way.
        /// </summary>
        IZalrivoDatabase Database { get; set; }
        ISystemMonitorManager SystemMonitorManager { get; }
        IConfigurationTracker ConfigurationTracker { get; }
        ZalrivoServerMessagingConfiguration ConfigurationServerClient { get; }
        IComputerCatalog ComputerCatalog { get; }
        ICollection<SystemStatusDataItem> GetSystemStatuses();
        VpsVersionDataItem[] Vvdi { get; }
        void Stop(IScmProgressNotify progressNotify);

        /// <summary>
        /// The subscribe flag turns this session's subscription on when true and off when false,
        /// the same pattern as the other Subscribe members.
        /// </summary>
        void DashboardSubscribeSystemStatusChanged(string consoleSessionId, bool subscribe);
        void SchedulerSubscribeJobsChanged(string consoleSessionId, bool subscribe);
        void SaveConfiguration(string consoleSessionId, string configurationGroupName, Dictionary<string, string> configurationData);
        IEnumerable<NodeGroup> CatalogGetNodeGroups(string consoleSessionId);
        IEnumerable<string> AdminConfigurationGetClasses(string consoleSessionId);
        Dictionary<string, string> AdminConfigurationGetClassData(string consoleSessionId, string configurationClass);
        IEnumerable<Velraren.Zalrivo.Model.OperatingSystem> GetOperatingSystems(string consoleSessionId);
        /// <summary>
        /// Returns the console channel for a session id; this is the same type that RegisterClient
        /// accepts.
        /// </summary>
        IZalrivoManagementConsole GetConsoleChannel(string consoleSessionId);
        /// <summary>
        /// Login takes a plain password string, whereas IAuth.IsValid works with a password hash.
        /// </summary>
        LoginInfo Login(string consoleSessionId, string userName, string password, string computerName);
        IEnumerable<EnumLocalizationInfo> GetLocalizedEnum(string consoleSessionId, string culture);
        IEnumerable<Shield> GetShields(string consoleSessionId);
        /// <summary>
        /// RegisterClient accepts a console object and returns a string, while UnregisterClient and
        /// most other members identify the caller by a session id string.
        /// </summary>
        string RegisterClient(IZalrivoManagementConsole console);
        void UnregisterClient(string consoleSessionId);
        void Initialize(IZalrivoDatabase database, IScmProgressNotify scmProgressNotify, IAuth auth, ILicenceProvider licenceProvider);
        void CatalogUpdateNodeGroup(string consoleSessionId, NodeGroup updatedNodeGroup);
        void CatalogUpdateNode(string consoleSessionId, Node updatedNode);
        void CatalogDeleteNodeGroup(string consoleSessionId, NodeGroup nodeGroup);
        void CatalogDeleteNode(string consoleSessionId, Node node);
        bool SchedulerSaveJob(string consoleSessionId, Job job);
        IEnumerable<string> SchedulerGetJobTypeFamilies(string consoleSessionId);
        IEnumerable<TaskType> SchedulerGetJobTypes(string consoleSessionId, string family);
        IEnumerable<TaskType> SchedulerGetAllJobTypes(string consoleSessionId);
        IEnumerable<Report> GetReports(string consoleSessionId);
        void GenerateReport(string consoleSessionId, string reportName, ReportFormat format, string languageCode);
        void SystemUserMessageRead(string consoleSessionId, SystemMessage message);
        IEnumerable<string> ActiveDirectoryGetDomains(string consoleSessionId);
        IEnumerable<ADUserInfo> ActiveDirectoryGetUsers(string consoleSessionId);
        IEnumerable<User> GetUsers(string consoleSessionId);
        bool SaveUser(string consoleSessionId, User user);
        void DeleteUser(string consoleSessionId, User user);
        Node GetNodeById(string sessionId, Guid id);
        NodeGroup GetNodeGroupById(string sessionId, Guid id);
        IEnumerable<Node> CatalogGetNodesWithOperatingSystemAndGroups(string sessionId);
        IEnumerable<Job> SchedulerGetAllJobs(string sessionId);
        Job SchedulerGetJobById(string sessionId, Guid id);
        /// <summary>
        /// GetProviderResults and GetScanResults take no session id, unlike GetComputerLogins and
        /// GetUserLogins, which take one next to the same RemoteQuery and out RemoteQueryResult
        /// pair.
        /// </summary>
        ProviderResultDataItem[] GetProviderResults(RemoteQuery remoteQuery, out RemoteQueryResult remoteQueryResult);
        ScanResultDataItem[] GetScanResults(RemoteQuery remoteQuery, out RemoteQueryResult queryResult);
        JobSession[] GetJobSessions(string sessionId, PagingInfo pagingInfo, bool includeDetails);
        ComputerAuditTrail[] GetComputerLogins(string sessionId, RemoteQuery remoteQuery, out RemoteQueryResult queryResult);
        LoginAuditTrail[] GetUserLogins(string sessionId, RemoteQuery remoteQuery, out RemoteQueryResult queryResult);
        bool SchedulerDeleteJob(string sessionId, Job deletedJob);
        /// <summary>
        /// GetUserById needs only the id and no session id, unlike GetUsers.
        /// </summary>
        User GetUserById(Guid id);
        IEnumerable<HelpStep> GetHelpSteps(string sessionId, string helpClass);
        ProviderStatusData[] GetProviderStatuses(string sessionId, Guid granularityId, Guid shieldId);
        Granularity[] GetGranularities(string sessionId);
        void CatalogSubscribeNodeChanged(string sessionId, bool subscribe);
        /// <summary>
        /// UploadLicence takes the raw licence file bytes and no session id, while GetLicenseInfo
        /// and RequestLicence each take one.
        /// </summary>
        void UploadLicence(byte[] licenceFile);
        LicenseInfo GetLicenseInfo(string sessionId);
        void RequestLicence(string sessionId);
        IEnumerable<ReportFile> GetReportFiles(string sessionId);
        void CatalogSubscribeNodeGroupChanged(string sessionId, bool subscribe);
        void AdminSubscribeMirrorInfo(string sessionId, bool subscribe);
        IEnumerable<string> GetNetworkGroups(string sessionId);
        IEnumerable<Node> CatalogGetNodes(string sessionId, bool onlyManaged);
        IEnumerable<SystemMessage> GetAllSystemMessages(string sessionId);
        IEnumerable<SystemMessage> GetSystemMessages(RemoteQuery query, out RemoteQueryResult queryResult);
        IEnumerable<SystemMessage> GetUnreadSystemMessages(string sessionId);
        void MarkSystemMessageAsRead(string sessionId, SystemMessage systemMessage);
        void SubscribeSystemMessagesChanged(string sessionId, bool subscribe);
        /// <summary>
        /// RunJob and StopJob address a job only by its id, with no session id.
        /// </summary>
        void RunJob(Guid jobId);
        void StopJob(Guid jobId);
        IEnumerable<JobSessionDataItem> GetJobSessionsHistory(RemoteQuery remoteQuery, out RemoteQueryResult remoteQueryResult);
        IEnumerable<JobNodeSessionDataItem> GetNodeSessionsByJobSessionId(string sessionId, Guid jobSessionId);
        ZalrivoProductInfo GetZalrivoProductInfo(string sessionId);
        void NodeGroupUpdateVps(string sessionId, Guid nodeGroupId);
        void NodeGroupUpdateProgramVersion(string sessionId, Guid nodeGroupId);
        IEnumerable<LogFileInfo> ListLogFiles();
        /// <summary>
        /// PackLogFiles takes entries of the same LogFileInfo type that ListLogFiles returns, plus
        /// the requesting User.
        /// </summary>
        void PackLogFiles(IEnumerable<LogFileInfo> logFiles, User me);
        /// <summary>
        /// UpdateNodes and RemoveNodes work on whole node collections and take no session id.
        /// </summary>
        void UpdateNodes(IEnumerable<Node> nodes);
        void RemoveNodes(IEnumerable<Node> nodes);
        IEnumerable<string> GetSystemMessageSources();
        TaskType GetJobTypeById(Guid id);
        /// <summary>
        /// GetWizardContext and PerformWizardSetup exchange the same WizardContext type, so a
        /// context can be read, filled in and passed back.
        /// </summary>
        WizardContext GetWizardContext();
        void PerformWizardSetup(WizardContext wizardContext);
        NagScreenRequest GetNagScreenRequest(bool forceReturnRequest);
        void GenerateTroubleshootingPackage(string sessionId);
        ZalrivoProductInfo CheckForUpdates();
        /// <summary>
        /// The excluded set is saved as one whole collection; GetExcludedVelrarenComponents reads
        /// it back, and GetAvailableVelrarenComponents lists the candidates.
        /// </summary>
        void SaveExcludedVelrarenComponents(IEnumerable<VelrarenComponent> excludedComponents);
        IEnumerable<VelrarenComponent> GetAvailableVelrarenComponents();
        IEnumerable<VelrarenComponent> GetExcludedVelrarenComponents();
        /// <summary>
        /// Custom logos pass through here as CustomLogo objects, unlike the byte-array pairs of
        /// ICustomLogoPersistor.
        /// </summary>
        void UploadCustomLogo(CustomLogo customLogo);
        CustomLogo GetCurrentCustomLogo();
        IEnumerable<NodeLoginRequest> GetNodeLoginRequests();
        /// <summary>
        /// Accepted and declined requests arrive as two separate collections, with one
        /// acceptedNodeGroupId for the accepted ones.
        /// </summary>
        void ResolvePendingNodeLoginRequests(IEnumerable<NodeLoginRequest> acceptedRequests, IEnumerable<NodeLoginRequest> declinedRequests, Guid acceptedNodeGroupId);
        void SubscribeNodeLoginRequestsUpdated(string sessionId, bool subscribe);
        IEnumerable<NetworkInterfaceInfo> GetNetworkAdapters();
    }
}
