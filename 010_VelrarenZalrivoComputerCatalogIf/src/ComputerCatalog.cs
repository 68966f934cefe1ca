using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Model.Validation;
using Velraren.Zalrivo.Service.Database;
using log4net;

namespace Velraren.Zalrivo.ComputerCatalog.Iface
{
    /// <summary>
    /// Implementace rozhraní catalogu
    /// </summary>
    public class ComputerCatalog : IComputerCatalog
    {
        #region Fields
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Reference to database.
        /// </summary>
        protected readonly IComputerCatalogDatabase _database;      

        /// <summary>
        /// Gives the product edition until ChangeProductSpecificSettings sets _productEdition.
        /// </summary>
        private readonly IZalrivoDatabase _zalrivoDatabase;

        private ProductEdition _productEdition;

        /// <summary>
        /// Serializes the writes of login requests, so two attempts of one computer cannot both
        /// add a request.
        /// </summary>
        private readonly object _loginRequestsSyncRoot = new object();

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="database">Database instance.</param>
        public ComputerCatalog(IZalrivoDatabase database)
        {
            if (database == null)
            {
                throw new ArgumentNullException("database");
            }
            _database = database.ComputerCatalogDatabase;
            _zalrivoDatabase = database;
        }

        #endregion Constructors

        #region Methods

        #region IComputerCatalog Members

        /// <summary>
        /// Event that is raised when there are any changes in catalog concerning node.
        /// </summary>
        public virtual event EventHandler<ComputerCatalogNodeChangedArgs> ComputerCatalogNodeChanged;

        /// <summary>
        /// Event that is raised when there are any changes in catalog concerning any node group.
        /// </summary>
        public virtual event EventHandler<ComputerCatalogNodeGroupChangedEventArgs> ComputerCatalogNodeGroupChanged;

        /// <summary>
        /// Event that is raised when there are any changes in catalog concerning multiple nodes.
        /// </summary>
        public virtual event EventHandler<ComputerCatalogMultipleNodesChangedArgs> ComputerCatalogNodesChanged;

        /// <summary>
        /// Event that is raised when login requests of unknown computers change.
        /// </summary>
        public virtual event EventHandler<NodeLoginRequestsEventArgs> NodeLoginRequestsChanged;

        /// <summary>
        /// All groups in the catalog.
        /// </summary>
        public virtual IEnumerable<NodeGroup> Groups
        {
            get { return _database.GetActiveGroups(); }
        }

        /// <summary>
        /// All nodes with their operating system and group.
        /// </summary>
        public virtual IEnumerable<Node> NodesWithOperatingSystemAndGroups
        {
            get { return _database.NodesWithOperatingSystemAndGroups; }
        }

        /// <summary>
        /// All nodes without their parent entities.
        /// </summary>
        public virtual IEnumerable<Node> Nodes
        {
            get { return _database.GetNodes(); }
        }

        /// <summary>
        /// Nodes with status info for result viewer.
        /// </summary>
        public virtual IEnumerable<Node> NodeStatusCache
        {
            get { return _database.GetNodes(); }
        }

        /// <summary>
        /// All shields.
        /// </summary>
        public virtual IEnumerable<Shield> Shields
        {
            get { return _database.ShieldList(false); }
        }

        /// <summary>
        /// All operating systems.
        /// </summary>
        public virtual IEnumerable<Velraren.Zalrivo.Model.OperatingSystem> OperatingSystems
        {
            get { return _database.OperatingSystemList; }
        }

        /// <summary>
        /// Removes node group with specified composite primary id.
        /// </summary>
        /// <param name="group">Group to be removed.</param>
        public virtual void RemoveGroup(NodeGroup group)
        {
            // group cannot be null
            if (group == null)
            {
                throw new ArgumentNullException();
            }

            // kontrola: v pripade zapisu nastavena priznak o zruseni musi byt rovnako nastaven aj v metode mergeGroup(),
            // ak nie je nastaveny priznak, mergeGroup() vyvobola chybu Group already exists...
            if (group.Deleted)
            {
                throw new InvalidOperationException("Cannot remove group what was already removed.");
            }

            // cannot remove system group
            if (group.System)
            {
                throw new InvalidOperationException("Cannot remove system group");
            }

            // Like the other write methods, failures here are logged and reach the caller as a
            // ComputerCatalogException, so the caller can tell whether the group was removed.
            try
            {
                IEnumerable<Node> affectedNodes = null;
                using (IContextTransaction tx = _database.OpenTransaction())
                {
                    // The group is merged before its nodes are read so the change is part of this
                    // transaction; the Deleted flag set below is then saved with Commit.
                    _database.MergeNodeGroup(group, tx);

                    // nevyhnutne je ulozit group, v pripade spravneho zapisu a zroboenia commit-u tx, nasledne na to
                    // ziskat nodes, po zruseni je dovod aj by mal byt, do defaultnej group <ROOT>
                    affectedNodes = _database.GetNodesByGroup(group.NodeGroupId, tx);

                    // Set all nodes to root group
                    NodeGroup rootNodeGroup = _database.GetNodeGroup(NodeGroup.RootNodeGroupId, tx);
                    foreach (Node node in affectedNodes)
                    {
                        // Every node of the removed group is moved to the root group in the same
                        // transaction, so no node is left pointing at a deleted group.
                        node.OwnerGroupId = rootNodeGroup.NodeGroupId;
                    }

                    // we can now remove node group
                    group.Deleted = true;

                    // commit
                    tx.Commit();
                }

                // throw an event that each node has been moved to the default node group
                foreach (Node node in affectedNodes)
                {
                    this.InvokeComputerCatalogNodeChanged(new ComputerCatalogNodeChangedArgs(ComputerCatalogChange.NodeMergedToDefaultGroup, node));
                }

                // throw an event that this node group has been removed
                this.InvokeComputerCatalogNodeGroupChanged(new ComputerCatalogNodeGroupChangedEventArgs(ComputerCatalogChange.NodeGroupDeleted, group));
            }
            catch (Exception ex)
            {
                _log.Error("Error while removing a node group from the catalog.", ex);
                throw new ComputerCatalogException("Error while trying to remove node group.", ex);
            }
        }

