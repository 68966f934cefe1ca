/*
 * Keeps an in-memory copy of the catalog's node status list, keyed by node id, behind one lock.
 * Keep-alive, status, version and product updates change only the cached nodes. Refresh marks
 * nodes unseen beyond the activity window as Invisible, writes every cached node back to the
 * catalog and reports status changes. It then rebuilds the cache from the catalog's
 * NodeStatusCache. MergeNode and RemoveNode write through to the catalog while keeping the cache
 * in line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Velraren.Zalrivo.ComputerCatalog.Iface;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Util;
using log4net;

namespace Velraren.Zalrivo.Service.Core
{
  internal class NodeCache
  {
    private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private readonly IComputerCatalog _catalog;
    private readonly int _activityWindow;
    private readonly object _syncRoot = new object();
    /// <summary>
    /// This dictionary is replaced, not cleared, by CreateNewCache. Every access happens under
    /// _syncRoot.
    /// </summary>
    private IDictionary<Guid, Node> _nodeCache;
    /// <summary>
    /// Collects nodes whose status changed since the last Refresh. Refresh hands them to the
    /// catalog and then empties the set.
    /// </summary>
    private HashSet<Node> _nodesWithNewStatus = new HashSet<Node>();
    public NodeCache(IComputerCatalog catalog, int activityWindow)
    {
      _catalog = catalog;
      // The cache is built here from the catalog, so the catalog must be usable at construction.
      CreateNewCache();
      _activityWindow = activityWindow;
    }

    public ICollection<SystemStatusDataItem> GetSystemStatuses()
    {
      lock (_syncRoot)
      {
        var result = _nodeCache.Values
          .GroupBy(n => n.NodeStatusEnum)
          .Select(g => new SystemStatusDataItem {NodeStatusGroup = g.Key, NodesCount = g.Count()})
          .ToList();

        // Adds a zero count for every status value that no node has. For example, two Online nodes
        // and nothing else give Online with 2, plus every other status with 0, all sorted by
        // status value.
        var missingGroups = EnumHelper.GetValues<NodeStatusEnum>()
          .Except(result.Select(x => x.NodeStatusGroup))
          .Select(status => new SystemStatusDataItem
          {
            NodeStatusGroup = status,
            NodesCount = 0
          });
        result.AddRange(missingGroups);

        return result.OrderBy(x => x.NodeStatusGroup).ToList();
      }
    }
    
    public void MergeNode(Node node)
    {
      if (node == null)
      {
        throw new ArgumentNullException("node");
      }

      lock (_syncRoot)
      {
        // An incoming modified node carries only basic details, so the status, last-seen and
        // version fields are taken from the cached copy. After the merge, the catalog's own
        // version replaces the cached one.
        if (_nodeCache.ContainsKey(node.NodeId) && node.ChangeTracker.State == ObjectState.Modified)
        {
          // Keep in mind that the node that was just received by node info call has 
          // only basic details. Therefore we have to get this node from the cache.
          var cacheNode = _nodeCache[node.NodeId];

          // Copy important status details into node that will be inserted/updated in catalog and DB
          node.LastSeen = cacheNode.LastSeen;
          node.NodeStatus = cacheNode.NodeStatus;
          node.VpsVersion = cacheNode.VpsVersion;
          node.ProgramVersion = cacheNode.ProgramVersion;
          node.ProgramType = cacheNode.ProgramType;

          _catalog.MergeNode(node);

          // Update the cached node with the latest data from the catalog
          var latestNode = _catalog.GetNodeById(node.NodeId);
          // Change tracking is restarted on the node placed in the cache, as CreateNewCache does
          // for every node.
          latestNode.StartTracking();
          _nodeCache[node.NodeId] = latestNode;
        }
        else
        {
          // New or unmodified nodes go to the catalog only. A node new to the cache appears there
          // after the next Refresh rebuilds it.
          _catalog.MergeNode(node);
        }
      }
    }

    public void RemoveNode(Node node)
    {
      if (node == null)
      {
        throw new ArgumentNullException("node");
      }

      lock (_syncRoot)
      {
        if (_nodeCache.ContainsKey(node.NodeId))
        {
          _log.DebugFormat("Removing node {0} from the node cache.", node.FullName);
          _nodeCache.Remove(node.NodeId);
        }

        _catalog.RemoveNode(node);
      }
    }

    public void Refresh()
    {
      lock (_syncRoot)
      {
        var now = DateTime.UtcNow;
        var lastSeenPlusActivityWindow = TimeSpan.FromSeconds(_activityWindow);
        // The activity window is in seconds. With a window of 300, a node last seen at 12:00:00
        // UTC counts as dead from 12:05:00 UTC onwards. Nodes that are already Invisible are
        // skipped, so they are not reported again.
        var deadNodes = _nodeCache.Values.Where(n => n.LastSeen + lastSeenPlusActivityWindow < now && n.NodeStatus != (int) NodeStatusEnum.Invisible);

        foreach (var deadNode in deadNodes)
        {
          deadNode.NodeStatusEnum = NodeStatusEnum.Invisible;
          _nodesWithNewStatus.Add(deadNode);
        }
        // Every cached node is written back, including keep-alive and version changes, before the
        // cache is rebuilt and those in-memory edits are replaced.
        _catalog.MergeNodes(_nodeCache.Values, false);
        _catalog.HandleNodesStatusChanged(_nodesWithNewStatus.ToList());
        _nodesWithNewStatus.Clear();

        CreateNewCache();
      }
    }
    
    public void KeepAlive(Node node, string lastAddress)
    {
      lock (_syncRoot)
      {
        if (_nodeCache.ContainsKey(node.NodeId))
        {
          var cachedNode = _nodeCache[node.NodeId];
          
          // A null address keeps the previous last-seen IP, while the time is still refreshed.
          // Nodes not in the cache are ignored.
          if (lastAddress != null)
          {
            cachedNode.LastSeenIp = lastAddress;            
          }
          cachedNode.LastSeen = DateTime.UtcNow;
        }
      }
    }

    public void UpdateMainStatus(
      Guid computerGuid,
      int mainStatus,
      VelrarenVpsVersion vpsVersion,
      VelrarenProgramVersion progVersion)
    {
      lock (_syncRoot)
      {
        if (_nodeCache.ContainsKey(computerGuid))
        {
          var node = _nodeCache[computerGuid];

          // A node is queued for status reporting only when the value actually changes. The
          // versions are stored as their string forms.
          if ((node.NodeStatus != mainStatus) && (!_nodesWithNewStatus.Contains(node)))
          {
            _nodesWithNewStatus.Add(node);
          }

          node.NodeStatus = mainStatus;

          node.VpsVersion = vpsVersion.ToString();
          node.ProgramVersion = progVersion.ToString();
        }
      }
    }

    public void UpdateProduct(Guid computerGUID, string productCode)
    {
      lock (_syncRoot)
      {
        if (_nodeCache.ContainsKey(computerGUID))
        {
          var node = _nodeCache[computerGUID];
          node.ProgramType = productCode;
        }
      }
    }

    public Guid GetNodeId(string computerName)
    {
      lock (_syncRoot)
      {
        // Names are compared exactly. No match gives Guid.Empty, and two cached nodes with the
        // same name make SingleOrDefault throw.
        return _nodeCache.Values
                         .Where(n => n.Name == computerName)
                         .Select(n => n.NodeId)
                         .SingleOrDefault();
      }
    }

    protected void CreateNewCache()
    {
      _nodeCache = new Dictionary<Guid, Node>();

      var allNodes = _catalog.NodeStatusCache;

      foreach (var node in allNodes)
      {
        node.StartTracking();
        // If the catalog returns two nodes with the same id, the later one overwrites the earlier
        // one.
        _nodeCache[node.NodeId] = node;
      }
    }
  }
}
