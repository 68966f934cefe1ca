/*
 * Walks and detaches the relationship links of the Zalrivo entity types through two sets of
 * extension-method overloads, one overload per entity type in each set. Each Traverse overload
 * passes every non-null linked entity, and every item of every non-null linked collection, to a
 * ZalrivoEntitiesIterator's Visit method in a fixed order and does nothing else. Each Cleanup
 * overload cuts the same kind of links on one entity: it sets reference links to null, empties
 * collection links, and then drops each matching property name from the entity's
 * ChangeTracker.OriginalValues. The two sets share no state and need no call order between them,
 * and they change nothing except the entity passed in. Types without links get empty bodies.
 */
using System;

namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// Every member is an extension overload for one entity type. The compiler picks the overload
    /// from the static type of the receiver expression, so there is no runtime dispatch on the
    /// entity's actual type.
    /// </summary>
    public static class ZalrivoEntitiesExtensions
    {
#region Generated Tracers

        /// <summary>
        /// Reaches exactly one neighbour, the Node. When Node is null the visitor is never touched,
        /// so a null visitor goes unnoticed. A set Node with a null visitor throws
        /// NullReferenceException at the Visit call.
        /// </summary>
        internal static void Traverse(this Velraren.Zalrivo.Model.CommandQueue entity, Velraren.Zalrivo.Model.ZalrivoEntitiesIterator visitor)
        {
            // The null test keeps Visit from ever receiving null: an unset reference link is
            // skipped rather than passed on. Every Traverse overload in this region follows this
            // rule.
            if(entity.Node != null)
            {
                visitor.Visit(entity.Node);
            }
        }

        /// <summary>
        /// Configuration has no links to follow. Because the body never dereferences entity, even a
        /// null receiver returns without error, unlike the non-empty overloads, which throw
        /// NullReferenceException on their first property read.
        /// </summary>
        internal static void Traverse(this Velraren.Zalrivo.Model.Configuration entity, Velraren.Zalrivo.Model.ZalrivoEntitiesIterator visitor)
        {
        }

        /// <summary>
        /// Visits each ProviderStatus in the collection's own enumeration order. A null collection
        /// and an empty one both give zero Visit calls. ProviderStatus visits its Granularity in
        /// turn, so this link is walked from both ends.
        /// </summary>
        internal static void Traverse(this Velraren.Zalrivo.Model.Granularity entity, Velraren.Zalrivo.Model.ZalrivoEntitiesIterator visitor)
        {
            if(entity.ProviderStatus != null)
            {
                // foreach enumerates the live collection, so Visit must not add to or remove from
                // entity.ProviderStatus while this loop runs. The standard .NET collection
                // enumerators throw InvalidOperationException when that happens.
                foreach(var item in entity.ProviderStatus)
                {
                    visitor.Visit(item);
                }
            }
        }

        internal static void Traverse(this Velraren.Zalrivo.Model.HelpStep entity, Velraren.Zalrivo.Model.ZalrivoEntitiesIterator visitor)
        {
        }

        /// <summary>
        /// Job has the widest fan-out in this class: one reference and seven collections, visited
        /// in the order written. Worked example: with TaskType set, two ScanSessions, JobSessions
        /// null and every other collection empty, Visit runs three times, TaskType first and then
        /// the two sessions.
        /// </summary>
        internal static void Traverse(this Velraren.Zalrivo.Model.Job entity, Velraren.Zalrivo.Model.ZalrivoEntitiesIterator visitor)
        {
            if(entity.TaskType != null)
            {
                visitor.Visit(entity.TaskType);
            }
            if(entity.ScanSessions != null)
            {
                foreach(var item in entity.ScanSessions)
                {
                    visitor.Visit(item);
                }
            }
            if(entity.ScheduleItems != null)
            {
                foreach(var item in entity.ScheduleItems)
                {
                    visitor.Visit(item);
                }
            }
            if(entity.TargetNodeGroups != null)
            {
                foreach(var item in entity.TargetNodeGroups)
                {
                    visitor.Visit(item);
                }
            }
            if(entity.TargetNodes != null)
            {
                foreach(var item in entity.TargetNodes)
                {
                    visitor.Visit(item);
                }
            }
            if(entity.NativeProperties != null)
            {
                foreach(var item in entity.NativeProperties)
                {
                    visitor.Visit(item);
                }
            }
            if(entity.ReportFiles != null)
            {
                foreach(var item in entity.ReportFiles)
                {
                    visitor.Visit(item);
                }
            }
            // JobSession's own Traverse visits its Job, so Job and JobSession form a cycle. A walk
            // that calls Traverse again on each visited entity would bounce between them unless it
            // records the entities it has already seen.
            if(entity.JobSessions != null)
            {
                foreach(var item in entity.JobSessions)
                {
                    visitor.Visit(item);
                }
            }
        }

        /// <summary>
        /// Both links are single references, so there are at most two Visit calls, JobSession
        /// before Node. Each of these types lists JobNodeSessions, which puts this entity on a
        /// cycle through both.
        /// </summary>
        internal static void Traverse(this Velraren.Zalrivo.Model.JobNodeSession entity, Velraren.Zalrivo.Model.ZalrivoEntitiesIterator visitor)
        {
            if(entity.JobSession != null)
            {
                visitor.Visit(entity.JobSession);
            }
            if(entity.Node != null)
            {
                visitor.Visit(entity.Node);
            }
        }

        /// <summary>
        /// The collection comes first and the Job reference last. For a session with three
        /// JobNodeSessions and a Job, Visit runs four times and the Job is the fourth call.
        /// </summary>
        internal static void Traverse(this Velraren.Zalrivo.Model.JobSession entity, Velraren.Zalrivo.Model.ZalrivoEntitiesIterator visitor)
        {
            if(entity.JobNodeSessions != null)
            {
                foreach(var item in entity.JobNodeSessions)
                {
                    visitor.Visit(item);
                }
            }
            if(entity.Job != null)
            {
                visitor.Visit(entity.Job);
            }
        }

        /// <summary>
        /// LicenseHistory, LoginAuditTrail, OperatingSystem, ProgramVersion, ResourceString, User,
        /// VpsVersion, Configuration and HelpStep all have empty Traverse bodies. Reaching any of
        /// them ends that branch of a walk.
        /// </summary>
        internal static void Traverse(this Velraren.Zalrivo.Model.LicenseHistory entity, Velraren.Zalrivo.Model.ZalrivoEntitiesIterator visitor)
        {
        }

        internal static void Traverse(this Velraren.Zalrivo.Model.LoginAuditTrail entity, Velraren.Zalrivo.Model.ZalrivoEntitiesIterator visitor)
        {
        }

        /// <summary>
        /// A NativeProperty can point to three owners: NodeGroup, Job and TaskType. Each of those
        /// owner types visits its NativeProperties collection, so every link here can be walked in
        /// both directions. Worked example: with only Job set, Visit runs once.
        /// </summary>
        internal static void Traverse(this Velraren.Zalrivo.Model.NativeProperty entity, Velraren.Zalrivo.Model.ZalrivoEntitiesIterator visitor)
        {
            if(entity.NodeGroup != null)
            {
                visitor.Visit(entity.NodeGroup);
            }
            if(entity.Job != null)
            {
                visitor.Visit(entity.Job);
            }
            if(entity.TaskType != null)
            {
                visitor.Visit(entity.TaskType);
            }
        }

        /// <summary>
        /// Node is the hub of the graph, with two references and eight collections. Every
        /// collection except Jobs holds a type whose own Traverse visits Node back. OperatingSystem
        /// leads to a type with no links, and Job's Traverse has no single Node reference to return
        /// along.
        /// </summary>
        internal static void Traverse(this Velraren.Zalrivo.Model.Node entity, Velraren.Zalrivo.Model.ZalrivoEntitiesIterator visitor)
        {
            if(entity.NodeGroup != null)
            {
                visitor.Visit(entity.NodeGroup);
            }
            if(entity.OperatingSystem != null)
            {
                visitor.Visit(entity.OperatingSystem);
            }
            if(entity.ScanResults != null)
            {
                foreach(var item in entity.ScanResults)
                {
                    visitor.Visit(item);
                }
            }
            if(entity.ScanSessions != null)
            {
                foreach(var item in entity.ScanSessions)
                {
                    visitor.Visit(item);
                }
            }
            if(entity.Jobs != null)
            {
                foreach(var item in entity.Jobs)
                {
                    visitor.Visit(item);
                }
            }
            if(entity.ProviderResults != null)
            {
                foreach(var item in entity.ProviderResults)
                {
                    visitor.Visit(item);
                }
            }
            if(entity.ProviderStatus != null)
            {
                foreach(var item in entity.ProviderStatus)
                {
                    visitor.Visit(item);
                }
            }
            if(entity.CommandQueues != null)
            {
                foreach(var item in entity.CommandQueues)
                {
                    visitor.Visit(item);
                }
            }
            if(entity.JobNodeSessions != null)
            {
                foreach(var item in entity.JobNodeSessions)
                {
                    visitor.Visit(item);
                }
            }
            if(entity.QueuedMessages != null)
            {
                foreach(var item in entity.QueuedMessages)
                {
                    visitor.Visit(item);
                }
            }
        }

        /// <summary>
        /// Four collections and no references. Shield's Traverse never visits a NodeGroup, so a
        /// walk can go from a NodeGroup to its Shields but not back along that link.
        /// </summary>
        internal static void Traverse(this Velraren.Zalrivo.Model.NodeGroup entity, Velraren.Zalrivo.Model.ZalrivoEntitiesIterator visitor)
        {
            if(entity.Nodes != null)
            {
                foreach(var item in entity.Nodes)
                {
                    visitor.Visit(item);
                }
            }
            if(entity.Jobs != null)
            {
                foreach(var item in entity.Jobs)
                {
                    visitor.Visit(item);
                }
            }
            if(entity.NativeProperties != null)
            {
                foreach(var item in entity.NativeProperties)
                {
                    visitor.Visit(item);
                }
            }
            if(entity.Shields != null)
            {
                foreach(var item in entity.Shields)
                {
                    visitor.Visit(item);
                }
            }
        }

        internal static void Traverse(this Velraren.Zalrivo.Model.OperatingSystem entity, Velraren.Zalrivo.Model.ZalrivoEntitiesIterator visitor)
        {
        }

        /// <summary>
        /// Visits the ScanResults and ProviderResults held by this Path. Each of those items visits
        /// its own Path link in turn, so a path with two scan results gives two Visit calls here,
        /// and each result can lead back.
        /// </summary>
        internal static void Traverse(this Velraren.Zalrivo.Model.Path entity, Velraren.Zalrivo.Model.ZalrivoEntitiesIterator visitor)
        {
            if(entity.ScanResults != null)
            {
                foreach(var item in entity.ScanResults)
                {
                    visitor.Visit(item);
                }
            }
            if(entity.ProviderResults != null)
            {
                foreach(var item in entity.ProviderResults)
                {
                    visitor.Visit(item);
                }
            }
        }

        internal static void Traverse(this Velraren.Zalrivo.Model.ProgramVersion entity, Velraren.Zalrivo.Model.ZalrivoEntitiesIterator visitor)
        {
        }

        /// <summary>
        /// Three references, each visited only when set, in the order Node, Path, Shield. Node,
        /// Path and Shield each list ProviderResults, so this entity sits on three separate cycles.
        /// </summary>
        internal static void Traverse(this Velraren.Zalrivo.Model.ProviderResult entity, Velraren.Zalrivo.Model.ZalrivoEntitiesIterator visitor)
        {
            if(entity.Node != null)
            {
                visitor.Visit(entity.Node);
            }
            if(entity.Path != null)
            {
                visitor.Visit(entity.Path);
            }
            if(entity.Shield != null)
            {
                visitor.Visit(entity.Shield);
            }
        }

        /// <summary>
        /// Same shape as ProviderResult, with Granularity in place of Path. Granularity, Node and
        /// Shield each hold a ProviderStatus collection, so every link here is walkable both ways.
        /// </summary>
        internal static void Traverse(this Velraren.Zalrivo.Model.ProviderStatus entity, Velraren.Zalrivo.Model.ZalrivoEntitiesIterator visitor)
        {
            if(entity.Granularity != null)
            {
                visitor.Visit(entity.Granularity);
            }
            if(entity.Node != null)
            {
                visitor.Visit(entity.Node);
            }
            if(entity.Shield != null)
            {
                visitor.Visit(entity.Shield);
            }
        }

        /// <summary>
        /// Only the Node link. Node lists QueuedMessages, so the walk can return here from the
        /// Node.
        /// </summary>
        internal static void Traverse(this Velraren.Zalrivo.Model.QueuedMessage entity, Velraren.Zalrivo.Model.ZalrivoEntitiesIterator visitor)
        {
            if(entity.Node != null)
            {
                visitor.Visit(entity.Node);
            }
        }

        /// <summary>
        /// Report and ReportFile link both ways. Each ReportFile visits its Report and also its
        /// Job, and Job visits ReportFiles too, so a file can be reached from either owner.
        /// </summary>
        internal static void Traverse(this Velraren.Zalrivo.Model.Report entity, Velraren.Zalrivo.Model.ZalrivoEntitiesIterator visitor)
        {
            if(entity.ReportFiles != null)
            {
                foreach(var item in entity.ReportFiles)
                {
                    visitor.Visit(item);
                }
            }
        }

        /// <summary>
        /// Job is visited before Report. With both set, Visit runs twice; with neither set, it
        /// never runs.
        /// </summary>
        internal static void Traverse(this Velraren.Zalrivo.Model.ReportFile entity, Velraren.Zalrivo.Model.ZalrivoEntitiesIterator visitor)
        {
            if(entity.Job != null)
            {
                visitor.Visit(entity.Job);
            }
            if(entity.Report != null)
            {
                visitor.Visit(entity.Report);
            }
        }

        internal static void Traverse(this Velraren.Zalrivo.Model.ResourceString entity, Velraren.Zalrivo.Model.ZalrivoEntitiesIterator visitor)
        {
        }

        /// <summary>
        /// Node comes before Path. These are the same two owners that list ScanResults, so a result
        /// ties a Node to a Path.
        /// </summary>
        internal static void Traverse(this Velraren.Zalrivo.Model.ScanResult entity, Velraren.Zalrivo.Model.ZalrivoEntitiesIterator visitor)
        {
            if(entity.Node != null)
            {
                visitor.Visit(entity.Node);
            }
            if(entity.Path != null)
            {
                visitor.Visit(entity.Path);
            }
        }

        /// <summary>
        /// Job is visited before Node. Both owners list ScanSessions, so a session connects a Job
        /// and a Node through two cycles.
        /// </summary>
        internal static void Traverse(this Velraren.Zalrivo.Model.ScanSession entity, Velraren.Zalrivo.Model.ZalrivoEntitiesIterator visitor)
        {
            if(entity.Job != null)
            {
                visitor.Visit(entity.Job);
            }
            if(entity.Node != null)
            {
                visitor.Visit(entity.Node);
            }
        }

        /// <summary>
        /// Visits both result-like collections: ProviderResults first, then ProviderStatus. Items
        /// from both point back through their Shield reference.
        /// </summary>
        internal static void Traverse(this Velraren.Zalrivo.Model.Shield entity, Velraren.Zalrivo.Model.ZalrivoEntitiesIterator visitor)
        {
            if(entity.ProviderResults != null)
            {
                foreach(var item in entity.ProviderResults)
                {
                    visitor.Visit(item);
                }
            }
            if(entity.ProviderStatus != null)
            {
                foreach(var item in entity.ProviderStatus)
                {
                    visitor.Visit(item);
                }
            }
        }

        /// <summary>
        /// A single Job reference. Job's Traverse lists ScheduleItems, so the item and its job
        /// reach each other.
        /// </summary>
        internal static void Traverse(this Velraren.Zalrivo.Model.ScheduleItem entity, Velraren.Zalrivo.Model.ZalrivoEntitiesIterator visitor)
        {
            if(entity.Job != null)
            {
                visitor.Visit(entity.Job);
            }
        }

        /// <summary>
        /// SystemMessage and SystemMessageArgument form a two-way pair: each argument visits its
        /// SystemMessage. A message with four arguments gives four Visit calls here.
        /// </summary>
        internal static void Traverse(this Velraren.Zalrivo.Model.SystemMessage entity, Velraren.Zalrivo.Model.ZalrivoEntitiesIterator visitor)
        {
            if(entity.SystemMessageArguments != null)
            {
                foreach(var item in entity.SystemMessageArguments)
                {
                    visitor.Visit(item);
                }
            }
        }

        /// <summary>
        /// At most one Visit call, for the owning SystemMessage.
        /// </summary>
        internal static void Traverse(this Velraren.Zalrivo.Model.SystemMessageArgument entity, Velraren.Zalrivo.Model.ZalrivoEntitiesIterator visitor)
        {
            if(entity.SystemMessage != null)
            {
                visitor.Visit(entity.SystemMessage);
            }
        }

        /// <summary>
        /// TaskType follows only NativeProperties. Job links to TaskType, but the only route from a
        /// TaskType back to a Job is through a NativeProperty whose Job is set.
        /// </summary>
        internal static void Traverse(this Velraren.Zalrivo.Model.TaskType entity, Velraren.Zalrivo.Model.ZalrivoEntitiesIterator visitor)
        {
            if(entity.NativeProperties != null)
            {
                foreach(var item in entity.NativeProperties)
                {
                    visitor.Visit(item);
                }
            }
        }

        internal static void Traverse(this Velraren.Zalrivo.Model.User entity, Velraren.Zalrivo.Model.ZalrivoEntitiesIterator visitor)
        {
        }

        internal static void Traverse(this Velraren.Zalrivo.Model.VpsVersion entity, Velraren.Zalrivo.Model.ZalrivoEntitiesIterator visitor)
        {
        }

#endregion
#region Generated CleanupEntity

        /// <summary>
        /// Detaches the CommandQueue from its Node and forgets the Node's original value. This code
        /// changes only this entity; the Node and its CommandQueues collection are not modified
        /// here.
        /// </summary>
        public static void Cleanup(this Velraren.Zalrivo.Model.CommandQueue entity)
        {
            // The null assignment runs before the key removal. Any OriginalValues entry for Node
            // that exists once the assignment has run, however it got there, is gone when the
            // method returns.
            entity.Node = null;
            // Keys are the property names as literal strings, so renaming a property without
            // updating its string leaves its entry behind. The entity and its ChangeTracker must
            // be non-null, or this line or the one above throws NullReferenceException.
            if(entity.ChangeTracker.OriginalValues.ContainsKey("Node"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Node");
            }
        }

        /// <summary>
        /// Nothing to detach. The body never reads ChangeTracker, so this overload also returns
        /// quietly for a null entity.
        /// </summary>
        public static void Cleanup(this Velraren.Zalrivo.Model.Configuration entity)
        {
        }

        /// <summary>
        /// Collections are emptied in place rather than set to null. Any caller holding the same
        /// collection object sees it empty afterwards.
        /// </summary>
        public static void Cleanup(this Velraren.Zalrivo.Model.Granularity entity)
        {
            if(entity.ProviderStatus != null)
            {
                // Clear runs only when the collection exists. The OriginalValues removal below
                // runs either way, so the entry is dropped even when ProviderStatus is null.
                entity.ProviderStatus.Clear();
            }
            if(entity.ChangeTracker.OriginalValues.ContainsKey("ProviderStatus"))
            {
                entity.ChangeTracker.OriginalValues.Remove("ProviderStatus");
            }
        }

        public static void Cleanup(this Velraren.Zalrivo.Model.HelpStep entity)
        {
        }

        /// <summary>
        /// Handles the same links in the same order as Job's Traverse: TaskType, then seven
        /// collections. Worked example: a Job with a TaskType and two ScanSessions ends with
        /// TaskType null, ScanSessions empty, and no OriginalValues key left for any of the eight
        /// names.
        /// </summary>
        public static void Cleanup(this Velraren.Zalrivo.Model.Job entity)
        {
            // Reference steps assign without testing first, so the setter runs even when TaskType
            // is already null.
            entity.TaskType = null;
            if(entity.ChangeTracker.OriginalValues.ContainsKey("TaskType"))
            {
                entity.ChangeTracker.OriginalValues.Remove("TaskType");
            }
            if(entity.ScanSessions != null)
            {
                entity.ScanSessions.Clear();
            }
            if(entity.ChangeTracker.OriginalValues.ContainsKey("ScanSessions"))
            {
                entity.ChangeTracker.OriginalValues.Remove("ScanSessions");
            }
            if(entity.ScheduleItems != null)
            {
                entity.ScheduleItems.Clear();
            }
            if(entity.ChangeTracker.OriginalValues.ContainsKey("ScheduleItems"))
            {
                entity.ChangeTracker.OriginalValues.Remove("ScheduleItems");
            }
            if(entity.TargetNodeGroups != null)
            {
                entity.TargetNodeGroups.Clear();
            }
            if(entity.ChangeTracker.OriginalValues.ContainsKey("TargetNodeGroups"))
            {
                entity.ChangeTracker.OriginalValues.Remove("TargetNodeGroups");
            }
            if(entity.TargetNodes != null)
            {
                entity.TargetNodes.Clear();
            }
            if(entity.ChangeTracker.OriginalValues.ContainsKey("TargetNodes"))
            {
                entity.ChangeTracker.OriginalValues.Remove("TargetNodes");
            }
            if(entity.NativeProperties != null)
            {
                entity.NativeProperties.Clear();
            }
            if(entity.ChangeTracker.OriginalValues.ContainsKey("NativeProperties"))
            {
                entity.ChangeTracker.OriginalValues.Remove("NativeProperties");
            }
            if(entity.ReportFiles != null)
            {
                entity.ReportFiles.Clear();
            }
            if(entity.ChangeTracker.OriginalValues.ContainsKey("ReportFiles"))
            {
                entity.ChangeTracker.OriginalValues.Remove("ReportFiles");
            }
            if(entity.JobSessions != null)
            {
                entity.JobSessions.Clear();
            }
            if(entity.ChangeTracker.OriginalValues.ContainsKey("JobSessions"))
            {
                entity.ChangeTracker.OriginalValues.Remove("JobSessions");
            }
        }

        /// <summary>
        /// Drops both references. After this the session no longer reaches its JobSession or Node
        /// through this object, but the JobNodeSessions collections on those entities are not
        /// changed by this code.
        /// </summary>
        public static void Cleanup(this Velraren.Zalrivo.Model.JobNodeSession entity)
        {
            entity.JobSession = null;
            if(entity.ChangeTracker.OriginalValues.ContainsKey("JobSession"))
            {
                entity.ChangeTracker.OriginalValues.Remove("JobSession");
            }
            entity.Node = null;
            if(entity.ChangeTracker.OriginalValues.ContainsKey("Node"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Node");
            }
        }

        /// <summary>
        /// Empties JobNodeSessions, then nulls Job, matching the order of this type's Traverse.
        /// Both OriginalValues keys are removed whether or not the links were set.
        /// </summary>
        public static void Cleanup(this Velraren.Zalrivo.Model.JobSession entity)
        {
            if(entity.JobNodeSessions != null)
            {
                entity.JobNodeSessions.Clear();
            }
            if(entity.ChangeTracker.OriginalValues.ContainsKey("JobNodeSessions"))
            {
                entity.ChangeTracker.OriginalValues.Remove("JobNodeSessions");
            }
            entity.Job = null;
            if(entity.ChangeTracker.OriginalValues.ContainsKey("Job"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Job");
            }
        }

        public static void Cleanup(this Velraren.Zalrivo.Model.LicenseHistory entity)
        {
        }

        public static void Cleanup(this Velraren.Zalrivo.Model.LoginAuditTrail entity)
        {
        }

        /// <summary>
        /// Clears all three owner links unconditionally, whichever of them were set, and removes
        /// each of the three keys.
        /// </summary>
        public static void Cleanup(this Velraren.Zalrivo.Model.NativeProperty entity)
        {
            entity.NodeGroup = null;
            if(entity.ChangeTracker.OriginalValues.ContainsKey("NodeGroup"))
            {
                entity.ChangeTracker.OriginalValues.Remove("NodeGroup");
            }
            entity.Job = null;
            if(entity.ChangeTracker.OriginalValues.ContainsKey("Job"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Job");
            }
            entity.TaskType = null;
            if(entity.ChangeTracker.OriginalValues.ContainsKey("TaskType"))
            {
                entity.ChangeTracker.OriginalValues.Remove("TaskType");
            }
        }

        /// <summary>
        /// The largest cleanup in this class: two references and eight collections, so ten
        /// OriginalValues keys are checked and removed if present.
        /// </summary>
        public static void Cleanup(this Velraren.Zalrivo.Model.Node entity)
        {
            entity.NodeGroup = null;
            if(entity.ChangeTracker.OriginalValues.ContainsKey("NodeGroup"))
            {
                entity.ChangeTracker.OriginalValues.Remove("NodeGroup");
            }
            entity.OperatingSystem = null;
            if(entity.ChangeTracker.OriginalValues.ContainsKey("OperatingSystem"))
            {
                entity.ChangeTracker.OriginalValues.Remove("OperatingSystem");
            }
            // From here on each collection follows the same two-step pattern: Clear when non-null,
            // then remove the key regardless.
            if(entity.ScanResults != null)
            {
                entity.ScanResults.Clear();
            }
            if(entity.ChangeTracker.OriginalValues.ContainsKey("ScanResults"))
            {
                entity.ChangeTracker.OriginalValues.Remove("ScanResults");
            }
            if(entity.ScanSessions != null)
            {
                entity.ScanSessions.Clear();
            }
            if(entity.ChangeTracker.OriginalValues.ContainsKey("ScanSessions"))
            {
                entity.ChangeTracker.OriginalValues.Remove("ScanSessions");
            }
            if(entity.Jobs != null)
            {
                entity.Jobs.Clear();
            }
            if(entity.ChangeTracker.OriginalValues.ContainsKey("Jobs"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Jobs");
            }
            if(entity.ProviderResults != null)
            {
                entity.ProviderResults.Clear();
            }
            if(entity.ChangeTracker.OriginalValues.ContainsKey("ProviderResults"))
            {
                entity.ChangeTracker.OriginalValues.Remove("ProviderResults");
            }
            if(entity.ProviderStatus != null)
            {
                entity.ProviderStatus.Clear();
            }
            if(entity.ChangeTracker.OriginalValues.ContainsKey("ProviderStatus"))
            {
                entity.ChangeTracker.OriginalValues.Remove("ProviderStatus");
            }
            if(entity.CommandQueues != null)
            {
                entity.CommandQueues.Clear();
            }
            if(entity.ChangeTracker.OriginalValues.ContainsKey("CommandQueues"))
            {
                entity.ChangeTracker.OriginalValues.Remove("CommandQueues");
            }
            if(entity.JobNodeSessions != null)
            {
                entity.JobNodeSessions.Clear();
            }
            if(entity.ChangeTracker.OriginalValues.ContainsKey("JobNodeSessions"))
            {
                entity.ChangeTracker.OriginalValues.Remove("JobNodeSessions");
            }
            if(entity.QueuedMessages != null)
            {
                entity.QueuedMessages.Clear();
            }
            if(entity.ChangeTracker.OriginalValues.ContainsKey("QueuedMessages"))
            {
                entity.ChangeTracker.OriginalValues.Remove("QueuedMessages");
            }
        }

        /// <summary>
        /// Four collections and no references, so Cleanup here assigns no properties. It only
        /// clears collections and removes keys.
        /// </summary>
        public static void Cleanup(this Velraren.Zalrivo.Model.NodeGroup entity)
        {
            if(entity.Nodes != null)
            {
                entity.Nodes.Clear();
            }
            if(entity.ChangeTracker.OriginalValues.ContainsKey("Nodes"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Nodes");
            }
            if(entity.Jobs != null)
            {
                entity.Jobs.Clear();
            }
            if(entity.ChangeTracker.OriginalValues.ContainsKey("Jobs"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Jobs");
            }
            if(entity.NativeProperties != null)
            {
                entity.NativeProperties.Clear();
            }
            if(entity.ChangeTracker.OriginalValues.ContainsKey("NativeProperties"))
            {
                entity.ChangeTracker.OriginalValues.Remove("NativeProperties");
            }
            if(entity.Shields != null)
            {
                entity.Shields.Clear();
            }
            if(entity.ChangeTracker.OriginalValues.ContainsKey("Shields"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Shields");
            }
        }

        public static void Cleanup(this Velraren.Zalrivo.Model.OperatingSystem entity)
        {
        }

        /// <summary>
        /// Empties both result collections. The ScanResult and ProviderResult objects themselves
        /// keep their Path link unless their own Cleanup runs.
        /// </summary>
        public static void Cleanup(this Velraren.Zalrivo.Model.Path entity)
        {
            if(entity.ScanResults != null)
            {
                entity.ScanResults.Clear();
            }
            if(entity.ChangeTracker.OriginalValues.ContainsKey("ScanResults"))
            {
                entity.ChangeTracker.OriginalValues.Remove("ScanResults");
            }
            if(entity.ProviderResults != null)
            {
                entity.ProviderResults.Clear();
            }
            if(entity.ChangeTracker.OriginalValues.ContainsKey("ProviderResults"))
            {
                entity.ChangeTracker.OriginalValues.Remove("ProviderResults");
            }
        }

        public static void Cleanup(this Velraren.Zalrivo.Model.ProgramVersion entity)
        {
        }

        /// <summary>
        /// Nulls Node, Path and Shield in that order, each followed by its key removal. Worked
        /// example: with only Path set, all three setters still run and all three keys are checked.
        /// </summary>
        public static void Cleanup(this Velraren.Zalrivo.Model.ProviderResult entity)
        {
            entity.Node = null;
            if(entity.ChangeTracker.OriginalValues.ContainsKey("Node"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Node");
            }
            entity.Path = null;
            if(entity.ChangeTracker.OriginalValues.ContainsKey("Path"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Path");
            }
            entity.Shield = null;
            if(entity.ChangeTracker.OriginalValues.ContainsKey("Shield"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Shield");
            }
        }

        /// <summary>
        /// Same pattern as ProviderResult, with Granularity in place of Path.
        /// </summary>
        public static void Cleanup(this Velraren.Zalrivo.Model.ProviderStatus entity)
        {
            entity.Granularity = null;
            if(entity.ChangeTracker.OriginalValues.ContainsKey("Granularity"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Granularity");
            }
            entity.Node = null;
            if(entity.ChangeTracker.OriginalValues.ContainsKey("Node"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Node");
            }
            entity.Shield = null;
            if(entity.ChangeTracker.OriginalValues.ContainsKey("Shield"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Shield");
            }
        }

        /// <summary>
        /// ProviderStatusSnapshot appears only in this region, with a single Shield reference. The
        /// Shield overloads here list no snapshot collection, so nothing else in this class reaches
        /// a snapshot.
        /// </summary>
        public static void Cleanup(this Velraren.Zalrivo.Model.ProviderStatusSnapshot entity)
        {
            entity.Shield = null;
            if(entity.ChangeTracker.OriginalValues.ContainsKey("Shield"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Shield");
            }
        }

        /// <summary>
        /// A single Node reference to null and one key to drop.
        /// </summary>
        public static void Cleanup(this Velraren.Zalrivo.Model.QueuedMessage entity)
        {
            entity.Node = null;
            if(entity.ChangeTracker.OriginalValues.ContainsKey("Node"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Node");
            }
        }

        /// <summary>
        /// Empties ReportFiles. Each ReportFile's own Report link is left as this code finds it.
        /// </summary>
        public static void Cleanup(this Velraren.Zalrivo.Model.Report entity)
        {
            if(entity.ReportFiles != null)
            {
                entity.ReportFiles.Clear();
            }
            if(entity.ChangeTracker.OriginalValues.ContainsKey("ReportFiles"))
            {
                entity.ChangeTracker.OriginalValues.Remove("ReportFiles");
            }
        }

        /// <summary>
        /// Nulls Job first, then Report, each followed by its key removal.
        /// </summary>
        public static void Cleanup(this Velraren.Zalrivo.Model.ReportFile entity)
        {
            entity.Job = null;
            if(entity.ChangeTracker.OriginalValues.ContainsKey("Job"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Job");
            }
            entity.Report = null;
            if(entity.ChangeTracker.OriginalValues.ContainsKey("Report"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Report");
            }
        }

        public static void Cleanup(this Velraren.Zalrivo.Model.ResourceString entity)
        {
        }

        /// <summary>
        /// Nulls Node, then Path. Once both setters have run, neither key remains in
        /// OriginalValues.
        /// </summary>
        public static void Cleanup(this Velraren.Zalrivo.Model.ScanResult entity)
        {
            entity.Node = null;
            if(entity.ChangeTracker.OriginalValues.ContainsKey("Node"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Node");
            }
            entity.Path = null;
            if(entity.ChangeTracker.OriginalValues.ContainsKey("Path"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Path");
            }
        }

        /// <summary>
        /// Drops the Job and Node links. Nulling both means the session no longer ties its job to
        /// its node through this object.
        /// </summary>
        public static void Cleanup(this Velraren.Zalrivo.Model.ScanSession entity)
        {
            entity.Job = null;
            if(entity.ChangeTracker.OriginalValues.ContainsKey("Job"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Job");
            }
            entity.Node = null;
            if(entity.ChangeTracker.OriginalValues.ContainsKey("Node"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Node");
            }
        }

        /// <summary>
        /// Empties both collections in the same order that Traverse visits them.
        /// </summary>
        public static void Cleanup(this Velraren.Zalrivo.Model.Shield entity)
        {
            if(entity.ProviderResults != null)
            {
                entity.ProviderResults.Clear();
            }
            if(entity.ChangeTracker.OriginalValues.ContainsKey("ProviderResults"))
            {
                entity.ChangeTracker.OriginalValues.Remove("ProviderResults");
            }
            if(entity.ProviderStatus != null)
            {
                entity.ProviderStatus.Clear();
            }
            if(entity.ChangeTracker.OriginalValues.ContainsKey("ProviderStatus"))
            {
                entity.ChangeTracker.OriginalValues.Remove("ProviderStatus");
            }
        }

        /// <summary>
        /// One reference and one key. A ScheduleItem whose Job is already null still has its setter
        /// called and its key checked.
        /// </summary>
        public static void Cleanup(this Velraren.Zalrivo.Model.ScheduleItem entity)
        {
            entity.Job = null;
            if(entity.ChangeTracker.OriginalValues.ContainsKey("Job"))
            {
                entity.ChangeTracker.OriginalValues.Remove("Job");
            }
        }

        /// <summary>
        /// Empties the arguments collection. The argument objects keep their SystemMessage link
        /// until their own Cleanup runs.
        /// </summary>
        public static void Cleanup(this Velraren.Zalrivo.Model.SystemMessage entity)
        {
            if(entity.SystemMessageArguments != null)
            {
                entity.SystemMessageArguments.Clear();
            }
            if(entity.ChangeTracker.OriginalValues.ContainsKey("SystemMessageArguments"))
            {
                entity.ChangeTracker.OriginalValues.Remove("SystemMessageArguments");
            }
        }

        /// <summary>
        /// The counterpart of the overload above: it cuts the argument's side of the message pair.
        /// </summary>
        public static void Cleanup(this Velraren.Zalrivo.Model.SystemMessageArgument entity)
        {
            entity.SystemMessage = null;
            if(entity.ChangeTracker.OriginalValues.ContainsKey("SystemMessage"))
            {
                entity.ChangeTracker.OriginalValues.Remove("SystemMessage");
            }
        }

        /// <summary>
        /// Empties NativeProperties. Each NativeProperty keeps its TaskType reference unless
        /// NativeProperty's Cleanup nulls it.
        /// </summary>
        public static void Cleanup(this Velraren.Zalrivo.Model.TaskType entity)
        {
            if(entity.NativeProperties != null)
            {
                entity.NativeProperties.Clear();
            }
            if(entity.ChangeTracker.OriginalValues.ContainsKey("NativeProperties"))
            {
                entity.ChangeTracker.OriginalValues.Remove("NativeProperties");
            }
        }

        /// <summary>
        /// Empty like the other types without links, but it lets a Cleanup call on a User compile
        /// and do nothing.
        /// </summary>
        public static void Cleanup(this Velraren.Zalrivo.Model.User entity)
        {
        }

        /// <summary>
        /// No links, so nothing to clear and no OriginalValues keys to remove.
        /// </summary>
        public static void Cleanup(this Velraren.Zalrivo.Model.VpsVersion entity)
        {
        }

#endregion
    }

}