        /// <summary>
        /// Returns node group belonging to the given id. (lazy loading)
        /// </summary>
        /// <param name="id">Node group id.</param>
        /// <returns>Node group instance.</returns>
        public virtual NodeGroup GetNodeGroup(Guid id)
        {
            NodeGroup result = null;

            // check param
            if (id == Guid.Empty)
            {
                // An empty Guid counts as a missing id and is rejected before the database is
                // queried.
                throw new ArgumentNullException("id");
            }

            // Database errors are logged and turn into a null result, so null means either not
            // found or failed.
            try
            {
                result = _database.GetNodeGroup(id, null);
            }
            catch (Exception ex)
            {
                _log.Error("Unexpected exception while retrieving node group", ex);
            }

            return result;
        }

        /// <summary>
        /// Returns node group belonging to the given id (eager loading).
        /// </summary>
        /// <param name="id">Node group id.</param>
        /// <returns>Node group instance.</returns>
        public virtual NodeGroup GetNodeGroupWithNodesPropertiesAndShields(Guid id)
        {
            if (id == Guid.Empty)
            {
                throw new ArgumentException("Id must not be empty");
            }

            try
            {
                return _database.GetNodeGroupWithNodesAndPropertiesAndShields(id);
            }
            catch (Exception ex)
            {
                // Failures are logged at Debug level only and return null.
                _log.Debug("Error returning node group.", ex);
                return null;
            }
        }

        /// <summary>
        /// Returns node by the given computer name.
        /// </summary>
        /// <param name="computerName">Computer name.</param>
        /// <returns>Node instance.</returns>
        public virtual Node FindNodeByName(string computerName)
        {
            return _database.GetNodeByName(computerName);
        }

        /// <summary>
        /// Returns node id by the given computer name.
        /// </summary>
        /// <param name="computerName">Computer name.</param>
        /// <returns>Node guid.</returns>
        public virtual Guid FindNodeIdByName(string computerName)
        {
            return _database.GetNodeIdByName(computerName);
        }

        /// <summary>
        /// Returns node with group fetched.
        /// </summary>
        /// <param name="computerGuid">Computer guid.</param>
        /// <returns>The node.</returns>
        public virtual Node GetNodeByIdWithGroupAndAllJobInfo(Guid computerGuid)
        {
            return _database.GetNodeWithNodeGroupAndAllJobs(computerGuid);
        }

        /// <summary>
        /// Returns group shields.
        /// </summary>
        /// <param name="ownerGroupId">Node group.</param>
        public virtual IEnumerable<Shield> GetNodeGroupShields(Guid ownerGroupId)
        {
            return _database.GetNodeGroupShiels(ownerGroupId);
        }

        /// <summary>
        /// Adds a node to the catalog.
        /// </summary>
        /// <param name="node">Node to add.</param>
        /// <param name="tx">Transaction.</param>
        public virtual void AddNode(Node node, IContextTransaction tx = null)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            _database.AddNode(node, tx);
            // With a caller-supplied transaction, changes are saved but not committed so the
            // reload below can see the new row; committing stays with the caller. Without one, the
            // database layer handles the write on its own.
            if (tx != null)
                tx.SaveChanges();

            // Get a copy with operating system and group
            Node nodeCopy = _database.GetNodeWithOperatingSystemAndGroup(node.NodeId, tx);

            this.InvokeComputerCatalogNodeChanged(new ComputerCatalogNodeChangedArgs(ComputerCatalogChange.NodeAdded, nodeCopy));
        }

