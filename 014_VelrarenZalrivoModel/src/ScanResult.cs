using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// Self-tracking record of one item an engine reported from an on-demand scan. IsReference lets
    /// a Node or Path shared by many results, and the back-links from their ScanResults
    /// collections, travel as single objects.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Node))]
    [KnownType(typeof(Path))]
    public class ScanResult : IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity
    {
        #region Primitive Properties

        [DataMember]
        public Guid Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    // Id is the key. It may change only while untracked or Added, so a stored row
                    // keeps its identity.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Id' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }
        private Guid _id;

        [DataMember]
        public int SessionId
        {
            get { return _sessionId; }
            set
            {
                if (_sessionId != value)
                {
                    // The engine-side scan session number the result was reported under.
                    _sessionId = value;
                    OnPropertyChanged("SessionId");
                }
            }
        }
        private int _sessionId;

        [DataMember]
        public Guid NodeId
        {
            get { return _nodeId; }
            set
            {
                if (_nodeId != value)
                {
                    // The old key is recorded before the change. A loaded Node with another id
                    // would contradict the new key, so it is dropped, except while deserializing,
                    // when the reference and the key may arrive in either order.
                    ChangeTracker.RecordOriginalValue("NodeId", _nodeId);
                    if (!IsDeserializing && Node != null && Node.NodeId != value)
                    {
                        Node = null;
                    }
                    _nodeId = value;
                    OnPropertyChanged("NodeId");
                }
            }
        }
        private Guid _nodeId;

        [DataMember]
        public DateTime Time
        {
            get { return _time; }
            set
            {
                if (_time != value)
                {
                    _time = value;
                    OnPropertyChanged("Time");
                }
            }
        }
        private DateTime _time;

        [DataMember]
        public Guid PathId
        {
            get { return _pathId; }
            set
            {
                if (_pathId != value)
                {
                    // Same rule as NodeId, this time for Path.
                    ChangeTracker.RecordOriginalValue("PathId", _pathId);
                    if (!IsDeserializing && Path != null && Path.PathId != value)
                    {
                        Path = null;
                    }
                    _pathId = value;
                    OnPropertyChanged("PathId");
                }
            }
        }
        private Guid _pathId;

        [DataMember]
        public string Virus
        {
            get { return _virus; }
            set
            {
                if (_virus != value)
                {
                    _virus = value;
                    OnPropertyChanged("Virus");
                }
            }
        }
        private string _virus;

        [DataMember]
        public long Type
        {
            get { return _type; }
            set
            {
                if (_type != value)
                {
                    _type = value;
                    OnPropertyChanged("Type");
                }
            }
        }
        private long _type;

        [DataMember]
        public long Error
        {
            get { return _error; }
            set
            {
                if (_error != value)
                {
                    _error = value;
                    OnPropertyChanged("Error");
                }
            }
        }
        private long _error;

        [DataMember]
        public long Flags
        {
            get { return _flags; }
            set
            {
                if (_flags != value)
                {
                    _flags = value;
                    OnPropertyChanged("Flags");
                }
            }
        }
        private long _flags;

        [DataMember]
        public long VirusFlags
        {
            get { return _virusFlags; }
            set
            {
                if (_virusFlags != value)
                {
                    _virusFlags = value;
                    OnPropertyChanged("VirusFlags");
                }
            }
        }
        private long _virusFlags;

        #endregion

        #region Navigation Properties

        [DataMember]
        public Node Node
        {
            get { return _node; }
            set
            {
                if (!ReferenceEquals(_node, value))
                {
                    var previousValue = _node;
                    // The field is assigned before the fixup, so the NodeId setter called from the
                    // fixup finds the ids equal and keeps the new reference.
                    _node = value;
                    FixupNode(previousValue);
                    OnNavigationPropertyChanged("Node");
                }
            }
        }
        private Node _node;

        [DataMember]
        public Path Path
        {
            get { return _path; }
            set
            {
                if (!ReferenceEquals(_path, value))
                {
                    var previousValue = _path;
                    _path = value;
                    FixupPath(previousValue);
                    OnNavigationPropertyChanged("Path");
                }
            }
        }
        private Path _path;

        #endregion

        #region ChangeTracking

        /// <summary>
        /// Scalar changes mark the record Modified. Added and Deleted are kept, so a new record
        /// is still inserted and a removed one still deleted.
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
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        private event PropertyChangedEventHandler _propertyChanged;

        private ObjectChangeTracker _changeTracker;

        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // Created on first use, so ChangeTracker never reads as null.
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

        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            // On deletion both references are cleared, so the node and the path stop listing this
            // result.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // Tracking starts after every member is set, so a result received over the wire records
            // later edits but not the values it arrived with.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// Both references are nulled, and their fixups take this result out of the Node and Path
        /// ScanResults collections.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Node = null;
            Path = null;
        }

        #endregion

        #region Association Fixup

        /// <summary>
        /// Moves this result from the old node's ScanResults into the new one's and keeps NodeId in
        /// step. Setting Node to null leaves NodeId as it was.
        /// </summary>
        private void FixupNode(Node previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.ScanResults.Contains(this))
            {
                previousValue.ScanResults.Remove(this);
            }

            if (Node != null)
            {
                if (!Node.ScanResults.Contains(this))
                {
                    Node.ScanResults.Add(this);
                }
                NodeId = Node.NodeId;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Setting the reference back to its recorded original drops the entry; any other
                // change records the previous node.
                if (ChangeTracker.OriginalValues.ContainsKey("Node")
                    && ChangeTracker.OriginalValues["Node"] == Node)
                {
                    ChangeTracker.OriginalValues.Remove("Node");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Node", previousValue);
                }
                // A node attached to a tracked result starts tracking too.
                if (Node != null && !Node.ChangeTracker.ChangeTrackingEnabled)
                {
                    Node.StartTracking();
                }
            }
        }

        private void FixupPath(Path previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.ScanResults.Contains(this))
            {
                previousValue.ScanResults.Remove(this);
            }

            if (Path != null)
            {
                if (!Path.ScanResults.Contains(this))
                {
                    Path.ScanResults.Add(this);
                }
                PathId = Path.PathId;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Path")
                    && ChangeTracker.OriginalValues["Path"] == Path)
                {
                    ChangeTracker.OriginalValues.Remove("Path");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Path", previousValue);
                }
                if (Path != null && !Path.ChangeTracker.ChangeTrackingEnabled)
                {
                    Path.StartTracking();
                }
            }
        }

        #endregion

        #region IDataErrorInfo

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

        string IDataErrorInfo.Error
        {
            get { return this[string.Empty]; }
        }

        public string this[string columnName]
        {
            get
            {
                IEnumerable<ValidationResult> results;
                Errors.TryGetValue(columnName, out results);
                if (results == null)
                    return null;
                return results.Select(r => r.ErrorMessage).FirstOrDefault();
            }
        }

        private void UpdateError(string propertyName, IEnumerable<ValidationResult> errors)
        {
            if (Errors.ContainsKey(propertyName))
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
        /// Returns null for a name that is not a public property. A write-only property is
        /// validated with a null value.
        /// </summary>
        protected virtual IEnumerable<ValidationResult> ValidateProperty(string propertyName)
        {
            var results = new List<ValidationResult>();
            PropertyInfo pi = GetType().GetProperty(propertyName);
            object value = null;
            if (pi == null)
                return null;

            if (pi.CanRead)
            {
                value = pi.GetValue(this, null);
            }
            Validator.TryValidateProperty(value, new ValidationContext(this, null, null) { MemberName = propertyName }, results);
            return results;
        }

        private IEnumerable<ValidationResult> ValidatePropertyInternal(string propertyName)
        {
            var results = ValidateProperty(propertyName);
            UpdateError(propertyName, results);
            return results;
        }

        #endregion

        #region IDatabaseEntity Members

        public object PrimaryKey
        {
            get { return Id; }
        }

        #endregion
    }
}
