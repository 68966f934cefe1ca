/*
 * Exposes the server to a management console over WCF, with one instance per session. The instance
 * registers the console's callback channel with an IServerCore, keeps the session id the core
 * returns, and forwards nearly every console call to the core, most of them with that id. State is
 * held per instance: the session id, the logged user and the availability flag that Login sets. A
 * console must log in successfully before the gated calls work, because each of them runs
 * CheckPermissions first and throws SecurityException instead of reaching the core. When the
 * session's instance context closes, the registration is removed from the core.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Security;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Channels;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.NagScreens;
using Velraren.Zalrivo.Util;
using Velraren.Zalrivo.Util.Exceptions;
using IZalrivoManagementConsole = Velraren.Zalrivo.Service.Iface.IZalrivoManagementConsole;
using IZalrivoConnectionPointServer = Velraren.Zalrivo.Service.Iface.IZalrivoConnectionPointServer;
using log4net;

namespace Velraren.Zalrivo.Service.Core {
    /// <summary>
    /// PerSession gives each client session its own instance, so _user and _available describe one
    /// console's login and are never shared between consoles.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession)]
    [ExceptionShieldingBehavior]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class ZalrivoConnectionPoint : IZalrivoConnectionPointServer {
        /// <summary>
        /// One logger, named after this type, is shared by all instances.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// The single message for every rejected call, so a caller cannot tell which condition
        /// failed.
        /// </summary>
        private const string ServerNotAvailable = "Server not available.";
        /// <summary>
        /// The key the core uses to find this console. It stays null when the instance is built
        /// outside a WCF call and no test client is given.
        /// </summary>
        private readonly string _sessionId;
        private readonly IServerCore _serverCore;
        private User _user;
        /// <summary>
        /// Starts false, so every gated call fails until Login reports success.
        /// </summary>
        private bool _available;

        /// <summary>
        /// Test constructor.
        /// </summary>
        /// <param name="client">zalrivo management console</param>
        /// <param name="core">core to use with this connection point</param>
        internal ZalrivoConnectionPoint(IZalrivoManagementConsole client, IServerCore core)
            : this(core) {

            // The chained constructor has already run. If it found an operation context it
            // registered the callback channel, and a second client passed here is rejected.
            if (_sessionId != null && client != null) {
                throw new ArgumentException("Unexpected parameters encountered in a testing ctor");
            }

            _log.Debug("Creating TESTING Zalrivo Connection Point");
            // Outside WCF the chained constructor left _sessionId null, so the test client becomes
            // the registered console; the readonly field may still be assigned here because this
            // is a constructor.
            _sessionId = _serverCore.RegisterClient(client);
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ZalrivoConnectionPoint() : this(ServerCore.Instance) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ZalrivoConnectionPoint"/> class.
        /// </summary>
        private ZalrivoConnectionPoint(IServerCore core) {
            // Core must be non-null.
            if (core == null) {
                // Checked first, so no event handler or registration is made for a missing core.
                throw new ArgumentNullException("core", "Core must be a valid IServerCore instance");
            }

            _serverCore = core;
            // OperationContext.Current is null when the object is created outside a service call,
            // such as from a test; then no channel is registered and the else branch only logs.
            var currentContext = OperationContext.Current;

            // WCF service session is established.
            if (currentContext != null) {
                // This works only on a duplex contract; the returned proxy is what the core holds
                // to push notifications to this console.
                var client = currentContext.GetCallbackChannel<IZalrivoManagementConsole>();
                // The handler only writes a debug log line.
                currentContext.OperationCompleted += OperationCompleted;
                // When the session closes, it is unregistered so the core stops sending
                // callbacks to a closed console.
                currentContext.InstanceContext.Closing += ClosingChannel;

                if (client == null) {
                    _log.Error("Can't create connection point for a null client.");
                    throw new ArgumentException("OperationContext.client is null");
                }

                _log.Debug("Creating main ZALRIVO connection point.");

                // Registering at construction means the session id exists before the console's
                // first call, including Login.
                _sessionId = _serverCore.RegisterClient(client);
            } else {
                _log.Warn("No operation context, client not registered.");
            }
        }

        /// <summary>
        /// Runs when WCF closes the session's instance context. Any exception from the core is
        /// logged and swallowed so it does not escape into the closing sequence.
        /// </summary>
        private void ClosingChannel(object sender, EventArgs e) {
            try {
                _log.Info("Closing channel!");
                _serverCore.UnregisterClient(_sessionId);
            } catch (Exception ex) {
                _log.Error("Error while closing a channel!", ex);
            }
        }

        /// <summary>
        /// Called after operations on the context that created this instance; it does nothing
        /// beyond logging.
        /// </summary>
        private void OperationCompleted(object sender, EventArgs e) {
            _log.Debug("Operation completed!");
        }

        #region IZalrivoConnectionPointServer Members

        /// <summary>
        /// Each member that starts with CheckPermissions follows one pattern: check first, then
        /// forward to the core with the same arguments, adding _sessionId where the core method
        /// takes it, and return the core's result directly.
        /// </summary>
        public IEnumerable<NodeGroup> CatalogGetNodeGroups() {
            CheckPermissions();
            return _serverCore.CatalogGetNodeGroups(_sessionId);
        }

        public IEnumerable<Node> CatalogGetNodesWithOperatingSystemAndGroup() {
            CheckPermissions();
            return _serverCore.CatalogGetNodesWithOperatingSystemAndGroups(_sessionId);
        }

        public IEnumerable<Node> CatalogGetNodes(bool onlyManaged) {
            CheckPermissions();
            return _serverCore.CatalogGetNodes(_sessionId, onlyManaged);
        }

        /// <summary>
        /// The core fills queryResult. No session id is passed, so this class does not tie the
        /// query to the caller's session.
        /// </summary>
        public ScanResultDataItem[] GetScanResults(RemoteQuery remoteQuery, out RemoteQueryResult queryResult) {
            CheckPermissions();
            return _serverCore.GetScanResults(remoteQuery, out queryResult);
        }

        public ProviderResultDataItem[] GetProviderResults(RemoteQuery remoteQuery, out RemoteQueryResult queryResult) {
            CheckPermissions();
            return _serverCore.GetProviderResults(remoteQuery, out queryResult);
        }

        /// <summary>
        /// pagingInfo and includeDetails pass straight through, so paging is applied by the core.
        /// </summary>
        public JobSession[] GetJobSessions(PagingInfo pagingInfo, bool includeDetails) {
            CheckPermissions();
            return _serverCore.GetJobSessions(_sessionId, pagingInfo, includeDetails);
        }

        public ComputerAuditTrail[] GetComputerLogins(RemoteQuery remoteQuery, out RemoteQueryResult queryResult) {
            CheckPermissions();
            return _serverCore.GetComputerLogins(_sessionId, remoteQuery, out queryResult);
        }

        public LoginAuditTrail[] GetUserLogins(RemoteQuery remoteQuery, out RemoteQueryResult queryResult) {
            CheckPermissions();
            return _serverCore.GetUserLogins(_sessionId, remoteQuery, out queryResult);
        }

        /// <summary>
        /// The core's bool result is returned as is.
        /// </summary>
        public bool SaveUser(User user) {
            CheckPermissions();
            return _serverCore.SaveUser(_sessionId, user);
        }

        /// <summary>
        /// The lookup goes by id alone, without the session id.
        /// </summary>
        public User GetUserById(Guid id) {
            CheckPermissions();
            return _serverCore.GetUserById(id);
        }

        public void DeleteUser(User user) {
            CheckPermissions();
            _serverCore.DeleteUser(_sessionId, user);

        }


        /// <summary>
        /// Answers from the user cached by the last Login, without asking the core. After a failed
        /// attempt it holds whatever LoggedUser that attempt returned.
        /// </summary>
        public User GetCurrentUser() {
            CheckPermissions();
            return _user;
        }

        public IEnumerable<string> AdminConfigurationGetClasses() {
            CheckPermissions();
            return _serverCore.AdminConfigurationGetClasses(_sessionId);
        }

        public Dictionary<string, string> AdminConfigurationGetClassData(string configurationClass) {
            CheckPermissions();
            // The class name is logged as given; a null name logs only " config class requested",
            // since concatenating null yields an empty string.
            _log.Debug(configurationClass + " config class requested");
            return _serverCore.AdminConfigurationGetClassData(_sessionId, configurationClass);
        }

        private void CheckPermissions() {
            // _available turns true only after a successful Login on this instance. Until then,
            // every call that goes through here fails with the same generic message, so the
            // response does not reveal whether the session exists or the login failed. A transport
            // without security carries no identity to check.
            var security = OperationContext.Current.IncomingMessageProperties.Security;
            // Either condition rejects the call: no successful login yet, or a secured message
            // whose primary identity is not authenticated. For example, if _available is true but
            // a secured binding delivers an anonymous identity, IsAuthenticated is false and the
            // call throws. When Security is null, the login flag alone decides.
            if (!_available || (security != null && !security.ServiceSecurityContext.PrimaryIdentity.IsAuthenticated))
                throw new SecurityException(ServerNotAvailable);
        }

        /// <summary>
        /// Performs login into server. Returns info about the login attempt and the logged user.
        /// </summary>
        public LoginInfo Login(String userName, String password) {
            // This placeholder is passed to the core when the remote endpoint cannot be read.
            String hostIp = "unknown host";

            // Each link is tested in turn, so a missing context, property bag or endpoint property
            // leaves the placeholder in place instead of throwing.
            if (OperationContext.Current != null
                && OperationContext.Current.IncomingMessageProperties != null
                && OperationContext.Current.IncomingMessageProperties.ContainsKey("System.ServiceModel.Channels.RemoteEndpointMessageProperty")) {

                var endpoint = (RemoteEndpointMessageProperty) OperationContext.Current.IncomingMessageProperties[
                    "System.ServiceModel.Channels.RemoteEndpointMessageProperty"];

                // Produces text of the form "<address>, port <port>", which the core receives as
                // the host of this login attempt.
                hostIp = endpoint.Address + ", port " + endpoint.Port;
            }

            // Login itself is not gated; it is the call that opens the gate.
            var info = _serverCore.Login(_sessionId, userName, password, hostIp);
            _user = info.LoggedUser;
            // Both fields are overwritten on every attempt, so a failed second Login closes the
            // gate again for this session even after an earlier success.
            _available = info.Success;
            return info;
        }

        /// <summary>
        /// Not gated, so a console can load localized enum text before logging in.
        /// </summary>
        public IEnumerable<EnumLocalizationInfo> GetLocalizedEnum(string culture) {
            return _serverCore.GetLocalizedEnum(_sessionId, culture);
        }

        /// <summary>
        /// The subscription toggles pass the session id, which lets the core match each
        /// subscription to the console registered under that id.
        /// </summary>
        public void DashboardSubscribeSystemStatusChanged(bool subscribe) {
            CheckPermissions();
            _serverCore.DashboardSubscribeSystemStatusChanged(_sessionId, subscribe);
        }

        public void CatalogSubscribeNodeChanged(bool subscribe) {
            CheckPermissions();
            _serverCore.CatalogSubscribeNodeChanged(_sessionId, subscribe);
        }

        public void CatalogSubscribeNodeGroupChanged(bool subscribe) {
            CheckPermissions();
            _serverCore.CatalogSubscribeNodeGroupChanged(_sessionId, subscribe);
        }

        public bool SchedulerDeleteJob(Job deletedJob) {
            CheckPermissions();
            return _serverCore.SchedulerDeleteJob(_sessionId, deletedJob);
        }

        public void SchedulerSubscribeJobsChanged(bool subscribe) {
            CheckPermissions();
            _serverCore.SchedulerSubscribeJobsChanged(_sessionId, subscribe);
        }

        public void AdminSaveConfiguration(string configurationClass, Dictionary<string, string> configurationData) {
            CheckPermissions();

            // The configuration class and its key-value data go to the core's SaveConfiguration as
            // given; this class neither reads nor validates the dictionary.
            _serverCore.SaveConfiguration(_sessionId, configurationClass, configurationData);
        }

        public void AdminSubscribeMirrorInfo(bool subscribe) {
            CheckPermissions();
            _serverCore.AdminSubscribeMirrorInfo(_sessionId, subscribe);
        }

        public void CatalogUpdateNode(Node updatedNode) {
            CheckPermissions();
            _serverCore.CatalogUpdateNode(_sessionId, updatedNode);
        }

        public Node GetNodeById(Guid id) {
            CheckPermissions();
            return _serverCore.GetNodeById(_sessionId, id);
        }

        public NodeGroup GetNodeGroupById(Guid id) {
            CheckPermissions();
            return _serverCore.GetNodeGroupById(_sessionId, id);
        }

        public IEnumerable<Shield> GetShields() {
            CheckPermissions();
            return _serverCore.GetShields(_sessionId);
        }

        public IEnumerable<User> GetUsers() {
            CheckPermissions();
            return _serverCore.GetUsers(_sessionId);
        }

        public IEnumerable<Model.OperatingSystem> GetOperatingSystems() {
            CheckPermissions();
            return _serverCore.GetOperatingSystems(_sessionId);
        }
        public IEnumerable<Job> SchedulerGetAllJobs() {
            CheckPermissions();
            return _serverCore.SchedulerGetAllJobs(_sessionId);
        }

        public Job SchedulerGetJobById(Guid id) {
            CheckPermissions();
            return _serverCore.SchedulerGetJobById(_sessionId, id);
        }

        public bool SchedulerSaveJob(Job savedJob) {
            CheckPermissions();
            return _serverCore.SchedulerSaveJob(_sessionId, savedJob);
        }

        public void CatalogUpdateNodeGroup(NodeGroup updatedNodeGroup) {
            CheckPermissions();
            _serverCore.CatalogUpdateNodeGroup(_sessionId, updatedNodeGroup);
        }

        public void GenerateReport(string reportName, ReportFormat format, string languageCode) {
            CheckPermissions();
            _serverCore.GenerateReport(_sessionId, reportName, format, languageCode);
        }

        public IEnumerable<Report> GetReports() {
            CheckPermissions();
            return _serverCore.GetReports(_sessionId);
        }

        public IEnumerable<ReportFile> GetReportFiles() {
            CheckPermissions();
            return _serverCore.GetReportFiles(_sessionId);
        }

        public IEnumerable<string> SchedulerGetJobTypeFamilies() {
            CheckPermissions();
            return _serverCore.SchedulerGetJobTypeFamilies(_sessionId);
        }

        public IEnumerable<TaskType> SchedulerGetJobTypes(string family) {
            CheckPermissions();
            return _serverCore.SchedulerGetJobTypes(_sessionId, family);
        }

        public IEnumerable<TaskType> SchedulerGetAllJobTypes() {
            CheckPermissions();
            return _serverCore.SchedulerGetAllJobTypes(_sessionId);
        }

        public void CatalogDeleteNodeGroup(NodeGroup nodeGroup) {
            CheckPermissions();
            _serverCore.CatalogDeleteNodeGroup(_sessionId, nodeGroup);
        }

        public void CatalogDeleteNode(Node node) {
            CheckPermissions();
            _serverCore.CatalogDeleteNode(_sessionId, node);
        }

        public IEnumerable<SystemMessage> GetAllSystemMessages() {
            CheckPermissions();
            return _serverCore.GetAllSystemMessages(_sessionId);
        }

        /// <summary>
        /// Forwards to the core's GetSystemMessages with the query only, and the core fills
        /// remoteQueryResult.
        /// </summary>
        public IEnumerable<SystemMessage> GetAllSystemMessageExt(RemoteQuery remoteQuery,
                                                                 out RemoteQueryResult remoteQueryResult) {
            CheckPermissions();
            return _serverCore.GetSystemMessages(remoteQuery, out remoteQueryResult);
        }

        public IEnumerable<SystemMessage> GetUnreadSystemMessages() {
            CheckPermissions();
            return _serverCore.GetUnreadSystemMessages(_sessionId);
        }

        public void MarkSystemMessageAsRead(SystemMessage systemMessage) {
            CheckPermissions();
            _serverCore.MarkSystemMessageAsRead(_sessionId, systemMessage);
        }

        public void SubscribeSystemMessagesChanged(bool subscribe) {
            CheckPermissions();
            _serverCore.SubscribeSystemMessagesChanged(_sessionId, subscribe);
        }

        public IEnumerable<string> ActiveDirectoryGetDomains() {
            CheckPermissions();
            return _serverCore.ActiveDirectoryGetDomains(_sessionId);
        }

        public IEnumerable<ADUserInfo> ActiveDirectoryGetUsers() {
            CheckPermissions();
            return _serverCore.ActiveDirectoryGetUsers(_sessionId);
        }

        public IEnumerable<HelpStep> GetHelpSteps(string helpClass) {
            CheckPermissions();
            return _serverCore.GetHelpSteps(_sessionId, helpClass);
        }

        public IEnumerable<Granularity> GetGranularities() {
            CheckPermissions();
            return _serverCore.GetGranularities(_sessionId);
        }

        public IEnumerable<Model.DataAdapters.ProviderStatusData> GetProviderStatuses(Guid granularityId, Guid shieldId) {
            CheckPermissions();
            return _serverCore.GetProviderStatuses(_sessionId, granularityId, shieldId);
        }

        public void RequestLicence() {
            CheckPermissions();
            _serverCore.RequestLicence(_sessionId);
        }

        /// <summary>
        /// The raw file bytes go to the core without the session id.
        /// </summary>
        public void UploadLicence(byte[] licenceFile) {
            CheckPermissions();
            _serverCore.UploadLicence(licenceFile);
        }

        public LicenseInfo GetLicenseInfo() {
            CheckPermissions();
            return _serverCore.GetLicenseInfo(_sessionId);
        }

        public IEnumerable<string> GetNetworkGroups() {
            CheckPermissions();
            return _serverCore.GetNetworkGroups(_sessionId);
        }

        /// <summary>
        /// RunJob and StopJob pass only the job id, not the session.
        /// </summary>
        public void RunJob(Guid jobId) {
            CheckPermissions();
            _serverCore.RunJob(jobId);
        }

        public void StopJob(Guid jobId) {
            CheckPermissions();
            _serverCore.StopJob(jobId);
        }

        /// <summary>
        /// The query goes to the core, which fills remoteQueryResult with the outcome of the
        /// history lookup.
        /// </summary>
        public IEnumerable<JobSessionDataItem> GetJobSessionsHistory(RemoteQuery remoteQuery, out RemoteQueryResult remoteQueryResult) {
            CheckPermissions();
            return _serverCore.GetJobSessionsHistory(remoteQuery, out remoteQueryResult);
        }

        public IEnumerable<JobNodeSessionDataItem> GetNodeSessionsByJobSessionId(Guid jobSessionId) {
            CheckPermissions();
            return _serverCore.GetNodeSessionsByJobSessionId(_sessionId, jobSessionId);
        }

        public ZalrivoProductInfo GetZalrivoProductInfo() {
            CheckPermissions();
            return _serverCore.GetZalrivoProductInfo(_sessionId);
        }

        public IEnumerable<LogFileInfo> GetLogFiles() {
            CheckPermissions();
            // Log files are listed through the core without a session id.
            return _serverCore.ListLogFiles();
        }

        public void PackLogFiles(IEnumerable<LogFileInfo> logFiles, User me) {
            CheckPermissions();
            // The core receives _user, the user cached by this session's Login.
            _serverCore.PackLogFiles(logFiles, _user);
        }

        public void GenerateTroubleshootingPackage() {
            CheckPermissions();
            _serverCore.GenerateTroubleshootingPackage(_sessionId);
        }

        public void UpdateNodes(IEnumerable<Node> nodes) {
            CheckPermissions();
            _serverCore.UpdateNodes(nodes);
        }

        public void RemoveNodes(IEnumerable<Node> nodes) {
            CheckPermissions();
            _serverCore.RemoveNodes(nodes);
        }

        public IEnumerable<string> GetSystemMessageSources() {
            CheckPermissions();
            return _serverCore.GetSystemMessageSources();
        }

        public TaskType GetJobTypeById(Guid id) {
            CheckPermissions();
            return _serverCore.GetJobTypeById(id);
        }

        public WizardContext GetWizardContext() {
            CheckPermissions();
            return _serverCore.GetWizardContext();
        }

        /// <summary>
        /// The wizard context supplied by the console is handed to the core to apply.
        /// </summary>
        public void PerformWizardSetup(WizardContext wizardContext) {
            CheckPermissions();
            _serverCore.PerformWizardSetup(wizardContext);
        }

        /// <summary>
        /// forceReturnRequest is passed through unchanged, and the core decides what it changes.
        /// </summary>
        public NagScreenRequest GetNagScreenRequest(bool forceReturnRequest) {
            CheckPermissions();
            return _serverCore.GetNagScreenRequest(forceReturnRequest);
        }

        public string GetSystemCultureName() {
            CheckPermissions();
            // Answered in this class from SystemCulture, without a call to the core.
            return SystemCulture.Value.Name;
        }

        public ZalrivoProductInfo CheckForUpdates() {
            CheckPermissions();
            return _serverCore.CheckForUpdates();
        }

        public IEnumerable<Model.VelrarenComponent> GetAvailableVelrarenComponents() {
            CheckPermissions();
            return _serverCore.GetAvailableVelrarenComponents();
        }

        public IEnumerable<Model.VelrarenComponent> GetExcludedVelrarenComponents() {
            CheckPermissions();
            return _serverCore.GetExcludedVelrarenComponents();
        }

        public void SaveExcludedVelrarenComponents(IEnumerable<Model.VelrarenComponent> excludedComponents) {
            CheckPermissions();
            _serverCore.SaveExcludedVelrarenComponents(excludedComponents);
        }

        public void UploadCustomLogo(CustomLogo customLogo) {
            CheckPermissions();
            _serverCore.UploadCustomLogo(customLogo);
        }

        public CustomLogo GetCurrentCustomLogo() {
            CheckPermissions();
            return _serverCore.GetCurrentCustomLogo();
        }

        public IEnumerable<NodeLoginRequest> GetPendingNodeLoginRequests() {
            CheckPermissions();
            // The pending list is read from the core's GetNodeLoginRequests, with no session id.
            return _serverCore.GetNodeLoginRequests();
        }

        /// <summary>
        /// Both request lists and the target group id go to the core in one call, which leaves
        /// acceptance, decline and group placement to the core.
        /// </summary>
        public void ResolvePendingNodeLoginRequests(IEnumerable<NodeLoginRequest> acceptedRequests, IEnumerable<NodeLoginRequest> declinedRequests, Guid acceptedNodeGroupId) {
            CheckPermissions();
            _serverCore.ResolvePendingNodeLoginRequests(acceptedRequests, declinedRequests, acceptedNodeGroupId);
        }

        public void SubscribeNodeLoginRequestsUpdated(bool subscribe) {
            CheckPermissions();
            _serverCore.SubscribeNodeLoginRequestsUpdated(_sessionId, subscribe);
        }

        /// <summary>
        /// The last gated call returns the core's list of network adapters, without a session id.
        /// </summary>
        public IEnumerable<NetworkInterfaceInfo> GetNetworkAdapters() {
            CheckPermissions();
            return _serverCore.GetNetworkAdapters();
        }

        #endregion
    }
}
