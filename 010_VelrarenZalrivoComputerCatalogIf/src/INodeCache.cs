using System;
using System.Collections.Generic;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Model;

namespace Velraren.Zalrivo.ComputerCatalog.Iface {
    /// <summary>
    /// Contract for the cache of managed computers; implementations hold per-computer state that
    /// Refresh reloads on demand.
    /// </summary>
    public interface INodeCache {
        ICollection<SystemStatusDataItem> GetSystemStatuses();
        /// <summary>
        /// Records a heartbeat for the node together with the address it last reported from.
        /// </summary>
        void KeepAlive(Node node, string lastAddress);
        void UpdateMainStatus(Guid computerGuid, int mainStatus, VelrarenVpsVersion vpsVersion, VelrarenProgramVersion progVersion);
        void UpdateProduct(Guid computerGUID, string productCode);
        void Refresh();
    }
}
