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
        void UpdateMainStatus(Guid computerGuid, int mainStatus, VelrarenVpsVersion vpsVersion, VelrarenProgramVersion progVersion, DateTime vpsLastUpdate);
        void UpdateProduct(Guid computerGUID, string productCode);
        /// <summary>
        /// Records the operating system the database now holds for the node, so the next write
        /// of the cache keeps it.
        /// </summary>
        void UpdateOperatingSystem(Guid computerGuid, Guid operatingSystemId);
        /// <summary>
        /// Marks the nodes silent for longer than the activity window Invisible and reports the
        /// nodes whose status changed; nothing is written to the database.
        /// </summary>
        void Evaluate();
        /// <summary>
        /// Evaluates, writes the cache back to the database and reloads it.
        /// </summary>
        void Refresh();
        /// <summary>
        /// Writes the cache back to the database when the server stops.
        /// </summary>
        void Stop();
    }
}