        /// <summary>
        /// Merges nodes into the database..
        /// </summary>
        /// <param name="nodes">Nodes to update.</param>
        /// <param name="throwEvents">Indicates whether should throw events or not.</param>
        public virtual void MergeNodes(IEnumerable<Node> nodes, bool throwEvents = true)
        {
            try
            {
                if (nodes == null)
                {
                    throw new ArgumentNullException("nodes");
                }

                // rozdelenie nodes - podla informacii -> updated, inserted, deleted                
                IDictionary<ComputerCatalogChange, IList<LazyNodeData>> cache = new Dictionary<ComputerCatalogChange, IList<LazyNodeData>>();
                // Only NodeUpdated and NodeAdded keys exist, which matches the only two values ccc
                // can take; adding a new change kind here needs a new key or the Add below throws
                // KeyNotFoundException.
                cache[ComputerCatalogChange.NodeUpdated] = new List<LazyNodeData>();
                cache[ComputerCatalogChange.NodeAdded] = new List<LazyNodeData>();

                using (IContextTransaction tx = this._database.OpenTransaction())
                {
                    // zostavenie cache dat, pre nasledne vytvorenie eventu
                    foreach (Node node in nodes)
                    {
                        // Stays null for Unchanged nodes, which is what keeps them out of both the
                        // merge and the event cache.
                        ComputerCatalogChange? ccc = null;

                        switch (node.ChangeTracker.State)
                        {
                            case ObjectState.Added:
                                _log.DebugFormat("Node {0} has been added. Group: {1}", node.FullName, node.OwnerGroupId);
                                ccc = ComputerCatalogChange.NodeAdded;
                                break;
                            case ObjectState.Modified:
                                _log.DebugFormat("Node {0} has been updated. Group: {1}", node.FullName, node.OwnerGroupId);
                                ccc = ComputerCatalogChange.NodeUpdated;
                                break;
                            case ObjectState.Deleted:
                                // Deleted state is rejected because removal goes through
                                // RemoveNodes, which also marks the node and raises
                                // MultipleNodesDeleted.
                                throw new NotSupportedException("Direct node deletion is not supported!");
                            case ObjectState.Unchanged:
                                // neupravena
                                break;
                            default:
                                // Any state outside the four known ones aborts the whole batch
                                // before the transaction commits.
                                throw new ArgumentOutOfRangeException();
                        }

                        // v przpade pravdiveho stavu pridaj objekt do db, aj do tx
                        if (ccc != null)
                        {
                            _database.MergeNode(node, tx);
                        }

                        // pripravenie eventu, ak je potrebne                                
                        if (throwEvents && ccc != null)
                        {
                            // cache instance, do ktorej bude pridany node (po zapise do db -> refresh cache)
                            cache[ccc.Value].Add(new LazyNodeData(node.NodeId));
                        }
                    }
                    // Validation runs after every node is merged but before SaveChanges, so a
                    // duplicate full name throws a ValidationException, the transaction is
                    // disposed without Commit and no node of the batch is written.
                    CheckValidNodes(nodes, tx);
                    tx.SaveChanges();

                    // v metode refreshNodes() su filtrovane nodes na zaklade cache[] objektov <akzia, node>, nasledne 
                    // su tieto uzly updatovane aj so svojim operating system a group. Akcia bude dostupna pre throwEvent
                    this.RefreshNodes(cache, tx);

                    tx.Commit();
                }

                // Events are raised only after Commit. Both keys are always present, so one event
                // per change kind is raised even when its list is empty, and with throwEvents
                // false both lists stay empty and two empty events are still raised.
                foreach (var v in cache)
                {
                    var args = new ComputerCatalogMultipleNodesChangedArgs(v.Key, v.Value.Select(x => x.Node).ToArray());
                    this.InvokeComputerCatalogMultipleNodesChanged(args);
                }
            }
            catch (ValidationException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new ComputerCatalogException("Error while trying to merge nodes.", ex);
            }
        }

        /// <summary>
        /// Updates node in the database. Nodes must exist else update will not be successful.
        /// </summary>
        /// <param name="node">Node to update.</param>        
        public virtual void MergeNode(Node node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            MergeNodes(new[] { node });
        }

