using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// Context side of the self-tracking entities: ApplyChanges turns the state each entity
    /// carries into ObjectStateManager entries, so that the following SaveChanges writes it.
    /// References in this model are foreign-key associations, whose changes the entities already
    /// hold as foreign-key property values and Modified states. Only the independent associations
    /// (the many-to-many links) need their added and removed links applied as relationships.
    /// </summary>
    public static class SelfTrackingEntitiesContextExtensions
    {
        /// <summary>
        /// Applies the graph reachable from entity through navigation properties and through the
        /// recorded collection removals. Entities the context does not track yet are added to it;
        /// every entity then gets the state its tracker holds. Tracking is switched off meanwhile,
        /// so the navigation fix-ups Entity Framework performs are not recorded as changes.
        /// </summary>
        public static void ApplyChanges<TEntity>(this ObjectSet<TEntity> objectSet, TEntity entity)
            where TEntity : class, IObjectWithChangeTracker
        {
            if (objectSet == null) throw new ArgumentNullException("objectSet");
            if (entity == null) throw new ArgumentNullException("entity");

            var context = objectSet.Context;
            var container = objectSet.EntitySet.EntityContainer;
            var workspace = context.MetadataWorkspace;
            workspace.LoadFromAssembly(entity.GetType().Assembly);
            var graph = Collect(workspace, entity);
            var tracking = graph.Select(e => e.ChangeTracker.ChangeTrackingEnabled).ToList();
            graph.ForEach(e => e.ChangeTracker.ChangeTrackingEnabled = false);
            try
            {
                var manager = context.ObjectStateManager;
                ObjectStateEntry entry;
                foreach (var e in graph.Where(e => !manager.TryGetObjectStateEntry(e, out entry)))
                {
                    context.AddObject(EntitySetName(workspace, container, e), e);
                }

                foreach (var e in graph)
                {
                    entry = manager.GetObjectStateEntry(e);
                    var state = e.ChangeTracker.State;
                    if (state == ObjectState.Added)
                    {
                        entry.ChangeState(EntityState.Added);
                        continue;
                    }
                    if (entry.State == EntityState.Added)
                    {
                        entry.ChangeState(EntityState.Unchanged);
                    }
                    if (state == ObjectState.Modified || state == ObjectState.Deleted)
                    {
                        SetOriginalValues(entry, e.ChangeTracker.OriginalValues);
                    }
                    if (state == ObjectState.Modified)
                    {
                        entry.ChangeState(EntityState.Modified);
                    }
                }

                // A link between two tracked entities is new only when either end is new or
                // either end recorded the other as added; every other link already exists.
                var inGraph = new HashSet<object>(graph, ReferenceComparer.Instance);
                foreach (var link in manager.GetObjectStateEntries(EntityState.Added | EntityState.Unchanged).Where(r => r.IsRelationship).ToList())
                {
                    var ends = Ends(link).Select(k => manager.GetObjectStateEntry(k).Entity as IObjectWithChangeTracker).ToArray();
                    if (!ends.All(inGraph.Contains))
                    {
                        continue;
                    }
                    bool added = Enumerable.Range(0, 2).Any(i =>
                        ends[i].ChangeTracker.State == ObjectState.Added || WasAdded(workspace, link, i, ends[i], ends[1 - i]));
                    var linkState = added ? EntityState.Added : EntityState.Unchanged;
                    if (link.State != linkState)
                    {
                        link.ChangeState(linkState);
                    }
                }

                // A removed link is created as existing and then deleted. For a link both ends
                // recorded as removed, the second call finds it deleted already.
                foreach (var e in graph)
                {
                    var cspaceType = CSpaceType(workspace, e);
                    foreach (var removed in e.ChangeTracker.ObjectsRemovedFromCollectionProperties)
                    {
                        var navigation = cspaceType.NavigationProperties.FirstOrDefault(n => n.Name == removed.Key);
                        if (navigation == null || ((AssociationType)navigation.RelationshipType).IsForeignKey)
                        {
                            continue;
                        }
                        foreach (var item in removed.Value)
                        {
                            manager.ChangeRelationshipState(e, item, removed.Key, EntityState.Deleted);
                        }
                    }
                }

                foreach (var e in graph.Where(e => e.ChangeTracker.State == ObjectState.Deleted))
                {
                    manager.GetObjectStateEntry(e).ChangeState(EntityState.Deleted);
                }
            }
            finally
            {
                for (int i = 0; i < graph.Count; i++)
                {
                    graph[i].ChangeTracker.ChangeTrackingEnabled = tracking[i];
                }
            }
        }

        /// <summary>
        /// Keeps the key values of the entity's independent references (references without a
        /// foreign-key property), so they survive a trip to the client and back when the
        /// referenced entity is not loaded. Foreign-key references need nothing: their key is an
        /// ordinary property of the entity.
        /// </summary>
        public static void StoreReferenceKeyValues(this ObjectContext context, IObjectWithChangeTracker entity)
        {
            if (context == null) throw new ArgumentNullException("context");
            if (entity == null) throw new ArgumentNullException("entity");

            ObjectStateEntry entry;
            if (!context.ObjectStateManager.TryGetObjectStateEntry(entity, out entry))
            {
                return;
            }
            foreach (var reference in IndependentReferences(context.MetadataWorkspace, entry))
            {
                var key = reference.Item2.EntityKey;
                if (key != null && key.EntityKeyValues != null)
                {
                    foreach (var member in key.EntityKeyValues)
                    {
                        entity.ChangeTracker.ExtendedProperties[reference.Item1 + "." + member.Key] = member.Value;
                    }
                }
            }
        }

        /// <summary>The navigation name and related end of each independent reference.</summary>
        private static IEnumerable<Tuple<string, EntityReference>> IndependentReferences(MetadataWorkspace workspace, ObjectStateEntry entry)
        {
            return CSpaceType(workspace, entry.Entity).NavigationProperties
                .Where(n => n.ToEndMember.RelationshipMultiplicity != RelationshipMultiplicity.Many
                    && !((AssociationType)n.RelationshipType).IsForeignKey)
                .Select(n => Tuple.Create(n.Name, (EntityReference)entry.RelationshipManager.GetRelatedEnd(n.RelationshipType.FullName, n.ToEndMember.Name)))
                .ToList();
        }

        /// <summary>
        /// Writes the recorded original values of scalar and complex properties ("Value.TextValue")
        /// into the entry. Recorded references are skipped: their foreign keys are recorded too.
        /// </summary>
        private static void SetOriginalValues(ObjectStateEntry entry, OriginalValuesDictionary originalValues)
        {
            if (originalValues.Count == 0)
            {
                return;
            }
            var record = entry.GetUpdatableOriginalValues();
            foreach (var original in originalValues.Where(o => !(o.Value is IObjectWithChangeTracker)))
            {
                DbUpdatableDataRecord target = record;
                var path = original.Key.Split('.');
                for (int i = 0; target != null && i < path.Length; i++)
                {
                    var field = target.DataRecordInfo.FieldMetadata.Where(f => f.FieldType.Name == path[i]).Select(f => (int?)f.Ordinal).FirstOrDefault();
                    if (field == null)
                    {
                        target = null;
                    }
                    else if (i < path.Length - 1)
                    {
                        target = target.GetDataRecord(field.Value) as DbUpdatableDataRecord;
                    }
                    else
                    {
                        target.SetValue(field.Value, original.Value ?? DBNull.Value);
                    }
                }
            }
        }

        /// <summary>Whether ends[from] recorded ends[to] as added to the link's navigation property.</summary>
        private static bool WasAdded(MetadataWorkspace workspace, ObjectStateEntry link, int from, IObjectWithChangeTracker owner, IObjectWithChangeTracker item)
        {
            var role = link.CurrentValues.GetName(from);
            var navigation = CSpaceType(workspace, owner).NavigationProperties
                .FirstOrDefault(n => n.RelationshipType == link.EntitySet.ElementType && n.FromEndMember.Name == role);
            ObjectList added;
            return navigation != null
                && owner.ChangeTracker.ObjectsAddedToCollectionProperties.TryGetValue(navigation.Name, out added)
                && added.Contains(item);
        }

        private static EntityKey[] Ends(ObjectStateEntry link)
        {
            return new[] { (EntityKey)link.CurrentValues[0], (EntityKey)link.CurrentValues[1] };
        }

        /// <summary>
        /// Every tracked entity reachable from root, each instance once, root first.
        /// </summary>
        private static List<IObjectWithChangeTracker> Collect(MetadataWorkspace workspace, IObjectWithChangeTracker root)
        {
            var graph = new List<IObjectWithChangeTracker>();
            var seen = new HashSet<object>(ReferenceComparer.Instance);
            var pending = new Queue<IObjectWithChangeTracker>();
            Action<object> visit = o =>
            {
                var e = o as IObjectWithChangeTracker;
                if (e != null && seen.Add(e))
                {
                    pending.Enqueue(e);
                }
            };
            visit(root);
            while (pending.Count > 0)
            {
                var e = pending.Dequeue();
                graph.Add(e);
                foreach (var navigation in CSpaceType(workspace, e).NavigationProperties)
                {
                    var value = e.GetType().GetProperty(navigation.Name).GetValue(e, null);
                    if (value is IEnumerable)
                    {
                        foreach (var item in (IEnumerable)value) visit(item);
                    }
                    else
                    {
                        visit(value);
                    }
                }
                foreach (var removed in e.ChangeTracker.ObjectsRemovedFromCollectionProperties.Values)
                {
                    removed.ForEach(visit);
                }
            }
            return graph;
        }

        private static EntityType CSpaceType(MetadataWorkspace workspace, object entity)
        {
            var objectType = workspace.GetItem<EntityType>(entity.GetType().FullName, DataSpace.OSpace);
            return (EntityType)workspace.GetEdmSpaceType(objectType);
        }

        private static string EntitySetName(MetadataWorkspace workspace, EntityContainer container, object entity)
        {
            for (EdmType type = CSpaceType(workspace, entity); type != null; type = type.BaseType)
            {
                var set = container.BaseEntitySets.OfType<EntitySet>().FirstOrDefault(s => s.ElementType == type);
                if (set != null)
                {
                    return container.Name + "." + set.Name;
                }
            }
            throw new InvalidOperationException("No entity set holds entities of type " + entity.GetType().FullName + ".");
        }

        private sealed class ReferenceComparer : IEqualityComparer<object>
        {
            public static readonly ReferenceComparer Instance = new ReferenceComparer();

            public new bool Equals(object x, object y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(object obj)
            {
                return RuntimeHelpers.GetHashCode(obj);
            }
        }
    }
}
