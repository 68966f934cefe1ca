/*
 * Holds one loosely typed value in four nullable slots (text, 64-bit integer, double, date-time)
 * and reports edits in two stages. Each setter acts only when the new value differs: it raises
 * ComplexPropertyChanging before storing and PropertyChanged after. Both events can be reached
 * only through explicit interface casts. The static RecordComplexOriginalValues copies the current
 * four values into an ObjectChangeTracker under dotted keys, so an owning entity can snapshot this
 * nested object along with its own original values.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.Serialization;


namespace Velraren.Zalrivo.Model
{
    public class GenericType : INotifyComplexPropertyChanging, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        [DataMember]
        public string TextValue
        {
            get { return _textValue; }
            set
            {
                // String inequality compares by value, so assigning the same text again, or null
                // over null, raises neither event.
                if (_textValue != value)
                {
                    // Raised before the field changes, so a listener can still read the old value
                    // at this point.
                    OnComplexPropertyChanging();
                    _textValue = value;
                    OnPropertyChanged("TextValue");
                }
            }
        }
        private string _textValue;

        [DataMember]
        public long? LongValue
        {
            get { return _longValue; }
            set
            {
                if (_longValue != value)
                {
                    OnComplexPropertyChanging();
                    _longValue = value;
                    OnPropertyChanged("LongValue");
                }
            }
        }
        private long? _longValue;

        [DataMember]
        public double? DoubleValue
        {
            get { return _doubleValue; }
            set
            {
                // NaN never compares equal to itself, so assigning NaN over NaN still passes this
                // check and raises both events again.
                if (_doubleValue != value)
                {
                    OnComplexPropertyChanging();
                    _doubleValue = value;
                    OnPropertyChanged("DoubleValue");
                }
            }
        }
        private double? _doubleValue;

        [DataMember]
        public DateTime? DateTimeValue
        {
            get { return _dateTimeValue; }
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
        private Nullable<DateTime> _dateTimeValue;
    
        #endregion

        #region Complex Property Changing

        /// <summary>
        /// Passes a fresh empty EventArgs with no property name, so listeners learn only that some
        /// part of this value is about to change.
        /// </summary>
        private void OnComplexPropertyChanging()
        {
            if (_complexPropertyChanging != null)
            {
                _complexPropertyChanging(this, new EventArgs());
            }
        }
        #endregion

        #region Changing and Changed property helper methods

        /// <summary>
        /// The backing delegates stay private, and the explicit add/remove accessors are the only
        /// way to subscribe.
        /// </summary>
        private event EventHandler _complexPropertyChanging;
        event EventHandler INotifyComplexPropertyChanging.ComplexPropertyChanging
        {
            add { _complexPropertyChanging += value; }
            remove { _complexPropertyChanging -= value; }
        }

        private void OnPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private event PropertyChangedEventHandler _propertyChanged;
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        #endregion

        #region Original values property recording methods

        public static void RecordComplexOriginalValues(String parentPropertyName, GenericType complexObject,
            ObjectChangeTracker changeTracker)
        {
            // Both arguments are checked before anything is recorded, so a bad call leaves the
            // tracker untouched.
            if (String.IsNullOrEmpty(parentPropertyName))
            {
                throw new ArgumentException("String parameter cannot be null or empty.", "parentPropertyName");
            }
            if (changeTracker == null)
            {
                throw new ArgumentNullException("changeTracker");
            }

            // Each key joins the parent name and the property name with a dot under invariant
            // culture. For parentPropertyName "Value" the keys are "Value.TextValue",
            // "Value.LongValue", "Value.DoubleValue" and "Value.DateTimeValue". A null
            // complexObject still records all four keys, each with a typed null.
            changeTracker.RecordOriginalValue(string.Format(CultureInfo.InvariantCulture, "{0}.{1}", parentPropertyName, "TextValue"),
                complexObject == null ? (string)null : complexObject.TextValue);
            changeTracker.RecordOriginalValue(string.Format(CultureInfo.InvariantCulture, "{0}.{1}", parentPropertyName, "LongValue"),
                complexObject == null ? (long?)null : complexObject.LongValue);
            changeTracker.RecordOriginalValue(string.Format(CultureInfo.InvariantCulture, "{0}.{1}", parentPropertyName, "DoubleValue"),
                complexObject == null ? (double?)null : complexObject.DoubleValue);
            changeTracker.RecordOriginalValue(string.Format(CultureInfo.InvariantCulture, "{0}.{1}", parentPropertyName, "DateTimeValue"),
                complexObject == null ? (DateTime?)null : complexObject.DateTimeValue);
        }
        #endregion

    }
}
