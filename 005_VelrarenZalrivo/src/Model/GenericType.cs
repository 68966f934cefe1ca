/*
 * GenericType holds one optional value of each of four kinds (text, whole number, floating-point
 * number, date-time) and reports changes to them through two events. Each setter acts only when
 * the new value differs, raising the complex-changing event before the field is written and
 * PropertyChanged after. Both events are explicit interface implementations, so subscribers must
 * attach through INotifyComplexPropertyChanging or INotifyPropertyChanged.
 * RecordComplexOriginalValues copies all four current values into an ObjectChangeTracker, each
 * under a key prefixed by the owning property's name.
 */
namespace Velraren.Zalrivo.Model
{
    using System;
    using System.Globalization;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    public class GenericType : INotifyComplexPropertyChanging, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public string TextValue
        {
            get
            {
                return _textValue;
            }
            set
            {
                // Assigning the value already held raises neither event, so repeated identical
                // assignments stay silent.
                if (_textValue != value)
                {
                    // Raised before the assignment so handlers still observe the old value.
                    OnComplexPropertyChanging();
                    _textValue = value;
                    OnPropertyChanged("TextValue");
                }
            }
        }
        private string _textValue;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public Nullable<long> LongValue
        {
            get
            {
                return _longValue;
            }
            set
            {
                // Lifted nullable comparison: null versus 5 counts as a change, null versus null
                // does not.
                if (_longValue != value)
                {
                    OnComplexPropertyChanging();
                    _longValue = value;
                    OnPropertyChanged("LongValue");
                }
            }
        }
        private Nullable<long> _longValue;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public Nullable<double> DoubleValue
        {
            get
            {
                return _doubleValue;
            }
            set
            {
                // With double, NaN != NaN is true, so assigning NaN when NaN is already stored
                // raises both events again every time.
                if (_doubleValue != value)
                {
                    OnComplexPropertyChanging();
                    _doubleValue = value;
                    OnPropertyChanged("DoubleValue");
                }
            }
        }
        private Nullable<double> _doubleValue;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public Nullable<System.DateTime> DateTimeValue
        {
            get
            {
                return _dateTimeValue;
            }
            set
            {
                if (_dateTimeValue != value)
                {
                    OnComplexPropertyChanging();
                    _dateTimeValue = value;
                    OnPropertyChanged("DateTimeValue");
                }
            }
        }
        private Nullable<System.DateTime> _dateTimeValue;

        #endregion

        #region Complex Property Changing

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        private void OnComplexPropertyChanging()
        {
            // Copying the delegate to a local means a handler removed between the null check and
            // the call cannot cause a null invocation.
            EventHandler temp = _complexPropertyChanging;
            if (temp != null) 
            { 
                // The arguments carry no property name, so subscribers only learn that some value
                // is about to change, not which one.
                temp(this, new EventArgs());
            }
        }
        
        private event EventHandler _complexPropertyChanging;
        /// <summary>
        /// Explicit implementation: the event is reachable only after casting the instance to the
        /// interface.
        /// </summary>
        event EventHandler INotifyComplexPropertyChanging.ComplexPropertyChanging
        {
            add
            {
                _complexPropertyChanging += value;
            }
            remove
            {
                _complexPropertyChanging -= value;
            }
        }

        #endregion
             
        #region INotifyPropertyChanged Members

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler temp = _propertyChanged;
            if (temp != null) 
            { 
                // The argument is the literal property name, so renaming a property requires
                // updating the matching string in its setter.
                temp(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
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
        
        // recursive methods for complex properties
        public static void RecordComplexOriginalValues(string parentPropertyName, GenericType complexObject, ObjectChangeTracker changeTracker)
        {
            // Both argument checks run before anything is recorded, so invalid arguments never
            // leave some keys written and others not.
            if (string.IsNullOrEmpty(parentPropertyName))
                throw new ArgumentException("String parameter cannot be null or empty.", "parentPropertyName");
            
            if (changeTracker == null)
                throw new ArgumentNullException("changeTracker");
            
            // Keys are built with the invariant culture as parent plus dot plus member, e.g.
            // parent "Details" gives "Details.TextValue". When complexObject is null, each of the
            // four keys is still recorded, with a typed null value.
            changeTracker.RecordOriginalValue(string.Format(CultureInfo.InvariantCulture, "{0}.{1}", parentPropertyName, "TextValue"), (complexObject == null ? (string)null : complexObject.TextValue));
            changeTracker.RecordOriginalValue(string.Format(CultureInfo.InvariantCulture, "{0}.{1}", parentPropertyName, "LongValue"), (complexObject == null ? (Nullable<long>)null : complexObject.LongValue));
            changeTracker.RecordOriginalValue(string.Format(CultureInfo.InvariantCulture, "{0}.{1}", parentPropertyName, "DoubleValue"), (complexObject == null ? (Nullable<double>)null : complexObject.DoubleValue));
            changeTracker.RecordOriginalValue(string.Format(CultureInfo.InvariantCulture, "{0}.{1}", parentPropertyName, "DateTimeValue"), (complexObject == null ? (Nullable<System.DateTime>)null : complexObject.DateTimeValue));

        }
    }
    

}
