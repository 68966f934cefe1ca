/*
 * Gives each entity type two operations over its navigation properties. Traverse passes each
 * non-null single reference, and each member of each non-null collection, to the iterator's Visit,
 * one call per related entity, in the order written. Cleanup detaches those same navigations:
 * single references are set to null, collections are emptied in place, and the key with the
 * property's name is removed from the entity's ChangeTracker.OriginalValues. Traverse keeps no
 * visited set, and many links point both ways (Job to JobSession and back), so the iterator must
 * stop the resulting cycles. Types with empty bodies here make both calls do nothing.
 */
namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// For every type, Traverse and Cleanup here cover exactly the same navigation properties. The
    /// OriginalValues keys are literal strings equal to the property names, so the compiler will
    /// not catch a key that no longer matches after a property is renamed.
    /// </summary>
    public static class ZalrivoEntitiesExtensions
    {
        //******************************
        // CommandQueue Entity Traverse
        //******************************
        internal static void Traverse(this CommandQueue entity, ZalrivoEntitiesIterator visitor)
        {
            // A CommandQueue links only to its Node. When Node is null, no Visit call is made and
            // the traversal stops at this entity.
            if (entity.Node != null) { visitor.Visit(entity.Node); }
        }

        /// <summary>
        /// Detaches the CommandQueue from its Node and drops any recorded original value for that
        /// link. Calling it twice is harmless, because the second call finds Node already null and
        /// the key already gone.
        /// </summary>
        public static void Cleanup(this CommandQueue entity)
        {
            entity.Node = null;
            // The key is removed only after the null assignment. Any entry present at that point
            // is dropped, including one recorded while Node was being set. The ContainsKey check
            // turns a missing key into a no-op.
            if (entity.ChangeTracker.OriginalValues.ContainsKey("Node"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Node");
            }
        }

        //******************************
        // Configuration Entity Traverse
        //******************************
        internal static void Traverse(this Configuration entity, ZalrivoEntitiesIterator visitor)
        {
        }

        /// <summary>
        /// Configuration has no navigation handled here, so Cleanup and Traverse leave it
        /// unchanged. The empty pair still lets callers treat every entity type the same way.
        /// </summary>
        public static void Cleanup(this Configuration entity)
        {
        }

        //******************************
        // Granularity Entity Traverse
        //******************************
        internal static void Traverse(this Granularity entity, ZalrivoEntitiesIterator visitor)
        {
            // A Granularity reaches its ProviderStatus entries. For example, three entries give
            // three Visit calls in collection order, while a null collection gives none.
            if (entity.ProviderStatus != null) { foreach (ProviderStatus relatedEntity in entity.ProviderStatus) { visitor.Visit(relatedEntity); } }
        }

        /// <summary>
        /// Empties the ProviderStatus collection in place rather than replacing it. A non-null
        /// collection is therefore still non-null afterward, just with zero items.
        /// </summary>
        public static void Cleanup(this Granularity entity)
        {
            if (entity.ProviderStatus != null) { entity.ProviderStatus.Clear(); }
            // This key check runs even when ProviderStatus was null, so a stale original value is
            // removed whatever the collection's state.
            if (entity.ChangeTracker.OriginalValues.ContainsKey("ProviderStatus"))
            {
                entity.ChangeTracker.OriginalValues.Remove("ProviderStatus");
            }
        }

        //******************************
        // HelpStep Entity Traverse
        //******************************
        internal static void Traverse(this HelpStep entity, ZalrivoEntitiesIterator visitor)
        {
        }

        /// <summary>
        /// HelpStep has no navigation handled here, so both of its operations do nothing.
        /// </summary>
        public static void Cleanup(this HelpStep entity)
        {
        }

        //******************************
        // Job Entity Traverse
        //******************************
        internal static void Traverse(this Job entity, ZalrivoEntitiesIterator visitor)
        {
            // A Job has the widest set of links after Node: one TaskType reference and seven
            // collections. For example, a Job with a TaskType, two ScanSessions, null
            // ScheduleItems and empty remaining collections gets three Visit calls: TaskType
            // first, then the two sessions.
            if (entity.TaskType != null) { visitor.Visit(entity.TaskType); }
            // ScanSession points back to its Job, and ScanSession.Traverse visits that Job again.
            // This is one of the cycles the iterator must break.
            if (entity.ScanSessions != null) { foreach (ScanSession relatedEntity in entity.ScanSessions) { visitor.Visit(relatedEntity); } }
            if (entity.ScheduleItems != null) { foreach (ScheduleItem relatedEntity in entity.ScheduleItems) { visitor.Visit(relatedEntity); } }
            // TargetNodeGroups and TargetNodes are traversed separately. A Node reached through a
            // group is also reached directly if it appears in TargetNodes, so the same Node can be
            // visited more than once.
            if (entity.TargetNodeGroups != null) { foreach (NodeGroup relatedEntity in entity.TargetNodeGroups) { visitor.Visit(relatedEntity); } }
            if (entity.TargetNodes != null) { foreach (Node relatedEntity in entity.TargetNodes) { visitor.Visit(relatedEntity); } }
            if (entity.NativeProperties != null) { foreach (NativeProperty relatedEntity in entity.NativeProperties) { visitor.Visit(relatedEntity); } }
            if (entity.ReportFiles != null) { foreach (ReportFile relatedEntity in entity.ReportFiles) { visitor.Visit(relatedEntity); } }
            // JobSessions is visited last, after every other collection. JobSession.Traverse
            // visits this Job in turn, closing a cycle.
            if (entity.JobSessions != null) { foreach (JobSession relatedEntity in entity.JobSessions) { visitor.Visit(relatedEntity); } }
        }

        /// <summary>
        /// Detaches a Job from all eight of its navigations, handling each one in the same order as
        /// Traverse. The Job itself is not removed from anything. Only its own references and
        /// collections are emptied, and their tracked originals dropped.
        /// </summary>
        public static void Cleanup(this Job entity)
        {
            // The single reference is cleared before its original-value entry is removed. This is
            // the same order used by every reference in this class.
            entity.TaskType = null;
            if (entity.ChangeTracker.OriginalValues.ContainsKey("TaskType"))
            {
                entity.ChangeTracker.OriginalValues.Remove("TaskType");
            }
            // Each collection is cleared only when it exists. A null collection stays null, and
            // its OriginalValues key is still checked and removed on the next line.
            if (entity.ScanSessions != null) { entity.ScanSessions.Clear(); }
            if (entity.ChangeTracker.OriginalValues.ContainsKey("ScanSessions"))
            {
                entity.ChangeTracker.OriginalValues.Remove("ScanSessions");
            }
            if (entity.ScheduleItems != null) { entity.ScheduleItems.Clear(); }
            if (entity.ChangeTracker.OriginalValues.ContainsKey("ScheduleItems"))
            {
                entity.ChangeTracker.OriginalValues.Remove("ScheduleItems");
            }
            if (entity.TargetNodeGroups != null) { entity.TargetNodeGroups.Clear(); }
            if (entity.ChangeTracker.OriginalValues.ContainsKey("TargetNodeGroups"))
            {
                entity.ChangeTracker.OriginalValues.Remove("TargetNodeGroups");
            }
            if (entity.TargetNodes != null) { entity.TargetNodes.Clear(); }
            if (entity.ChangeTracker.OriginalValues.ContainsKey("TargetNodes"))
            {
                entity.ChangeTracker.OriginalValues.Remove("TargetNodes");
            }
            if (entity.NativeProperties != null) { entity.NativeProperties.Clear(); }
            if (entity.ChangeTracker.OriginalValues.ContainsKey("NativeProperties"))
            {
                entity.ChangeTracker.OriginalValues.Remove("NativeProperties");
            }
            if (entity.ReportFiles != null) { entity.ReportFiles.Clear(); }
            if (entity.ChangeTracker.OriginalValues.ContainsKey("ReportFiles"))
            {
                entity.ChangeTracker.OriginalValues.Remove("ReportFiles");
            }
            // With JobSessions emptied here and JobSession.Cleanup nulling its Job, cleaning both
            // sides removes the link in both directions.
            if (entity.JobSessions != null) { entity.JobSessions.Clear(); }
            if (entity.ChangeTracker.OriginalValues.ContainsKey("JobSessions"))
            {
                entity.ChangeTracker.OriginalValues.Remove("JobSessions");
            }
        }

        //******************************
        // JobNodeSession Entity Traverse
        //******************************
        internal static void Traverse(this JobNodeSession entity, ZalrivoEntitiesIterator visitor)
        {
            // A JobNodeSession connects one JobSession to one Node. It visits JobSession first,
            // then Node, each only when set.
            if (entity.JobSession != null) { visitor.Visit(entity.JobSession); }
            if (entity.Node != null) { visitor.Visit(entity.Node); }
        }

        /// <summary>
        /// Nulls both parent references and drops both OriginalValues entries. Afterward this
        /// JobNodeSession reaches no other entity through Traverse.
        /// </summary>
        public static void Cleanup(this JobNodeSession entity)
        {
            entity.JobSession = null;
            if (entity.ChangeTracker.OriginalValues.ContainsKey("JobSession"))
            {
                entity.ChangeTracker.OriginalValues.Remove("JobSession");
            }
            entity.Node = null;
            if (entity.ChangeTracker.OriginalValues.ContainsKey("Node"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Node");
            }
        }

        //******************************
        // JobSession Entity Traverse
        //******************************
        internal static void Traverse(this JobSession entity, ZalrivoEntitiesIterator visitor)
        {
            // The JobNodeSessions are visited before the owning Job. Each JobNodeSession visits
            // this JobSession again, forming a cycle that Traverse does not break.
            if (entity.JobNodeSessions != null) { foreach (JobNodeSession relatedEntity in entity.JobNodeSessions) { visitor.Visit(relatedEntity); } }
            // Job is visited after the child sessions. If Job.Traverse is reached, it visits this
            // JobSession again through JobSessions.
            if (entity.Job != null) { visitor.Visit(entity.Job); }
        }

        /// <summary>
        /// Clears children first and parent second, mirroring the Traverse order. For example, a
        /// JobSession with two JobNodeSessions and a Job ends with an empty collection, a null Job,
        /// and neither key in OriginalValues.
        /// </summary>
        public static void Cleanup(this JobSession entity)
        {
            if (entity.JobNodeSessions != null) { entity.JobNodeSessions.Clear(); }
            if (entity.ChangeTracker.OriginalValues.ContainsKey("JobNodeSessions"))
            {
                entity.ChangeTracker.OriginalValues.Remove("JobNodeSessions");
            }
            // The Job reference is nulled even if it was already null. The key removal below is
            // guarded separately, so both steps are safe to repeat.
            entity.Job = null;
            if (entity.ChangeTracker.OriginalValues.ContainsKey("Job"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Job");
            }
        }

        //******************************
        // LicenseHistory Entity Traverse
        //******************************
        internal static void Traverse(this LicenseHistory entity, ZalrivoEntitiesIterator visitor)
        {
        }

        /// <summary>
        /// LicenseHistory has no navigation handled here, so Cleanup has nothing to detach.
        /// </summary>
        public static void Cleanup(this LicenseHistory entity)
        {
        }

        //******************************
        // LoginAuditTrail Entity Traverse
        //******************************
        internal static void Traverse(this LoginAuditTrail entity, ZalrivoEntitiesIterator visitor)
        {
        }

        /// <summary>
        /// LoginAuditTrail has no navigation handled here, so Cleanup leaves it unchanged.
        /// </summary>
        public static void Cleanup(this LoginAuditTrail entity)
        {
        }

        //******************************
        // NativeProperty Entity Traverse
        //******************************
        internal static void Traverse(this NativeProperty entity, ZalrivoEntitiesIterator visitor)
        {
            // A NativeProperty can hang off a NodeGroup, a Job and a TaskType at once. Each
            // reference that is set gets its own Visit call, so zero to three calls are made.
            if (entity.NodeGroup != null) { visitor.Visit(entity.NodeGroup); }
            if (entity.Job != null) { visitor.Visit(entity.Job); }
            if (entity.TaskType != null) { visitor.Visit(entity.TaskType); }
        }

        /// <summary>
        /// Nulls all three owner references in Traverse order and removes each matching
        /// original-value key. A property with only a Job set still goes through all three steps.
        /// </summary>
        public static void Cleanup(this NativeProperty entity)
        {
            entity.NodeGroup = null;
            if (entity.ChangeTracker.OriginalValues.ContainsKey("NodeGroup"))
            {
                entity.ChangeTracker.OriginalValues.Remove("NodeGroup");
            }
            entity.Job = null;
            if (entity.ChangeTracker.OriginalValues.ContainsKey("Job"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Job");
            }
            entity.TaskType = null;
            if (entity.ChangeTracker.OriginalValues.ContainsKey("TaskType"))
            {
                entity.ChangeTracker.OriginalValues.Remove("TaskType");
            }
        }

        //******************************
        // Node Entity Traverse
        //******************************
        internal static void Traverse(this Node entity, ZalrivoEntitiesIterator visitor)
        {
            // A Node has the most links in this class: two references (NodeGroup, OperatingSystem)
            // and eight collections. For example, a Node in a group with four ScanResults and all
            // else null or empty gets five Visit calls.
            if (entity.NodeGroup != null) { visitor.Visit(entity.NodeGroup); }
            if (entity.OperatingSystem != null) { visitor.Visit(entity.OperatingSystem); }
            // ScanResults and ProviderResults also point back to this Node and to a Path.
            // Traversal can therefore reach Path entities and, through them, other Nodes' results.
            if (entity.ScanResults != null) { foreach (ScanResult relatedEntity in entity.ScanResults) { visitor.Visit(relatedEntity); } }
            if (entity.ScanSessions != null) { foreach (ScanSession relatedEntity in entity.ScanSessions) { visitor.Visit(relatedEntity); } }
            // Jobs here and Job.TargetNodes describe the same relation from both sides. Traversing
            // either side reaches the other.
            if (entity.Jobs != null) { foreach (Job relatedEntity in entity.Jobs) { visitor.Visit(relatedEntity); } }
            if (entity.ProviderResults != null) { foreach (ProviderResult relatedEntity in entity.ProviderResults) { visitor.Visit(relatedEntity); } }
            if (entity.ProviderStatus != null) { foreach (ProviderStatus relatedEntity in entity.ProviderStatus) { visitor.Visit(relatedEntity); } }
            if (entity.CommandQueues != null) { foreach (CommandQueue relatedEntity in entity.CommandQueues) { visitor.Visit(relatedEntity); } }
            if (entity.JobNodeSessions != null) { foreach (JobNodeSession relatedEntity in entity.JobNodeSessions) { visitor.Visit(relatedEntity); } }
            if (entity.QueuedMessages != null) { foreach (QueuedMessage relatedEntity in entity.QueuedMessages) { visitor.Visit(relatedEntity); } }
        }

        /// <summary>
        /// Detaches the Node from all ten navigations. For example, a Node whose OriginalValues
        /// holds "ScanResults" and "Jobs" ends with both keys gone, both collections at zero items,
        /// and null NodeGroup and OperatingSystem.
        /// </summary>
        public static void Cleanup(this Node entity)
        {
            entity.NodeGroup = null;
            if (entity.ChangeTracker.OriginalValues.ContainsKey("NodeGroup"))
            {
                entity.ChangeTracker.OriginalValues.Remove("NodeGroup");
            }
            entity.OperatingSystem = null;
            if (entity.ChangeTracker.OriginalValues.ContainsKey("OperatingSystem"))
            {
                entity.ChangeTracker.OriginalValues.Remove("OperatingSystem");
            }
            // Clearing works on the existing collection object. Anything else holding the same
            // collection reference sees it emptied too.
            if (entity.ScanResults != null) { entity.ScanResults.Clear(); }
            if (entity.ChangeTracker.OriginalValues.ContainsKey("ScanResults"))
            {
                entity.ChangeTracker.OriginalValues.Remove("ScanResults");
            }
            if (entity.ScanSessions != null) { entity.ScanSessions.Clear(); }
            if (entity.ChangeTracker.OriginalValues.ContainsKey("ScanSessions"))
            {
                entity.ChangeTracker.OriginalValues.Remove("ScanSessions");
            }
            if (entity.Jobs != null) { entity.Jobs.Clear(); }
            if (entity.ChangeTracker.OriginalValues.ContainsKey("Jobs"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Jobs");
            }
            if (entity.ProviderResults != null) { entity.ProviderResults.Clear(); }
            if (entity.ChangeTracker.OriginalValues.ContainsKey("ProviderResults"))
            {
                entity.ChangeTracker.OriginalValues.Remove("ProviderResults");
            }
            if (entity.ProviderStatus != null) { entity.ProviderStatus.Clear(); }
            if (entity.ChangeTracker.OriginalValues.ContainsKey("ProviderStatus"))
            {
                entity.ChangeTracker.OriginalValues.Remove("ProviderStatus");
            }
            if (entity.CommandQueues != null) { entity.CommandQueues.Clear(); }
            if (entity.ChangeTracker.OriginalValues.ContainsKey("CommandQueues"))
            {
                entity.ChangeTracker.OriginalValues.Remove("CommandQueues");
            }
            if (entity.JobNodeSessions != null) { entity.JobNodeSessions.Clear(); }
            if (entity.ChangeTracker.OriginalValues.ContainsKey("JobNodeSessions"))
            {
                entity.ChangeTracker.OriginalValues.Remove("JobNodeSessions");
            }
            if (entity.QueuedMessages != null) { entity.QueuedMessages.Clear(); }
            if (entity.ChangeTracker.OriginalValues.ContainsKey("QueuedMessages"))
            {
                entity.ChangeTracker.OriginalValues.Remove("QueuedMessages");
            }
        }

        //******************************
        // NodeGroup Entity Traverse
        //******************************
        internal static void Traverse(this NodeGroup entity, ZalrivoEntitiesIterator visitor)
        {
            // NodeGroup.Nodes and Node.NodeGroup point at each other, so a traversal starting at
            // either reaches the other and loops unless Visit stops it.
            if (entity.Nodes != null) { foreach (Node relatedEntity in entity.Nodes) { visitor.Visit(relatedEntity); } }
            if (entity.Jobs != null) { foreach (Job relatedEntity in entity.Jobs) { visitor.Visit(relatedEntity); } }
            if (entity.NativeProperties != null) { foreach (NativeProperty relatedEntity in entity.NativeProperties) { visitor.Visit(relatedEntity); } }
            // Shields is visited last. Through Shield, the traversal goes on to ProviderResults
            // and ProviderStatus, which lead back to Nodes.
            if (entity.Shields != null) { foreach (Shield relatedEntity in entity.Shields) { visitor.Visit(relatedEntity); } }
        }

        /// <summary>
        /// Empties the four collections and removes their four keys. NodeGroup has no single
        /// references, so nothing is set to null here.
        /// </summary>
        public static void Cleanup(this NodeGroup entity)
        {
            if (entity.Nodes != null) { entity.Nodes.Clear(); }
            if (entity.ChangeTracker.OriginalValues.ContainsKey("Nodes"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Nodes");
            }
            if (entity.Jobs != null) { entity.Jobs.Clear(); }
            if (entity.ChangeTracker.OriginalValues.ContainsKey("Jobs"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Jobs");
            }
            if (entity.NativeProperties != null) { entity.NativeProperties.Clear(); }
            if (entity.ChangeTracker.OriginalValues.ContainsKey("NativeProperties"))
            {
                entity.ChangeTracker.OriginalValues.Remove("NativeProperties");
            }
            if (entity.Shields != null) { entity.Shields.Clear(); }
            if (entity.ChangeTracker.OriginalValues.ContainsKey("Shields"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Shields");
            }
        }

        //******************************
        // OperatingSystem Entity Traverse
        //******************************
        internal static void Traverse(this OperatingSystem entity, ZalrivoEntitiesIterator visitor)
        {
        }

        /// <summary>
        /// OperatingSystem has no navigation handled here. Node.Traverse still visits it, but the
        /// walk does not continue from it.
        /// </summary>
        public static void Cleanup(this OperatingSystem entity)
        {
        }

        //******************************
        // Path Entity Traverse
        //******************************
        internal static void Traverse(this Path entity, ZalrivoEntitiesIterator visitor)
        {
            // A Path reaches its ScanResults and ProviderResults. Each of those visits this Path
            // again, plus its Node, spreading the walk across Nodes that share the Path.
            if (entity.ScanResults != null) { foreach (ScanResult relatedEntity in entity.ScanResults) { visitor.Visit(relatedEntity); } }
            if (entity.ProviderResults != null) { foreach (ProviderResult relatedEntity in entity.ProviderResults) { visitor.Visit(relatedEntity); } }
        }

        /// <summary>
        /// Empties both result collections and removes their keys. Each collection and key pair is
        /// handled independently, so a null ScanResults does not stop ProviderResults from being
        /// cleared.
        /// </summary>
        public static void Cleanup(this Path entity)
        {
            if (entity.ScanResults != null) { entity.ScanResults.Clear(); }
            if (entity.ChangeTracker.OriginalValues.ContainsKey("ScanResults"))
            {
                entity.ChangeTracker.OriginalValues.Remove("ScanResults");
            }
            if (entity.ProviderResults != null) { entity.ProviderResults.Clear(); }
            if (entity.ChangeTracker.OriginalValues.ContainsKey("ProviderResults"))
            {
                entity.ChangeTracker.OriginalValues.Remove("ProviderResults");
            }
        }

        //******************************
        // ProgramVersion Entity Traverse
        //******************************
        internal static void Traverse(this ProgramVersion entity, ZalrivoEntitiesIterator visitor)
        {
        }

        /// <summary>
        /// ProgramVersion has no navigation handled here, so Cleanup does nothing.
        /// </summary>
        public static void Cleanup(this ProgramVersion entity)
        {
        }

        //******************************
        // ProviderResult Entity Traverse
        //******************************
        internal static void Traverse(this ProviderResult entity, ZalrivoEntitiesIterator visitor)
        {
            // A ProviderResult links to a Node, a Path and a Shield, visited in that order when
            // set. All three parents also list this result in their own collections, so each visit
            // can lead back here.
            if (entity.Node != null) { visitor.Visit(entity.Node); }
            if (entity.Path != null) { visitor.Visit(entity.Path); }
            if (entity.Shield != null) { visitor.Visit(entity.Shield); }
        }

        /// <summary>
        /// Nulls the three parent references and drops their keys. The parents' collections are not
        /// touched here; they are emptied only by Cleanup on the parent itself.
        /// </summary>
        public static void Cleanup(this ProviderResult entity)
        {
            entity.Node = null;
            if (entity.ChangeTracker.OriginalValues.ContainsKey("Node"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Node");
            }
            entity.Path = null;
            if (entity.ChangeTracker.OriginalValues.ContainsKey("Path"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Path");
            }
            entity.Shield = null;
            if (entity.ChangeTracker.OriginalValues.ContainsKey("Shield"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Shield");
            }
        }

        //******************************
        // ProviderStatus Entity Traverse
        //******************************
        internal static void Traverse(this ProviderStatus entity, ZalrivoEntitiesIterator visitor)
        {
            // ProviderStatus is the only type here that reaches Granularity. It visits
            // Granularity, Node and Shield in that order, each only when set.
            if (entity.Granularity != null) { visitor.Visit(entity.Granularity); }
            if (entity.Node != null) { visitor.Visit(entity.Node); }
            if (entity.Shield != null) { visitor.Visit(entity.Shield); }
        }

        /// <summary>
        /// Removes the Granularity, Node and Shield links and their OriginalValues keys. Cleaning
        /// the status does not remove it from Granularity.ProviderStatus.
        /// </summary>
        public static void Cleanup(this ProviderStatus entity)
        {
            entity.Granularity = null;
            if (entity.ChangeTracker.OriginalValues.ContainsKey("Granularity"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Granularity");
            }
            entity.Node = null;
            if (entity.ChangeTracker.OriginalValues.ContainsKey("Node"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Node");
            }
            entity.Shield = null;
            if (entity.ChangeTracker.OriginalValues.ContainsKey("Shield"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Shield");
            }
        }

        //******************************
        // QueuedMessage Entity Traverse
        //******************************
        internal static void Traverse(this QueuedMessage entity, ZalrivoEntitiesIterator visitor)
        {
            // A QueuedMessage reaches only its Node. Node.QueuedMessages visits it back, giving a
            // two-step cycle.
            if (entity.Node != null) { visitor.Visit(entity.Node); }
        }

        /// <summary>
        /// Nulls the Node link and drops its key. Running Cleanup on a message with no Node and no
        /// key changes nothing.
        /// </summary>
        public static void Cleanup(this QueuedMessage entity)
        {
            entity.Node = null;
            if (entity.ChangeTracker.OriginalValues.ContainsKey("Node"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Node");
            }
        }

        //******************************
        // Report Entity Traverse
        //******************************
        internal static void Traverse(this Report entity, ZalrivoEntitiesIterator visitor)
        {
            // A Report reaches its ReportFiles. Each of those may also visit a Job, so the walk
            // can move from reports into the job graph.
            if (entity.ReportFiles != null) { foreach (ReportFile relatedEntity in entity.ReportFiles) { visitor.Visit(relatedEntity); } }
        }

        /// <summary>
        /// Empties ReportFiles in place and removes its key. The Report keeps no other link in this
        /// class.
        /// </summary>
        public static void Cleanup(this Report entity)
        {
            if (entity.ReportFiles != null) { entity.ReportFiles.Clear(); }
            if (entity.ChangeTracker.OriginalValues.ContainsKey("ReportFiles"))
            {
                entity.ChangeTracker.OriginalValues.Remove("ReportFiles");
            }
        }

        //******************************
        // ReportFile Entity Traverse
        //******************************
        internal static void Traverse(this ReportFile entity, ZalrivoEntitiesIterator visitor)
        {
            // A ReportFile sits between a Job and a Report and visits Job first, then Report.
            // Either can be null independently.
            if (entity.Job != null) { visitor.Visit(entity.Job); }
            if (entity.Report != null) { visitor.Visit(entity.Report); }
        }

        /// <summary>
        /// Nulls both owner references and drops both keys, so the file keeps no link to its Job or
        /// Report.
        /// </summary>
        public static void Cleanup(this ReportFile entity)
        {
            entity.Job = null;
            if (entity.ChangeTracker.OriginalValues.ContainsKey("Job"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Job");
            }
            entity.Report = null;
            if (entity.ChangeTracker.OriginalValues.ContainsKey("Report"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Report");
            }
        }

        //******************************
        // ResourceString Entity Traverse
        //******************************
        internal static void Traverse(this ResourceString entity, ZalrivoEntitiesIterator visitor)
        {
        }

        /// <summary>
        /// ResourceString has no navigation handled here, so Cleanup does nothing.
        /// </summary>
        public static void Cleanup(this ResourceString entity)
        {
        }

        //******************************
        // ScanResult Entity Traverse
        //******************************
        internal static void Traverse(this ScanResult entity, ZalrivoEntitiesIterator visitor)
        {
            // A ScanResult visits its Node, then its Path. Both collections on those parents visit
            // it back.
            if (entity.Node != null) { visitor.Visit(entity.Node); }
            if (entity.Path != null) { visitor.Visit(entity.Path); }
        }

        /// <summary>
        /// Clears the Node and Path references along with their original-value entries, in the same
        /// order as Traverse.
        /// </summary>
        public static void Cleanup(this ScanResult entity)
        {
            entity.Node = null;
            if (entity.ChangeTracker.OriginalValues.ContainsKey("Node"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Node");
            }
            entity.Path = null;
            if (entity.ChangeTracker.OriginalValues.ContainsKey("Path"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Path");
            }
        }

        //******************************
        // ScanSession Entity Traverse
        //******************************
        internal static void Traverse(this ScanSession entity, ZalrivoEntitiesIterator visitor)
        {
            // A ScanSession is shared between a Job and a Node and visits both when set, giving
            // two calls at most.
            if (entity.Job != null) { visitor.Visit(entity.Job); }
            if (entity.Node != null) { visitor.Visit(entity.Node); }
        }

        /// <summary>
        /// Detaches the session from its Job and Node and removes both keys. Cleaning a session
        /// whose Job is null still runs the Node step.
        /// </summary>
        public static void Cleanup(this ScanSession entity)
        {
            entity.Job = null;
            if (entity.ChangeTracker.OriginalValues.ContainsKey("Job"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Job");
            }
            entity.Node = null;
            if (entity.ChangeTracker.OriginalValues.ContainsKey("Node"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Node");
            }
        }

        //******************************
        // Shield Entity Traverse
        //******************************
        internal static void Traverse(this Shield entity, ZalrivoEntitiesIterator visitor)
        {
            // A Shield reaches ProviderResults, then ProviderStatus. The entities in both lists
            // point back to this Shield and onward to Nodes.
            if (entity.ProviderResults != null) { foreach (ProviderResult relatedEntity in entity.ProviderResults) { visitor.Visit(relatedEntity); } }
            if (entity.ProviderStatus != null) { foreach (ProviderStatus relatedEntity in entity.ProviderStatus) { visitor.Visit(relatedEntity); } }
        }

        /// <summary>
        /// Empties both collections and removes both keys. A Shield has no single references here,
        /// so nothing is set to null.
        /// </summary>
        public static void Cleanup(this Shield entity)
        {
            if (entity.ProviderResults != null) { entity.ProviderResults.Clear(); }
            if (entity.ChangeTracker.OriginalValues.ContainsKey("ProviderResults"))
            {
                entity.ChangeTracker.OriginalValues.Remove("ProviderResults");
            }
            if (entity.ProviderStatus != null) { entity.ProviderStatus.Clear(); }
            if (entity.ChangeTracker.OriginalValues.ContainsKey("ProviderStatus"))
            {
                entity.ChangeTracker.OriginalValues.Remove("ProviderStatus");
            }
        }

        //******************************
        // ScheduleItem Entity Traverse
        //******************************
        internal static void Traverse(this ScheduleItem entity, ZalrivoEntitiesIterator visitor)
        {
            // A ScheduleItem reaches only its Job, which visits the item back through
            // ScheduleItems.
            if (entity.Job != null) { visitor.Visit(entity.Job); }
        }

        /// <summary>
        /// Nulls the Job link and removes its key. Calling this again finds nothing left to change.
        /// </summary>
        public static void Cleanup(this ScheduleItem entity)
        {
            entity.Job = null;
            if (entity.ChangeTracker.OriginalValues.ContainsKey("Job"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Job");
            }
        }

        //******************************
        // SystemMessage Entity Traverse
        //******************************
        internal static void Traverse(this SystemMessage entity, ZalrivoEntitiesIterator visitor)
        {
            // A SystemMessage visits each of its arguments. For example, three arguments give
            // three Visit calls, and each argument then visits this message again.
            if (entity.SystemMessageArguments != null) { foreach (SystemMessageArgument relatedEntity in entity.SystemMessageArguments) { visitor.Visit(relatedEntity); } }
        }

        /// <summary>
        /// Empties the argument list in place and removes its key. The message keeps the collection
        /// object, now with zero items.
        /// </summary>
        public static void Cleanup(this SystemMessage entity)
        {
            if (entity.SystemMessageArguments != null) { entity.SystemMessageArguments.Clear(); }
            if (entity.ChangeTracker.OriginalValues.ContainsKey("SystemMessageArguments"))
            {
                entity.ChangeTracker.OriginalValues.Remove("SystemMessageArguments");
            }
        }

        //******************************
        // SystemMessageArgument Entity Traverse
        //******************************
        internal static void Traverse(this SystemMessageArgument entity, ZalrivoEntitiesIterator visitor)
        {
            // SystemMessageArgument is the child side of the SystemMessage relation and visits its
            // parent only when one is set.
            if (entity.SystemMessage != null) { visitor.Visit(entity.SystemMessage); }
        }

        /// <summary>
        /// Nulls the parent message reference and drops its key. The argument is not removed from
        /// the message's own collection here.
        /// </summary>
        public static void Cleanup(this SystemMessageArgument entity)
        {
            entity.SystemMessage = null;
            if (entity.ChangeTracker.OriginalValues.ContainsKey("SystemMessage"))
            {
                entity.ChangeTracker.OriginalValues.Remove("SystemMessage");
            }
        }

        //******************************
        // TaskType Entity Traverse
        //******************************
        internal static void Traverse(this TaskType entity, ZalrivoEntitiesIterator visitor)
        {
            // A TaskType reaches its NativeProperties. Job.TaskType and NativeProperty.TaskType
            // both lead here, so a TaskType can be reached from several directions.
            if (entity.NativeProperties != null) { foreach (NativeProperty relatedEntity in entity.NativeProperties) { visitor.Visit(relatedEntity); } }
        }

        /// <summary>
        /// Empties NativeProperties and removes its key. Jobs that reference this TaskType keep
        /// their references until their own Cleanup runs.
        /// </summary>
        public static void Cleanup(this TaskType entity)
        {
            if (entity.NativeProperties != null) { entity.NativeProperties.Clear(); }
            if (entity.ChangeTracker.OriginalValues.ContainsKey("NativeProperties"))
            {
                entity.ChangeTracker.OriginalValues.Remove("NativeProperties");
            }
        }

        //******************************
        // User Entity Traverse
        //******************************
        internal static void Traverse(this User entity, ZalrivoEntitiesIterator visitor)
        {
        }

        /// <summary>
        /// User has no navigation handled here, so Cleanup leaves it unchanged.
        /// </summary>
        public static void Cleanup(this User entity)
        {
        }

        //******************************
        // VpsVersion Entity Traverse
        //******************************
        internal static void Traverse(this VpsVersion entity, ZalrivoEntitiesIterator visitor)
        {
        }

        /// <summary>
        /// VpsVersion has no navigation handled here, so Cleanup leaves it unchanged.
        /// </summary>
        public static void Cleanup(this VpsVersion entity)
        {
        }
    }
}
