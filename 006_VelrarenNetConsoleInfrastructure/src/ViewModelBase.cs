/*
 * Base for view models that validate their properties with data-annotation attributes read through
 * reflection, and report the results through both IDataErrorInfo and INotifyDataErrorInfo. Each
 * PropertyChanged, except HasErrors and IsValid, becomes an ErrorsChanged event. GetErrors then
 * revalidates that property, stores any failures in a lazily created dictionary, and raises
 * HasErrors and IsValid. The indexer only reads that cache, so it returns a message only after
 * GetErrors has run for the name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace Velraren.Net.Console.Infrastructure.Common
{
    public abstract class ViewModelBase : ObservableObject, IDisposable, IDataErrorInfo, INotifyDataErrorInfo,
                                          IValidatable
    {
        #region Busy indicator

        private BusyIndicatorViewModel _busyIndicator = new BusyIndicatorViewModel();
        public BusyIndicatorViewModel BusyIndicator
        {
            get { return _busyIndicator; }
            set
            {
                _busyIndicator = value; 
                RaisePropertyChanged("BusyIndicator");
            }
        }

        #endregion

        private bool _disposed;

        protected ViewModelBase()
        {
            // The instance subscribes to its own event, so Dispose must detach it.
            PropertyChanged += OnPropertyChanged;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Without this check there would be a loop: UpdateError raises these two names, each
            // raise would fire ErrorsChanged again, and a listener calling GetErrors would
            // revalidate and raise them once more.
            if ((e.PropertyName == "IsValid") || (e.PropertyName == "HasErrors"))
                return;

            RaiseErrorsChanged(e.PropertyName);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    // Only an explicit Dispose detaches the handler; the finalizer path only sets
                    // the flag.
                    PropertyChanged -= OnPropertyChanged;
                }
                _disposed = true;
            }

        }

        ~ViewModelBase()
        { 
            Dispose(false);
        }

        protected void RaiseErrorsChanged(string propertyName)
        {
            if (ErrorsChanged != null)
                ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
        }

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public IEnumerable GetErrors(string propertyName)
        {
            return ValidatePropertyInternal(propertyName);
        }

        public bool HasErrors
        {
            // UpdateError stores only non-empty result sets, so any entry means at least one
            // failing property.
            get { return Errors.Values.Count > 0; }
        }

        private Dictionary<string, IEnumerable<ValidationResult>> _errors;

        private Dictionary<string, IEnumerable<ValidationResult>> Errors
        {
            get { return _errors ?? (_errors = new Dictionary<string, IEnumerable<ValidationResult>>()); }
        }

        public string this[string columnName]
        {
            get
            {
                IEnumerable<ValidationResult> errors;
                Errors.TryGetValue(columnName, out errors);
                if (errors == null)
                    return null;

                // Only the first message is shown; for example, if "Name" fails two attributes,
                // the first result's text is returned.
                return (errors.Select(e => e.ErrorMessage)).FirstOrDefault();
            }
        }

        private void UpdateError(string propertyName, IEnumerable<ValidationResult> errors)
        {
            var prev = Errors.ContainsKey(propertyName);
            if (prev)
                Errors.Remove(propertyName);

            // Null or empty results leave the entry removed, so a property that now passes no
            // longer counts toward HasErrors.
            if ((errors!=null)&&(errors.Count() > 0))
                Errors.Add(propertyName, errors);
            RaisePropertyChanged("HasErrors");
            RaisePropertyChanged("IsValid");
        }

        protected virtual IEnumerable<ValidationResult> ValidateProperty(string propertyName)
        {
            List<ValidationResult> results = new List<ValidationResult>();
            // The lookup is by name on the runtime type; a name with no matching public property
            // returns null, not an empty list.
            var prop = GetType().GetProperty(propertyName);
            object value = null;
            if (prop != null)
            {
                // A write-only property is validated with a null value.
                if (prop.CanRead)
                {
                    value = prop.GetValue(this, null);
                }
                Validator.TryValidateProperty(value,
                                               new ValidationContext(this, null, null) { MemberName = propertyName },
                                               results);
                return results;
            }
            return null;
        }

        private IEnumerable<ValidationResult> ValidatePropertyInternal(string propertyName)
        {
            var errors = ValidateProperty(propertyName);
            UpdateError(propertyName, errors);
            return errors;
        } 
        string IDataErrorInfo.Error
        {
            // This is non-null only if a ValidateProperty override returns failures for the empty
            // name, since the base version finds no such property.
            get { return this[string.Empty]; }
        }

        public virtual bool IsValid
        {
            get { 
                return !HasErrors; 
            }
        }

        public virtual ICollection<ValidationResult> Validate(bool validateAllProperties)
        {
            var results = new List<ValidationResult>();
            ICollection<ValidationResult> validationErrors;
            Validator.TryValidateObject(this, new ValidationContext(this, null, null), results, validateAllProperties);
            if (validateAllProperties == false)
            {
                // With false, TryValidateObject checks only Required attributes and class-level
                // rules. This filter keeps only results with no member names, which are the
                // object-level ones.
                validationErrors = results.Where(x => x.MemberNames.Count() == 0).ToList();
                return validationErrors;
            }
            return results;
        }
        
        /// <summary>
        /// Handler for a child view model's PropertyChanged, so a child's error changes refresh
        /// this object's IsValid; attaching it to the object itself throws.
        /// </summary>
        protected void HandleHasErrorsChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender == this)
            {
                throw new InvalidOperationException("HandleHasErrorsChanged can observe only child objects");
            }
            if ((e.PropertyName == "HasErrors") || (e.PropertyName == "IsValid"))
            {
                RaisePropertyChanged("IsValid");
            } 
        } 
    }
}
