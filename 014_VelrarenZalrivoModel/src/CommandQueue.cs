/*
 * Holds one command row as a serializable entity that records its own edits. Each primitive setter
 * returns early on an equal value; otherwise it calls OnPropertyChanged, which marks the
 * ObjectChangeTracker Modified unless the state is Added or Deleted, and then raises
 * PropertyChanged. The Node reference and the TargetNode Guid are kept in step: FixupNode moves
 * this instance between nodes' CommandQueues collections and copies NodeId into TargetNode. The
 * serialization callbacks set IsDeserializing so that fixup is skipped while members are being
 * restored, and they switch tracking on afterwards.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Data;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Data.Entity.Core.Objects;
using System.Runtime.Serialization;
using Velraren.Zalrivo.Model.Validation;
namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// There are no comments for Velraren.Zalrivo.Model.CommandQueue in the schema.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [KnownType(typeof(Node))]
    public partial class CommandQueue: IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity
    {
        #region Primitive Properties
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Guid CommandQueueId
        {
            get
            {
                return _commandQueueId;
            }
            set
            {
                // Assigning an equal value returns here without touching state, so rewriting the
                // same key never marks the entity Modified.
                if (_commandQueueId != value)
                {
                    // Once tracking is on, the key may change only while the entity is Added. In
                    // any other tracked state the assignment throws and the field keeps its old
                    // value.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new System.InvalidOperationException("The property 'CommandQueueId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _commandQueueId = value;
                    OnPropertyChanged("CommandQueueId");
                }
            }
        }
        private global::System.Guid _commandQueueId;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Command
        {
            get
            {
                return _command;
            }
            set
            {
                if (_command != value)
                {
                    _command = value;
                    OnPropertyChanged("Command");
                }
            }
        }
        private string _command;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime SendTime
        {
            get
            {
                return _sendTime;
            }
            set
            {
                if (_sendTime != value)
                {
                    _sendTime = value;
                    OnPropertyChanged("SendTime");
                }
            }
        }
        private global::System.DateTime _sendTime;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Guid TargetNode
        {
            get
            {
                return _targetNode;
            }
            set
            {
                if (_targetNode != value)
                {
                    // The outgoing target Guid is handed to the tracker under the property name
                    // before the field or Node is touched.
                    ChangeTracker.RecordOriginalValue("TargetNode", _targetNode);
                    if (!IsDeserializing)
                    {
                        // Outside deserialization, pointing TargetNode at another Guid drops a
                        // Node whose NodeId no longer matches. Assigning null runs FixupNode,
                        // which takes this instance out of that node's CommandQueues. When
                        // FixupNode itself sets TargetNode from Node.NodeId, the ids match and
                        // Node is kept.
                        if (this.Node != null && this.Node.NodeId != value)
                        {
                            this.Node = null;
                        }
                    }
                    _targetNode = value;
                    OnPropertyChanged("TargetNode");
                }
            }
        }
        private global::System.Guid _targetNode;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Guid> HintTaskId
        {
            get
            {
                return _hintTaskId;
            }
            set
            {
                // Nullable comparison treats null and any Guid as different and two nulls as
                // equal, so clearing an already-null hint raises nothing.
                if (_hintTaskId != value)
                {
                    _hintTaskId = value;
                    OnPropertyChanged("HintTaskId");
                }
            }
        }
        private Nullable<global::System.Guid> _hintTaskId;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Guid> HintSessionId
        {
            get
            {
                return _hintSessionId;
            }
            set
            {
                if (_hintSessionId != value)
                {
                    _hintSessionId = value;
                    OnPropertyChanged("HintSessionId");
                }
            }
        }
        private Nullable<global::System.Guid> _hintSessionId;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Guid> HintShieldId
        {
            get
            {
                return _hintShieldId;
            }
            set
            {
                if (_hintShieldId != value)
                {
                    _hintShieldId = value;
                    OnPropertyChanged("HintShieldId");
                }
            }
        }
        private Nullable<global::System.Guid> _hintShieldId;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Data
        {
            get
            {
                return _data;
            }
            set
            {
                if (_data != value)
                {
                    _data = value;
                    OnPropertyChanged("Data");
                }
            }
        }
        private string _data;

        #endregion
    
        #region Entity Graph
    
        /// <summary>
        /// There are no comments for Node in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Node Node
        {
            get { return _node; }
            set
            {
                // This is a reference comparison, so reassigning the same Node instance does
                // nothing, and FixupNode and the event run only for a real change.
                if (!object.ReferenceEquals(_node, value))
                {
                    var previousValue = _node;
                    _node = value;
                    // _node is already the new value, so FixupNode reads it through Node and uses
                    // previousValue only to detach this instance from the old node.
                    FixupNode(previousValue);
                    // Navigation changes raise PropertyChanged without changing state. Any
                    // Modified mark comes from the TargetNode assignment that FixupNode makes when
                    // the new Node is not null and its NodeId differs.
                    OnNavigationPropertyChanged("Node");
                }
            }
        }
        private Node _node;

        #endregion

        #region Changed Event Handling

        /// <summary>
        /// Every primitive setter ends here. Added and Deleted are left as they are; any other
        /// state becomes Modified. For example, changing Command on an Unchanged entity makes it
        /// Modified and raises PropertyChanged with "Command".
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && 
                ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// This is the backing delegate for the explicitly implemented event, so handlers can
        /// subscribe only through an INotifyPropertyChanged reference.
        /// </summary>
        private event PropertyChangedEventHandler _propertyChanged;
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

        #endregion
                                                   
        #region ChangeTracking

        /// <summary>
        /// The tracker is serialized with the entity. The getter creates one on first read, so it
        /// never returns null. Both paths hook HandleObjectStateChanging, and the setter unhooks
        /// the outgoing tracker so that it no longer clears this entity's Node.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        private ObjectChangeTracker _changeTracker;

        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            // Moving into Deleted clears Node, and through FixupNode this removes the instance
            // from the node's CommandQueues.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// This is true only between the OnDeserializing and OnDeserialized callbacks. TargetNode
        /// and FixupNode read it to skip relationship fixup while members are restored.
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
            // A deserialized entity always comes back with tracking on, so from then on any key
            // change throws unless the entity is Added.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            Node = null;
        }
        
        #endregion
                            
        #region Association Fixup

        private void FixupNode(Node previousValue)
        {
            // Members are still being restored from the stream, so fixup here would alter the
            // graph while it is being rebuilt.
            if (IsDeserializing)
            {
                return;
            }
    
            // The Contains checks keep each node's collection free of duplicates and make repeated
            // fixup harmless.
            if (previousValue != null && previousValue.CommandQueues.Contains(this))
            {
                previousValue.CommandQueues.Remove(this);
            }
    
            if (Node != null)
            {
                if (!Node.CommandQueues.Contains(this))
                {
                    Node.CommandQueues.Add(this);
                }
                // This re-enters the TargetNode setter, which keeps Node because the ids now
                // match. Setting Node to null leaves TargetNode as it was.
                TargetNode = Node.NodeId;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the new Node matches the recorded original, the edit has been undone and the
                // entry is dropped; otherwise the replaced node is recorded. For example, with
                // original A, setting B records A, and setting A again removes the entry.
                if (ChangeTracker.OriginalValues.ContainsKey("Node")
                    && (ChangeTracker.OriginalValues["Node"] == Node))
                {
                    ChangeTracker.OriginalValues.Remove("Node");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Node", previousValue);
                }
                // A newly linked node that is not yet tracked has tracking started, so both ends
                // of the link are tracked together.
                if (Node != null && !Node.ChangeTracker.ChangeTrackingEnabled)
                {
                    Node.StartTracking();
                }
            }
        }

        #endregion

        #region Validation

        public bool HasErrors 
        {
            // This counts the properties that have stored errors. UpdateError never stores an
            // empty result, so any entry means at least one error.
            get { return Errors.Values.Count > 0; }
        }
        
        private Dictionary<string, IEnumerable<ValidationResult>> _errors;
        private Dictionary<string, IEnumerable<ValidationResult>> Errors
        {
            get
            {
                if (_errors == null)
                    _errors = new Dictionary<string, IEnumerable<ValidationResult>>();
                return _errors;
            }
        }

        /// <summary>
        /// Entity-level error text is whatever is stored under the empty key, or null when nothing
        /// is stored there.
        /// </summary>
        string IDataErrorInfo.Error
        {
            get 
            { 
                return this[string.Empty];
            }
        }

        public string this[string columnName]
        {
            get
            {
                IEnumerable<ValidationResult> errors;
                Errors.TryGetValue(columnName, out errors);
                if (errors == null)
                    return null;
                // Only the first message for the column is returned; the other results stay in the
                // dictionary.
                return errors.Select(error => error.ErrorMessage).FirstOrDefault();
            }
        }

        private void UpdateError(string propertyName, IEnumerable<ValidationResult> errors)
        {
            var hasPreviousError = Errors.ContainsKey(propertyName);
            if (hasPreviousError)
                Errors.Remove(propertyName);
            // A null or empty result leaves no entry, so a property that now validates cleanly is
            // dropped from Errors. The notification goes through OnPropertyChanged, so updating
            // errors also marks an Unchanged entity Modified.
            if (errors != null && errors.Count() > 0)
                Errors.Add(propertyName, errors);
            OnPropertyChanged("HasErrors");
        }

        /// <summary>
        /// The property is found by name through reflection, and an unknown name gives null rather
        /// than an empty list. An unreadable property is validated as null against its
        /// DataAnnotations attributes, and any failures are added to the list.
        /// </summary>
        protected virtual IEnumerable<ValidationResult> ValidateProperty(string propertyName)
        {
            var errors = new List<ValidationResult>();
            var propertyInfo = GetType().GetProperty(propertyName);
            object propertyValue = null;
            if (propertyInfo != null)
            {
                if (propertyInfo.CanRead)
                {
                    propertyValue = propertyInfo.GetValue(this, null);
                }
                Validator.TryValidateProperty(propertyValue, new ValidationContext(this, null, null) { MemberName = propertyName }, errors);
                return errors;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Runs ValidateProperty and stores its outcome, so Errors and HasErrors reflect the latest
        /// check for that property.
        /// </summary>
        private IEnumerable<ValidationResult> ValidatePropertyInternal(string propertyName)
        {
            var errors = ValidateProperty(propertyName);
            UpdateError(propertyName, errors);
            return errors;
        }

        #endregion
        
        #region IDatabaseEntity Members

        /// <summary>
        /// Returns CommandQueueId boxed as object; this is the same key the setter guards.
        /// </summary>
        public object PrimaryKey
        {
            get { return CommandQueueId; }
        }

        #endregion
    }
}
