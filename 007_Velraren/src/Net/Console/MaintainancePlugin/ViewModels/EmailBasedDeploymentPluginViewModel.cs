/*
 * Edits the recipients of an email-based deployment job. The adapter holds the recipients as one
 * expression and also exposes them parsed as Recipients. A child EmailListViewModel is seeded from
 * that expression. When the child's EmailsExpression changes, it is copied into
 * RecipientsExpression, and that change triggers object validation, which replaces BusinessErrors.
 * The view model is valid only when both the child list and its own validation are valid.
 */
#region

using System.Collections.Generic;
using System.ComponentModel;
using Velraren.Net.Console.Infrastructure.Common;
using Velraren.Zalrivo.Util;
using Velraren.Net.Console.MaintainancePlugin.Controls;
using Velraren.Zalrivo.MaintainancePlugin.Iface;
using System.ComponentModel.DataAnnotations;
using System.Collections.ObjectModel;
using System.Windows;

#endregion

namespace Velraren.Net.Console.MaintainancePlugin.ViewModels
{
    public class EmailBasedDeploymentPluginViewModel : ViewModelBase
    {
        private EmailBasedDeploymentDataAdapter _emailBasedDeploymentDataAdapter;
        private EmailListViewModel _emailListViewModel;
        private ObservableCollection<ValidationResult> _businessErrors;

        public IEnumerable<string> Recipients
        {
            // Read-only view straight from the adapter; it raises no change notification of its
            // own.
            get { return _emailBasedDeploymentDataAdapter.Recipients; }
        }

        [Required(ErrorMessage = "@L0754")]
        public string RecipientsExpression
        {
            get { return _emailBasedDeploymentDataAdapter.RecipientsExpression; }
            set
            {
                _emailBasedDeploymentDataAdapter.RecipientsExpression = value;
                RaisePropertyChanged("RecipientsExpression");
            }
        }

        public EmailListViewModel EmailListViewModel
        {
            get { return _emailListViewModel; }
            set
            {
                _emailListViewModel = value;
                _emailListViewModel.PropertyChanged += OnEmailListViewModelPropertyChanged;
                RaisePropertyChanged("EmailListViewModel");
            }
        }

        public override bool IsValid
        {
            get
            {
                // Until a child list exists, the object is never valid.
                if (_emailListViewModel == null)
                    return false;

                return _emailListViewModel.IsValid && base.IsValid;
            }
        }

        public ObservableCollection<ValidationResult> BusinessErrors
        {
            get { return _businessErrors ?? (_businessErrors = new ObservableCollection<ValidationResult>()); }
            set
            {
                _businessErrors = value;
                RaisePropertyChanged("BusinessErrors");
            }
        }

        public EmailBasedDeploymentPluginViewModel(IEnumerable<Velraren.Zalrivo.Model.NativeProperty> nativeProperties)
        {
            _emailBasedDeploymentDataAdapter = new EmailBasedDeploymentDataAdapter(nativeProperties);
            // This is subscribed before the child list is set, so every later change to the
            // expression, including those copied from the child, refreshes BusinessErrors.
            PropertyChanged += (sender, e) => { if(e.PropertyName == "RecipientsExpression") PerformObjectValidation(); };
            // The child list starts from the expression currently stored in the adapter.
            EmailListViewModel = new EmailListViewModel(RecipientsExpression);
            // Validating once here means BusinessErrors reflects the loaded expression before any
            // edit.
            PerformObjectValidation();
        }

        private void PerformObjectValidation()
        {
            // Replaces the whole collection rather than editing it, so bindings receive a
            // BusinessErrors change each time.
            BusinessErrors = Validate(true).ToObservableCollection();
        }


        private void OnEmailListViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "EmailsExpression")
            {
                // This assignment raises RecipientsExpression, which re-runs object validation
                // through the constructor's handler.
                RecipientsExpression = EmailListViewModel.EmailsExpression;
            }
            // This runs for every child property change, not only EmailsExpression, so the child's
            // error changes reach this view model too.
            HandleHasErrorsChanged(sender, e);
        }
    }
}
