namespace Velraren.Net.Console.ZalrivoServiceConnectionPoint {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ZalrivoConnectionPointServerClient : System.ServiceModel.DuplexClientBase<IZalrivoConnectionPointServer>, IZalrivoConnectionPointServer {
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginRequestLicenceDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndRequestLicenceDelegate;
        
        private System.Threading.SendOrPostCallback onRequestLicenceCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginUploadLicenceDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndUploadLicenceDelegate;
        
        private System.Threading.SendOrPostCallback onUploadLicenceCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginGetLicenseInfoDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndGetLicenseInfoDelegate;
        
        private System.Threading.SendOrPostCallback onGetLicenseInfoCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginGetReportFilesDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndGetReportFilesDelegate;
        
        private System.Threading.SendOrPostCallback onGetReportFilesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginCatalogSubscribeNodeGroupChangedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndCatalogSubscribeNodeGroupChangedDelegate;
        
        private System.Threading.SendOrPostCallback onCatalogSubscribeNodeGroupChangedCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginGetNetworkGroupsDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndGetNetworkGroupsDelegate;
        
        private System.Threading.SendOrPostCallback onGetNetworkGroupsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginCatalogGetNodesDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndCatalogGetNodesDelegate;
        
        private System.Threading.SendOrPostCallback onCatalogGetNodesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginGetAllSystemMessagesDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndGetAllSystemMessagesDelegate;
        
        private System.Threading.SendOrPostCallback onGetAllSystemMessagesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginGetAllSystemMessageExtDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndGetAllSystemMessageExtDelegate;
        
        private System.Threading.SendOrPostCallback onGetAllSystemMessageExtCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginGetUnreadSystemMessagesDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndGetUnreadSystemMessagesDelegate;
        
        private System.Threading.SendOrPostCallback onGetUnreadSystemMessagesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginMarkSystemMessageAsReadDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndMarkSystemMessageAsReadDelegate;
        
        private System.Threading.SendOrPostCallback onMarkSystemMessageAsReadCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginSubscribeSystemMessagesChangedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndSubscribeSystemMessagesChangedDelegate;
        
        private System.Threading.SendOrPostCallback onSubscribeSystemMessagesChangedCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginRunJobDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndRunJobDelegate;
        
        private System.Threading.SendOrPostCallback onRunJobCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginStopJobDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndStopJobDelegate;
        
        private System.Threading.SendOrPostCallback onStopJobCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginGetJobSessionsHistoryDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndGetJobSessionsHistoryDelegate;
        
        private System.Threading.SendOrPostCallback onGetJobSessionsHistoryCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginGetNodeSessionsByJobSessionIdDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndGetNodeSessionsByJobSessionIdDelegate;
        
        private System.Threading.SendOrPostCallback onGetNodeSessionsByJobSessionIdCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginGetZalrivoProductInfoDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndGetZalrivoProductInfoDelegate;
        
        private System.Threading.SendOrPostCallback onGetZalrivoProductInfoCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginGetLogFilesDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndGetLogFilesDelegate;
        
        private System.Threading.SendOrPostCallback onGetLogFilesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginPackLogFilesDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndPackLogFilesDelegate;
        
        private System.Threading.SendOrPostCallback onPackLogFilesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginUpdateNodesDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndUpdateNodesDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateNodesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginRemoveNodesDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndRemoveNodesDelegate;
        
        private System.Threading.SendOrPostCallback onRemoveNodesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginGetSystemMessageSourcesDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndGetSystemMessageSourcesDelegate;
        
        private System.Threading.SendOrPostCallback onGetSystemMessageSourcesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginLoginDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndLoginDelegate;
        
        private System.Threading.SendOrPostCallback onLoginCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginGetLocalizedEnumDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndGetLocalizedEnumDelegate;
        
        private System.Threading.SendOrPostCallback onGetLocalizedEnumCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginDashboardSubscribeSystemStatusChangedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndDashboardSubscribeSystemStatusChangedDelegate;
        
        private System.Threading.SendOrPostCallback onDashboardSubscribeSystemStatusChangedCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginCatalogUpdateNodeDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndCatalogUpdateNodeDelegate;
        
        private System.Threading.SendOrPostCallback onCatalogUpdateNodeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginCatalogUpdateNodeGroupDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndCatalogUpdateNodeGroupDelegate;
        
        private System.Threading.SendOrPostCallback onCatalogUpdateNodeGroupCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginCatalogSubscribeNodeChangedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndCatalogSubscribeNodeChangedDelegate;
        
