/*
 * A WCF contract for the management console covering nodes and groups, users and logins, scheduler
 * jobs, reports, system messages, the licence, configuration, log files and the setup wizard. Each
 * operation that takes a RemoteQuery returns one result set and hands a RemoteQueryResult back as
 * an out parameter, which WCF sends in the same reply. The Subscribe operations each take one bool
 * and return nothing. Only three operations are one-way; every other operation, even a void one,
 * waits for a reply.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Velraren.ExpressionBuilder.Expressions;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Model.Faults;
using Velraren.Zalrivo.NagScreens;

namespace Velraren.Zalrivo.Service.Iface
{
    /// <summary>
    /// Duplex contract that the management console calls and ZalrivoConnectionPoint implements.
    /// The contract name is the interface name, so each operation's action is
    /// "Silverlight/IZalrivoConnectionPointServer/" followed by the method name, as in the
    /// console's generated client. The callback channel needs a session, and each session gets
    /// its own ZalrivoConnectionPoint instance. The expression types that a RemoteQuery carries
    /// are known types of the whole contract.
    /// </summary>
    [ServiceContract(Namespace = "Silverlight", SessionMode = SessionMode.Required,
        CallbackContract = typeof(IZalrivoManagementConsole))]
    [ServiceKnownType(typeof(EditableConstantExpression))]
    [ServiceKnownType(typeof(EditableLambdaExpression))]
    [ServiceKnownType(typeof(EditableMemberExpression))]
    [ServiceKnownType(typeof(EditableListInitExpression))]
    [ServiceKnownType(typeof(EditableNewExpression))]
    [ServiceKnownType(typeof(EditableNewArrayExpression))]
    [ServiceKnownType(typeof(EditableTypeBinaryExpression))]
    [ServiceKnownType(typeof(EditableMemberInitExpression))]
    [ServiceKnownType(typeof(EditableInvocationExpression))]
    [ServiceKnownType(typeof(EditableBinaryExpression))]
    [ServiceKnownType(typeof(EditableParameterExpression))]
    [ServiceKnownType(typeof(EditableConditionalExpression))]
    [ServiceKnownType(typeof(EditableUnaryExpression))]
    [ServiceKnownType(typeof(EditableMethodCallExpression))]
    public interface IZalrivoConnectionPointServer
    {
        /// <summary>
        /// Node groups and nodes are read whole here; the Catalog update and delete operations
        /// below send the same Node and NodeGroup types back.
        /// </summary>
        [OperationContract]
        IEnumerable<NodeGroup> CatalogGetNodeGroups();

        [OperationContract]
        IEnumerable<Node> CatalogGetNodesWithOperatingSystemAndGroup();

        /// <summary>
        /// The console's generated contract sends no onlyManaged element, which then arrives as
        /// false.
        /// </summary>
        [OperationContract]
        IEnumerable<Node> CatalogGetNodes(bool onlyManaged);

        /// <summary>
        /// Scan and provider results share one pattern: the query goes in, and an array plus the
        /// out query result come back in one reply.
        /// </summary>
        [OperationContract]
        ScanResultDataItem[] GetScanResults(RemoteQuery remoteQuery, out RemoteQueryResult queryResult);

        [OperationContract]
        ProviderResultDataItem[] GetProviderResults(RemoteQuery remoteQuery, out RemoteQueryResult queryResult);

        /// <summary>
        /// This operation is paged by PagingInfo instead of a RemoteQuery, so it has no out query
        /// result; includeDetails is its only other switch.
        /// </summary>
        [OperationContract]
        JobSession[] GetJobSessions(PagingInfo pagingInfo, bool includeDetails);

        [OperationContract]
        ComputerAuditTrail[] GetComputerLogins(RemoteQuery remoteQuery, out RemoteQueryResult queryResult);

        [OperationContract]
        LoginAuditTrail[] GetUserLogins(RemoteQuery remoteQuery, out RemoteQueryResult queryResult);

        /// <summary>
        /// Success is reported only through the returned bool.
        /// </summary>
        [OperationContract]
        bool SaveUser(User user);

        [OperationContract]
        User GetUserById(Guid id);

        [OperationContract]
        void DeleteUser(User user);

        [OperationContract]
        User GetCurrentUser();

        [OperationContract]
        IEnumerable<string> AdminConfigurationGetClasses();

        [OperationContract]
        Dictionary<string, string> AdminConfigurationGetClassData(string configurationClass);

        /// <summary>
        /// The password arrives as a plain string argument of the call.
        /// </summary>
        [OperationContract]
        LoginInfo Login(string userName, string password);

        [OperationContract]
        IEnumerable<EnumLocalizationInfo> GetLocalizedEnum(string culture);

        /// <summary>
        /// These Subscribe operations are request-reply with no result, so the only confirmation a
        /// caller gets is a completed reply.
        /// </summary>
        [OperationContract]
        void DashboardSubscribeSystemStatusChanged(bool subscribe);

        [OperationContract]
        void CatalogSubscribeNodeChanged(bool subscribe);

        [OperationContract]
        void CatalogSubscribeNodeGroupChanged(bool subscribe);

        /// <summary>
        /// Deleting a job returns a bool, while CatalogDeleteNodeGroup and CatalogDeleteNode return
        /// nothing.
        /// </summary>
        [OperationContract]
        bool SchedulerDeleteJob(Job deletedJob);

        [OperationContract]
        void SchedulerSubscribeJobsChanged(bool subscribe);

        /// <summary>
        /// Configuration travels as string pairs under a class name, in the same shape that
        /// AdminConfigurationGetClasses and AdminConfigurationGetClassData give out.
        /// </summary>
        [OperationContract]
        void AdminSaveConfiguration(string configurationClass, Dictionary<string, string> configurationData);

        [OperationContract]
        void AdminSubscribeMirrorInfo(bool subscribe);

        /// <summary>
        /// Only this operation and CatalogUpdateNodeGroup declare ValidationFault, so only these
        /// two can hand the console that fault as a typed fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ValidationFault))]
        void CatalogUpdateNode(Node updatedNode);

        [OperationContract]
        Node GetNodeById(Guid id);

        [OperationContract]
        NodeGroup GetNodeGroupById(Guid id);

        [OperationContract]
        IEnumerable<Shield> GetShields();

        [OperationContract]
        IEnumerable<User> GetUsers();

        [OperationContract]
        IEnumerable<Model.OperatingSystem> GetOperatingSystems();

        [OperationContract]
        IEnumerable<Job> SchedulerGetAllJobs();

        [OperationContract]
        Job SchedulerGetJobById(Guid id);

        [OperationContract]
        bool SchedulerSaveJob(Job savedJob);

        [OperationContract]
        [FaultContract(typeof(ValidationFault))]
        void CatalogUpdateNodeGroup(NodeGroup updatedNodeGroup);

        /// <summary>
        /// One-way: the file comes back later through GenerateReportResponse on the callback
        /// contract.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void GenerateReport(string reportName, ReportFormat format, string languageCode);

        [OperationContract]
        IEnumerable<Report> GetReports();

        [OperationContract]
        IEnumerable<ReportFile> GetReportFiles();

        [OperationContract]
        IEnumerable<string> SchedulerGetJobTypeFamilies();

        [OperationContract]
        IEnumerable<TaskType> SchedulerGetJobTypes(string family);

        [OperationContract]
        IEnumerable<TaskType> SchedulerGetAllJobTypes();

        [OperationContract]
        void CatalogDeleteNodeGroup(NodeGroup nodeGroup);

        [OperationContract]
        void CatalogDeleteNode(Node node);

        /// <summary>
        /// Three ways to read system messages: all of them, a query with an out result, or the
        /// unread ones. Reading one is recorded by passing it back to MarkSystemMessageAsRead.
        /// </summary>
        [OperationContract]
        IEnumerable<SystemMessage> GetAllSystemMessages();

        [OperationContract]
        IEnumerable<SystemMessage> GetAllSystemMessageExt(RemoteQuery remoteQuery, out RemoteQueryResult remoteQueryResult);

        [OperationContract]
        IEnumerable<SystemMessage> GetUnreadSystemMessages();

        [OperationContract]
        void MarkSystemMessageAsRead(SystemMessage systemMessage);

        [OperationContract]
        void SubscribeSystemMessagesChanged(bool subscribe);

        [OperationContract]
        IEnumerable<string> ActiveDirectoryGetDomains();

        [OperationContract]
        IEnumerable<ADUserInfo> ActiveDirectoryGetUsers();

        [OperationContract]
        IEnumerable<HelpStep> GetHelpSteps(string helpClass);

        [OperationContract]
        IEnumerable<Granularity> GetGranularities();

        /// <summary>
        /// Both arguments are ids, one for a granularity of the kind GetGranularities lists and one
        /// for a shield of the kind GetShields lists.
        /// </summary>
        [OperationContract]
        IEnumerable<Model.DataAdapters.ProviderStatusData> GetProviderStatuses(Guid granularityId, Guid shieldId);

        /// <summary>
        /// One-way: the result comes back later through RequestLicenceResponse on the callback
        /// contract.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void RequestLicence();

        /// <summary>
        /// The licence file arrives as raw bytes, and a refusal can reach the console as the
        /// declared LicenseValidationFault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(LicenseValidationFault))]
        void UploadLicence(byte[] licenceFile);

        [OperationContract]
        LicenseInfo GetLicenseInfo();

        [OperationContract]
        IEnumerable<string> GetNetworkGroups();

        [OperationContract]
        void RunJob(Guid jobId);

        [OperationContract]
        void StopJob(Guid jobId);

        /// <summary>
        /// Job session history follows the RemoteQuery pattern; the nodes of one session are
        /// fetched separately by its id.
        /// </summary>
        [OperationContract]
        IEnumerable<JobSessionDataItem> GetJobSessionsHistory(RemoteQuery remoteQuery, out RemoteQueryResult remoteQueryResult);

        [OperationContract]
        IEnumerable<JobNodeSessionDataItem> GetNodeSessionsByJobSessionId(Guid jobSessionId);

        [OperationContract]
        ZalrivoProductInfo GetZalrivoProductInfo();

        [OperationContract]
        IEnumerable<LogFileInfo> GetLogFiles();

        /// <summary>
        /// The user is passed in as an argument, not taken from the session.
        /// </summary>
        [OperationContract]
        void PackLogFiles(IEnumerable<LogFileInfo> logFiles, User me);

        /// <summary>
        /// One-way: the file comes back later through GenerateTroubleshootingPackageResponse on the
        /// callback contract. A reply would have that callback's action as its default reply
        /// action, and a Mono client then takes the callback for the reply.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void GenerateTroubleshootingPackage();

        /// <summary>
        /// These are bulk forms of CatalogUpdateNode and CatalogDeleteNode; UpdateNodes declares no
        /// ValidationFault.
        /// </summary>
        [OperationContract]
        void UpdateNodes(IEnumerable<Node> nodes);

        [OperationContract]
        void RemoveNodes(IEnumerable<Node> nodes);

        [OperationContract]
        IEnumerable<string> GetSystemMessageSources();

        [OperationContract]
        TaskType GetJobTypeById(Guid id);

        [OperationContract]
        WizardContext GetWizardContext();

        /// <summary>
        /// This takes a WizardContext, the type that GetWizardContext returns.
        /// </summary>
        [OperationContract]
        void PerformWizardSetup(WizardContext wizardContext);

        [OperationContract]
        NagScreenRequest GetNagScreenRequest(bool forceReturnRequest);

        [OperationContract]
        string GetSystemCultureName();

        /// <summary>
        /// This returns ZalrivoProductInfo, the same type that GetZalrivoProductInfo returns.
        /// </summary>
        [OperationContract]
        ZalrivoProductInfo CheckForUpdates();

        [OperationContract]
        IEnumerable<Model.VelrarenComponent> GetAvailableVelrarenComponents();

        [OperationContract]
        IEnumerable<Model.VelrarenComponent> GetExcludedVelrarenComponents();

        /// <summary>
        /// The excluded components are saved as the same VelrarenComponent type that both getters
        /// above return.
        /// </summary>
        [OperationContract]
        void SaveExcludedVelrarenComponents(IEnumerable<Model.VelrarenComponent> excludedComponents);

        /// <summary>
        /// The logo goes up whole in one message and is read back through GetCurrentCustomLogo.
        /// </summary>
        [OperationContract]
        void UploadCustomLogo(CustomLogo customLogo);

        [OperationContract]
        CustomLogo GetCurrentCustomLogo();

        [OperationContract]
        IEnumerable<NodeLoginRequest> GetPendingNodeLoginRequests();

        /// <summary>
        /// Accepted and declined requests come in one call with a single node group id for the
        /// whole call, not one per accepted request.
        /// </summary>
        [OperationContract]
        void ResolvePendingNodeLoginRequests(IEnumerable<NodeLoginRequest> acceptedRequests, IEnumerable<NodeLoginRequest> declinedRequests, Guid acceptedNodeGroupId);

        [OperationContract]
        void SubscribeNodeLoginRequestsUpdated(bool subscribe);

        [OperationContract]
        IEnumerable<NetworkInterfaceInfo> GetNetworkAdapters();
    }
}