        /// <summary>
        /// Updates node group in the database. Node group must exist else update will not be successful.
        /// </summary>
        /// <param name="nodeGroup">Node group to update.</param>        
        public virtual void MergeNodeGroup(NodeGroup nodeGroup)
        {
            try
            {
                // param check
                if (nodeGroup == null)
                {
                    throw new ArgumentNullException("nodeGroup");
                }

                ComputerCatalogChange? eventType = null;
                // What the change does to the group's shields and properties is read before the
                // merge, because the commit accepts the changes the group recorded.
                ProductEdition edition = Edition;
                List<Shield> shieldsToStart = RecordedShields(nodeGroup.ChangeTracker.ObjectsAddedToCollectionProperties)
                    .Where(x => x.BelongsToEdition(edition)).ToList();
                List<Shield> shieldsToStop = RecordedShields(nodeGroup.ChangeTracker.ObjectsRemovedFromCollectionProperties).ToList();
                List<NativeProperty> changedNativeProperties = nodeGroup.NativeProperties
                    .Where(x => x.ChangeTracker.State == ObjectState.Added || x.ChangeTracker.State == ObjectState.Modified).ToList();
                // Opened even for Unchanged groups; then nothing is written and Commit has nothing
                // to do.
                using (IContextTransaction tx = this._database.OpenTransaction())
                {
                    switch (nodeGroup.ChangeTracker.State)
                    {
                        case ObjectState.Added:
                            _log.DebugFormat("Node group {0} has been added", nodeGroup.Name);
                            eventType = ComputerCatalogChange.NodeGroupAdded;
                            break;
                        case ObjectState.Modified:
                            _log.DebugFormat("Node group {0} has been updated.", nodeGroup.Name);
                            eventType = ComputerCatalogChange.NodeGroupUpdated;
                            break;
                        case ObjectState.Deleted:
                            throw new NotSupportedException("Direct node group deletion is not supported");
                        case ObjectState.Unchanged:
                            // The group's own fields are unchanged, but its shields or its
                            // settings (native properties) may have changed, as the group
                            // dialog's settings pages change them.
                            if (shieldsToStart.Any() || shieldsToStop.Any() || changedNativeProperties.Any())
                            {
                                eventType = ComputerCatalogChange.NodeGroupUpdated;
                            }
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }

                    // aktualizovat, len ak je to nutne
                    if (eventType != null)
                    {
                        this._database.MergeNodeGroup(nodeGroup, tx);
                        // The name check runs after the merge and before Commit, so a duplicate
                        // name throws and the transaction is disposed without committing.
                        CheckValidNodeGroup(nodeGroup, tx);
                    }
                    tx.Commit();
                }

                // ak nastali zmeny, oznam vsetkym;
                if (eventType != null)
                {
                    this.InvokeComputerCatalogNodeGroupChanged(new ComputerCatalogNodeGroupChangedEventArgs(eventType.Value, nodeGroup)
                    {
                        ShieldsToStart = shieldsToStart,
                        ShieldsToStop = shieldsToStop,
                        ChangedNativeProperties = changedNativeProperties
                    });
                }
            }
            catch (ValidationException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new ComputerCatalogException("Error while trying to merge node group.", ex);
            }
        }

        /// <summary>
        /// Returns network groups. This may be used when importing over the network.
        /// </summary>
        /// <returns>Network group names.</returns>
        public virtual string[] GetNetworkGroups()
        {
            try
            {
                // Browsing failures are logged and return null instead of an empty array.
                return NetworkGroup.BrowseNetwork().Select(n => n.Name).ToArray();
            }
            catch (Exception ex)
            {
                _log.Debug("Error while trying to find network groups.", ex);
                return null;
            }
        }

        /// <summary>
        /// Handler that deals with nodes status changes.
        /// </summary>
        public virtual void HandleNodesStatusChanged(IEnumerable<Node> nodes)
        {
            // One event per node; a null sequence throws NullReferenceException.
            foreach (Node node in nodes)
            {
                InvokeComputerCatalogNodeChanged(new ComputerCatalogNodeChangedArgs(ComputerCatalogChange.NodeSynchronizationStatusChanged, node));
            }
        }

        /// <summary>
        /// Removes node from the computer with specified name.
        /// </summary>
        /// <param name="node">Node to remove.</param>
        public virtual void RemoveNode(Node node)
        {
            // node cannot be null
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            // node must not be already removed
            if (node.Deleted)
            {
                throw new InvalidOperationException("Unable to remove node that was already removed");
            }

            RemoveNodes(new[] { node });
        }

        /// <summary>
        /// Removes specified nodes.
        /// </summary>
        /// <param name="nodes">Nodes to be removed.</param>
        public virtual void RemoveNodes(IEnumerable<Node> nodes)
        {
            // check args
            if (nodes == null)
            {
                throw new ArgumentNullException("nodes");
            }


            try
            {
                // cache z objektov
                IList<LazyNodeData> cache = new List<LazyNodeData>();

                using (IContextTransaction tx = this._database.OpenTransaction())
                {
                    foreach (Node node in nodes)
                    {
                        // The node is attached to the transaction before Deleted is set so the
                        // flag is saved as a change on the tracked node.
                        _database.MergeNode(node, tx);

                        // set node as deleted
                        node.Deleted = true;

                        // cache objekt                        
                        LazyNodeData lazyNodeData = new LazyNodeData(node.NodeId);
                        cache.Add(lazyNodeData);
                    }
                    tx.SaveChanges();

                    // zamerne refreshNoes() metoda z Transaction, lebo touto metodu sa zabezpeci że v objektoch budu doplnene relacne data uzlu
                    RefreshNodes(cache, tx);

                    tx.Commit();

                }
                // throw an event that these nodes have been removed
                this.InvokeComputerCatalogMultipleNodesChanged(new ComputerCatalogMultipleNodesChangedArgs(ComputerCatalogChange.MultipleNodesDeleted, cache.Select(x => x.Node).ToArray()));
            }
            catch (Exception ex)
            {
                throw new ComputerCatalogException("Error while trying to remove nodes.", ex);
            }
        }

