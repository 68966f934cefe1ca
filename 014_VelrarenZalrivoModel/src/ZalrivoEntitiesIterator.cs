/*
 * Gathers every entity reachable from a starting entity into one flat list and then runs typed
 * actions over that list. Create makes an empty instance and calls Visit. Visit records each new,
 * non-null object and passes it to ZalrivoEntitiesExtensions.Traverse, which calls Visit again for
 * that entity's neighbours. The collected list is exposed read-only, and the Execute methods
 * filter it by type. Because the list is a data member, a serialized instance carries the gathered
 * entities.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Data.Entity.Core.Objects;
using Velraren.Zalrivo.Util;
using System.Runtime.Serialization;

namespace Velraren.Zalrivo.Model
{
    /// GENERATED DATA-CONTACT API-TYPE ZalrivoEntitiesIterator
	[KnownType(typeof(JobSession))]
    [KnownType(typeof(OperatingSystem))]
    [KnownType(typeof(Report))]
    [KnownType(typeof(ReportFile))]
    [KnownType(typeof(ResourceString))]
    [KnownType(typeof(NodeGroup))]
    [KnownType(typeof(Node))]
    [KnownType(typeof(VpsVersion))]
	[DataContract(IsReference=true)]
    [KnownType(typeof(CommandQueue))]
    [KnownType(typeof(Configuration))]
    [KnownType(typeof(Granularity))]
    [KnownType(typeof(HelpStep))]
    [KnownType(typeof(Job))]
    [KnownType(typeof(JobNodeSession))]
    [KnownType(typeof(LicenseHistory))]
    [KnownType(typeof(LoginAuditTrail))]
    [KnownType(typeof(NativeProperty))]
    [KnownType(typeof(Path))]
    [KnownType(typeof(ProgramVersion))]
    [KnownType(typeof(ProviderResult))]
    [KnownType(typeof(ProviderStatus))]
    [KnownType(typeof(QueuedMessage))]
    [KnownType(typeof(ScanResult))]
    [KnownType(typeof(ScanSession))]
    [KnownType(typeof(Shield))]
    [KnownType(typeof(ScheduleItem))]
    [KnownType(typeof(SystemMessage))]
    [KnownType(typeof(SystemMessageArgument))]
    [KnownType(typeof(TaskType))]
    [KnownType(typeof(User))]
    public class ZalrivoEntitiesIterator : IEnumerable<object>
    {
        /// <summary>
        /// Null until WritableItems first reads it, which creates the list on demand.
        /// </summary>
        [DataMember(Name = "Items")]
        protected List<object> _items;

        /// <summary>
        /// Private, so an instance is only built through Create, which fills it from a root entity.
        /// </summary>
        private ZalrivoEntitiesIterator()
        {
        }

        public static ZalrivoEntitiesIterator Create<T>(T entity)
        {
            var iterator = new ZalrivoEntitiesIterator();
            // A null entity gives an empty iterator, because Visit ignores null.
            iterator.Visit((object)entity);
            return iterator;
        }

        public void Execute<TFilter>(Action<TFilter> action)
        {
            // OfType skips items not assignable to TFilter, so the action runs only for matching
            // entities, in visit order.
            foreach (var entity in Items.OfType<TFilter>())
            {
                action(entity);
            }
        }

        public static void Execute<TFilter>(ZalrivoEntitiesIterator iterator, Action<TFilter> action)
        {
            foreach (var entity in iterator.Items.OfType<TFilter>())
            {
                action(entity);
            }
        }

        public static void Execute<TEntity, TFilter>(TEntity entity, Action<TFilter> action)
        {
            // Builds a new iterator on every call, so the whole graph is walked again each time.
            ZalrivoEntitiesIterator iterator = ZalrivoEntitiesIterator.Create<TEntity>(entity);

            foreach (var e in iterator.Items.OfType<TFilter>())
            {
                action(e);
            }
        }

        public ReadOnlyCollection<object> Items
        {
            get
            {
                // AsReadOnly wraps the live list rather than copying it, so later additions show
                // through a wrapper returned earlier.
                return WritableItems.AsReadOnly();
            }
        }

        protected List<object> WritableItems
        {
            get
            {
                if (_items == null)
                {
                    _items = new List<object>();
                }
                return _items;
            }
        }

        /// <summary>
        /// Adds the entity, then lets ZalrivoEntitiesExtensions.Traverse pick the overload for its
        /// runtime type and call back into Visit for each neighbour. A cycle in the graph ends
        /// because an entity already in the list is skipped.
        /// </summary>
        internal void Visit(dynamic entity)
        {
            // Contains uses the entities' equality and scans the list linearly, so visiting n
            // entities costs on the order of n² comparisons.
            if (entity != null && !WritableItems.Contains(entity))
            {
                // Adding before Traverse puts each entity ahead of the neighbours reached from it
                // in Items.
                WritableItems.Add(entity);

                ZalrivoEntitiesExtensions.Traverse(entity, this);
            }
        }

        IEnumerator<object> IEnumerable<object>.GetEnumerator()
        {
            // Both enumerators walk the same read-only view, so a foreach yields entities in visit
            // order.
            return Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return Items.GetEnumerator();

        }

    }
}