        private System.Threading.SendOrPostCallback onCatalogSubscribeNodeChangedCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginCatalogGetNodeGroupsDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndCatalogGetNodeGroupsDelegate;
        
        private System.Threading.SendOrPostCallback onCatalogGetNodeGroupsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginGetShieldsDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndGetShieldsDelegate;
        
        private System.Threading.SendOrPostCallback onGetShieldsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginGetOperatingSystemsDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndGetOperatingSystemsDelegate;
        
        private System.Threading.SendOrPostCallback onGetOperatingSystemsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginSchedulerSaveJobDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndSchedulerSaveJobDelegate;
        
        private System.Threading.SendOrPostCallback onSchedulerSaveJobCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginSchedulerDeleteJobDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndSchedulerDeleteJobDelegate;
        
        private System.Threading.SendOrPostCallback onSchedulerDeleteJobCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginSchedulerSubscribeJobsChangedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndSchedulerSubscribeJobsChangedDelegate;
        
        private System.Threading.SendOrPostCallback onSchedulerSubscribeJobsChangedCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginSchedulerGetJobTypeFamiliesDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndSchedulerGetJobTypeFamiliesDelegate;
        
        private System.Threading.SendOrPostCallback onSchedulerGetJobTypeFamiliesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginSchedulerGetJobTypesDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndSchedulerGetJobTypesDelegate;
        
        private System.Threading.SendOrPostCallback onSchedulerGetJobTypesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginAdminConfigurationGetClassesDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndAdminConfigurationGetClassesDelegate;
        
        private System.Threading.SendOrPostCallback onAdminConfigurationGetClassesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginAdminConfigurationGetClassDataDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndAdminConfigurationGetClassDataDelegate;
        
        private System.Threading.SendOrPostCallback onAdminConfigurationGetClassDataCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginAdminSaveConfigurationDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndAdminSaveConfigurationDelegate;
        
        private System.Threading.SendOrPostCallback onAdminSaveConfigurationCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginAdminSubscribeMirrorInfoDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndAdminSubscribeMirrorInfoDelegate;
        
        private System.Threading.SendOrPostCallback onAdminSubscribeMirrorInfoCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginSchedulerGetAllJobTypesDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndSchedulerGetAllJobTypesDelegate;
        
        private System.Threading.SendOrPostCallback onSchedulerGetAllJobTypesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginGenerateReportDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndGenerateReportDelegate;
        
        private System.Threading.SendOrPostCallback onGenerateReportCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginGetReportsDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndGetReportsDelegate;
        
        private System.Threading.SendOrPostCallback onGetReportsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginCatalogDeleteNodeGroupDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndCatalogDeleteNodeGroupDelegate;
        
        private System.Threading.SendOrPostCallback onCatalogDeleteNodeGroupCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginCatalogDeleteNodeDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndCatalogDeleteNodeDelegate;
        
        private System.Threading.SendOrPostCallback onCatalogDeleteNodeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginActiveDirectoryGetDomainsDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndActiveDirectoryGetDomainsDelegate;
        
        private System.Threading.SendOrPostCallback onActiveDirectoryGetDomainsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginActiveDirectoryGetUsersDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndActiveDirectoryGetUsersDelegate;
        
        private System.Threading.SendOrPostCallback onActiveDirectoryGetUsersCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginGetUsersDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndGetUsersDelegate;
        
        private System.Threading.SendOrPostCallback onGetUsersCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginSaveUserDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndSaveUserDelegate;
        
        private System.Threading.SendOrPostCallback onSaveUserCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginDeleteUserDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndDeleteUserDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteUserCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginGetCurrentUserDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndGetCurrentUserDelegate;
        
        private System.Threading.SendOrPostCallback onGetCurrentUserCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginGetNodeByIdDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndGetNodeByIdDelegate;
        
        private System.Threading.SendOrPostCallback onGetNodeByIdCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginGetNodeGroupByIdDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndGetNodeGroupByIdDelegate;
        
        private System.Threading.SendOrPostCallback onGetNodeGroupByIdCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginSchedulerGetAllJobsDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndSchedulerGetAllJobsDelegate;
        
        private System.Threading.SendOrPostCallback onSchedulerGetAllJobsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginSchedulerGetJobByIdDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndSchedulerGetJobByIdDelegate;
        
