/*
 * Makes sure the two system node groups, the root group and the unmanaged-nodes group, exist in
 * the catalog database. Install fetches each group by its fixed id or builds a fresh object, sets
 * its name, description and flags through the Init extension, and writes it with UpdateGroup.
 * Before its update, the root group also receives every shield that ShieldList(true) returns.
 */
using System;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Service.Database;
using System.Reflection;

namespace Velraren.Zalrivo.Service
{
    /// <summary>
    /// Check or create valid node group configuration
    /// </summary>
    class NodeGroupInstaller : DatabaseEntityInstaller
    {
        private static readonly log4net.ILog _log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public NodeGroupInstaller(IZalrivoDatabase database)
            : base(database)
        {
        }

        #region public Methods

        public void Install()
        {
            _log.Info("Creating/updating system groups...");

            // Root node

            var rootGroup = LoadOrInsertGroup(NodeGroup.RootNodeGroupId);
            rootGroup.Init("@L0689", "@L0688", true);

            // The shields are added before UpdateGroup so that the root group's shield list goes
            // out in the same update call.
            var shields = Database.ComputerCatalogDatabase.ShieldList(true);
            foreach (var shield in shields)
            {
                rootGroup.Shields.Add(shield);
            }

            Database.ComputerCatalogDatabase.UpdateGroup(rootGroup);

            // Unmanaged Nodes group

            var unmanagedGroup = LoadOrInsertGroup(NodeGroup.UnmanagedNodeGroupId);
            unmanagedGroup.Init("@L0983", "@L0984", true);
            Database.ComputerCatalogDatabase.UpdateGroup(unmanagedGroup);
        }

        #endregion

        #region private Methods

        /// <summary>
        /// Despite the name, nothing is written here: a missing group comes back as a new object
        /// carrying only its id, and the UpdateGroup call in Install is the only database write.
        /// </summary>
        NodeGroup LoadOrInsertGroup(Guid nodeGroupId)
        {
            var group = Database.ComputerCatalogDatabase.GetNodeGroup(nodeGroupId, null);
            if (group == null)
            {
                group = new NodeGroup()
                        {
                            NodeGroupId = nodeGroupId,
                        };
            }
            return group;
        }

        #endregion
    }

    /// <summary>
    /// Node group helper methods.
    /// </summary>
    static class NodeGroupInstallHelper
    {
        #region Public methods

        public static void Init(this NodeGroup group, string name, string description, bool system)
        {
            group.Name = name;
            group.GroupDescription = description;
            // Clearing Deleted means a group that was previously flagged as deleted is restored as
            // active.
            group.Deleted = false;
            group.System = system;
        }

        #endregion
    }
}