        /// <summary>
        /// Returns node belonging to the given id. (lazy loading)
        /// </summary>
        /// <param name="id">Node id.</param>
        /// <returns>Node instance.</returns>
        public virtual Node GetNodeById(Guid id)
        {
            if (id == Guid.Empty)
            {
                throw new ArgumentException("Id must not be empty");
            }

            try
            {
                return _database.GetNodeWithOperatingSystemAndGroup(id, null);
            }
            catch (Exception ex)
            {
                _log.Debug("Error returning node.", ex);
                return null;
            }
        }

        /// <summary>
        /// Returns names of the domains in the current forest.
        /// </summary>
        /// <returns>Domain names.</returns>
        public virtual string[] GetDomains()
        {
            try
            {
                var list = new List<string>();
                // Needs a reachable directory forest; on a machine outside a domain this throws
                // and the method returns null.
                System.DirectoryServices.ActiveDirectory.Forest currentForest = System.DirectoryServices.ActiveDirectory.Forest.GetCurrentForest();
                System.DirectoryServices.ActiveDirectory.DomainCollection domainCollection = currentForest.Domains;

                foreach (System.DirectoryServices.ActiveDirectory.Domain d in domainCollection)
                {
                    list.Add(d.Name);
                }

                return list.ToArray();
            }
            catch (Exception ex)
            {
                _log.Debug("Error while returning domains.", ex);
                return null;
            }
        }

        /// <summary>
        /// Returns nodes that are not deleted.
        /// </summary>
        /// <param name="onlyManaged">When true, the nodes of the unmanaged group are left out.</param>
        public virtual IEnumerable<Node> GetNodes(bool onlyManaged)
        {
            return _database.GetNodes(onlyManaged);
        }

        /// <summary>
        /// Returns the managed nodes the job runs on.
        /// </summary>
        /// <param name="job">The job.</param>
        public virtual IEnumerable<Node> GetTargetNodesForJob(Job job)
        {
            if (job == null)
            {
                throw new ArgumentNullException("job");
            }

            return _database.GetTargetNodesForJob(job);
        }

        /// <summary>
        /// Returns the shields the current edition carries.
        /// </summary>
        public virtual IEnumerable<Shield> GetLicensedShields()
        {
            ProductEdition edition = Edition;
            return Shields.Where(x => x.BelongsToEdition(edition)).ToList();
        }

        /// <summary>
        /// Makes newEdition the current edition and fits the shields of every active group to it.
        /// Each group whose shields change is reported as updated, with the shields its computers
        /// are to start and to stop.
        /// </summary>
        /// <param name="oldEdition">Edition before the change; null means the current one.</param>
        /// <param name="newEdition">Edition after the change.</param>
        public virtual void ChangeProductSpecificSettings(ProductEdition oldEdition, ProductEdition newEdition)
        {
            if (newEdition == null)
            {
                throw new ArgumentNullException("newEdition");
            }

            ProductEdition previousEdition = oldEdition ?? Edition;
            _productEdition = newEdition;
            if (previousEdition == newEdition)
            {
                return;
            }

            _log.InfoFormat("Fitting the shields of the node groups from edition {0} to edition {1}.", previousEdition.ProductCode, newEdition.ProductCode);

            var changedGroups = new List<Tuple<Guid, List<Shield>, List<Shield>>>();
            try
            {
                // Groups and shields are read in one transaction, so each shield is one instance in
                // every group and in the shield list.
                using (IContextTransaction tx = _database.OpenTransaction())
                {
                    List<Shield> newShields = _database.LoadShields(tx)
                        .Where(x => x.BelongsToEdition(newEdition) && !x.BelongsToEdition(previousEdition))
                        .ToList();

                    foreach (NodeGroup group in _database.GetActiveGroupsWithShields(tx))
                    {
                        List<Shield> shieldsToStop = group.Shields.Where(x => !x.BelongsToEdition(newEdition)).ToList();
                        List<Shield> shieldsToStart = newShields.Except(group.Shields).ToList();
                        if (shieldsToStop.Count == 0 && shieldsToStart.Count == 0)
                        {
                            continue;
                        }

                        // Tracking records the links removed and added below for the merge.
                        group.StartTracking();
                        foreach (Shield shield in shieldsToStop)
                        {
                            group.Shields.Remove(shield);
                        }
                        foreach (Shield shield in shieldsToStart)
                        {
                            group.Shields.Add(shield);
                        }

                        _database.MergeNodeGroup(group, tx);
                        changedGroups.Add(Tuple.Create(group.NodeGroupId, shieldsToStart, shieldsToStop));
                    }

                    tx.Commit();
                }
            }
            catch (Exception ex)
            {
                throw new ComputerCatalogException("Error while fitting the node groups to the new edition.", ex);
            }

            foreach (var changedGroup in changedGroups)
            {
                // The group is reloaded with its nodes, whose engines start and stop the shields.
                NodeGroup group = GetNodeGroupWithNodesPropertiesAndShields(changedGroup.Item1);
                if (group != null)
                {
                    InvokeComputerCatalogNodeGroupChanged(new ComputerCatalogNodeGroupChangedEventArgs(ComputerCatalogChange.NodeGroupUpdated, group)
                    {
                        ShieldsToStart = changedGroup.Item2,
                        ShieldsToStop = changedGroup.Item3
                    });
                }
            }
        }