        private System.Threading.SendOrPostCallback onSchedulerGetJobByIdCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginCatalogGetNodesWithOperatingSystemAndGroupDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndCatalogGetNodesWithOperatingSystemAndGroupDelegate;
        
        private System.Threading.SendOrPostCallback onCatalogGetNodesWithOperatingSystemAndGroupCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginGetScanResultsDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndGetScanResultsDelegate;
        
        private System.Threading.SendOrPostCallback onGetScanResultsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginGetProviderResultsDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndGetProviderResultsDelegate;
        
        private System.Threading.SendOrPostCallback onGetProviderResultsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginGetJobSessionsDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndGetJobSessionsDelegate;
        
        private System.Threading.SendOrPostCallback onGetJobSessionsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginGetLoginsDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndGetLoginsDelegate;
        
        private System.Threading.SendOrPostCallback onGetLoginsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginGetUserByIdDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndGetUserByIdDelegate;
        
        private System.Threading.SendOrPostCallback onGetUserByIdCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginGetHelpStepsDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndGetHelpStepsDelegate;
        
        private System.Threading.SendOrPostCallback onGetHelpStepsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginGetGranularitiesDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndGetGranularitiesDelegate;
        
        private System.Threading.SendOrPostCallback onGetGranularitiesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginGetProviderStatusesDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndGetProviderStatusesDelegate;
        
        private System.Threading.SendOrPostCallback onGetProviderStatusesCompletedDelegate;
        
        private bool useGeneratedCallback;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginOpenDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate onBeginCloseDelegate;
        
        private System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        // Backing fields of the events whose add and remove are written out (the Constructors,
        // CompletedEvents and ReceivedEventsAndLicenceOperations pieces); the Completed and
        // Received methods raise those events through them.
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> requestLicenceCompleted;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> uploadLicenceCompleted;
        
        private System.EventHandler<GetLicenseInfoCompletedEventArgs> getLicenseInfoCompleted;
        
        private System.EventHandler<GetReportFilesCompletedEventArgs> getReportFilesCompleted;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> catalogSubscribeNodeGroupChangedCompleted;
        
        private System.EventHandler<GetNetworkGroupsCompletedEventArgs> getNetworkGroupsCompleted;
        
        private System.EventHandler<CatalogGetNodesCompletedEventArgs> catalogGetNodesCompleted;
        
        private System.EventHandler<GetAllSystemMessagesCompletedEventArgs> getAllSystemMessagesCompleted;
        
        private System.EventHandler<GetAllSystemMessageExtCompletedEventArgs> getAllSystemMessageExtCompleted;
        
        private System.EventHandler<GetUnreadSystemMessagesCompletedEventArgs> getUnreadSystemMessagesCompleted;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> markSystemMessageAsReadCompleted;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> subscribeSystemMessagesChangedCompleted;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> runJobCompleted;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> stopJobCompleted;
        
        private System.EventHandler<GetJobSessionsHistoryCompletedEventArgs> getJobSessionsHistoryCompleted;
        
        private System.EventHandler<GetNodeSessionsByJobSessionIdCompletedEventArgs> getNodeSessionsByJobSessionIdCompleted;
        
        private System.EventHandler<GetZalrivoProductInfoCompletedEventArgs> getZalrivoProductInfoCompleted;
        
        private System.EventHandler<GetLogFilesCompletedEventArgs> getLogFilesCompleted;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> packLogFilesCompleted;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> updateNodesCompleted;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> removeNodesCompleted;
        
        private System.EventHandler<GetSystemMessageSourcesCompletedEventArgs> getSystemMessageSourcesCompleted;
        
        private System.EventHandler<LoginCompletedEventArgs> loginCompleted;
        
        private System.EventHandler<GetLocalizedEnumCompletedEventArgs> getLocalizedEnumCompleted;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> dashboardSubscribeSystemStatusChangedCompleted;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> catalogUpdateNodeCompleted;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> catalogUpdateNodeGroupCompleted;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> catalogSubscribeNodeChangedCompleted;
        
        private System.EventHandler<CatalogGetNodeGroupsCompletedEventArgs> catalogGetNodeGroupsCompleted;
        
        private System.EventHandler<GetShieldsCompletedEventArgs> getShieldsCompleted;
        
        private System.EventHandler<GetOperatingSystemsCompletedEventArgs> getOperatingSystemsCompleted;
        
        private System.EventHandler<SchedulerSaveJobCompletedEventArgs> schedulerSaveJobCompleted;
        
        private System.EventHandler<SchedulerDeleteJobCompletedEventArgs> schedulerDeleteJobCompleted;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> schedulerSubscribeJobsChangedCompleted;
        
