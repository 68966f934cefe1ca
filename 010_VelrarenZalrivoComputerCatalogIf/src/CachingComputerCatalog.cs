#region Using Directives

using System;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Service.Database;
using Velraren.Zalrivo.Util;
using log4net;

#endregion

namespace Velraren.Zalrivo.ComputerCatalog.Iface
{
	/// <summary>
	/// Keeps an in-memory copy of each node's status, last contact and versions between refreshes,
	/// and writes it back through the base catalog on Refresh. Every member that touches the cache
	/// takes _syncRoot.
	/// </summary>
	public class CachingComputerCatalog : ComputerCatalog, ICachingComputerCatalog
	{
		protected static ILog _log = LogManager.GetLogger(typeof(CachingComputerCatalog));

		readonly object _syncRoot = new object();

		IDictionary<Guid, Node> _nodeCache;

		Semaphore _flushSemaphore = new Semaphore(1, 1);

		HashSet<Node> _nodesWithNewStatus = new HashSet<Node>();

		/// <summary>
		/// Seconds without a keep-alive after which Refresh marks a node Invisible.
		/// </summary>
		int _activityWindow;

		public int ActivityWindow
		{
			get { return _activityWindow; }
			set { _activityWindow = value; }
		}

		#region Constructors

		public CachingComputerCatalog(IZalrivoDatabase database, int activityWindow)
			: base(database)
		{
			_activityWindow = activityWindow;

			// The cache is filled once here from the base NodeStatusCache and rebuilt after every
			// Refresh.
			CreateCachingContainer();
		}

		#endregion

		#region CRUD Operations

		/// <summary>
		/// Removes the group and all nodes contained in it.
		/// </summary>
		/// <param name="group"></param>
		public override void RemoveGroup(NodeGroup group)
		{
			lock (_syncRoot)
			{
				// The base removal runs first so the nodes reloaded below already reflect the
				// removed group.
				base.RemoveGroup(group);

				using (IContextTransaction cxt = _database.OpenTransaction())
				{
					foreach (Node n in group.Nodes)
					{
						// Only nodes that are already cached are reloaded. Their in-memory status
						// and last-seen values are kept.
						RefreshNode(n.NodeId, cxt);
					}
					cxt.Commit();
				}				
			}
		}

		/// <summary>
		/// Removes the collection of nodes.
		/// </summary>
		/// <param name="nodes"></param>
		public override void RemoveNodes(IEnumerable<Node> nodes)
		{
			lock (_syncRoot)
			{
				base.RemoveNodes(nodes);

				foreach (Node n in nodes)
				{
					// Nodes that are not in the cache are skipped, so duplicates or unknown nodes
					// do nothing.
					if (_nodeCache.ContainsKey(n.NodeId))
					{
						_log.DebugFormat("Removing node {0} from the node cache.", n.FullName);

						_nodeCache.Remove(n.NodeId);
					}
				}
			}
		}

		/// <summary>
		/// Merges the nodes and refreshes the cached state of the modified ones.
		/// </summary>
		/// <param name="nodes"></param>
		public override void MergeNodes(IEnumerable<Node> nodes, bool throwEvents = true)
		{
			lock (_syncRoot)
			{
				//Get the nodes we are going to refresh
				IList<Node> nodesToBeRefreshed = nodes.Where(node => node.ChangeTracker.State == ObjectState.Modified).ToList();

				base.MergeNodes(nodes, throwEvents);

				using (IContextTransaction cxt = _database.OpenTransaction())
				{
					//Refresh the nodes
					foreach (Node node in nodesToBeRefreshed)
					{
						// Reloads the merged rows but carries over the cached live values, so the
						// merge does not overwrite status or last-seen.
						RefreshNode(node.NodeId, cxt);
					}
					cxt.Commit();					
				}
			}
		}

		#endregion //CRUD Operations

		#region INodeCache implementation
		
		/// <summary>
		/// Gets collection of system statuses (in memory cache)
		/// </summary>
		/// <returns></returns>
		public ICollection<SystemStatusDataItem> GetSystemStatuses()
		{
			lock (_syncRoot)
			{
				// Counts cached nodes per status. Statuses with no nodes are missing from this
				// first pass.
				List<SystemStatusDataItem> statuses = _nodeCache.Values
					.GroupBy(n => n.NodeStatusEnum)
					.Select(g =>
								new SystemStatusDataItem
								{
									NodeStatusGroup = g.Key,
									NodesCount = g.Count()
								}
							)
					.ToList();

				//chckes for the statuses with zero nodes and adds them to the data set to be presented in graph
				IEnumerable<SystemStatusDataItem> statusesWithZeroNodes = EnumHelper.GetValues<NodeStatusEnum>()
					.Except(statuses.Select(x => x.NodeStatusGroup))
					.Select(status => new SystemStatusDataItem { NodeStatusGroup = status, NodesCount = 0 });
				// Adds a zero row for each missing status so the result always covers every
				// NodeStatusEnum value. For an empty cache, every count is zero.
				statuses.AddRange(statusesWithZeroNodes);

				// Sorted by enum value to give a stable order.
				return statuses.OrderBy(x => x.NodeStatusGroup).ToList();
			}
		}


		/// <summary>
		/// Keeps node alive by storing the actual time and last address in the node cache
		/// </summary>
		/// <param name="node"></param>
		public void KeepAlive(Node node, string lastAddress)
		{
			lock (_syncRoot)
			{
				// Keep-alives for nodes that are not cached are ignored.
				if (_nodeCache.ContainsKey(node.NodeId))
				{
					Node n = _nodeCache[node.NodeId];

					// A null address keeps the last known address, but the timestamp is still
					// updated.
					if (lastAddress != null)
					{
						n.LastSeenIp = lastAddress;
					}

					n.LastSeen = DateTime.UtcNow;
				}
			}
		}

