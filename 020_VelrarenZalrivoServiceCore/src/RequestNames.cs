namespace Velraren.Zalrivo.Service.Core
{
    /// <summary>
    /// List of names of request from clients.
    /// </summary>
    internal sealed class RequestNames
    {
        /// <summary>
        /// Client asks for an update of mirror URLs.
        /// </summary>
        public const string MirrorInfoUpdate = "MirrorInfoUpdate";

        /// <summary>
        /// Catalog nodes were changed.
        /// </summary>
        public const string CatalogNodesChanged = "CatalogNodesChanged";

        /// <summary>
        /// Request for a new SystemMessage.
        /// </summary>
        public const string SystemMessageUpdate = "SystemMessageUpdate";

        /// <summary>
        /// Clients asks for SystemStatus update.
        /// </summary>
        public const string SystemStatusRequest = "DashboardSystemStatusChanged";

        /// <summary>
        /// Clients asks for VPS versions.
        /// </summary>
        public const string VpsVersionRequests = "VpsVersionsUpdate";

        /// <summary>
        /// Started job was changed.
        /// </summary>
        public const string SchedulerJobChanged = "SchedulerJobChanged";

        /// <summary>
        /// Report generation response was sent.
        /// </summary>
        public const string GenerateReportRequest = "GenerateReportResponse";

        /// <summary>
        /// Indicates that the server is going to shutdown.
        /// </summary>
        public const string ServerShutdown = "ServerShutdown";

        /// <summary>
        /// Client requests evaluation of storage.
        /// </summary>
        public const string TrialRequest = "TrialRequest";

        /// <summary>
        /// Indicates that catalogue node group has changed.
        /// </summary>
        public const string CatalogNodeGroupChanged = "CatalogNodeGroupChanged";

        /// <summary>
        /// Node login requests have been updated.
        /// </summary>
        public const string NodeLoginRequestsUpdated = "NodeLoginRequestsUpdated";
    }
}
