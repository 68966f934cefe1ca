/*
 * A self-tracking entity for one help step: a GUID key plus Message, Order, Class and ControlName,
 * with no navigation properties. Each scalar setter skips equal values and routes through
 * OnPropertyChanged, which marks the ObjectChangeTracker Modified unless the object is Added or
 * Deleted, then raises PropertyChanged. The tracker is created on first access, and
 * deserialization ends by enabling tracking. Because ClearNavigationProperties is empty, moving to
 * Deleted has no side effect here. Per-property validation results live in a dictionary that feeds
 * HasErrors, the indexer and IDataErrorInfo.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace Velraren.Zalrivo.Model
{
    [DataContract(IsReference = true)]
    public class HelpStep : IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity
    {
        #region Primitive Properties
    
        [DataMember]
        public System.Guid HelpStepId
        {
            get { return _helpStepId; }
            set
            {
                if (_helpStepId != value)
                {
                    // A HelpStep whose tracker is off or in Added can take any GUID. Once tracking
                    // is on in any other state, assigning a different HelpStepId throws
                    // InvalidOperationException before the field changes.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'HelpStepId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _helpStepId = value;
                    OnPropertyChanged("HelpStepId");
                }
            }
        }
        private System.Guid _helpStepId;
    
        [DataMember]
        public string Message
        {
            get { return _message; }
            set
            {
                // String inequality is ordinal, so "Next" over "next" counts as a change, while
                // the same text again raises nothing and keeps the tracker state.
                if (_message != value)
                {
                    _message = value;
                    OnPropertyChanged("Message");
                }
            }
        }
        private string _message;
    
        [DataMember]
        public short Order
        {
            get { return _order; }
            set
            {
                if (_order != value)
                {
                    _order = value;
                    OnPropertyChanged("Order");
                }
            }
        }
        private short _order;
    
        [DataMember]
        public string Class
        {
            get { return _class; }
            set
            {
                if (_class != value)
                {
                    _class = value;
                    OnPropertyChanged("Class");
                }
            }
        }
        private string _class;
    
        [DataMember]
        public string ControlName
        {
            get { return _controlName; }
            set
            {
                if (_controlName != value)
                {
                    _controlName = value;
                    OnPropertyChanged("ControlName");
                }
            }
        }
        private string _controlName;

        #endregion
    

        #region ChangeTracking
    
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // For example, an Unchanged step becomes Modified on its first edit, while a step
            // still in Added stays Added after any number of edits.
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
        /// Raises PropertyChanged without touching the tracker state, for use by derived types.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region INotifyPropertyChanged

        private event PropertyChangedEventHandler _propertyChanged;
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        #endregion

        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // Created on first access with the deletion handler attached, so the key check and
                // OnPropertyChanged never see a null tracker.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Detaching from the previous tracker keeps a replaced tracker from calling back
                // into this instance.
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
        
        #region ChangeTracking Methods

        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            // Deletion calls ClearNavigationProperties, which does nothing in this class unless a
            // derived type overrides it.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // Stays true only between the serializer's two callbacks.
            IsDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // Enabled after all members are filled, so only edits made after deserialization are
            // tracked.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
        
        protected virtual void ClearNavigationProperties()
        {
        }

        #endregion

        #endregion

        #region Validation

        /// <summary>
        /// Gets a value indicating whether this instance has validation errors.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has errors; otherwise, <c>false</c>.
        /// </value>
        public bool HasErrors
        {
            get
            {
                // True whenever any property has a stored, non-empty error list.
                return Errors.Values.Count > 0;
            }
        }

        /// <summary>
        /// Gets the errors.
        /// </summary>
        /// <value>The errors.</value>
        Dictionary<String, IEnumerable<ValidationResult>> Errors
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


        Dictionary<String, IEnumerable<ValidationResult>> _errors;

        /// <summary>
        /// Gets the error message for the property with the given name.
        /// </summary>
        public string this[string columnName]
        {
            get 
            {
                IEnumerable<ValidationResult> result;
                // TryGetValue leaves result null for an unknown column, which the next line turns
                // into a null message.
                Errors.TryGetValue(columnName, out result);

                if (result == null) return null;

                return result.Select(r=> r.ErrorMessage).FirstOrDefault();
            }
        }


        void UpdateError(string propertyName, IEnumerable<ValidationResult> errors)
        {
            // Clearing any existing entry first means each call replaces the property's errors
            // rather than adding to them.
            var containsKey = Errors.ContainsKey(propertyName);

            if (containsKey)
            {
                Errors.Remove(propertyName);
            }

            // Count() enumerates the sequence once; an empty list leaves the property with no
            // entry.
            if (errors != null && errors.Count() > 0)
            {
                Errors.Add(propertyName, errors);
            }

            // Goes through OnPropertyChanged, so refreshing errors also moves an Unchanged step to
            // Modified.
            OnPropertyChanged("HasErrors");
        }
        
        protected virtual IEnumerable<ValidationResult> ValidateProperty(string propertyName)
        {
            var errors = new List<ValidationResult>();

            // Reflection on the runtime type: for "Message" it finds the string property, reads
            // its current value and validates it; for a name that matches nothing it returns null.
            var property = this.GetType().GetProperty(propertyName);
            object value = null;
            if (property != null)
            {
                if (property.CanRead)
                {
                    value = property.GetValue(this, null);
                }

                // TryValidateProperty appends each failing attribute's result to errors instead of
                // throwing.
                Validator.TryValidateProperty(value, new ValidationContext(this, null, null) { MemberName = propertyName }, errors);

                return errors;
            } 
            return null;

        }

        IEnumerable<ValidationResult> ValidatePropertyInternal(string propertyName)
        {
            // The result is stored before it is returned, so HasErrors and the indexer reflect
            // this validation at once.
            var result = ValidateProperty(propertyName);
            this.UpdateError(propertyName, result);
            return result;
        }


        string IDataErrorInfo.Error
        {
            // Reads the entry kept under the empty-string key through the indexer, and returns
            // null when none exists.
            get { return this[string.Empty]; }
        }

        #endregion

        #region IDatabaseEntity

        public object PrimaryKey
        {
            // The HelpStepId GUID, boxed as object.
            get { return this.HelpStepId; }
        }

        #endregion
    }
}
