/*
 * Entity Framework data access for the computer catalog: nodes, node groups, operating systems,
 * shields, components and node login requests. Most methods open a short-lived context and call
 * ToList or Single before disposing it, so callers get materialized entities. The context is
 * either a plain ZalrivoEntities or a DataContextWrapper that joins the caller's
 * IContextTransaction when one is passed. Writes through the wrapper either call SaveChanges at
 * once when the wrapper created its own context, or hand the entity to the transaction to accept
 * on commit. Operating systems, shields and components are kept in in-memory lists.
 * InitializeCaching must run before SaveComputerOs or OperatingSystemList, because it creates the
 * lock object that guards the operating system list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Entity.Core.Objects;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Util;
using System.Reflection;
using log4net;
using System.Data.SqlServerCe;
using System.Runtime.Caching;
using EntityFramework.Extensions;
using OperatingSystem = Velraren.Zalrivo.Model.OperatingSystem;

namespace Velraren.Zalrivo.Service.Database
{
	internal class ComputerCatalogDatabase : AbstractDatabase, IComputerCatalogDatabase
	{
		/// <summary>
		/// One logger shared by every instance, named after the declaring type.
		/// </summary>
		private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Filled lazily by ShieldList; nothing here locks it.
		/// </summary>
		private IEnumerable<Shield> _shieldCache;
		private List<VelrarenComponent> _componentCache;
		/// <summary>
		/// Shared operating system list; set to null to force a reload on the next
		/// OperatingSystemList read.
		/// </summary>
		private List<OperatingSystem> _osCache;
		/// <summary>
		/// Stays null until InitializeCaching runs, and lock on a null reference throws
		/// ArgumentNullException.
		/// </summary>
		private object _osCacheLock;

		public ComputerCatalogDatabase(string entityConnectionString,
		                               string rawConnectionString,
									   ISpecificDatabase specificDatabase)
			: base(entityConnectionString, rawConnectionString, specificDatabase)
		{}

		public override void InitializeCaching(ObjectCache cacheProvider, CacheLookupStorage<string> cacheLookupStorage)
		{
			base.InitializeCaching(cacheProvider, cacheLookupStorage);
			// The lock is created before the first load so OperatingSystemList and SaveComputerOs
			// can synchronize on it.
			_osCacheLock = new object();
			using (var ctx = new ZalrivoEntities(_entityConnectionString))
			{
				// This first load is unordered, while a reload inside OperatingSystemList sorts by
				// Name.
				_osCache = (from osc in ctx.OperatingSystems select osc).ToList<OperatingSystem>();
			}
		}

		/// <summary>
		/// Compiled once per process and shared by all instances; returns every non-deleted node
		/// ordered by name.
		/// </summary>
		private static readonly Func<ZalrivoEntities, IEnumerable<Node>> GetNodesCompiledQuery = CompiledQuery.Compile<ZalrivoEntities, IEnumerable<Node>>(ctx => ctx.Nodes.Where(x => !x.Deleted).OrderBy(x => x.Name));

		/// <summary>
		/// Same as GetNodesCompiledQuery, but also drops nodes owned by the unmanaged group.
		/// </summary>
		private static readonly Func<ZalrivoEntities, IEnumerable<Node>> GetManagedNodesCompiledQuery = CompiledQuery.Compile<ZalrivoEntities, IEnumerable<Node>>(ctx => ctx.Nodes
			                                                                                                                                                                                 .Where(x => !x.Deleted && x.OwnerGroupId != NodeGroup.UnmanagedNodeGroupId)
			                                                                                                                                                                                 .OrderBy(x => x.Name));

		/// <summary>
		/// Returns the cached shields, loading them through LoadShields with no transaction when
		/// reload is true or nothing is cached yet.
		/// </summary>
		public IEnumerable<Shield> ShieldList(bool reload)
		{
			if (reload || _shieldCache == null)
			{
				using (new ZalrivoEntities(_entityConnectionString))
				{
					_shieldCache = LoadShields(null);
				}
			}
			return _shieldCache;
		}

		/// <summary>
		/// Maps a reported OS version to an OperatingSystem row, creating one when none exists, and
		/// links it to the node. It returns the OS id, or Guid.Empty after logging any failure.
		/// </summary>
		public Guid SaveComputerOs(Guid computerGUID, int majorVersion, int minorVersion, int buildNumber, int platformId, string csdVersion, int servicePackMajor, int servicePackMinor, int suiteMask, int productType)
		{
			_log.DebugFormat("Saving operating system for computer {0}. Reported {1}.{2}.{3} PlatformId: {4}, csdVersion: {5}, servicePackMajor: {6}, servicePackMinor: {7}, suiteMask: {8}, productType: {9}",
			                 computerGUID, majorVersion, minorVersion, buildNumber, platformId, csdVersion, servicePackMajor, servicePackMinor, suiteMask, productType);
			try
			{
				using (var txn = OpenTransaction())
				{
					// The name string is the lookup key, and the version string is used only when
					// a new row is created.
					string osString = OperatingSystemDescriptionBuilder.BuildOsNameString(majorVersion, minorVersion, buildNumber, platformId, csdVersion,
				                                                                      suiteMask, productType);
				    string osVersionString = OperatingSystemDescriptionBuilder.BuildOsVersionString( majorVersion, minorVersion,
				                                                                                    buildNumber);
					OperatingSystem matchedOs;

					// The lock is held through the insert and the commit, so concurrent reports of
					// the same OS cannot both miss the lookup and insert duplicates.
					lock (_osCacheLock)
					{
						// OperatingSystemList takes the same lock again, which the reentrant
						// Monitor allows. If two rows share this name, SingleOrDefault throws, and
						// the catch below turns that into Guid.Empty.
						matchedOs = OperatingSystemList.Where(os => os.Name == osString).SingleOrDefault();
						if (matchedOs == null)
						{
							// Newly seen systems are always recorded with PlatformID.Win32NT,
							// whatever platformId was reported.
							matchedOs = new OperatingSystem(PlatformID.Win32NT, osVersionString, Guid.NewGuid())
							            	{
							            		ProductType = productType,
												Name = osString
							            	};
							SaveOperatingSystem(matchedOs, txn);
							// Dropping the cache makes the next OperatingSystemList read reload
							// from the database, and that reload cannot happen until this lock is
							// released after the commit.
							_osCache = null;
						}

						// An unknown computer id only skips the link; the OS row is still
						// committed and its id returned.
						Node node = txn.DataContext.Nodes.Where(n=> n.NodeId == computerGUID).SingleOrDefault();
					    if (node != null)
					    {
							node.OperatingSystemId = matchedOs.OsId;
						}
						txn.Commit();
					    return matchedOs.OsId;
					}
				}
			}
			catch (Exception e)
			{
				_log.Error("Unable to save OS version field to computer record!", e);
			}
			return Guid.Empty;
		}

		/// <summary>
		/// Adds the OS. When the wrapper made its own context it saves at once and accepts the
		/// changes; otherwise acceptance is deferred to the caller's transaction.
		/// </summary>
		public void SaveOperatingSystem(OperatingSystem matchedOs, IContextTransaction txn)
		{
			using (var dataContext = new DataContextWrapper(_entityConnectionString, txn))
            {
                dataContext.DataContext.OperatingSystems.AddObject(matchedOs);

                if (dataContext.CreatedNew)
                {
                    dataContext.DataContext.SaveChanges();
                    matchedOs.AcceptAllChanges();
                }
                else
                {
                    txn.AcceptAllChanges(matchedOs);
                }
            }
        }
		
		/// <summary>
		/// Returns the shared cached list itself, not a copy, and reloads it sorted by name after
		/// SaveComputerOs has cleared it.
		/// </summary>
		public IEnumerable<OperatingSystem> OperatingSystemList
		{
			get
			{
				lock (_osCacheLock)
				{
					if (_osCache == null)
					{
						using (ZalrivoEntities ctx = new ZalrivoEntities(_entityConnectionString))
						{
							_osCache = (from x in ctx.OperatingSystems select x).OrderBy(x => x.Name).ToList<OperatingSystem>();
						}
					}
					return _osCache;
				}
			}
		}

		public IEnumerable<NodeGroup> GetActiveGroups()
		{
			IEnumerable<NodeGroup> groups;
			using (var ctx = new ZalrivoEntities(_entityConnectionString))
			{
				// ToList runs inside the using block so the groups are loaded before the context
				// is disposed.
				groups = ctx.NodeGroups.Where(group => !group.Deleted).OrderBy(g => g.Name).ToList<NodeGroup>();
			}
			return groups;
		}

		public IEnumerable<NodeGroup> GetActiveGroupsWithShields(IContextTransaction tx = null)
		{
			using (var ctx = new DataContextWrapper(_entityConnectionString, tx))
			{
				// Include("Shields") eager-loads each group's shields so they are usable after the
				// context is gone.
				var groups = ctx.DataContext.NodeGroups.Include("Shields")
					.Where(group => !group.Deleted).OrderBy(g => g.Name);
				return groups.ToList();
			}
		}

		/// <summary>
		/// With onlyManaged true, nodes owned by the unmanaged group are left out; deleted nodes
		/// are always excluded.
		/// </summary>
		public IEnumerable<Node> GetNodes(bool onlyManaged = false)
		{
			using (var ctx = new ZalrivoEntities(_entityConnectionString))
			{
				if (onlyManaged)
				{
					return GetManagedNodesCompiledQuery.Invoke(ctx).ToList();
				}
				else
				{
					return GetNodesCompiledQuery.Invoke(ctx).ToList();
				}
			}
		}

		public virtual IEnumerable<Node> GetNodes(IEnumerable<Guid> nodeIds, IContextTransaction tx = null)
		{
			using (var ctx = new DataContextWrapper(_entityConnectionString, tx))
			{
				// nodeIds.Contains is translated into a SQL IN list; deleted nodes are filtered
				// out.
				return ctx.DataContext.Nodes.Where(x => !x.Deleted && nodeIds.Contains(x.NodeId)).ToList();
			}
		}

		public IEnumerable<Node> NodesWithOperatingSystemAndGroups
		{
			get
			{
				using (var ctx = new ZalrivoEntities(_entityConnectionString))
				{
					// Entity SQL query for non-deleted nodes sorted by name, with their operating
					// system and group loaded in the same query.
					ObjectQuery<Node> query = ctx.CreateQuery<Node>("SELECT VALUE it FROM Nodes as it WHERE it.Deleted != true ORDER BY it.Name ASC")
						.Include("OperatingSystem")
						.Include("NodeGroup");
					return query.ToList<Node>();
				}
			}
		}

		/// <summary>
		/// Always calls SaveChanges, even when a transaction is supplied, unlike MergeNodeGroup.
		/// </summary>
		public void UpdateGroup(NodeGroup updatedGroup, IContextTransaction txn = null)
		{
			using (var dataContext = new DataContextWrapper(_entityConnectionString, txn))
			{
				dataContext.DataContext.NodeGroups.ApplyChanges(updatedGroup);
				dataContext.DataContext.SaveChanges();
				updatedGroup.AcceptChanges();
			}
		}
		
		/// <summary>
		/// Saves a node and returns true only when its tracker state was Added.
		/// </summary>
		public bool UpdateNode(Node node)
		{
			using (var ctx = new ZalrivoEntities(_entityConnectionString))
			{
				// A node with no id gets a fresh GUID before its state is read.
				if (node.NodeId == Guid.Empty)
				{
					node.NodeId = Guid.NewGuid();
				}

				bool nodeAdd = node.ChangeTracker.State == ObjectState.Added;
				if (nodeAdd)
				{
					// The name check ignores case and includes deleted nodes. For example, adding
					// "pc01" while any row is named "PC01" throws ApplicationException.
					bool haveNode = (from x in ctx.Nodes where x.Name.ToUpper() == node.Name.ToUpper() select x).Any();

					if (haveNode)
					{
						throw new ApplicationException("Node with name '" + node.Name + "' is already in Computer catalog. Canceling update.");
					}
				}
				ctx.Nodes.ApplyChanges(node);
				ctx.SaveChanges();
				node.AcceptChanges();
				return nodeAdd;
			}
		}

		/// <summary>
		/// Same save-or-defer pattern as SaveOperatingSystem: immediate save when the wrapper owns
		/// the context, otherwise the transaction accepts the node later.
		/// </summary>
		public void AddNode(Node node, IContextTransaction tx = null)
		{
			using (var dataContext = new DataContextWrapper(_entityConnectionString,  tx))
			{
				dataContext.DataContext.Nodes.AddObject(node);
				if (dataContext.CreatedNew)
				{
					dataContext.DataContext.SaveChanges();
					node.AcceptAllChanges();
				}
				else
				{
					tx.AcceptAllChanges(node);
				}
            }
		}

		/// <summary>
		/// Components are cached on first call or when reload is true; there is no lock around the
		/// cache.
		/// </summary>
		public IEnumerable<VelrarenComponent> ComponentList(bool reload)
		{
			if (reload || _componentCache == null)
			{
				using (ZalrivoEntities ctx = new ZalrivoEntities(_entityConnectionString))
				{
					_componentCache = ctx.VelrarenComponents.ToList<VelrarenComponent>();
				}
			}

			return _componentCache;
		}

		public void SaveComponent(VelrarenComponent component)
		{
			using (ZalrivoEntities ctx = new ZalrivoEntities(_entityConnectionString))
			{
				ctx.VelrarenComponents.ApplyChanges(component);
				ctx.SaveChanges();
			}
		}

		/// <summary>
		/// Active means not deleted and not owned by the unmanaged group.
		/// </summary>
		public IEnumerable<Node> GetActiveNodes()
		{
			using (var ctx = new ZalrivoEntities(_entityConnectionString))
			{
				return GetActiveNodesQuery(ctx).ToList();
			}
		}

		public IEnumerable<Node> GetTargetNodesForJob(Job job)
		{
		    // A job aimed at all nodes gets every managed node without checking job links.
		    if (job.TargetAllNodes)
		    {
		        return GetNodes(true);
		    }
			using (var ctx = new ZalrivoEntities(_entityConnectionString))
			{
				// Otherwise a node qualifies if the job is linked to the node directly or to the
				// node's group.
				var query = GetActiveNodesQuery(ctx).Where(n=> n.Jobs.Any(x => x.JobId == job.JobId) ||
                    n.NodeGroup.Jobs.Any(x => x.JobId == job.JobId));
			    return query.ToList();
			}
		}

		/// <summary>
		/// Soft delete: the row stays, flagged Deleted and moved under the root group.
		/// </summary>
		public void RemoveNode(Node node)
		{
			using (ZalrivoEntities ctx = new ZalrivoEntities(_entityConnectionString))
			{
				node.Deleted = true;
                // The navigation property is cleared so it cannot keep pointing at the old group
                // while OwnerGroupId changes.
                node.NodeGroup = null;
                node.OwnerGroupId = NodeGroup.RootNodeGroupId;

				ctx.Nodes.ApplyChanges(node);
				ctx.SaveChanges();
				node.AcceptChanges();
			}
		}

		/// <summary>
		/// Saves immediately when no transaction is given. Unlike AddNode, it tests tx for null
		/// rather than the wrapper's CreatedNew flag.
		/// </summary>
		public void MergeNode(Node node, IContextTransaction tx = null)
		{
			using (var ctx = new DataContextWrapper(_entityConnectionString, tx))
			{
				ctx.DataContext.Nodes.ApplyChanges(node);
				if (tx == null)
				{
					ctx.DataContext.SaveChanges();
					node.AcceptAllChanges();
				}
				else
				{
					tx.AcceptAllChanges(node);
				}
			}
		}

		public void MergeNodeGroup(NodeGroup nodeGroup, IContextTransaction tx = null)
		{
			using (var ctx = new DataContextWrapper(_entityConnectionString, tx))
			{
				ctx.DataContext.NodeGroups.ApplyChanges(nodeGroup);
				if (tx == null)
				{
					ctx.DataContext.SaveChanges();
					nodeGroup.AcceptAllChanges();
				}
				else
				{
					tx.AcceptAllChanges(nodeGroup);
				}
			}
		}


		public Node GetNode(Guid id, IContextTransaction tx = null)
		{
			using (var ctx = new DataContextWrapper(_entityConnectionString, tx))
			{
				// Returns null when the id is unknown or the node is flagged deleted.
				return (from x in ctx.DataContext.Nodes
								where x.NodeId == id && !x.Deleted 
								select x).SingleOrDefault();
			}
		}

		/// <summary>
		/// Single throws when no node has the id, and deleted nodes are not filtered.
		/// </summary>
		private static readonly Func<ZalrivoEntities, Guid, Node> GetNodeOsGroupCompiledQuery = CompiledQuery.Compile<ZalrivoEntities, Guid, Node>((ctx, id) =>
                (from x in ctx.Nodes.Include("NodeGroup").Include("OperatingSystem")
                where x.NodeId == id
                select x).Single());

        public Node GetNodeWithOperatingSystemAndGroup(Guid id, IContextTransaction tx = null)
        {
            using (var ctx = new DataContextWrapper(_entityConnectionString, tx))
            {
                return GetNodeOsGroupCompiledQuery.Invoke(ctx.DataContext, id);
            }
        }

        /// <summary>
        /// The node with its group, the jobs that target it and the jobs that target its group.
        /// </summary>
        public Node GetNodeWithNodeGroupAndAllJobs(Guid nodeId)
        {
            // Returns null when no node has the id; deleted nodes are not excluded.
            using (var ctx = new ZalrivoEntities(_entityConnectionString))
            {
                return ctx.Nodes.Include("NodeGroup.Jobs").Include("Jobs").SingleOrDefault(x => x.NodeId == nodeId);
            }
        }

		public virtual IEnumerable<Node> GetNodesWithOperatingSystemAndGroup(IEnumerable<Guid> ids, IContextTransaction tx = null)
        {
            using (var ctx = new DataContextWrapper(_entityConnectionString, tx))
            {
                // Group and operating system are eager-loaded; ids that match nothing are simply
                // absent, and deleted nodes are included.
                return (
                                              from x in ctx.DataContext.Nodes.Include("NodeGroup").Include("OperatingSystem")
                                              where ids.Contains( x.NodeId)
                                              select x).ToList();
            }
        }

        public NodeGroup GetNodeGroupWithNodesAndPropertiesAndShields(Guid nodeGroupId)
		{
			using (ZalrivoEntities ctx = new ZalrivoEntities(_entityConnectionString))
			{
				// Single throws when the group does not exist.
				var query = ctx.NodeGroups.Where("it.NodeGroupId = @ngi", new ObjectParameter("ngi", nodeGroupId));
				NodeGroup result = query.Single<NodeGroup>();
				// The three collections are loaded explicitly while the context is still open, so
				// they are filled when returned.
				ctx.LoadProperty(result, "Nodes");
				ctx.LoadProperty(result, "NativeProperties");
				ctx.LoadProperty(result, "Shields");
				return result;
			}
		}

		public IEnumerable<Shield> GetNodeGroupShiels(Guid ownerGroupId)
		{
			using (ZalrivoEntities ctx = new ZalrivoEntities(_entityConnectionString))
			{
				// Parameterized Entity SQL lookup; Single throws if the group id is unknown.
				var res = new ObjectQuery<NodeGroup>("SELECT VALUE ng FROM NodeGroups AS ng WHERE ng.NodeGroupId=@group", ctx);
				res.Parameters.Add(new ObjectParameter("group", ownerGroupId));
				NodeGroup ng = res.Single<NodeGroup>();
				ctx.LoadProperty(ng, "Shields");
				// Shields were loaded before disposal, so this collection can be read after the
				// context closes.
				return ng.Shields;
			}
		}

		public Node GetNodeByName(string computerName)
		{
			using (ZalrivoEntities ctx = new ZalrivoEntities(_entityConnectionString))
			{
				// Exact name match among non-deleted nodes. It returns null when none matches and
				// throws when more than one does.
				return new ObjectQuery<Node>("SELECT VALUE n FROM Nodes AS n WHERE n.Name=@nameParam AND n.Deleted != true", ctx)
					{ Parameters = { new ObjectParameter("nameParam", computerName) } }.SingleOrDefault();
			}
		}

		public Node GetNodeByFullName(string fullName, IContextTransaction tx )
		{
			using (var ctx = new DataContextWrapper(_entityConnectionString, tx))
			{
				// Both sides go through ToUpper, so the full name matches regardless of case.
				return new ObjectQuery<Node>("SELECT VALUE n FROM Nodes AS n WHERE ToUpper(n.FullName)=ToUpper(@nameParam) AND n.Deleted != true", ctx.DataContext)
							{Parameters = { new ObjectParameter("nameParam", fullName) }}.SingleOrDefault();
			}
		}

		public virtual IEnumerable<Node> GetNodesByFullNames(IEnumerable<string> fullNames, IContextTransaction tx)
		{
			using (var ctx = new DataContextWrapper(_entityConnectionString, tx))
			{
                return ctx.DataContext.Nodes.Where(x => fullNames.Contains(x.FullName) && !x.Deleted).ToList();
			}
		}

        public IEnumerable<Node> GetNodesByGroup(Guid groupId, IContextTransaction tx)
        {
            using (var ctx = new DataContextWrapper(_entityConnectionString, tx))
            {
                // Only nodes directly owned by the group and not deleted.
                return ctx.DataContext.Nodes.Where(x => x.OwnerGroupId == groupId && !x.Deleted).ToList();
            }
        }

        public Guid GetNodeIdByName(string computerName)
		{
			// Throws NullReferenceException when no non-deleted node has that name, because
			// GetNodeByName returns null.
			return GetNodeByName(computerName).NodeId;
		}

		public NodeGroup GetNodeGroup(Guid ownerGroupId, IContextTransaction tx)
		{
			using (var ctx = new DataContextWrapper(_entityConnectionString, tx))
			{
				// Unlike GetNodeGroupByName, this lookup does not skip deleted groups.
				return new ObjectQuery<NodeGroup>("SELECT VALUE n FROM NodeGroups AS n WHERE n.NodeGroupId=@id", ctx.DataContext)
							{ Parameters = { new ObjectParameter("id", ownerGroupId) } }.SingleOrDefault();
			}
		}

		public NodeGroup GetNodeGroupByName(string name, IContextTransaction tx)
		{
			using (var ctx = new DataContextWrapper(_entityConnectionString, tx))
			{
				return ctx.DataContext.NodeGroups
					.Where(x => x.Name == name && !x.Deleted)
					.SingleOrDefault();
			}
		}

		/// <summary>
		/// Hard-deletes a group. It first detaches its job and shield links, then hard-deletes
		/// every node it owns, and finally deletes the group.
		/// </summary>
		public void DeleteNodeGroup(NodeGroup nodeGroup, IContextTransaction tx)
		{
			using (var ctx = new DataContextWrapper(_entityConnectionString, tx))
			{
				ctx.DataContext.LoadProperty(nodeGroup, x => x.Jobs);
                nodeGroup.Jobs.Clear();
                ctx.DataContext.LoadProperty(nodeGroup, x => x.Shields);
                nodeGroup.Shields.Clear();
                ctx.DataContext.LoadProperty(nodeGroup, x => x.Nodes);

                // Copied to an array because DeleteNode can change the Nodes collection while it
                // is being walked.
                var nodesToDelete = nodeGroup.Nodes.ToArray();
                foreach (var node in nodesToDelete)
                {
                    DeleteNode(node, tx);
                }

				DeleteEntity(nodeGroup, tx);
				// SaveChanges runs only when the wrapper made its own context; with a caller
				// transaction, saving is left to its commit.
				if (ctx.CreatedNew)
				{
					ctx.DataContext.SaveChanges();
				}
			}
		}

		/// <summary>
		/// Hard-deletes one node and the rows that refer to it by NodeId. Dependent rows go first,
		/// and the node is deleted last.
		/// </summary>
		public void DeleteNode( Node node, IContextTransaction tx)
		{
            _log.DebugFormat("Deleting node {0}.", node.FullName);
			using (var ctx = new DataContextWrapper(_entityConnectionString, tx))
			{
			    // The many-to-many job links are loaded and cleared so no association rows keep
			    // pointing at the node.
			    ctx.DataContext.LoadProperty(node, x => x.Jobs);
			    node.Jobs.Clear();
				int removed = 0;
				// These bulk Delete calls return the number of rows removed, which is logged after
				// each table.
				removed = ctx.DataContext.ScanResults.Delete(x => x.NodeId == node.NodeId);
                _log.DebugFormat("Deleted {0} scan results.", removed);
				removed = ctx.DataContext.ProviderResults.Delete(x => x.NodeId == node.NodeId);
                _log.DebugFormat("Deleted {0} provider results.", removed);
				removed = ctx.DataContext.ProviderStatus.Delete(x=> x.NodeId == node.NodeId);
			    _log.DebugFormat("Deleted {0} provider statuses.", removed);
				removed = ctx.DataContext.ProviderStatusSnapshots.Delete(x=> x.NodeId == node.NodeId);
			    _log.DebugFormat("Deleted {0} provider status snapshots.", removed);
				removed = ctx.DataContext.JobNodeSessions.Delete(x => x.NodeId == node.NodeId);
			    _log.DebugFormat("Deleted {0} job node sessions.", removed);
				removed = ctx.DataContext.QueuedMessages.Delete(x => x.NodeId == node.NodeId);
			    _log.DebugFormat("Deleted {0} queued messages.", removed);
				removed = ctx.DataContext.ScanSessions.Delete(x => x.NodeId == node.NodeId);
			    _log.DebugFormat("Deleted {0} scan sessions.", removed);
			    DeleteEntity(node, tx);
				if (ctx.CreatedNew)
				{
					ctx.DataContext.SaveChanges();
				}
			}
		}

		/// <summary>
		/// Applies the shield's tracked changes and saves at once in its own context.
		/// </summary>
		public void SaveShield(Shield shield)
		{
			using (ZalrivoEntities ctx = new ZalrivoEntities(_entityConnectionString))
			{
				ctx.Shields.ApplyChanges(shield);
				ctx.SaveChanges();
			}
		}

		public IEnumerable<NodeGroup> GetDeletedNodeGroups(IContextTransaction tx)
		{
			using (var ctx = new DataContextWrapper(_entityConnectionString, tx))
			{
				// Predefined (system) groups are excluded.
				return (from x in ctx.DataContext.NodeGroups
												 where x.Deleted && !x.System
												 select x).ToList<NodeGroup>();
			}
		}

		/// <summary>
		/// Unlike GetDeletedNodeGroups, no node is excluded for being a system node.
		/// </summary>
		public IEnumerable<Node> GetDeletedNodes(IContextTransaction tx)
		{
			using (var ctx = new DataContextWrapper(_entityConnectionString, tx))
			{
				return (from x in ctx.DataContext.Nodes
											where x.Deleted
											select x).ToList<Node>();
			}
		}



		/// <summary>
		/// Get List of Active nodes (not deleted and not in the unmanaged group)
		/// </summary>
		/// <param name="dataContext"></param>
		/// <returns></returns>
		private IQueryable<Node> GetActiveNodesQuery(ZalrivoEntities dataContext)
		{
			return  from n in dataContext.Nodes
					where !n.Deleted && n.OwnerGroupId != NodeGroup.UnmanagedNodeGroupId
					select n;
		}


		/// <summary>
		/// Loads every shield with no filter; ShieldList passes null, so this runs in a context of
		/// its own.
		/// </summary>
		public IEnumerable<Shield> LoadShields(IContextTransaction tx = null)
		{
			using (var ctx = new DataContextWrapper(_entityConnectionString, tx))
			{
				return ctx.DataContext.Shields.ToList();
			}
		}

        public void AddNodeLoginRequest(NodeLoginRequest request, IContextTransaction tx = null)
        {
            using (var ctx = new DataContextWrapper(_entityConnectionString, tx))
            {
                // There is no SaveChanges here, so the row is written only when the context is
                // saved elsewhere, such as by the owning transaction.
                ctx.DataContext.NodeLoginRequests.AddObject(request);
            }
        }

        public void DeleteNodeLoginRequest(NodeLoginRequest request, IContextTransaction tx = null)
        {
            using (var ctx = new DataContextWrapper(_entityConnectionString, tx))
            {
                ctx.DataContext.DeleteObject(request);
            }
        }

        public NodeLoginRequest GetNodeLoginRequest(string fullName, IContextTransaction tx = null)
        {
            using (var ctx = new DataContextWrapper(_entityConnectionString, tx))
            {
                // Full names are compared ignoring case. The result is null when none matches, and
                // SingleOrDefault throws when several do.
                return ctx.DataContext.NodeLoginRequests.Where(x => x.FullName.ToUpper() == fullName.ToUpper()).SingleOrDefault();
            }
        }

        public IEnumerable<NodeLoginRequest> GetAllNodeLoginRequests(IContextTransaction tx = null)
        {
            using (var ctx = new DataContextWrapper(_entityConnectionString, tx))
            {
                // Newest attempts come first.
                return ctx.DataContext.NodeLoginRequests.OrderByDescending(x=> x.LastAttempt).ToList();
            }
        }

        public void DeleteOldNodeLoginRequests(TimeSpan timeSpan, IContextTransaction tx)
        {
            using (var ctx = new DataContextWrapper(_entityConnectionString, tx))
            {
                // The cutoff is in UTC. For example, with a one-hour span at 12:00 UTC, every
                // request last attempted before 11:00 is removed.
                DateTime minTime = DateTime.UtcNow.Subtract(timeSpan);
                ctx.DataContext.NodeLoginRequests.Delete(x => x.LastAttempt < minTime);
            }
        }
	}
}
