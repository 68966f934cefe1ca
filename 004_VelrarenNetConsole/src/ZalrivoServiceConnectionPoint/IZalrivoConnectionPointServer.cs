namespace Velraren.Net.Console.ZalrivoServiceConnectionPoint {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="Silverlight", ConfigurationName="ZalrivoServiceConnectionPoint.IZalrivoConnectionPointServer", CallbackContract=typeof(IZalrivoConnectionPointServerCallback))]
    public interface IZalrivoConnectionPointServer {
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/RequestLicence")]
        System.IAsyncResult BeginRequestLicence(System.AsyncCallback callback, object asyncState);
        
        void EndRequestLicence(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/UploadLicence", ReplyAction="Silverlight/IZalrivoConnectionPointServer/UploadLicenceResponse")]
        System.IAsyncResult BeginUploadLicence(byte[] licenceFile, System.AsyncCallback callback, object asyncState);
        
        void EndUploadLicence(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/GetLicenseInfo", ReplyAction="Silverlight/IZalrivoConnectionPointServer/GetLicenseInfoResponse")]
        System.IAsyncResult BeginGetLicenseInfo(System.AsyncCallback callback, object asyncState);
        
        Velraren.Zalrivo.Model.LicenseInfo EndGetLicenseInfo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/GetReportFiles", ReplyAction="Silverlight/IZalrivoConnectionPointServer/GetReportFilesResponse")]
        System.IAsyncResult BeginGetReportFiles(System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.ReportFile> EndGetReportFiles(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/CatalogSubscribeNodeGroupChanged", ReplyAction="Silverlight/IZalrivoConnectionPointServer/CatalogSubscribeNodeGroupChangedResponse")]
        System.IAsyncResult BeginCatalogSubscribeNodeGroupChanged(bool subscribe, System.AsyncCallback callback, object asyncState);
        
        void EndCatalogSubscribeNodeGroupChanged(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/GetNetworkGroups", ReplyAction="Silverlight/IZalrivoConnectionPointServer/GetNetworkGroupsResponse")]
        System.IAsyncResult BeginGetNetworkGroups(System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<string> EndGetNetworkGroups(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/CatalogGetNodes", ReplyAction="Silverlight/IZalrivoConnectionPointServer/CatalogGetNodesResponse")]
        System.IAsyncResult BeginCatalogGetNodes(bool onlyManaged, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Node> EndCatalogGetNodes(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/GetAllSystemMessages", ReplyAction="Silverlight/IZalrivoConnectionPointServer/GetAllSystemMessagesResponse")]
        System.IAsyncResult BeginGetAllSystemMessages(System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.SystemMessage> EndGetAllSystemMessages(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/GetAllSystemMessageExt", ReplyAction="Silverlight/IZalrivoConnectionPointServer/GetAllSystemMessageExtResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableConditionalExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableBinaryExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableLambdaExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableMemberExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableListInitExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableNewExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableMethodCallExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableTypeBinaryExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableMemberInitExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableInvocationExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableNewArrayExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableParameterExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableConstantExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableUnaryExpression))]
        System.IAsyncResult BeginGetAllSystemMessageExt(Velraren.Zalrivo.Model.RemoteQuery remoteQuery, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.SystemMessage> EndGetAllSystemMessageExt(out Velraren.Zalrivo.Model.RemoteQueryResult remoteQueryResult, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/GetUnreadSystemMessages", ReplyAction="Silverlight/IZalrivoConnectionPointServer/GetUnreadSystemMessagesResponse")]
        System.IAsyncResult BeginGetUnreadSystemMessages(System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.SystemMessage> EndGetUnreadSystemMessages(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/MarkSystemMessageAsRead", ReplyAction="Silverlight/IZalrivoConnectionPointServer/MarkSystemMessageAsReadResponse")]
        System.IAsyncResult BeginMarkSystemMessageAsRead(Velraren.Zalrivo.Model.SystemMessage systemMessage, System.AsyncCallback callback, object asyncState);
        
        void EndMarkSystemMessageAsRead(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/SubscribeSystemMessagesChanged", ReplyAction="Silverlight/IZalrivoConnectionPointServer/SubscribeSystemMessagesChangedResponse")]
        System.IAsyncResult BeginSubscribeSystemMessagesChanged(bool subscribe, System.AsyncCallback callback, object asyncState);
        
        void EndSubscribeSystemMessagesChanged(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/RunJob", ReplyAction="Silverlight/IZalrivoConnectionPointServer/RunJobResponse")]
        System.IAsyncResult BeginRunJob(System.Guid jobId, System.AsyncCallback callback, object asyncState);
        
        void EndRunJob(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/StopJob", ReplyAction="Silverlight/IZalrivoConnectionPointServer/StopJobResponse")]
        System.IAsyncResult BeginStopJob(System.Guid jobId, System.AsyncCallback callback, object asyncState);
        
        void EndStopJob(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/GetJobSessionsHistory", ReplyAction="Silverlight/IZalrivoConnectionPointServer/GetJobSessionsHistoryResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableLambdaExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableMemberExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableListInitExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableNewExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableNewArrayExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableInvocationExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableBinaryExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableTypeBinaryExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableMemberInitExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableParameterExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableConstantExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableConditionalExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableUnaryExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableMethodCallExpression))]
        System.IAsyncResult BeginGetJobSessionsHistory(Velraren.Zalrivo.Model.RemoteQuery remoteQuery, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.JobSessionDataItem> EndGetJobSessionsHistory(out Velraren.Zalrivo.Model.RemoteQueryResult remoteQueryResult, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/GetNodeSessionsByJobSessionId", ReplyAction="Silverlight/IZalrivoConnectionPointServer/GetNodeSessionsByJobSessionIdResponse")]
        System.IAsyncResult BeginGetNodeSessionsByJobSessionId(System.Guid jobSessionId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.JobNodeSessionDataItem> EndGetNodeSessionsByJobSessionId(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/GetZalrivoProductInfo", ReplyAction="Silverlight/IZalrivoConnectionPointServer/GetZalrivoProductInfoResponse")]
        System.IAsyncResult BeginGetZalrivoProductInfo(System.AsyncCallback callback, object asyncState);
        
        Velraren.Zalrivo.Model.ZalrivoProductInfo EndGetZalrivoProductInfo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/GetLogFiles", ReplyAction="Silverlight/IZalrivoConnectionPointServer/GetLogFilesResponse")]
        System.IAsyncResult BeginGetLogFiles(System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.LogFileInfo> EndGetLogFiles(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/PackLogFiles", ReplyAction="Silverlight/IZalrivoConnectionPointServer/PackLogFilesResponse")]
        System.IAsyncResult BeginPackLogFiles(System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.LogFileInfo> logFiles, Velraren.Zalrivo.Model.User me, System.AsyncCallback callback, object asyncState);
        
        void EndPackLogFiles(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/UpdateNodes", ReplyAction="Silverlight/IZalrivoConnectionPointServer/UpdateNodesResponse")]
        System.IAsyncResult BeginUpdateNodes(System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Node> nodes, System.AsyncCallback callback, object asyncState);
        
        void EndUpdateNodes(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/RemoveNodes", ReplyAction="Silverlight/IZalrivoConnectionPointServer/RemoveNodesResponse")]
        System.IAsyncResult BeginRemoveNodes(System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Node> nodes, System.AsyncCallback callback, object asyncState);
        
        void EndRemoveNodes(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/GetSystemMessageSources", ReplyAction="Silverlight/IZalrivoConnectionPointServer/GetSystemMessageSourcesResponse")]
        System.IAsyncResult BeginGetSystemMessageSources(System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<string> EndGetSystemMessageSources(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/Login", ReplyAction="Silverlight/IZalrivoConnectionPointServer/LoginResponse")]
        System.IAsyncResult BeginLogin(string userName, string password, System.AsyncCallback callback, object asyncState);
        
        Velraren.Zalrivo.Model.LoginInfo EndLogin(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/GetLocalizedEnum", ReplyAction="Silverlight/IZalrivoConnectionPointServer/GetLocalizedEnumResponse")]
        System.IAsyncResult BeginGetLocalizedEnum(string culture, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.EnumLocalizationInfo> EndGetLocalizedEnum(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/DashboardSubscribeSystemStatusChanged", ReplyAction="Silverlight/IZalrivoConnectionPointServer/DashboardSubscribeSystemStatusChangedResponse")]
        System.IAsyncResult BeginDashboardSubscribeSystemStatusChanged(bool subscribe, System.AsyncCallback callback, object asyncState);
        
        void EndDashboardSubscribeSystemStatusChanged(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/CatalogUpdateNode", ReplyAction="Silverlight/IZalrivoConnectionPointServer/CatalogUpdateNodeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velraren.Zalrivo.Model.Faults.ValidationFault), Action="Silverlight/IZalrivoConnectionPointServer/CatalogUpdateNodeValidationFaultFault", Name="ValidationFault", Namespace="http://schemas.datacontract.org/2004/07/Velraren.Zalrivo.Model.Faults")]
        System.IAsyncResult BeginCatalogUpdateNode(Velraren.Zalrivo.Model.Node updatedNode, System.AsyncCallback callback, object asyncState);
        
        void EndCatalogUpdateNode(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/CatalogUpdateNodeGroup", ReplyAction="Silverlight/IZalrivoConnectionPointServer/CatalogUpdateNodeGroupResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Velraren.Zalrivo.Model.Faults.ValidationFault), Action="Silverlight/IZalrivoConnectionPointServer/CatalogUpdateNodeGroupValidationFaultFault", Name="ValidationFault", Namespace="http://schemas.datacontract.org/2004/07/Velraren.Zalrivo.Model.Faults")]
        System.IAsyncResult BeginCatalogUpdateNodeGroup(Velraren.Zalrivo.Model.NodeGroup updatedNodeGroup, System.AsyncCallback callback, object asyncState);
        
        void EndCatalogUpdateNodeGroup(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/CatalogSubscribeNodeChanged", ReplyAction="Silverlight/IZalrivoConnectionPointServer/CatalogSubscribeNodeChangedResponse")]
        System.IAsyncResult BeginCatalogSubscribeNodeChanged(bool subscribe, System.AsyncCallback callback, object asyncState);
        
        void EndCatalogSubscribeNodeChanged(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/CatalogGetNodeGroups", ReplyAction="Silverlight/IZalrivoConnectionPointServer/CatalogGetNodeGroupsResponse")]
        System.IAsyncResult BeginCatalogGetNodeGroups(System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.NodeGroup> EndCatalogGetNodeGroups(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/GetShields", ReplyAction="Silverlight/IZalrivoConnectionPointServer/GetShieldsResponse")]
        System.IAsyncResult BeginGetShields(System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Shield> EndGetShields(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/GetOperatingSystems", ReplyAction="Silverlight/IZalrivoConnectionPointServer/GetOperatingSystemsResponse")]
        System.IAsyncResult BeginGetOperatingSystems(System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.OperatingSystem> EndGetOperatingSystems(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/SchedulerSaveJob", ReplyAction="Silverlight/IZalrivoConnectionPointServer/SchedulerSaveJobResponse")]
        System.IAsyncResult BeginSchedulerSaveJob(Velraren.Zalrivo.Model.Job savedJob, System.AsyncCallback callback, object asyncState);
        
        bool EndSchedulerSaveJob(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/SchedulerDeleteJob", ReplyAction="Silverlight/IZalrivoConnectionPointServer/SchedulerDeleteJobResponse")]
        System.IAsyncResult BeginSchedulerDeleteJob(Velraren.Zalrivo.Model.Job deletedJob, System.AsyncCallback callback, object asyncState);
        
        bool EndSchedulerDeleteJob(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/SchedulerSubscribeJobsChanged", ReplyAction="Silverlight/IZalrivoConnectionPointServer/SchedulerSubscribeJobsChangedResponse")]
        System.IAsyncResult BeginSchedulerSubscribeJobsChanged(bool subscribe, System.AsyncCallback callback, object asyncState);
        
        void EndSchedulerSubscribeJobsChanged(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/SchedulerGetJobTypeFamilies", ReplyAction="Silverlight/IZalrivoConnectionPointServer/SchedulerGetJobTypeFamiliesResponse")]
        System.IAsyncResult BeginSchedulerGetJobTypeFamilies(System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<string> EndSchedulerGetJobTypeFamilies(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/SchedulerGetJobTypes", ReplyAction="Silverlight/IZalrivoConnectionPointServer/SchedulerGetJobTypesResponse")]
        System.IAsyncResult BeginSchedulerGetJobTypes(string family, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.TaskType> EndSchedulerGetJobTypes(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/AdminConfigurationGetClasses", ReplyAction="Silverlight/IZalrivoConnectionPointServer/AdminConfigurationGetClassesResponse")]
        System.IAsyncResult BeginAdminConfigurationGetClasses(System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<string> EndAdminConfigurationGetClasses(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/AdminConfigurationGetClassData", ReplyAction="Silverlight/IZalrivoConnectionPointServer/AdminConfigurationGetClassDataResponse")]
        System.IAsyncResult BeginAdminConfigurationGetClassData(string configurationClass, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.Dictionary<string, string> EndAdminConfigurationGetClassData(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/AdminSaveConfiguration", ReplyAction="Silverlight/IZalrivoConnectionPointServer/AdminSaveConfigurationResponse")]
        System.IAsyncResult BeginAdminSaveConfiguration(string configurationClass, System.Collections.Generic.Dictionary<string, string> configurationData, System.AsyncCallback callback, object asyncState);
        
        void EndAdminSaveConfiguration(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/AdminSubscribeMirrorInfo", ReplyAction="Silverlight/IZalrivoConnectionPointServer/AdminSubscribeMirrorInfoResponse")]
        System.IAsyncResult BeginAdminSubscribeMirrorInfo(bool subscribe, System.AsyncCallback callback, object asyncState);
        
        void EndAdminSubscribeMirrorInfo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/SchedulerGetAllJobTypes", ReplyAction="Silverlight/IZalrivoConnectionPointServer/SchedulerGetAllJobTypesResponse")]
        System.IAsyncResult BeginSchedulerGetAllJobTypes(System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.TaskType> EndSchedulerGetAllJobTypes(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/GenerateReport")]
        System.IAsyncResult BeginGenerateReport(string reportName, Velraren.Zalrivo.Model.ReportFormat format, string languageCode, System.AsyncCallback callback, object asyncState);
        
        void EndGenerateReport(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/GetReports", ReplyAction="Silverlight/IZalrivoConnectionPointServer/GetReportsResponse")]
        System.IAsyncResult BeginGetReports(System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Report> EndGetReports(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/CatalogDeleteNodeGroup", ReplyAction="Silverlight/IZalrivoConnectionPointServer/CatalogDeleteNodeGroupResponse")]
        System.IAsyncResult BeginCatalogDeleteNodeGroup(Velraren.Zalrivo.Model.NodeGroup nodeGroup, System.AsyncCallback callback, object asyncState);
        
        void EndCatalogDeleteNodeGroup(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/CatalogDeleteNode", ReplyAction="Silverlight/IZalrivoConnectionPointServer/CatalogDeleteNodeResponse")]
        System.IAsyncResult BeginCatalogDeleteNode(Velraren.Zalrivo.Model.Node node, System.AsyncCallback callback, object asyncState);
        
        void EndCatalogDeleteNode(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/ActiveDirectoryGetDomains", ReplyAction="Silverlight/IZalrivoConnectionPointServer/ActiveDirectoryGetDomainsResponse")]
        System.IAsyncResult BeginActiveDirectoryGetDomains(System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<string> EndActiveDirectoryGetDomains(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/ActiveDirectoryGetUsers", ReplyAction="Silverlight/IZalrivoConnectionPointServer/ActiveDirectoryGetUsersResponse")]
        System.IAsyncResult BeginActiveDirectoryGetUsers(System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Management.Iface.ADUserInfo> EndActiveDirectoryGetUsers(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/GetUsers", ReplyAction="Silverlight/IZalrivoConnectionPointServer/GetUsersResponse")]
        System.IAsyncResult BeginGetUsers(System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.User> EndGetUsers(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/SaveUser", ReplyAction="Silverlight/IZalrivoConnectionPointServer/SaveUserResponse")]
        System.IAsyncResult BeginSaveUser(Velraren.Zalrivo.Model.User user, System.AsyncCallback callback, object asyncState);
        
        bool EndSaveUser(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/DeleteUser", ReplyAction="Silverlight/IZalrivoConnectionPointServer/DeleteUserResponse")]
        System.IAsyncResult BeginDeleteUser(Velraren.Zalrivo.Model.User user, System.AsyncCallback callback, object asyncState);
        
        void EndDeleteUser(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/GetCurrentUser", ReplyAction="Silverlight/IZalrivoConnectionPointServer/GetCurrentUserResponse")]
        System.IAsyncResult BeginGetCurrentUser(System.AsyncCallback callback, object asyncState);
        
        Velraren.Zalrivo.Model.User EndGetCurrentUser(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/GetNodeById", ReplyAction="Silverlight/IZalrivoConnectionPointServer/GetNodeByIdResponse")]
        System.IAsyncResult BeginGetNodeById(System.Guid id, System.AsyncCallback callback, object asyncState);
        
        Velraren.Zalrivo.Model.Node EndGetNodeById(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/GetNodeGroupById", ReplyAction="Silverlight/IZalrivoConnectionPointServer/GetNodeGroupByIdResponse")]
        System.IAsyncResult BeginGetNodeGroupById(System.Guid id, System.AsyncCallback callback, object asyncState);
        
        Velraren.Zalrivo.Model.NodeGroup EndGetNodeGroupById(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/SchedulerGetAllJobs", ReplyAction="Silverlight/IZalrivoConnectionPointServer/SchedulerGetAllJobsResponse")]
        System.IAsyncResult BeginSchedulerGetAllJobs(System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Job> EndSchedulerGetAllJobs(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/SchedulerGetJobById", ReplyAction="Silverlight/IZalrivoConnectionPointServer/SchedulerGetJobByIdResponse")]
        System.IAsyncResult BeginSchedulerGetJobById(System.Guid id, System.AsyncCallback callback, object asyncState);
        
        Velraren.Zalrivo.Model.Job EndSchedulerGetJobById(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/CatalogGetNodesWithOperatingSystemAndGroup", ReplyAction="Silverlight/IZalrivoConnectionPointServer/CatalogGetNodesWithOperatingSystemAndGroupResponse")]
        System.IAsyncResult BeginCatalogGetNodesWithOperatingSystemAndGroup(System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Node> EndCatalogGetNodesWithOperatingSystemAndGroup(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/GetScanResults", ReplyAction="Silverlight/IZalrivoConnectionPointServer/GetScanResultsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableConstantExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableLambdaExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableMemberExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableListInitExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableNewExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableNewArrayExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableTypeBinaryExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableMemberInitExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableInvocationExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableBinaryExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableParameterExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableConditionalExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableUnaryExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableMethodCallExpression))]
        System.IAsyncResult BeginGetScanResults(Velraren.Zalrivo.Model.RemoteQuery remoteQuery, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.ScanResultDataItem> EndGetScanResults(out Velraren.Zalrivo.Model.RemoteQueryResult queryResult, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/GetProviderResults", ReplyAction="Silverlight/IZalrivoConnectionPointServer/GetProviderResultsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableMemberInitExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableMethodCallExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableUnaryExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableLambdaExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableMemberExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableListInitExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableNewExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableNewArrayExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableTypeBinaryExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableInvocationExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableBinaryExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableParameterExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableConstantExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableConditionalExpression))]
        System.IAsyncResult BeginGetProviderResults(Velraren.Zalrivo.Model.RemoteQuery remoteQuery, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.ProviderResultDataItem> EndGetProviderResults(out Velraren.Zalrivo.Model.RemoteQueryResult queryResult, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/GetJobSessions", ReplyAction="Silverlight/IZalrivoConnectionPointServer/GetJobSessionsResponse")]
        System.IAsyncResult BeginGetJobSessions(Velraren.Zalrivo.Model.PagingInfo pagingInfo, bool includeDetails, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.JobSession> EndGetJobSessions(System.IAsyncResult result);
        
        // The server has no GetLogins: its GetUserLogins (the query alone, user logins) does this work.
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Name="GetUserLogins", Action="Silverlight/IZalrivoConnectionPointServer/GetUserLogins", ReplyAction="Silverlight/IZalrivoConnectionPointServer/GetUserLoginsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableListInitExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableNewArrayExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableTypeBinaryExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableMemberInitExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableLambdaExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableMemberExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableNewExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableParameterExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableUnaryExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableInvocationExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableBinaryExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableMethodCallExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableConstantExpression))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Velraren.ExpressionBuilder.Expressions.EditableConditionalExpression))]
        System.IAsyncResult BeginGetLogins(Velraren.Zalrivo.Model.RemoteQuery remoteQuery, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.LoginAuditTrail> EndGetLogins(out Velraren.Zalrivo.Model.RemoteQueryResult queryResult, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/GetUserById", ReplyAction="Silverlight/IZalrivoConnectionPointServer/GetUserByIdResponse")]
        System.IAsyncResult BeginGetUserById(System.Guid id, System.AsyncCallback callback, object asyncState);
        
        Velraren.Zalrivo.Model.User EndGetUserById(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/GetHelpSteps", ReplyAction="Silverlight/IZalrivoConnectionPointServer/GetHelpStepsResponse")]
        System.IAsyncResult BeginGetHelpSteps(string helpClass, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.HelpStep> EndGetHelpSteps(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/GetGranularities", ReplyAction="Silverlight/IZalrivoConnectionPointServer/GetGranularitiesResponse")]
        System.IAsyncResult BeginGetGranularities(System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Granularity> EndGetGranularities(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="Silverlight/IZalrivoConnectionPointServer/GetProviderStatuses", ReplyAction="Silverlight/IZalrivoConnectionPointServer/GetProviderStatusesResponse")]
        System.IAsyncResult BeginGetProviderStatuses(System.Guid granularityId, System.Guid shieldId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.DataAdapters.ProviderStatusData> EndGetProviderStatuses(System.IAsyncResult result);
    }
}