        private System.EventHandler<SchedulerGetJobTypeFamiliesCompletedEventArgs> schedulerGetJobTypeFamiliesCompleted;
        
        private System.EventHandler<SchedulerGetJobTypesCompletedEventArgs> schedulerGetJobTypesCompleted;
        
        private System.EventHandler<AdminConfigurationGetClassesCompletedEventArgs> adminConfigurationGetClassesCompleted;
        
        private System.EventHandler<AdminConfigurationGetClassDataCompletedEventArgs> adminConfigurationGetClassDataCompleted;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> adminSaveConfigurationCompleted;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> adminSubscribeMirrorInfoCompleted;
        
        private System.EventHandler<SchedulerGetAllJobTypesCompletedEventArgs> schedulerGetAllJobTypesCompleted;
        
        private System.EventHandler<DashboardSystemStatusChangedReceivedEventArgs> dashboardSystemStatusChangedReceived;
        
        private System.EventHandler<VpsVersionsUpdateReceivedEventArgs> vpsVersionsUpdateReceived;
        
        private System.EventHandler<SchedulerJobChangedReceivedEventArgs> schedulerJobChangedReceived;
        
        private System.EventHandler<GenerateReportResponseReceivedEventArgs> generateReportResponseReceived;
        
        private System.EventHandler<ServerShutdownReceivedEventArgs> serverShutdownReceived;
        
        private System.EventHandler<RequestLicenceResponseReceivedEventArgs> requestLicenceResponseReceived;
        
        private System.EventHandler<CatalogNodesChangedReceivedEventArgs> catalogNodesChangedReceived;
        
        private System.EventHandler<CatalogNodeGroupChangedReceivedEventArgs> catalogNodeGroupChangedReceived;
        
        private System.EventHandler<MirrorInfoUpdateReceivedEventArgs> mirrorInfoUpdateReceived;
        
        private System.EventHandler<SystemMessageSentReceivedEventArgs> systemMessageSentReceived;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> openCompleted;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> closeCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> GenerateReportCompleted;
        
        public event System.EventHandler<GetReportsCompletedEventArgs> GetReportsCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CatalogDeleteNodeGroupCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CatalogDeleteNodeCompleted;
        
        public event System.EventHandler<ActiveDirectoryGetDomainsCompletedEventArgs> ActiveDirectoryGetDomainsCompleted;
        
        public event System.EventHandler<ActiveDirectoryGetUsersCompletedEventArgs> ActiveDirectoryGetUsersCompleted;
        
        public event System.EventHandler<GetUsersCompletedEventArgs> GetUsersCompleted;
        
        public event System.EventHandler<SaveUserCompletedEventArgs> SaveUserCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DeleteUserCompleted;
        
        public event System.EventHandler<GetCurrentUserCompletedEventArgs> GetCurrentUserCompleted;
        
        public event System.EventHandler<GetNodeByIdCompletedEventArgs> GetNodeByIdCompleted;
        
        public event System.EventHandler<GetNodeGroupByIdCompletedEventArgs> GetNodeGroupByIdCompleted;
        
        public event System.EventHandler<SchedulerGetAllJobsCompletedEventArgs> SchedulerGetAllJobsCompleted;
        
        public event System.EventHandler<SchedulerGetJobByIdCompletedEventArgs> SchedulerGetJobByIdCompleted;
        
        public event System.EventHandler<CatalogGetNodesWithOperatingSystemAndGroupCompletedEventArgs> CatalogGetNodesWithOperatingSystemAndGroupCompleted;
        
        public event System.EventHandler<GetScanResultsCompletedEventArgs> GetScanResultsCompleted;
        
        public event System.EventHandler<GetProviderResultsCompletedEventArgs> GetProviderResultsCompleted;
        
        public event System.EventHandler<GetJobSessionsCompletedEventArgs> GetJobSessionsCompleted;
        
        public event System.EventHandler<GetLoginsCompletedEventArgs> GetLoginsCompleted;
        
        public event System.EventHandler<GetUserByIdCompletedEventArgs> GetUserByIdCompleted;
        
        public event System.EventHandler<GetHelpStepsCompletedEventArgs> GetHelpStepsCompleted;
        
        public event System.EventHandler<GetGranularitiesCompletedEventArgs> GetGranularitiesCompleted;
        
        public event System.EventHandler<GetProviderStatusesCompletedEventArgs> GetProviderStatusesCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> Pong;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> LoggedOut;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SubscribeToLicenceThresholdNotificationsCompleted;
    }
}
