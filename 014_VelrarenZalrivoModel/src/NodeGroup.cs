/*
 * Entity for a group of nodes that carries change-tracking state, property-change notification and
 * attribute-based validation. Scalar setters go through OnPropertyChanged, which marks the tracker
 * Modified unless the object is Added or Deleted. The four collections are created lazily and each
 * is wired to a fixup handler. That handler keeps the other end of each link in step and, once
 * tracking is on, records each addition or removal on the tracker. During a data-contract
 * deserialization pass IsDeserializing is raised so the fixups stay idle, and tracking is switched
 * on at the end. From then on the collections can only be edited in place, not replaced. Moving
 * the tracker to Deleted empties all four collections.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;

namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// IsReference = true makes the serializer write a shared object once and refer back to it, so
    /// the group-to-node and node-to-group links can round-trip without looping. The KnownType list
    /// names the item types held in the collections.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Node))]
    [KnownType(typeof(Job))]
    [KnownType(typeof(NativeProperty))]
    [KnownType(typeof(Shield))]
    public class NodeGroup : IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity
    {
        /// <summary>
        /// Fixed identifiers published for particular groups, to be compared with NodeGroupId;
        /// nothing in this class reads them.
        /// </summary>
        public static Guid RootNodeGroupId = Guid.Parse("D8BE88A5-9CCB-4AE3-B3F9-DAF28E684D85");
        public static Guid AllNodeGroupsId = Guid.Parse("62D3EFD2-B4FE-4539-A877-340871E4BF28");
        public static Guid UnmanagedNodeGroupId = Guid.Parse("CB78B7FC-AFE2-4815-A790-F4A57378BBB1");

        /// <summary>
        /// Assigns through the public setters, so the key goes through the NodeGroupId check and
        /// both values go through OnPropertyChanged.
        /// </summary>
        public NodeGroup(string name, Guid id)
        {
            Name = name;
            NodeGroupId = id;
        }

        /// <summary>
        /// Gives the group a fresh random Guid as its key.
        /// </summary>
        public NodeGroup(string name) : this(name, Guid.NewGuid())
        {
        }

        /// <summary>
        /// Leaves Name as an empty string, which the Required attribute on Name rejects when
        /// validated, so the name must be set before the group validates cleanly.
        /// </summary>
        public NodeGroup() : this(String.Empty)
        {
        }

        private Guid _nodeGroupId;
        private string _name;
        private string _groupDescription;
        private bool _deleted;
        private bool _system;
        private TrackableCollection<Node> _nodes;
        private TrackableCollection<Job> _jobs;
        private TrackableCollection<NativeProperty> _nativeProperties;
        private TrackableCollection<Shield> _shields;
        private ObjectChangeTracker _changeTracker;

        [DataMember]
        public Guid NodeGroupId
        {
            get { return _nodeGroupId; }
            set
            {
                // An equal value returns early, so assigning the same key again never throws, even
                // while tracked.
                if (_nodeGroupId != value)
                {
                    // The key may change only while tracking is off or the object is still Added;
                    // a tracked group in any other state throws instead of taking the new key.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'NodeGroupId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _nodeGroupId = value;
                    OnPropertyChanged("NodeGroupId");
                }
            }
        }

        /// <summary>
        /// These attributes are read by ValidateProperty through Validator. A null or empty Name
        /// fails Required, and a Name of 26 or more characters fails StringLength; each failure
        /// yields a result carrying the attribute's ErrorMessage text.
        /// </summary>
        [DataMember]
        [Required(ErrorMessage = "@L0515")]
        [StringLength(25, MinimumLength = 0, ErrorMessage = "@L0571")]
        public string Name
        {
            get { return _name; }
            set
            {
                // String != compares content, so assigning an equal string raises no notification
                // and does not mark the group Modified.
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        [DataMember]
        [StringLength(50, MinimumLength = 0, ErrorMessage = "@L0572")]
        public string GroupDescription
        {
            get { return _groupDescription; }
            set
            {
                if (_groupDescription != value)
                {
                    _groupDescription = value;
                    OnPropertyChanged("GroupDescription");
                }
            }
        }

        [DataMember]
        public bool Deleted
        {
            get { return _deleted; }
            set
            {
                if (_deleted != value)
                {
                    _deleted = value;
                    OnPropertyChanged("Deleted");
                }
            }
        }

        [DataMember]
        public bool System
        {
            get { return _system; }
            set
            {
                if (_system != value)
                {
                    _system = value;
                    OnPropertyChanged("System");
                }
            }
        }

        [DataMember]
        public TrackableCollection<Node> Nodes
        {
            // Created on first read and hooked to FixupNodes at once, so every later Add or Remove
            // on the returned collection passes through the fixup.
            get
            {
                if (_nodes == null)
                {
                    _nodes = new TrackableCollection<Node>();
                    _nodes.CollectionChanged += FixupNodes;
                }
                return _nodes;
            }
            set
            {
                if (!ReferenceEquals(_nodes, value))
                {
                    // Replacing the whole collection is refused while tracking is on, because a
                    // swap would skip the per-item records FixupNodes makes. It is allowed before
                    // tracking starts, for example when a group is built by hand.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The handler moves from the old collection to the new one, so edits to the
                    // detached collection no longer touch this group. Items already inside the new
                    // collection get no fixup, since only later changes raise the event.
                    if (_nodes != null)
                    {
                        _nodes.CollectionChanged -= FixupNodes;
                    }
                    _nodes = value;
                    if (_nodes != null)
                    {
                        _nodes.CollectionChanged += FixupNodes;
                    }
                    // Swapping a collection notifies listeners but leaves the tracker state alone.
                    OnNavigationPropertyChanged("Nodes");
                }
            }
        }

        [DataMember]
        public TrackableCollection<Job> Jobs
        {
            // Lazily created like Nodes, but wired to FixupJobs, which keeps the link on the job
            // side as a list rather than a single reference.
            get
            {
                if (_jobs == null)
                {
                    _jobs = new TrackableCollection<Job>();
                    _jobs.CollectionChanged += FixupJobs;
                }
                return _jobs;
            }
            set
            {
                if (!ReferenceEquals(_jobs, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_jobs != null)
                    {
                        _jobs.CollectionChanged -= FixupJobs;
                    }
                    _jobs = value;
                    if (_jobs != null)
                    {
                        _jobs.CollectionChanged += FixupJobs;
                    }
                    OnNavigationPropertyChanged("Jobs");
                }
            }
        }

        [DataMember]
        public TrackableCollection<NativeProperty> NativeProperties
        {
            get
            {
                if (_nativeProperties == null)
                {
                    _nativeProperties = new TrackableCollection<NativeProperty>();
                    _nativeProperties.CollectionChanged += FixupNativeProperties;
                }
                return _nativeProperties;
            }
            set
            {
                if (!ReferenceEquals(_nativeProperties, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_nativeProperties != null)
                    {
                        _nativeProperties.CollectionChanged -= FixupNativeProperties;
                    }
                    _nativeProperties = value;
                    if (_nativeProperties != null)
                    {
                        _nativeProperties.CollectionChanged += FixupNativeProperties;
                    }
                    OnNavigationPropertyChanged("NativeProperties");
                }
            }
        }

        [DataMember]
        public TrackableCollection<Shield> Shields
        {
            get
            {
                if (_shields == null)
                {
                    _shields = new TrackableCollection<Shield>();
                    _shields.CollectionChanged += FixupShields;
                }
                return _shields;
            }
            set
            {
                if (!ReferenceEquals(_shields, value))
                {
                    // Same rule as the other collection setters: once tracking is enabled the
                    // Shields collection can only be edited, not replaced.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_shields != null)
                    {
                        _shields.CollectionChanged -= FixupShields;
                    }
                    _shields = value;
                    if (_shields != null)
                    {
                        _shields.CollectionChanged += FixupShields;
                    }
                    OnNavigationPropertyChanged("Shields");
                }
            }
        }

        /// <summary>
        /// An Added group stays Added and a Deleted one stays Deleted; any other state becomes
        /// Modified. PropertyChanged is then raised for listeners. Reading ChangeTracker here
        /// creates a tracker if none exists yet.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Unlike OnPropertyChanged this never changes the tracker state; collection membership is
        /// recorded item by item in the fixup handlers instead.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Explicit interface event that forwards to the private _propertyChanged, so subscribers
        /// attach only through an INotifyPropertyChanged reference.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        private event PropertyChangedEventHandler _propertyChanged;

        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            // Lazily created and hooked to HandleObjectStateChanging, so the delete cleanup also
            // runs for the default tracker.
            get
            {
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            // Unhooks the previous tracker before hooking the new one, so a tracker that has been
            // swapped out can no longer clear this group's collections. Assigning null is
            // accepted, and the getter then builds a fresh tracker on the next read.
            set
            {
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
            }
        }

        /// <summary>
        /// Only a move to Deleted reacts here, by emptying all four collections through
        /// ClearNavigationProperties.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// True only between the OnDeserializing and OnDeserialized callbacks; every fixup handler
        /// checks it first and returns at once.
        /// </summary>
        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }

        /// <summary>
        /// Tracking is switched on only after the whole object has been read. Items placed in the
        /// collections during deserialization are therefore neither re-linked nor recorded as
        /// additions.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// Protected and virtual so a derived entity can clear further links; each Clear runs
        /// through that collection's CollectionChanged handler.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Nodes.Clear();
            Jobs.Clear();
            NativeProperties.Clear();
            Shields.Clear();
        }

        /// <summary>
        /// Keeps each Node's NodeGroup reference in step with membership. For a change that carries
        /// both NewItems and OldItems, the new node is linked first and the old one unlinked after.
        /// While deserializing, the early return skips old items as well as new ones.
        /// </summary>
        private void FixupNodes(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            else if (e.NewItems != null)
            {
                foreach (Node item in e.NewItems)
                {
                    // Points the node at this group, even if it referred to another group before.
                    item.NodeGroup = this;
                    // With tracking on, an untracked node has StartTracking called before its
                    // addition is recorded under "Nodes".
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Nodes", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Node item in e.OldItems)
                {
                    // The back-reference is cleared only if it still names this group. A node
                    // added to group B before being removed from group A keeps B.
                    if (ReferenceEquals(item.NodeGroup, this))
                    {
                        item.NodeGroup = null;
                    }
                    // Removals are recorded whenever this group is tracked, whatever the node's
                    // own tracking state.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Nodes", item);
                    }
                }
            }
        }

        /// <summary>
        /// Jobs link to groups many-to-many through the job's TargetNodeGroups list, so this
        /// handler adds itself to or removes itself from that list instead of setting a single
        /// reference.
        /// </summary>
        private void FixupJobs(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            else if (e.NewItems != null)
            {
                foreach (Job item in e.NewItems)
                {
                    // The Contains check keeps this group from being listed twice on the job. It
                    // also stops an add from bouncing back if the job's list fixes up the reverse
                    // side.
                    if (!item.TargetNodeGroups.Contains(this))
                    {
                        item.TargetNodeGroups.Add(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Jobs", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Job item in e.OldItems)
                {
                    // The job's list is touched only when this group is actually in it.
                    if (item.TargetNodeGroups.Contains(this))
                    {
                        item.TargetNodeGroups.Remove(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Jobs", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same one-to-many pattern as FixupNodes, applied to NativeProperty.NodeGroup and recorded
        /// under "NativeProperties".
        /// </summary>
        private void FixupNativeProperties(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            else if (e.NewItems != null)
            {
                foreach (NativeProperty item in e.NewItems)
                {
                    item.NodeGroup = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("NativeProperties", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (NativeProperty item in e.OldItems)
                {
                    if (ReferenceEquals(item.NodeGroup, this))
                    {
                        item.NodeGroup = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("NativeProperties", item);
                    }
                }
            }
        }

        /// <summary>
        /// Shields get no back-reference here. The handler only starts tracking on new shields and
        /// records additions and removals under "Shields", and it does nothing while tracking is
        /// off.
        /// </summary>
        private void FixupShields(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            else if (e.NewItems != null)
            {
                foreach (Shield item in e.NewItems)
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Shields", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Shield item in e.OldItems)
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Shields", item);
                    }
                }
            }
        }

        /// <summary>
        /// UpdateError never stores an empty list, so any stored key means at least one error.
        /// </summary>
        public bool HasErrors
        {
            get
            {
                return Errors.Values.Count > 0;
            }
        }

        private Dictionary<string, IEnumerable<ValidationResult>> _errors;

        private Dictionary<string, IEnumerable<ValidationResult>> Errors
        {
            get
            {
                if (_errors == null)
                {
                    _errors = new Dictionary<string, IEnumerable<ValidationResult>>();
                }

                return _errors;
            }
        }

        /// <summary>
        /// IDataErrorInfo lookup that returns the first stored error message for the column. It
        /// returns null when the column has none or was never validated, and it does not run
        /// validation itself.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                IEnumerable<ValidationResult> errors;
                Errors.TryGetValue(columnName, out errors);
                if (errors == null)
                {
                    return null;
                }

                return errors.Select(e => e.ErrorMessage).FirstOrDefault();
            }
        }

        /// <summary>
        /// Replaces rather than merges: the old entry is dropped, and the new one is stored only
        /// when it is non-empty, so null or empty results clear the column. HasErrors is raised
        /// through OnPropertyChanged, which also marks the group Modified unless it is Added or
        /// Deleted.
        /// </summary>
        private void UpdateError(string propertyName, IEnumerable<ValidationResult> errors)
        {
            var propertyHasErrors = Errors.ContainsKey(propertyName);
            if (propertyHasErrors)
            {
                Errors.Remove(propertyName);
            }

            if (errors != null && errors.Count() > 0)
            {
                Errors.Add(propertyName, errors);
            }

            OnPropertyChanged("HasErrors");
        }

        /// <summary>
        /// Finds the property by name with reflection on the runtime type and runs its
        /// DataAnnotations attributes through Validator.TryValidateProperty, collecting failures in
        /// results. An unknown name returns null rather than an empty list, which UpdateError
        /// treats as no errors. A property that cannot be read is validated against null. Example:
        /// a 30-character Name gives one result, from StringLength.
        /// </summary>
        protected virtual IEnumerable<ValidationResult> ValidateProperty(string propertyName)
        {
            var results = new List<ValidationResult>();
            var t = this.GetType();
            var mi = t.GetProperty(propertyName);
            object value = null;
            if (mi != null)
            {
                if (mi.CanRead)
                {
                    value = mi.GetValue(this, null);
                }
                Validator.TryValidateProperty(value,
                    new ValidationContext(
                        this,
                        null,
                        null)
                    {
                        MemberName = propertyName
                    },
                    results);
                return results;
            }
            return null;
        }

        /// <summary>
        /// Pairs validation with storage, so the indexer and HasErrors reflect the latest run for
        /// that property.
        /// </summary>
        private IEnumerable<ValidationResult> ValidatePropertyInternal(string propertyName)
        {
            var errors = this.ValidateProperty(propertyName);
            this.UpdateError(propertyName, errors);
            return errors;
        }

        /// <summary>
        /// Object-level error, read from the entry stored under the empty key; it is null unless
        /// UpdateError was given an empty name together with errors.
        /// </summary>
        string IDataErrorInfo.Error
        {
            get
            {
                return this[string.Empty];
            }
        }

        /// <summary>
        /// Returns the Guid key boxed as object for IDatabaseEntity.
        /// </summary>
        public object PrimaryKey
        {
            get
            {
                return NodeGroupId;
            }
        }
    }
}
