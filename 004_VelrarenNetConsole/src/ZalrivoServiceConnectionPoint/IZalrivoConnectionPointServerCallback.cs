namespace Velraren.Net.Console.ZalrivoServiceConnectionPoint {
    using System.ServiceModel;
    
    
    /// <summary>
    /// There are no comments for ZalrivoServiceConnectionPoint.ZalrivoServiceConnectionPoint.IZalrivoConnectionPointServerCallback in the schema.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IZalrivoConnectionPointServerCallback {
        
        /// <summary>
        /// There are no comments for DashboardSystemStatusChanged in the schema.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="Silverlight/IZalrivoConnectionPointServer/DashboardSystemStatusChanged")]
        void DashboardSystemStatusChanged(System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Management.Iface.SystemStatusDataItem> updatedStatus);
        
        /// <summary>
        /// There are no comments for VpsVersionsUpdate in the schema.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="Silverlight/IZalrivoConnectionPointServer/VpsVersionsUpdate")]
        void VpsVersionsUpdate(System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Management.Iface.VpsVersionDataItem> updatedVersions);
        
        /// <summary>
        /// There are no comments for SchedulerJobChanged in the schema.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="Silverlight/IZalrivoConnectionPointServer/SchedulerJobChanged")]
        void SchedulerJobChanged(Velraren.Zalrivo.Model.Job updatedJob, Velraren.Zalrivo.Model.JobChangeType changeType);
        
        /// <summary>
        /// There are no comments for GenerateReportResponse in the schema.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="Silverlight/IZalrivoConnectionPointServer/GenerateReportResponse")]
        void GenerateReportResponse(Velraren.Zalrivo.Model.ReportFile reportFile);
        
        /// <summary>
        /// There are no comments for ServerShutdown in the schema.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="Silverlight/IZalrivoConnectionPointServer/ServerShutdown")]
        void ServerShutdown(Velraren.Zalrivo.Model.ShutdownReason shutdownReason);
        
        /// <summary>
        /// There are no comments for RequestLicenceResponse in the schema.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="Silverlight/IZalrivoConnectionPointServer/RequestLicenceResponse")]
        void RequestLicenceResponse(Velraren.Zalrivo.Model.LicenseInfo licenseInfo);

        /// <summary>
        /// There are no comments for CatalogNodesChanged in the schema.
        /// </summary>
		[System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="Silverlight/IZalrivoConnectionPointServer/CatalogNodesChanged")]
		void CatalogNodesChanged(
            System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Node> updatedNodes, Velraren.Zalrivo.Model.ComputerCatalogChange changeType);

		
		/// <summary>
		/// There are no comments for CatalogNodeGroupChanged in the schema.
		/// </summary>
		[System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="Silverlight/IZalrivoConnectionPointServer/CatalogNodeGroupChanged")]
		void CatalogNodeGroupChanged(
            Velraren.Zalrivo.Model.NodeGroup updatedNodeGroup, Velraren.Zalrivo.Model.ComputerCatalogChange changeType);

		
		/// <summary>
		/// There are no comments for MirrorInfoUpdate in the schema.
		/// </summary>
		[System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="Silverlight/IZalrivoConnectionPointServer/MirrorInfoUpdate")]
		void MirrorInfoUpdate(Velraren.Zalrivo.Model.MirrorInfo info);
		

        /// <summary>
        /// Invoked when a new system message is published
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(IsOneWay = true, Action = "Silverlight/IZalrivoConnectionPointServer/SystemMessageSent")]
        void SystemMessageSent(Velraren.Zalrivo.Model.SystemMessage updatedMessage);
    }
}