        /// <summary>
        /// Whether CheckNodeForLogin records the login requests of unknown computers.
        /// </summary>
        public virtual bool TrackNodeLoginRequests { get; set; }

        /// <summary>
        /// Returns the node with the given full name (case is ignored), or null when there is none.
        /// For an unknown computer, while tracking is on, the attempt is stored as a login request,
        /// or the time of its stored request is updated.
        /// </summary>
        /// <param name="fullName">Full name the computer logs in with.</param>
        public virtual Node CheckNodeForLogin(string fullName)
        {
            if (String.IsNullOrEmpty(fullName))
            {
                throw new ArgumentException("Full name must not be empty", "fullName");
            }

            Node node = _database.GetNodeByFullName(fullName);
            if (node != null || !TrackNodeLoginRequests)
            {
                return node;
            }

            EntityBehavior<NodeLoginRequest> change;
            lock (_loginRequestsSyncRoot)
            {
                using (IContextTransaction tx = _database.OpenTransaction())
                {
                    NodeLoginRequest request = _database.GetNodeLoginRequest(fullName, tx);
                    if (request == null)
                    {
                        request = new NodeLoginRequest { Id = Guid.NewGuid(), FullName = fullName, LastAttempt = DateTime.UtcNow };
                        _database.AddNodeLoginRequest(request, tx);
                        change = new EntityBehavior<NodeLoginRequest> { Entity = request, Behavior = ObjectState.Added };
                    }
                    else
                    {
                        // The stored request belongs to the transaction's context, which saves the
                        // new time on commit.
                        request.LastAttempt = DateTime.UtcNow;
                        change = new EntityBehavior<NodeLoginRequest> { Entity = request, Behavior = ObjectState.Modified };
                    }

                    tx.Commit();
                }

                // A request has no related entities, so accepting its own tracker is enough.
                change.Entity.AcceptChanges();
            }

            _log.InfoFormat("Login request of the unknown computer {0} recorded.", fullName);
            InvokeNodeLoginRequestsChanged(new[] { change });
            return null;
        }

        /// <summary>
        /// Returns the stored login requests, newest attempt first.
        /// </summary>
        public virtual IEnumerable<NodeLoginRequest> GetAllNodeLoginRequests()
        {
            return _database.GetAllNodeLoginRequests();
        }

        /// <summary>
        /// Adds a node to the given group for each accepted request whose computer the catalog
        /// does not know yet, and removes the stored requests of the accepted and the declined
        /// computers, all in one transaction.
        /// </summary>
        public virtual void ResolvePendingNodeLoginRequests(IEnumerable<NodeLoginRequest> acceptedRequests, IEnumerable<NodeLoginRequest> declinedRequests, Guid acceptedNodeGroupId)
        {
            List<NodeLoginRequest> accepted = (acceptedRequests ?? Enumerable.Empty<NodeLoginRequest>()).ToList();
            List<NodeLoginRequest> declined = (declinedRequests ?? Enumerable.Empty<NodeLoginRequest>()).ToList();
            if (accepted.Count > 0 && acceptedNodeGroupId == Guid.Empty)
            {
                throw new ArgumentException("A group for the accepted computers is required", "acceptedNodeGroupId");
            }

            var changes = new List<EntityBehavior<NodeLoginRequest>>();
            lock (_loginRequestsSyncRoot)
            {
                using (IContextTransaction tx = _database.OpenTransaction())
                {
                    foreach (string fullName in accepted.Select(x => x.FullName).Distinct(StringComparer.OrdinalIgnoreCase))
                    {
                        if (_database.GetNodeByFullName(fullName, tx) == null)
                        {
                            var node = new Node(HostName(fullName), fullName) { OwnerGroupId = acceptedNodeGroupId };
                            _log.InfoFormat("Adding the node {0} of an accepted login request.", fullName);
                            AddNode(node, tx);
                        }
                    }

                    // The console's copies are not in this context, so the stored requests are
                    // looked up and deleted.
                    foreach (string fullName in accepted.Concat(declined).Select(x => x.FullName).Distinct(StringComparer.OrdinalIgnoreCase))
                    {
                        NodeLoginRequest stored = _database.GetNodeLoginRequest(fullName, tx);
                        if (stored != null)
                        {
                            _database.DeleteNodeLoginRequest(stored, tx);
                            changes.Add(new EntityBehavior<NodeLoginRequest> { Entity = stored, Behavior = ObjectState.Deleted });
                        }
                    }

                    tx.Commit();
                }
            }

            if (changes.Count > 0)
            {
                InvokeNodeLoginRequestsChanged(changes);
            }
        }

