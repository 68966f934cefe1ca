using System.Collections.Generic;
using System.ServiceModel;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Model;

namespace Velraren.Zalrivo.Service.Iface
{
    /// <summary>
    /// Callback contract of IZalrivoConnectionPointServer: the calls the server makes on a
    /// connected management console. Every operation is one-way. The actions carry the service
    /// contract's name, as in the console's generated callback contract, and the parameter names
    /// are the element names the console reads.
    /// </summary>
    public interface IZalrivoManagementConsole
    {
        /// <summary>
        /// Not an operation: the logon state of the console's session, kept by the server-side
        /// proxy and never sent to the console.
        /// </summary>
        bool IsLogged { get; set; }

        [OperationContract(IsOneWay = true, Action = "Silverlight/IZalrivoConnectionPointServer/DashboardSystemStatusChanged")]
        void DashboardSystemStatusChanged(SystemStatusDataItem[] updatedStatus);

        [OperationContract(IsOneWay = true, Action = "Silverlight/IZalrivoConnectionPointServer/VpsVersionsUpdate")]
        void VpsVersionsUpdate(VpsVersionDataItem[] updatedVersions);

        [OperationContract(IsOneWay = true, Action = "Silverlight/IZalrivoConnectionPointServer/SchedulerJobChanged")]
        void SchedulerJobChanged(Job updatedJob, JobChangeType changeType);

        /// <summary>
        /// Answers GenerateReport. A null file tells the console that the report failed.
        /// </summary>
        [OperationContract(IsOneWay = true, Action = "Silverlight/IZalrivoConnectionPointServer/GenerateReportResponse")]
        void GenerateReportResponse(ReportFile reportFile);

        /// <summary>
        /// The console's generated contract has this operation without the reason.
        /// </summary>
        [OperationContract(IsOneWay = true, Action = "Silverlight/IZalrivoConnectionPointServer/ServerShutdown")]
        void ServerShutdown(ShutdownReason shutdownReason);

        /// <summary>
        /// Answers RequestLicence. A null info tells the console that the request failed.
        /// </summary>
        [OperationContract(IsOneWay = true, Action = "Silverlight/IZalrivoConnectionPointServer/RequestLicenceResponse")]
        void RequestLicenceResponse(LicenseInfo licenseInfo);

        [OperationContract(IsOneWay = true, Action = "Silverlight/IZalrivoConnectionPointServer/CatalogNodesChanged")]
        void CatalogNodesChanged(Node[] updatedNodes, ComputerCatalogChange changeType);

        [OperationContract(IsOneWay = true, Action = "Silverlight/IZalrivoConnectionPointServer/CatalogNodeGroupChanged")]
        void CatalogNodeGroupChanged(NodeGroup updatedNodeGroup, ComputerCatalogChange changeType);

        [OperationContract(IsOneWay = true, Action = "Silverlight/IZalrivoConnectionPointServer/MirrorInfoUpdate")]
        void MirrorInfoUpdate(MirrorInfo info);

        [OperationContract(IsOneWay = true, Action = "Silverlight/IZalrivoConnectionPointServer/SystemMessageSent")]
        void SystemMessageSent(SystemMessage updatedMessage);

        /// <summary>
        /// Answers GenerateTroubleshootingPackage. A null file tells the console that the package
        /// failed. The console's generated contract lacks this operation.
        /// </summary>
        [OperationContract(IsOneWay = true, Action = "Silverlight/IZalrivoConnectionPointServer/GenerateTroubleshootingPackageResponse")]
        void GenerateTroubleshootingPackageResponse(TroubleshootingFile troubleshootingFile);

        /// <summary>
        /// Sent to consoles subscribed to NodeLoginRequestsUpdated. The console's generated
        /// contract lacks this operation.
        /// </summary>
        [OperationContract(IsOneWay = true, Action = "Silverlight/IZalrivoConnectionPointServer/NodeLoginRequestsChanged")]
        void NodeLoginRequestsChanged(IEnumerable<EntityBehavior<NodeLoginRequest>> requests);
    }
}
