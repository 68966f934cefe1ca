/*
 * Holds one configuration entry, a key id plus class, item and value strings, as an entity that
 * can be serialized, tracks its own changes and validates itself. Each setter ignores a value
 * equal to the current one, then OnPropertyChanged marks the entity changed and raises
 * PropertyChanged and ErrorsChanged. GetErrors runs the DataAnnotations checks for one property
 * and caches the results by name, which HasErrors and the indexers read. The deserialization
 * callbacks set IsDeserializing while loading and turn tracking on afterwards.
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

    [DataContract(IsReference = true)]
    public class Configuration : IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity, INotifyDataErrorInfo
    {	
    	[DataMember]
    	public System.Guid ItemId
    	{
    	    get
    	    {
    	        return _itemId;
    	    }
    	    set
    	    {
    	        if(_itemId != value)
    	        {
    	            // The key can be changed freely while tracking is off or the entity is Added.
    	            // After deserialization tracking is on, so changing it on a loaded entry
    	            // throws.
    	            if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
    	            {
    	                throw new InvalidOperationException("The property 'ItemId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
    	            }
    				_itemId = value;
    		        OnPropertyChanged("ItemId");
    	        }
    	    }
    	}
    	private System.Guid _itemId;	
    	
    	[DataMember]
    	public string ConfigurationClass
    	{
    	    get
    	    {
    	        return _configurationClass;
    	    }
    	    set
    	    {
    	        if(_configurationClass != value)
    	        {
    				_configurationClass = value;
    		        OnPropertyChanged("ConfigurationClass");
    	        }
    	    }
    	}
    	private string _configurationClass;	
    	
    	[DataMember]
    	public string ConfigurationItem
    	{
    	    get
    	    {
    	        return _configurationItem;
    	    }
    	    set
    	    {
    	        if(_configurationItem != value)
    	        {
    				_configurationItem = value;
    		        OnPropertyChanged("ConfigurationItem");
    	        }
    	    }
    	}
    	private string _configurationItem;	
    	
    	[DataMember]
    	public string ConfigurationValue
    	{
    	    get
    	    {
    	        return _configurationValue;
    	    }
    	    set
    	    {
    	        if(_configurationValue != value)
    	        {
    				_configurationValue = value;
    		        OnPropertyChanged("ConfigurationValue");
    	        }
    	    }
    	}
    	private string _configurationValue;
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
        /// Raises PropertyChanged only, leaving the tracked state alone. UpdateError uses it for
        /// HasErrors.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Implemented explicitly, so handlers attach only through an INotifyPropertyChanged
        /// reference.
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
        /// before hooking the new one, so only the current tracker reaches
        /// HandleObjectStateChanging. Assigning null detaches it, and the next get builds a fresh
        /// one.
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
        /// On a move to Deleted this calls ClearNavigationProperties, which does nothing here
        /// because this entity has no navigation properties.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
        /// <summary>
        /// True between the OnDeserializing and OnDeserialized callbacks.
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
            // From here on, ItemId changes throw unless the entity is Added.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
        protected virtual void ClearNavigationProperties()
        {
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
    	/// updated, and the results are returned. An unknown or empty name yields null and clears
    	/// any cached entry.
    	/// </summary>
    	public System.Collections.IEnumerable GetErrors(string propertyName)
    	{
    	    return ValidatePropertyInternal(propertyName ?? string.Empty);
    	}
    
    	public bool HasErrors
    	{
    	    // Counts only properties already validated through GetErrors, not properties never
    	    // checked.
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
    	/// null.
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
    	/// Replaces any cached entry. A null or empty result leaves the name out of the cache.
    	/// HasErrors change is raised in every case.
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
    
    	    // Looks the name up on the runtime type, so subclass properties are found too. A
    	    // missing property returns null rather than an empty list.
    	    var property = GetType().GetProperty(propertyName);
    	    object val = null;
    	    if (property != null)
    	    {
    	        if (property.CanRead)
    	        {
    	            val = property.GetValue(this, null);
    	        }
    	        // Appends a result for each failed DataAnnotations check. A write-only property is
    	        // checked with a null value.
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
    	    // Yields null unless an override of ValidateProperty returns results for the empty
    	    // name.
    	    get { return this[string.Empty]; }
    	}	
    	
		public object PrimaryKey
		{
		    // Exposes ItemId boxed as object for IDatabaseEntity.
		    get { return ItemId; }
		}
    }
}