        /// <summary>
        /// Removes every stored login request.
        /// </summary>
        public virtual void DeleteAllNodeLoginRequests()
        {
            List<NodeLoginRequest> requests;
            lock (_loginRequestsSyncRoot)
            {
                using (IContextTransaction tx = _database.OpenTransaction())
                {
                    requests = _database.GetAllNodeLoginRequests(tx).ToList();
                    foreach (NodeLoginRequest request in requests)
                    {
                        _database.DeleteNodeLoginRequest(request, tx);
                    }

                    tx.Commit();
                }
            }

            if (requests.Count > 0)
            {
                InvokeNodeLoginRequestsChanged(requests.Select(x => new EntityBehavior<NodeLoginRequest> { Entity = x, Behavior = ObjectState.Deleted }).ToList());
            }
        }
        #endregion IComputerCatalog Members

        /// <summary>
        /// The current product edition: the one ChangeProductSpecificSettings set, else the one the
        /// database holds.
        /// </summary>
        protected ProductEdition Edition
        {
            get { return _productEdition ?? _zalrivoDatabase.ProductEdition; }
        }

        /// <summary>
        /// Raises NodeLoginRequestsChanged with the given changes.
        /// </summary>
        protected virtual void InvokeNodeLoginRequestsChanged(IEnumerable<EntityBehavior<NodeLoginRequest>> requests)
        {
            EventHandler<NodeLoginRequestsEventArgs> handler = this.NodeLoginRequestsChanged;
            if (handler != null)
                handler(this, new NodeLoginRequestsEventArgs(requests));
        }

        /// <summary>
        /// The shields that a group's record of added or removed collection items holds.
        /// </summary>
        private static IEnumerable<Shield> RecordedShields(IDictionary<string, ObjectList> records)
        {
            ObjectList shields;
            return records.TryGetValue("Shields", out shields) ? shields.OfType<Shield>() : Enumerable.Empty<Shield>();
        }

        /// <summary>
        /// The host part of a full name, cut to the 20 characters a node name holds.
        /// </summary>
        private static string HostName(string fullName)
        {
            string name = fullName.Split('.')[0];
            return name.Length > 20 ? name.Substring(0, 20) : name;
        }

        /// <summary>
        /// Designated method for raising an event that some node was changed.
        /// </summary>            
        /// <param name="computerCatalogChanged">Node that has been changed.</param>
        protected virtual void InvokeComputerCatalogNodeChanged(ComputerCatalogNodeChangedArgs computerCatalogChanged)
        {
            // A handler removed between the null check and the call could leave the event null,
            // since the delegate is read twice.
            if (this.ComputerCatalogNodeChanged != null)
                this.ComputerCatalogNodeChanged(this, computerCatalogChanged);
        }

        /// <summary>
        /// Designated method for raising an event that some node group was changed.
        /// </summary>            
        /// <param name="computerCatalogChanged">NodeGroup that has been changed.</param>
        protected virtual void InvokeComputerCatalogNodeGroupChanged(ComputerCatalogNodeGroupChangedEventArgs computerCatalogChanged)
        {
            if (this.ComputerCatalogNodeGroupChanged != null)
                this.ComputerCatalogNodeGroupChanged(this, computerCatalogChanged);
        }

        protected virtual void InvokeComputerCatalogMultipleNodesChanged(ComputerCatalogMultipleNodesChangedArgs computerCatalogChanged)
        {
            if (this.ComputerCatalogNodesChanged != null)
                this.ComputerCatalogNodesChanged(this, computerCatalogChanged);
        }

