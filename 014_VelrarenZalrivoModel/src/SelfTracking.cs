using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// Carried by every self-tracking entity, over the wire too. A new tracker is Added and
    /// switched off; State only changes while tracking is on (or while deserializing), so an
    /// untracked entity keeps its state whatever its setters do.
    /// </summary>
    [DataContract(IsReference = true)]
    public class ObjectChangeTracker
    {
        private bool _isDeserializing;
        private ObjectState _objectState = ObjectState.Added;
        private bool _changeTrackingEnabled;
        private OriginalValuesDictionary _originalValues;
        private ExtendedPropertiesDictionary _extendedProperties;
        private ObjectsAddedToCollectionProperties _objectsAddedToCollections;
        private ObjectsRemovedFromCollectionProperties _objectsRemovedFromCollections;

        /// <summary>
        /// Raised before State takes a new value; entities clear their navigation properties when
        /// the new state is Deleted.
        /// </summary>
        public event EventHandler<ObjectStateChangingEventArgs> ObjectStateChanging;

        protected virtual void OnObjectStateChanging(ObjectState newState)
        {
            var handler = ObjectStateChanging;
            if (handler != null)
            {
                handler(this, new ObjectStateChangingEventArgs { NewState = newState });
            }
        }

        [DataMember]
        public ObjectState State
        {
            get { return _objectState; }
            set
            {
                if (_isDeserializing || _changeTrackingEnabled)
                {
                    OnObjectStateChanging(value);
                    _objectState = value;
                }
            }
        }

        /// <summary>
        /// Not serialized: entities switch it on again in their OnDeserialized method.
        /// </summary>
        public bool ChangeTrackingEnabled
        {
            get { return _changeTrackingEnabled; }
            set { _changeTrackingEnabled = value; }
        }

        /// <summary>Original values of changed foreign keys, references and complex members.</summary>
        [DataMember]
        public OriginalValuesDictionary OriginalValues
        {
            get { return _originalValues ?? (_originalValues = new OriginalValuesDictionary()); }
            private set { _originalValues = value; }
        }

        /// <summary>Key values of independent references, stored when the entity is loaded.</summary>
        [DataMember]
        public ExtendedPropertiesDictionary ExtendedProperties
        {
            get { return _extendedProperties ?? (_extendedProperties = new ExtendedPropertiesDictionary()); }
            private set { _extendedProperties = value; }
        }

        /// <summary>Items added to each collection navigation property, by property name.</summary>
        [DataMember]
        public ObjectsAddedToCollectionProperties ObjectsAddedToCollectionProperties
        {
            get { return _objectsAddedToCollections ?? (_objectsAddedToCollections = new ObjectsAddedToCollectionProperties()); }
            private set { _objectsAddedToCollections = value; }
        }

        /// <summary>Items removed from each collection navigation property, by property name.</summary>
        [DataMember]
        public ObjectsRemovedFromCollectionProperties ObjectsRemovedFromCollectionProperties
        {
            get { return _objectsRemovedFromCollections ?? (_objectsRemovedFromCollections = new ObjectsRemovedFromCollectionProperties()); }
            private set { _objectsRemovedFromCollections = value; }
        }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            _isDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            _isDeserializing = false;
        }

        /// <summary>
        /// Makes the entity Unchanged, forgets everything recorded and switches tracking on.
        /// </summary>
        public void AcceptChanges()
        {
            OnObjectStateChanging(ObjectState.Unchanged);
            OriginalValues.Clear();
            ObjectsAddedToCollectionProperties.Clear();
            ObjectsRemovedFromCollectionProperties.Clear();
            _changeTrackingEnabled = true;
            _objectState = ObjectState.Unchanged;
        }

        /// <summary>
        /// Keeps the first value a property had since the last AcceptChanges. Nothing is recorded
        /// for an Added entity, which has no stored row to compare with.
        /// </summary>
        public void RecordOriginalValue(string propertyName, object value)
        {
            if (_changeTrackingEnabled && _objectState != ObjectState.Added && !OriginalValues.ContainsKey(propertyName))
            {
                OriginalValues[propertyName] = value;
            }
        }

        /// <summary>Re-adding an item whose removal is recorded cancels that removal.</summary>
        public void RecordAdditionToCollectionProperties(string propertyName, object value)
        {
            if (_changeTrackingEnabled && !Cancel(ObjectsRemovedFromCollectionProperties, propertyName, value))
            {
                Record(ObjectsAddedToCollectionProperties, propertyName, value);
            }
        }

        /// <summary>Removing an item whose addition is recorded cancels that addition.</summary>
        public void RecordRemovalFromCollectionProperties(string propertyName, object value)
        {
            if (_changeTrackingEnabled && !Cancel(ObjectsAddedToCollectionProperties, propertyName, value))
            {
                Record(ObjectsRemovedFromCollectionProperties, propertyName, value);
            }
        }

        private static bool Cancel(Dictionary<string, ObjectList> records, string propertyName, object value)
        {
            ObjectList list;
            if (!records.TryGetValue(propertyName, out list) || !list.Remove(value))
            {
                return false;
            }
            if (list.Count == 0)
            {
                records.Remove(propertyName);
            }
            return true;
        }

        private static void Record(Dictionary<string, ObjectList> records, string propertyName, object value)
        {
            ObjectList list;
            if (!records.TryGetValue(propertyName, out list))
            {
                records[propertyName] = list = new ObjectList();
            }
            if (!list.Contains(value))
            {
                list.Add(value);
            }
        }
    }

    public class ObjectStateChangingEventArgs : EventArgs
    {
        public ObjectState NewState { get; set; }
    }

    [CollectionDataContract(Name = "ObjectsAddedToCollectionProperties", ItemName = "AddedObjectsForProperty", KeyName = "CollectionPropertyName", ValueName = "AddedObjects")]
    public class ObjectsAddedToCollectionProperties : Dictionary<string, ObjectList> { }

    [CollectionDataContract(Name = "ObjectsRemovedFromCollectionProperties", ItemName = "DeletedObjectsForProperty", KeyName = "CollectionPropertyName", ValueName = "DeletedObjects")]
    public class ObjectsRemovedFromCollectionProperties : Dictionary<string, ObjectList> { }

    [CollectionDataContract(Name = "OriginalValuesDictionary", ItemName = "OriginalValues", KeyName = "Name", ValueName = "OriginalValue")]
    public class OriginalValuesDictionary : Dictionary<string, object> { }

    [CollectionDataContract(Name = "ExtendedPropertiesDictionary", ItemName = "ExtendedProperties", KeyName = "Name", ValueName = "ExtendedProperty")]
    public class ExtendedPropertiesDictionary : Dictionary<string, object> { }

    [CollectionDataContract(ItemName = "ObjectValue")]
    public class ObjectList : List<object> { }

    /// <summary>
    /// Clear removes the items one by one, so the owner's CollectionChanged handler sees each
    /// removed item (a plain Reset carries none). An item already present is not added again,
    /// which keeps both ends of a many-to-many link from adding each other twice.
    /// </summary>
    public class TrackableCollection<T> : ObservableCollection<T>
    {
        public TrackableCollection()
        {
        }

        public TrackableCollection(IEnumerable<T> collection)
            : base(collection)
        {
        }

        protected override void ClearItems()
        {
            new List<T>(this).ForEach(item => Remove(item));
        }

        protected override void InsertItem(int index, T item)
        {
            if (!Contains(item))
            {
                base.InsertItem(index, item);
            }
        }
    }

    public static class ObjectWithChangeTrackerExtensions
    {
        public static T MarkAsDeleted<T>(this T trackingItem) where T : IObjectWithChangeTracker
        {
            return SetState(trackingItem, ObjectState.Deleted);
        }

        public static T MarkAsUnchanged<T>(this T trackingItem) where T : IObjectWithChangeTracker
        {
            return SetState(trackingItem, ObjectState.Unchanged);
        }

        public static T MarkAsModified<T>(this T trackingItem) where T : IObjectWithChangeTracker
        {
            return SetState(trackingItem, ObjectState.Modified);
        }

        public static void StartTracking(this IObjectWithChangeTracker trackingItem)
        {
            Tracker(trackingItem).ChangeTrackingEnabled = true;
        }

        public static void StopTracking(this IObjectWithChangeTracker trackingItem)
        {
            Tracker(trackingItem).ChangeTrackingEnabled = false;
        }

        public static void AcceptChanges(this IObjectWithChangeTracker trackingItem)
        {
            Tracker(trackingItem).AcceptChanges();
        }

        /// <summary>Marking an entity switches its tracking on, so the new state sticks.</summary>
        private static T SetState<T>(T trackingItem, ObjectState state) where T : IObjectWithChangeTracker
        {
            var tracker = Tracker(trackingItem);
            tracker.ChangeTrackingEnabled = true;
            tracker.State = state;
            return trackingItem;
        }

        private static ObjectChangeTracker Tracker(IObjectWithChangeTracker trackingItem)
        {
            if (trackingItem == null)
            {
                throw new ArgumentNullException("trackingItem");
            }
            return trackingItem.ChangeTracker;
        }
    }
}
