/*
 * Flattens an object graph into a single list of distinct entities, starting from one root entity.
 * Create seeds the list through Visit, which adds each new entity and hands it, with this
 * iterator, to ZalrivoEntitiesExtensions.Traverse. The Execute overloads then run an action over
 * the collected items of one type. The class is a data contract that preserves object references,
 * and it lists the entity types the list may hold.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;

namespace Velraren.Zalrivo.Model
{
    [KnownType(typeof(CommandQueue))]
    [KnownType(typeof(Job))]
    [KnownType(typeof(JobNodeSession))]
    [KnownType(typeof(JobSession))]
    [KnownType(typeof(LicenseHistory))]
    [KnownType(typeof(LoginAuditTrail))]
    [KnownType(typeof(NativeProperty))]
    [KnownType(typeof(Node))]
    [KnownType(typeof(NodeGroup))]
    [KnownType(typeof(OperatingSystem))]
    [KnownType(typeof(Path))]
    [KnownType(typeof(ProgramVersion))]
    [KnownType(typeof(ProviderResult))]
    [KnownType(typeof(ProviderStatus))]
    [KnownType(typeof(QueuedMessage))]
    [KnownType(typeof(Report))]
    [KnownType(typeof(ReportFile))]
    [KnownType(typeof(ResourceString))]
    [KnownType(typeof(ScanResult))]
    [KnownType(typeof(ScanSession))]
    [KnownType(typeof(Shield))]
    [KnownType(typeof(ScheduleItem))]
    [KnownType(typeof(SystemMessage))]
    [KnownType(typeof(SystemMessageArgument))]
    [KnownType(typeof(TaskType))]
    [KnownType(typeof(HelpStep))]
    [KnownType(typeof(VpsVersion))]
    [DataContract(IsReference = true)]
    [KnownType(typeof(User))]
    [KnownType(typeof(Configuration))]
    [KnownType(typeof(Granularity))]
    public class ZalrivoEntitiesIterator:IEnumerable<object>
    {
        /// <summary>
        /// Declared as List&lt;object&gt;, so the serializer needs the KnownType attributes above
        /// to write and read the concrete entities.
        /// </summary>
        [DataMember(Name = "Items")]
        protected List<object> _items;

        /// <summary>
        /// The constructor is private, so instances come only from Create or from deserialization.
        /// </summary>
        private ZalrivoEntitiesIterator() { }
        
        public static ZalrivoEntitiesIterator Create<T>(T entity)
        {
            ZalrivoEntitiesIterator result = new ZalrivoEntitiesIterator();
            // A null root is skipped by Visit and gives an empty iterator.
            result.Visit(entity);
            return result;
        }

        /// <summary>
        /// OfType keeps only items assignable to TFilter, in the order they were visited.
        /// </summary>
        public void Execute<TFilter>(Action<TFilter> action)
        {
            foreach (var typedItem in this.Items.OfType<TFilter>())
            {
                action(typedItem);
            }
        }

        public static void Execute<TFilter>(ZalrivoEntitiesIterator iterator, Action<TFilter> action)
        {
            foreach (var typedItem in iterator.Items.OfType<TFilter>())
            {
                action(typedItem);
            }
        }

        /// <summary>
        /// Builds a fresh iterator from the entity on every call.
        /// </summary>
        public static void Execute<TEntity, TFilter>(TEntity entity, Action<TFilter> action)
        {
            var iterator = Create(entity);
            foreach (var typedItem in iterator.Items.OfType<TFilter>())
            {
                action(typedItem);
            }
        }

        public ReadOnlyCollection<object> Items
        {
            get { return WritableItems.AsReadOnly(); }
        }

        protected List<object> WritableItems
        {
            get
            {
                // Deserialization can leave the field null, so it is created here on first use.
                if (_items == null)
                {
                    _items = new List<object>();
                }

                return _items;
            }
        }

        internal void Visit(dynamic entity)
        {
            // Contains uses Equals, so an entity already collected is neither added nor traversed
            // again.
            if (entity != null && !WritableItems.Contains(entity))
            {
                WritableItems.Add(entity);
                // Because the argument is dynamic, the Traverse overload is chosen by the entity's
                // runtime type.
                ZalrivoEntitiesExtensions.Traverse(entity, this);
            }
        }

        #region IEnumerable<object> Members

        IEnumerator<object> IEnumerable<object>.GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {            
            return Items.GetEnumerator();
        }

        #endregion
    }    
}