		/// <summary>
		/// Stores status of computer in the node cache
		/// </summary>
		/// <param name="computerGuid"></param>
		/// <param name="mainStatus"></param>
		public void UpdateMainStatus(Guid computerGuid, int mainStatus, VelrarenVpsVersion vpsVersion, VelrarenProgramVersion progVersion, DateTime vpsLastUpdate)
		{
			lock (_syncRoot)
			{
				if (_nodeCache.ContainsKey(computerGuid))
				{
					Node node = _nodeCache[computerGuid];

					// A node is queued only when its status really changes, so Refresh reports
					// each node at most once.
					if (node.NodeStatus != mainStatus && !_nodesWithNewStatus.Contains(node))
					{
						_nodesWithNewStatus.Add(node);
					}

					node.NodeStatus = mainStatus;
					// Version objects are stored as strings.
					node.VpsVersion = vpsVersion.ToString();
					node.ProgramVersion = progVersion.ToString();
					node.VpsLastUpdate = vpsLastUpdate;
				}
			}
		}
		
		public void UpdateProduct(Guid computerGUID, string productCode)
		{
			lock (_syncRoot)
			{
				if (_nodeCache.ContainsKey(computerGUID))
				{
					Node node = _nodeCache[computerGUID];

					node.ProgramType = productCode;
				}
			}
		}

		/// <summary>
		/// Stores the operating system id the database now holds for the node in the node cache,
		/// so the next write of the cache does not put the old one back.
		/// </summary>
		public void UpdateOperatingSystem(Guid computerGuid, Guid operatingSystemId)
		{
			lock (_syncRoot)
			{
				if (_nodeCache.ContainsKey(computerGuid))
				{
					_nodeCache[computerGuid].OperatingSystemId = operatingSystemId;
				}
			}
		}

		#endregion
				

		#region Cache synchronization

		/// <summary>
		/// Marks the nodes untouched for longer than the activity window as invisible and reports
		/// every node whose status changed since the last report. Nothing is written to the
		/// database; Refresh does that.
		/// </summary>
		public void Evaluate()
		{
			lock (_syncRoot)
			{
				// One timestamp is used for the whole pass, so every node is judged against the
				// same cutoff.
				DateTime now = DateTime.UtcNow;

				//Mark all nodes that were untouched for too long as invisible
				List<Node> nodesToMarkAsInvisible = _nodeCache.Values
					.Where(n => n.LastSeen + TimeSpan.FromSeconds(_activityWindow) < now && n.NodeStatus != (int)NodeStatusEnum.Invisible)
					.ToList();

				_log.DebugFormat("{0} nodes will be marked as 'invisible'", nodesToMarkAsInvisible.Count);

				foreach (Node node in nodesToMarkAsInvisible)
				{
					node.NodeStatusEnum = NodeStatusEnum.Invisible;
					_nodesWithNewStatus.Add(node);
				}

				// The set is copied before it is cleared, so the handler never sees it emptied.
				HandleNodesStatusChanged(_nodesWithNewStatus.ToList());
				_nodesWithNewStatus.Clear();
			}
		}

		public void Refresh()
		{
			_log.Debug("Refreshing node cache");

			lock (_syncRoot)
			{
				Evaluate();

				//Persists the in memory collection of nodes
				base.MergeNodes(_nodeCache.Values, false);

				//After the refresh the cache should be emptied and the containers must be reset
				CreateCachingContainer();
			}
		}

		/// <summary>
		/// Writes the cached state of the nodes back to the database, so the keep-alives and
		/// statuses received since the last refresh are not lost when the server stops.
		/// </summary>
		public void Stop()
		{
			_log.Debug("Writing the node cache back before stopping");

			lock (_syncRoot)
			{
				base.MergeNodes(_nodeCache.Values, false);
			}
		}

		#endregion

		#region Private methods

		protected void CreateCachingContainer()
		{
			_nodeCache = new Dictionary<Guid, Node>();

			IEnumerable<Node> nodes = base.NodeStatusCache;

			foreach (Node node in nodes)
			{
				// Tracking must start before any updates so the later merge sees the changes.
				node.StartTrackingAll();
				_nodeCache[node.NodeId] = node;
			}
		}

		/// <summary>
		/// Reloads the node with specified id from the database, keeping its cached last seen time, status and versions.
		/// This method is used when refreshing the cache.
		/// </summary>
		/// <param name="nodeId">The node id.</param>
		protected void RefreshNode(Guid nodeId, IContextTransaction tx)
		{
			// Only nodes that are already cached are refreshed. Others stay uncached until the
			// next rebuild.
			if (_nodeCache.ContainsKey(nodeId))
			{
				_log.DebugFormat("Refreshing cached state of the node {0}", nodeId);

				Node dbnode = _database.GetNodeWithOperatingSystemAndGroup(nodeId, tx);
				dbnode.StartTrackingAll();

				Node cachednode = _nodeCache[nodeId];
				dbnode.LastSeen = cachednode.LastSeen;
				dbnode.NodeStatus = cachednode.NodeStatus;
				dbnode.VpsVersion = cachednode.VpsVersion;
				dbnode.VpsLastUpdate = cachednode.VpsLastUpdate;
				dbnode.ProgramVersion = cachednode.ProgramVersion;
				dbnode.ProgramType = cachednode.ProgramType;

				_nodeCache[nodeId] = dbnode;
			}
		}

		#endregion //Private methods
	}

}