        /// <summary>
        /// Metoda na kontrolu reundancie dat, test or given nodes cache
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="tx"></param>
        private void CheckValidNodes(IEnumerable<Node> nodes, IContextTransaction tx)
        {
            // FullNames are sent to the database in one query rather than one query per node.
            IEnumerable<string> fullNames = nodes.Select(x => x.FullName);
            IEnumerable<Node> selectedNodes = this._database.GetNodesByFullNames(fullNames, tx);
            // ToDictionary throws if the database returns two nodes with the same FullName, which
            // then surfaces as a ComputerCatalogException rather than a ValidationException.
            IDictionary<string, Node> selectedNodesDict = selectedNodes.ToDictionary(x => x.FullName);

            // check data integrity;
            IList<ValidationItem> validationItems = new List<ValidationItem>();
            foreach (Node node in nodes)
            {
                // ak obsauje, skontroluj rovnost NodeId s tym co je v dictionary  -> ak plny nazov je identicky, kluc-y by tiez mali byt identicke
                if (selectedNodesDict.ContainsKey(node.FullName))
                {
                    Node cn = selectedNodesDict[node.FullName];
                    if (cn.NodeId != node.NodeId)
                    {
                        var pair = new ValidationItem("@L1021", "FullName", node.FullName);
                        validationItems.Add(pair);
                    }
                }
            }

            // ak je zoznam validacnych chyb naplneny, publikuj vyimku
            if (validationItems.Count > 0)
            {
                // All conflicting nodes are collected before throwing, so one exception reports
                // every duplicate name in the batch.
                throw new ValidationException(validationItems.ToArray());
            }
        }

        /// <summary>
        /// Metoda vykona validaciu existencie uzla, prevencia pred pravdepodobnostou narusenia integrity dat
        /// v podmienkach pouzitia unique by fullName
        /// </summary>
        /// <param name="node"></param>
        /// <param name="tx"></param>
        private void CheckValidNode(Node node, IContextTransaction tx)
        {
            Node selectedNode = this._database.GetNodeByFullName(node.FullName, tx);
            // Same rule as CheckValidNodes for a single node: a null result or a match on its own
            // id passes.
            if (selectedNode != null && selectedNode.NodeId != node.NodeId)
            {
                ValidationItem pair = new ValidationItem("@L1021", "FullName", node.FullName);
                throw new ValidationException(new[] { pair });
            }
        }

        /// <summary>
        /// Metoda vykona validaciu existencie uzla, prevencia pred pravdepodobnostou narusenia integrity dat
        /// v podmienkach pouzitia unique by by Name
        /// </summary>
        /// <param name="nodeGroup"></param>
        /// <param name="tx"></param>
        private void CheckValidNodeGroup(NodeGroup nodeGroup, IContextTransaction tx)
        {
            NodeGroup selectedNodeGroup = this._database.GetNodeGroupByName(nodeGroup.Name, tx);
            // Group names are unique: another group with the same name but a different id is
            // rejected with a validation item on Name.
            if (selectedNodeGroup != null && selectedNodeGroup.NodeGroupId != nodeGroup.NodeGroupId)
            {
                ValidationItem pair = new ValidationItem("@L1022", "Name", nodeGroup.Name);
                throw new ValidationException(new[] { pair });
            }
        }

        /// <summary>
        /// Refresh nodes ze zoznamu reprezentovanych operacii s nodes
        /// </summary>
        /// <param name="cache"></param>
        /// <param name="tx"></param>
        private void RefreshNodes(IDictionary<ComputerCatalogChange, IList<LazyNodeData>> cache, IContextTransaction tx)
        {
            // refresh nodes data
            foreach (IList<LazyNodeData> lazyNodesData in cache.Values)
            {
                RefreshNodes(lazyNodesData, tx);
            }
        }

        /// <summary>
        /// Refresh aktualizovanych a pridanych nodes, kedy pola v objekte node sa zmenia o relacne data
        /// </summary>
        /// <param name="lazyNodes"></param>
        /// <param name="tx"></param>
        private void RefreshNodes(IEnumerable<LazyNodeData> lazyNodes, IContextTransaction tx)
        {
            // refresh updated nodes data
            IEnumerable<Guid> nodeIds = lazyNodes.Select(x => x.NodeId);
            IEnumerable<Node> nodes = _database.GetNodesWithOperatingSystemAndGroup(nodeIds, tx);

            // ToDictionary throws on duplicate ids, so passing the same node twice in one batch
            // fails here.
            IDictionary<Guid, Node> nodesCache = nodes.ToDictionary(x => x.NodeId);

            // skompletizovat data v lazy nodes
            foreach (LazyNodeData lazyNode in lazyNodes)
            {
                // The indexer throws KeyNotFoundException if an id did not come back from the
                // query, so every cached id must be readable inside this transaction.
                lazyNode.Node = nodesCache[lazyNode.NodeId];
            }
        }
        #endregion Methods

        #region LazyNodeData
        /// <summary>
        /// Holds a node id collected during a write and the fully loaded node filled in by
        /// RefreshNodes; Node stays null until that refresh runs.
        /// </summary>
        public class LazyNodeData
        {

            public LazyNodeData(Guid nodeId)
            {
                NodeId = nodeId;
            }

            public LazyNodeData(Guid nodeId, Node node)
            {
                NodeId = nodeId;
                Node = node;
            }

            public Guid NodeId { get; set; }

            public Node Node { get; set; }
        }
        #endregion LazyNodeData
    }
}
