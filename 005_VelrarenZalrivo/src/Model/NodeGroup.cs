/*
 * Models a group of nodes as a self-tracking, serializable entity. Scalar setters raise change
 * notifications and mark the tracker Modified. The four child collections are created on first
 * read and wired to fixup handlers that keep back-references in step and record additions and
 * removals with the ObjectChangeTracker. Deserialization suspends the fixups and then switches
 * tracking on, after which collection swaps and most key changes throw. Validation runs on demand
 * through GetErrors, which checks data-annotation attributes by reflection and caches non-empty
 * results for HasErrors and the string indexer. Equality and hashing use the id only, while
 * sorting uses the name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;




namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// IsReference makes the serializer write each group once and refer back to it, which the
    /// cycles between a group and its children need; the known types are the element types of the
    /// four collections.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Node))]
    [KnownType(typeof(Job))]
    [KnownType(typeof(NativeProperty))]
    [KnownType(typeof(Shield))]
    public class NodeGroup : IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity, INotifyDataErrorInfo, IEquatable<NodeGroup>, IComparable<NodeGroup>, IComparable
    {
        #region Primitive Properties
    
        /// <summary>
        /// Key property: a change is refused with an exception while tracking is on unless the
        /// state is Added, so a tracked Unchanged group keeps its id while a new or untracked one
        /// may take any id. Setting the same value does nothing and raises no event.
        /// </summary>
        [DataMember]
        public System.Guid NodeGroupId
        {
            get { return _nodeGroupId; }
            set
            {
                if (_nodeGroupId != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'NodeGroupId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _nodeGroupId = value;
                    OnPropertyChanged("NodeGroupId");
                }
            }
        }
        private System.Guid _nodeGroupId;
    
        /// <summary>
        /// Checked only when GetErrors asks for it: Required rejects null and empty strings and
        /// StringLength caps it at 25 characters, so a 30-character name yields one result carrying
        /// the StringLength message key. The setter itself accepts any value.
        /// </summary>
        [DataMember]
        [StringLength(25, MinimumLength = 0, ErrorMessage = "@L0571")]
        [Required(ErrorMessage = "@L0515")]
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
        private string _name;
    
        /// <summary>
        /// Optional and capped at 50 characters when validated; as with the other scalars,
        /// assigning an equal value is ignored, so no Modified state or event results.
        /// </summary>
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
        private string _groupDescription;
    
        /// <summary>
        /// A stored flag only: setting it goes through OnPropertyChanged like any scalar, so it
        /// marks the group Modified rather than moving the tracker to Deleted, and the collections
        /// are left as they are.
        /// </summary>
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
        private bool _deleted;
    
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
        private bool _system;

        #endregion

        #region Primitive Properties

        /// <summary>
        /// Fixed id for the root group, parsed once when the type is first used; being a public
        /// static field it is shared by every instance.
        /// </summary>
        public static Guid RootNodeGroupId = Guid.Parse("D8BE88A5-9CCB-4AE3-B3F9-DAF28E684D85");
        /// <summary>
        /// Variable for storing all NG with RT = APP and IFACE. 
        /// </summary>
        public static Guid AllNodeGroupsId = Guid.Parse("62D3EFD2-B4FE-4539-A877-340871E4BF28");
        /// <summary>
        /// Variable for storing all NG with RT = none. 
        /// </summary>
        public static Guid UnmanagedNodeGroupId = Guid.Parse("CB78B7FC-AFE2-4815-A790-F4A57378BBB1");
        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// Created on first read and hooked to FixupNodes, so this getter never returns null and
        /// every add or remove passes through the fixup.
        /// </summary>
        [DataMember]
        public TrackableCollection<Node> Nodes
        {
        	get
        	{
        		if (_nodes == null)
        		{
        			_nodes = new TrackableCollection<Node>();
                    _nodes.CollectionChanged += FixupNodes;
        		}
        		return _nodes;
            }
            // Swapping the whole collection is allowed only while tracking is off; the handler
            // moves from the old instance to the new one so the old one stops updating this group.
            // Null is accepted, and the next read then creates a fresh empty collection.
            set
            {
                if (!ReferenceEquals(_nodes, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    
                    if (_nodes != null) 
                    {
                        _nodes.CollectionChanged -= FixupNodes;
                    }
                    _nodes = value;
                    if (_nodes != null) 
                    {
                        _nodes.CollectionChanged += FixupNodes;
                    }
                    OnNavigationPropertyChanged("Nodes");
                }
            }
        }
        private TrackableCollection<Node> _nodes;
    
        /// <summary>
        /// Same lazy creation and swap rules as Nodes, with FixupJobs as the handler.
        /// </summary>
        [DataMember]
        public TrackableCollection<Job> Jobs
        {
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
        private TrackableCollection<Job> _jobs;
    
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
        private TrackableCollection<NativeProperty> _nativeProperties;
    
        /// <summary>
        /// Same pattern again; its fixup only updates tracking and sets nothing on the shield.
        /// </summary>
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
        private TrackableCollection<Shield> _shields;

        #endregion

        #region ChangeTracking
    
        /// <summary>
        /// Any scalar change moves an Unchanged group to Modified, while Added and Deleted are kept
        /// so a new group stays an insert and a deleted one stays a delete. State is set before
        /// listeners run, so a handler reading ChangeTracker.State already sees Modified.
        /// </summary>
        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
            // Names of the error summary itself are not passed on as ErrorsChanged; every other
            // name is, so bound views can re-query GetErrors for it.
            if (propertyName == "IsValid" || propertyName == "HasErrors")
            {
                return;
            }

            RaiseErrorsChanged(propertyName);
        }
    
        /// <summary>
        /// Raises PropertyChanged only and leaves ChangeTracker.State and ErrorsChanged untouched,
        /// which is why collection swaps and HasErrors updates use it.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Listeners attach only through the interface, since the backing event is private; a
        /// reference typed as NodeGroup must be cast to INotifyPropertyChanged to subscribe.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add
            {
                _propertyChanged += value;
            }
            remove
            {
                _propertyChanged -= value;
            }
        }
        private event PropertyChangedEventHandler _propertyChanged;

        /// <summary>
        /// Created lazily so every read returns a tracker; the setter moves the state-changing
        /// handler to the new tracker so delete cleanup follows whichever tracker is current. Null
        /// is allowed and the next read creates a fresh one.
        /// </summary>
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                if(_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if(_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
            }
        }
        private ObjectChangeTracker _changeTracker;
    
        /// <summary>
        /// When the state is about to become Deleted, the child collections are emptied so the
        /// group no longer holds its nodes, jobs, native properties or shields.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
    
        /// <summary>
        /// True only between the serializer's OnDeserializing and OnDeserialized callbacks; the
        /// fixups return early during this window, so filling collections from the stream neither
        /// rewrites back-references nor logs changes.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
    
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        /// <summary>
        /// Tracking is switched on once the graph is read, so a deserialized group records changes
        /// straight away and from then on refuses collection swaps and, outside the Added state,
        /// key changes.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// Virtual so a derived type can empty further collections when its group is deleted.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Nodes.Clear();
            Jobs.Clear();
            NativeProperties.Clear();
            Shields.Clear();
        }

        #endregion

        #region Association Fixup
    
        /// <summary>
        /// Keeps each node's NodeGroup pointing at the group whose list holds it. An added node is
        /// pointed here, and if this group tracks, the node is made to track too before the
        /// addition is recorded, so its own later edits are logged as well.
        /// </summary>
        private void FixupNodes(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Node item in e.NewItems)
                {
                    item.NodeGroup = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (item.ChangeTracker.ChangeTrackingEnabled == false) item.StartTracking();
    
                        ChangeTracker.RecordAdditionToCollectionProperties("Nodes", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Node item in e.OldItems)
                {
                    // The back-reference is cleared only if it still points here: when a node's
                    // NodeGroup already names another group, removing it from this list must not
                    // undo that move.
                    if (ReferenceEquals(item.NodeGroup, this))
                    {
                        item.NodeGroup = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Nodes", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Jobs and groups reference each other through two collections: adding a job here also
        /// puts this group in the job's TargetNodeGroups, and removing the job takes the group out
        /// again.
        /// </summary>
        private void FixupJobs(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Job item in e.NewItems)
                {
                    // The Contains check keeps the job's list free of a duplicate when it already
                    // holds this group, for example when the link was added on the job's side
                    // first.
                    if (item.TargetNodeGroups.Contains(this) == false)
                    {
                        item.TargetNodeGroups.Add(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (item.ChangeTracker.ChangeTrackingEnabled == false) item.StartTracking();
    
                        ChangeTracker.RecordAdditionToCollectionProperties("Jobs", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Job item in e.OldItems)
                {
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
        /// Same as FixupNodes for native properties: new items point their NodeGroup here, and
        /// removed items lose it only if it still points here.
        /// </summary>
        private void FixupNativeProperties(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (NativeProperty item in e.NewItems)
                {
                    item.NodeGroup = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (item.ChangeTracker.ChangeTrackingEnabled == false) item.StartTracking();
    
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
        /// Only tracking is updated for shields: nothing on the shield is touched, so adding or
        /// removing one changes just this group's collection and its change log.
        /// </summary>
        private void FixupShields(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Shield item in e.NewItems)
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (item.ChangeTracker.ChangeTrackingEnabled == false) item.StartTracking();
    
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

        #endregion

        /// <summary>
        /// The cached errors are not refreshed here; they change only when GetErrors is called for
        /// that name.
        /// </summary>
        protected void RaiseErrorsChanged(string propertyName)
        {
            if (ErrorsChanged != null)
                ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
        }

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>
        /// Validates the named property on every call and stores the result, so the cache read by
        /// HasErrors and the indexer reflects the latest GetErrors call per property. A null name
        /// returns null and changes nothing; a name with no matching property returns null and
        /// drops any cached entry.
        /// </summary>
        public IEnumerable GetErrors(string propertyName)
        {
            return ValidatePropertyInternal(propertyName);
        }

        /// <summary>
        /// True when at least one property has cached errors; since UpdateError stores only
        /// non-empty lists, any entry means a real failure.
        /// </summary>
        public bool HasErrors
        {
            get { return Errors.Values.Count > 0; }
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
        /// Reads the cache without validating, so it returns the first message for a property only
        /// after GetErrors has been called for it; names with no entry yield null.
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
        /// Replaces the cached entry: any old one is removed and a new one is added only when the
        /// list has items, so a property that now passes leaves no key behind. HasErrors is
        /// announced after every update, even when nothing changed.
        /// </summary>
        private void UpdateError(string propertyName, IEnumerable<ValidationResult> errors)
        {
            bool contains = Errors.ContainsKey(propertyName);
            if (contains)
            {
                Errors.Remove(propertyName);
            }
            if (errors != null && errors.Count() > 0) Errors.Add(propertyName, errors);
            OnNavigationPropertyChanged("HasErrors");
        }

        /// <summary>
        /// Looks the property up on the runtime type, so a derived class's own annotated properties
        /// validate too, reads its value (null without a getter) and lets Validator check the
        /// attributes. Returns an empty list when valid and null when no property has that name.
        /// </summary>
        protected virtual IEnumerable<ValidationResult> ValidateProperty(string propertyName)
        {

            List<ValidationResult> errors = new List<ValidationResult>();
            PropertyInfo pi = this.GetType().GetProperty(propertyName);
            if (pi != null)
            {
                object value = null;
                if (pi.CanRead)
                    value = pi.GetValue(this, null);
                Validator.TryValidateProperty(value, new ValidationContext(this, null, null) { MemberName = propertyName }, errors);
                return errors;
            }
            return null;
        }

        private IEnumerable<ValidationResult> ValidatePropertyInternal(string propertyName)
        {
            IEnumerable<ValidationResult> res;
            if (propertyName == null) return null;
            res = ValidateProperty(propertyName);
            UpdateError(propertyName, res);
            return res;
        }



        /// <summary>
        /// Keyed by the empty string; no property has an empty name, so in this class GetErrors
        /// never stores that key and this returns null unless a derived ValidateProperty yields
        /// results for it.
        /// </summary>
        string IDataErrorInfo.Error
        {
            get { return this[String.Empty]; }
        }

        /// <summary>
        /// Exposes the Guid key, boxed as object, for the IDatabaseEntity contract.
        /// </summary>
        public object PrimaryKey
        {
            get { return NodeGroupId; }
        }

        #region Constructor

        /// <summary>
        /// Name is set before the id, and both go through the property setters, so change
        /// notification and the state logic in OnPropertyChanged already run during construction.
        /// </summary>
        public NodeGroup(string name, Guid id)
        {
            Name = name;
            NodeGroupId = id;
        }

        /// <summary>
        /// A fresh random id is drawn for each group made this way.
        /// </summary>
        public NodeGroup(string name)
            : this(name, Guid.NewGuid())
        { }

        /// <summary>
        /// Starts with an empty name, which fails the Required check once validated, and a new
        /// random id.
        /// </summary>
        public NodeGroup()
            : this(String.Empty)
        { }

        #endregion
        #region Comparison

        /// <summary>
        /// Identity is the id alone: two instances with the same NodeGroupId but different names
        /// are equal, so a reloaded copy matches the one already held in a set.
        /// </summary>
        public bool Equals(NodeGroup other)
        {
            if (ReferenceEquals(other, null)) return false;
            if (NodeGroupId == other.NodeGroupId)
            {
                return true;
            }
            return false;
        }

        /// Sorting is done by NodeGroup name.
        public int CompareTo(NodeGroup other)
        {
            // Orders by name, not id: two groups with different ids both named "A" compare as 0
            // though Equals says they differ. The string comparison is culture-sensitive.
            return Name.CompareTo(other.Name);
        }

        #region Overrides

        public override bool Equals(object obj)
        {
            // A null argument falls through to object.Equals, which returns false; any
            // non-NodeGroup also gives false below.
            if (obj == null) return base.Equals(obj);

            NodeGroup toCompare = obj as NodeGroup;
            if (toCompare == null) return false;
            return this.Equals(toCompare);
        }
        
        public override int GetHashCode()
        {
            // Hashes the id only, matching Equals, so equal groups always share a hash.
            return NodeGroupId.GetHashCode();
        }

        #endregion

        /// Equatable and comparable so it can be used in Sets and sorted outside database control
        /// in the application.

        public Int32 CompareTo(Object obj)
        {
            // A non-NodeGroup argument, null included, is ranked equal to this group with 0 rather
            // than rejected.
            if (obj is NodeGroup) return this.CompareTo(obj as NodeGroup);
            return 0;
        }

        #endregion

    }
}
