/*
 * Finds computers in the job's network groups and adds the ones the computer catalog does not yet
 * hold as new nodes. Execute splits the group names from the job's properties, gathers each
 * group's computer names into one set and removes every name the catalog already knows. It then
 * reports half progress and adds the remaining names in one database transaction.
 * GetDefaultProperties fills the group-name property with the current group when it can be found.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;

using Velraren.Zalrivo.ComputerCatalog.Iface;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Scheduler.Iface;
using Velraren.Zalrivo.Util;

using log4net;

namespace Velraren.Zalrivo.MaintainancePlugin.Iface
{
    [TaskDescription("@L0815",
                     "@L0816",
                     Family,
                     "33507fbc-42ca-422b-a39c-6f3959fdd0c5",
                     Publisher,
                     typeof(NetworkNeighborhoodDiscoveryPlugin),
                     "Velraren.Net.Console.MaintainancePlugin",
                     "NetworkNeighborhoodPluginConfig",
                     true)]
    public class NetworkNeighborhoodDiscoveryPlugin : TaskDescriptionBase, IDefaultTaskPropertiesProvider
    {
        private const string Family = "@L1006";
        private const string Name = "@L0815";
        private const string Description = "@L0816";
        private const string Publisher = "@L0987";

        static readonly ILog _log = LogManager.GetLogger(typeof(NetworkNeighborhoodDiscoveryPlugin));

        public override void Execute(Job job, IPluginContext context)
        {
            if (job == null)
            {
                throw new ArgumentNullException("job");
            }

            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            _log.Debug("Executing network neighborhood discovery job");

            var adapter = new NetworkNeighborhoodDataAdapter(job.NativeProperties);

            // The Select is lazy, so each NetworkGroup is built inside the loop below as it is
            // enumerated.
            var networkGroups = adapter.NetworkGroupNames.Cast<string>()
                                                         .Select(ngName => new NetworkGroup(ngName));

            // The set drops names reported by more than one group, so each computer is added only
            // once.
            var foundNames = new HashSet<string>();
            foreach (var nwGroup in networkGroups)
            {
                foundNames.AddRange(nwGroup.GetComputerNames());
            }

            var knownNodes = new HashSet<string>(from n in context.ComputerCatalog.Nodes
                                                 select n.Name);

            // The default string comparer is case-sensitive, so a found "pc1" is still added when
            // the catalog holds "PC1".
            foundNames.ExceptWith(knownNodes);

            _log.DebugFormat("{0} new nodes has been detected", foundNames.Count);

            OnProgress(job.JobId, 50);

            // All new nodes share one transaction, and Commit is reached only after every AddNode
            // call returns.
            using (var transaction = context.DatabaseContext.OpenTransaction())
            {
                foreach (var newNodeName in foundNames)
                {
                    // Each discovered node gets a fresh id, is flagged as new and is placed in the
                    // root node group.
                    var newNode = new Node(newNodeName) {
                        NodeId = Guid.NewGuid(),
                        IsNew = true,
                        OwnerGroupId = NodeGroup.RootNodeGroupId
                    };
                    _log.Debug("Adding " + newNodeName);
                    context.ComputerCatalog.AddNode(newNode, transaction);
                }
                transaction.Commit();
            }
        }

        #region IDefaultTaskPropertiesProvider Members

        public IEnumerable<NativeProperty> GetDefaultProperties()
        {
            var definedNetworkGroup = NetworkGroup.None;
            // If the current group cannot be found, the warning is logged and the name of
            // NetworkGroup.None becomes the default.
            try
            {
                definedNetworkGroup = NetworkGroup.Current;
            }
            catch (Exception)
            {
                _log.Warn("Unable to determine default network group");
            }
            
            return new List<NativeProperty> {
                new NativeProperty {
                    PropertyId = Guid.NewGuid(),
                    PropertyPath = NetworkNeighborhoodDataAdapter.PropertyNames.NETWORK_GROUP_NAMES,
                    PropertyValue = definedNetworkGroup.Name
                }
            };
        }
        #endregion
    }
}
