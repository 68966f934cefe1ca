/*
 * Holds one queued command (text, send time, target node id, optional hint ids and data) as an
 * entity that can go through a data contract serializer, tracks its own changes and validates
 * itself on demand. Every scalar setter ignores a value equal to the current one and then calls
 * OnPropertyChanged, which marks the entity changed and raises PropertyChanged and ErrorsChanged.
 * FixupNode keeps TargetNode and the Node navigation property in step, and it also maintains the
 * Node's CommandQueues collection and the tracker's original values. Validation runs only inside
 * GetErrors and is cached per property name, and HasErrors and both indexers read that cache. The
 * deserialization callbacks mark a window in which fixup is skipped, and they switch tracking on
 * when it ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
namespace Velraren.Zalrivo.Model
{

    /// <summary>
    /// IsReference makes the serializer write a shared object once and refer back to it, so this
    /// entry and its Node can point at each other. KnownType lets a Node appear in the serialized
    /// graph.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Node))]
    public class CommandQueue : IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity, INotifyDataErrorInfo
    {	
    	[DataMember]
    	public System.Guid CommandQueueId
    	{
    	    get
    	    {
    	        return _commandQueueId;
    	    }
    	    set
    	    {
    	        if(_commandQueueId != value)
    	        {
    	            // The key can be changed freely while tracking is off or the entity is Added.
    	            // Once tracking is on, for example after deserialization, changing it on an
    	            // Unchanged or Modified entity throws.
    	            if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
    	            {
    	                throw new InvalidOperationException("The property 'CommandQueueId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
    	            }
    				_commandQueueId = value;
    		        OnPropertyChanged("CommandQueueId");
    	        }
    	    }
    	}
    	private System.Guid _commandQueueId;	
    	
    	[DataMember]
    	public string Command
    	{
    	    get
    	    {
    	        return _command;
    	    }
    	    set
    	    {
    	        if(_command != value)
    	        {
    				_command = value;
    		        OnPropertyChanged("Command");
    	        }
    	    }
    	}
    	private string _command;	
    	
    	[DataMember]
    	public System.DateTime SendTime
    	{
    	    get
    	    {
    	        return _sendTime;
    	    }
    	    set
    	    {
    	        if(_sendTime != value)
    	        {
    				_sendTime = value;
    		        OnPropertyChanged("SendTime");
    	        }
    	    }
    	}
    	private System.DateTime _sendTime;	
    	
    	[DataMember]
    	public System.Guid TargetNode
    	{
    	    get
    	    {
    	        return _targetNode;
    	    }
    	    set
    	    {
    	        if(_targetNode != value)
    	        {
    	            // The tracker receives the foreign key value held before this change under the
    	            // name "TargetNode".
    	            ChangeTracker.RecordOriginalValue("TargetNode", _targetNode);
    	            
    	            // While a graph is being loaded, Node may not be in place yet, so it is left
    	            // alone. Otherwise a Node whose NodeId differs from the new key is dropped,
    	            // and FixupNode then removes this entry from that Node's CommandQueues.
    	            if(!IsDeserializing)
    	            {
    	                if (Node != null && Node.NodeId != value)
    	                {
    	                    Node = null;
    	                }
    	            }
    				_targetNode = value;
    		        OnPropertyChanged("TargetNode");
    	        }
    	    }
    	}
    	private System.Guid _targetNode;	
    	
    	[DataMember]
    	public Nullable<System.Guid> HintTaskId
    	{
    	    get
    	    {
    	        return _hintTaskId;
    	    }
    	    set
    	    {
    	        if(_hintTaskId != value)
    	        {
    				_hintTaskId = value;
    		        OnPropertyChanged("HintTaskId");
    	        }
    	    }
    	}
    	private Nullable<System.Guid> _hintTaskId;	
    	
    	[DataMember]
    	public Nullable<System.Guid> HintSessionId
    	{
    	    get
    	    {
    	        return _hintSessionId;
    	    }
    	    set
    	    {
    	        if(_hintSessionId != value)
    	        {
    				_hintSessionId = value;
    		        OnPropertyChanged("HintSessionId");
    	        }
    	    }
    	}
    	private Nullable<System.Guid> _hintSessionId;	
    	
    	[DataMember]
    	public Nullable<System.Guid> HintShieldId
    	{
    	    get
    	    {
    	        return _hintShieldId;
    	    }
    	    set
    	    {
    	        if(_hintShieldId != value)
    	        {
    				_hintShieldId = value;
    		        OnPropertyChanged("HintShieldId");
    	        }
    	    }
    	}
    	private Nullable<System.Guid> _hintShieldId;	
    	
    	[DataMember]
    	public string Data
    	{
    	    get
    	    {
    	        return _data;
    	    }
    	    set
    	    {
    	        if(_data != value)
    	        {
    				_data = value;
    		        OnPropertyChanged("Data");
    	        }
    	    }
    	}
    	private string _data;
        #region Navigation Properties
    	
    	[DataMember]
    	public Node Node
    	{
    	    get 
    	    { 
    	        return _node; 
    	    }
    	    set
    	    {
    	        // Reference comparison means a different Node instance with the same id still runs
    	        // fixup.
    	        if (!ReferenceEquals(_node, value))
    	        {
    	            var previousValue = _node;
    	            _node = value;
    	            FixupNode(previousValue);
    	            // This raises only PropertyChanged. The tracked state changes through
    	            // TargetNode, which FixupNode sets when the Node's id differs.
    	            OnNavigationPropertyChanged("Node");
    	        }
    	    }
    	}
    	private Node _node;

        #endregion
        #region ChangeTracking
    
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Added and Deleted are kept; any other state becomes Modified. UpdateError does not
            // come through here, so a GetErrors call leaves the state as it is.
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
            // Every other property name also raises ErrorsChanged, so bound views can call
            // GetErrors again for it.
            if (propertyName != "IsValid" && propertyName != "HasErrors")
                RaiseErrorsChanged(propertyName);
        }
    
        /// <summary>
        /// Raises PropertyChanged without touching the tracked state or raising ErrorsChanged. It
        /// is used for Node and for HasErrors.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Implemented explicitly, so handlers can be attached only through an
        /// INotifyPropertyChanged reference.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
    	private event PropertyChangedEventHandler _propertyChanged;
    	private ObjectChangeTracker _changeTracker;
    
        /// <summary>
        /// The first get creates a tracker and subscribes to it. The setter unhooks the old tracker
        /// before hooking the new one, so only the current tracker calls HandleObjectStateChanging.
        /// Assigning null detaches it, and the next get creates a fresh tracker.
        /// </summary>
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
    		get
    		{
    			if(_changeTracker == null)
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
    
        /// <summary>
        /// Moving to Deleted sets Node to null, which through FixupNode takes this entry out of the
        /// Node's CommandQueues.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
        /// <summary>
        /// True between the OnDeserializing and OnDeserialized callbacks. The TargetNode setter and
        /// FixupNode check it and skip fixup while the graph is only partly built.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
    
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // From here on, key changes throw unless the entity is Added.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
        protected virtual void ClearNavigationProperties()
        {
    		Node = null;
        }

        #endregion

    	#region Association Fixup
    
    	/// <summary>
    	/// Runs after _node has already been replaced; previousValue is the Node it replaced.
    	/// </summary>
    	private void FixupNode(Node previousValue)
    	{
    	    if (IsDeserializing)
    	    {
    	        return;
    	    }
    	    
    	    if (previousValue != null && previousValue.CommandQueues.Contains(this))
    	    {
    	        previousValue.CommandQueues.Remove(this);
    	    }
    
    	    if (Node != null)
    	    {
    	        if (!Node.CommandQueues.Contains(this))
    	        {
    	            // The Contains check keeps this entry from appearing twice in the Node's
    	            // collection.
    	            Node.CommandQueues.Add(this);
    	        }
    	        // The TargetNode setter sees a matching NodeId and keeps Node. If the id differs,
    	        // the entity becomes Modified.
    	        TargetNode = Node.NodeId;
    	    }
    
    	    if (ChangeTracker.ChangeTrackingEnabled)
    	    {
    	        // Example: changing Node from A to B records A. Changing it back to A then finds A
    	        // equal to Node and removes the entry, so Node no longer counts as changed.
    	        if (ChangeTracker.OriginalValues.ContainsKey("Node")
    	            && ChangeTracker.OriginalValues["Node"]
    	               == this.Node)
    	        {
    	            ChangeTracker.OriginalValues.Remove("Node");
    	        }
    	        else
    	        {
    	             ChangeTracker.RecordOriginalValue("Node", previousValue);
    	        }
    	
    	        // Turns tracking on for a newly attached Node that is not yet tracked.
    	        if (Node != null && !Node.ChangeTracker.ChangeTrackingEnabled)
    	        {
    	            Node.StartTracking();
    	        }
    	    }
    	}
    
    	#endregion
    	private EventHandler<DataErrorsChangedEventArgs> _errorsChanged;
    	protected void RaiseErrorsChanged(string propertyName)
    	{
    		if (_errorsChanged != null)
    			_errorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
    	}
    
    	public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
    	{
    		add { _errorsChanged += value; }
    		remove { _errorsChanged -= value; }
    	}
    	/// <summary>
    	/// A null name becomes the empty string. The property is validated now, the cache is
    	/// updated, and the results are returned. An unknown or empty name yields null and removes
    	/// any cached entry.
    	/// </summary>
    	public System.Collections.IEnumerable GetErrors(string propertyName)
    	{
    	    return ValidatePropertyInternal(propertyName ?? string.Empty);
    	}
    
    	public bool HasErrors
    	{
    	    // Only reflects properties already checked through GetErrors. An invalid property that
    	    // has never been asked about does not count.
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
    	/// Reads the cache without validating. It returns the first cached message for the name, or
    	/// null if none is cached.
    	/// </summary>
    	public string this[string columnName]
    	{
    	    get
    	    {
    	        IEnumerable<ValidationResult> errs;
    	        Errors.TryGetValue(columnName, out errs);
    	        if (errs == null) return null;
    	        return errs.Select(e => e.ErrorMessage).FirstOrDefault();
    	    }
    	}
    
    
    	/// <summary>
    	/// Replaces any cached entry. A null or empty result leaves the name uncached, so HasErrors
    	/// drops it. HasErrors change is raised in every case.
    	/// </summary>
    	private void UpdateError(string propertyName, IEnumerable<ValidationResult> errors)
    	{
    	    var exists = Errors.ContainsKey(propertyName);
    	    if (exists)
    	    {
    	        Errors.Remove(propertyName);
    	    }
    	    if (errors != null && errors.Count() > 0)
    	    {
    	        Errors.Add(propertyName, errors);
    	    }
    
    	    OnNavigationPropertyChanged("HasErrors");
    	}
    	protected virtual IEnumerable<ValidationResult> ValidateProperty(string propertyName)
    	{
    	    var validations = new List<ValidationResult>();
    
    	    // Looks the name up on the runtime type, so properties declared by subclasses are
    	    // found too.
    	    var property = GetType().GetProperty(propertyName);
    	    object val = null;
    	    if (property != null)
    	    {
    	        if (property.CanRead)
    	        {
    	            val = property.GetValue(this, null);
    	        }
    	        // Appends a result for each failed DataAnnotations check on the named property. A
    	        // write-only property is checked with a null value.
    	        Validator.TryValidateProperty(val, new ValidationContext(this, null, null) { MemberName = propertyName }, validations);
    
    	        return validations;
    	    }
    	    else
    	    {
    	        return null;
    	    }
    	}
    
    	private IEnumerable<ValidationResult> ValidatePropertyInternal(string propertyName)
    	{
    	    var error = ValidateProperty(propertyName);
    	    UpdateError(propertyName, error);
    	    return error;
    	}
    	string System.ComponentModel.IDataErrorInfo.Error
    	{
    	    // Returns null unless an override of ValidateProperty produces results for the empty
    	    // name, because only then is anything cached under that key.
    	    get { return this[string.Empty]; }
    	}	
    	
		/// <summary>
		/// Exposes the key boxed as object for IDatabaseEntity.
		/// </summary>
		public object PrimaryKey
		{
		    get { return CommandQueueId; }
		}
    }
}
