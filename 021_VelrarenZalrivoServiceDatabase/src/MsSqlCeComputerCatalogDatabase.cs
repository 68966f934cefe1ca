/*
 * Reads catalog nodes by id or full name on SQL Server Compact, choosing per call between the
 * inherited query and an in-memory lookup. Each override compares the size of the requested key
 * list with NodesBatchOperationThreshold from the specific database configuration. Smaller lists
 * go to the base implementation. Larger ones load the node table once into a dictionary and pick
 * the requested keys from it. The lookup path keeps the caller's key order, skips keys with no
 * match, and repeats a node once for each time its key is repeated.
 */
using Velraren.Zalrivo.Model;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Velraren.Zalrivo.Service.Database
{
    /// <summary>
    /// Special class for handling some database operations that are impossible (or extremally slow) to provide
    /// MsSqlCe - for example the batching is extremally slow, so we need to simulate it - execute it alone
    /// without ORM and interpreting operations
    /// </summary>
    internal class MsSqlCeComputerCatalogDatabase : ComputerCatalogDatabase
    {
        protected static ILog _log = LogManager.GetLogger(typeof(MsSqlCeComputerCatalogDatabase));

        public MsSqlCeComputerCatalogDatabase(string entityConnectionString, string rawConnectionString, ISpecificDatabase specificDatabase)
            : base(entityConnectionString, rawConnectionString, specificDatabase)
        {
            
        }

        public override IEnumerable<Velraren.Zalrivo.Model.Node> GetNodes(IEnumerable<Guid> nodeIds, IContextTransaction tx)
        {
            IEnumerable<Velraren.Zalrivo.Model.Node> ret = null;

            using (DataContextWrapper wrapper = new DataContextWrapper(_entityConnectionString, tx))
            {
                // The comparison is strict: with a threshold of 100, 99 ids use the base query and
                // 100 ids load the table. Count() also enumerates nodeIds once before the loop
                // below enumerates it again.
                if (nodeIds.Count() < _specificDatabase.DatabaseConfiguration.NodesBatchOperationThreshold)
                {
                    // ToList materializes the base result inside this using block rather than
                    // returning a deferred sequence.
                    ret = base.GetNodes(nodeIds, tx).ToList();
                }
                else
                {
                    // Loads every non-deleted node in one query and keys it by NodeId, so each
                    // requested id costs a dictionary lookup instead of a database query. Ids of
                    // deleted or unknown nodes find no entry and are dropped.
                    IDictionary<Guid, Velraren.Zalrivo.Model.Node> nodes = 
                        (from x in wrapper.DataContext.Nodes where !x.Deleted select x).ToDictionary(x => x.NodeId);
                    IList<Velraren.Zalrivo.Model.Node> selectedNodes = new List<Velraren.Zalrivo.Model.Node>();
                    foreach (Guid nodeId in nodeIds)
                    {
                        if (nodes.ContainsKey(nodeId)) selectedNodes.Add(nodes[nodeId]);
                    }
                    ret = selectedNodes;
                }
            }
            return ret;
        }

        public override IEnumerable<Velraren.Zalrivo.Model.Node> GetNodesWithOperatingSystemAndGroup(IEnumerable<Guid> ids, IContextTransaction tx)
        {
            IEnumerable<Velraren.Zalrivo.Model.Node> ret = null;
            using (DataContextWrapper wrapper = new DataContextWrapper(_entityConnectionString, tx))
            {
                if (ids.Count() < _specificDatabase.DatabaseConfiguration.NodesBatchOperationThreshold)
                {
                    ret = base.GetNodesWithOperatingSystemAndGroup(ids, tx);
                }
                else
                {
                    // Include pulls NodeGroup and OperatingSystem with each node in the same
                    // query. Unlike the other two lookups, this set has no Deleted filter.
                    IDictionary<Guid, Velraren.Zalrivo.Model.Node> nodes =
                            wrapper.DataContext.Nodes.Include("NodeGroup").Include("OperatingSystem").ToDictionary(x => x.NodeId);
                    IList<Velraren.Zalrivo.Model.Node> selectedNodes = new List<Velraren.Zalrivo.Model.Node>();
                    foreach (Guid nodeId in ids)
                    {
                        if (nodes.ContainsKey(nodeId)) selectedNodes.Add(nodes[nodeId]);
                    }
                    ret = selectedNodes;
                }
            }
            return ret;
        }

        public override IEnumerable<Velraren.Zalrivo.Model.Node> GetNodesByFullNames(IEnumerable<string> fullNames, IContextTransaction tx)
        {
            IEnumerable<Velraren.Zalrivo.Model.Node> ret = null;
            using (DataContextWrapper wrapper = new DataContextWrapper(_entityConnectionString, tx))
            {
                if (fullNames.Count() < _specificDatabase.DatabaseConfiguration.NodesBatchOperationThreshold)
                {
                    ret = base.GetNodesByFullNames(fullNames, tx).ToList();
                }
                else
                {
                    // The dictionary is keyed by FullName, so ToDictionary throws if two
                    // non-deleted nodes share a full name. Matching uses an exact, case-sensitive
                    // string comparison under the default comparer.
                    IDictionary<string, Velraren.Zalrivo.Model.Node> nodes =
                        (from x in wrapper.DataContext.Nodes where !x.Deleted select x).ToDictionary(x => x.FullName);
                    IList<Velraren.Zalrivo.Model.Node> selectedNodes = new List<Velraren.Zalrivo.Model.Node>();
                    foreach (string fullName in fullNames)
                    {
                        if (nodes.ContainsKey(fullName)) selectedNodes.Add(nodes[fullName]);
                    }
                    ret = selectedNodes;
                }
            }
            return ret;
        }
    }
}
