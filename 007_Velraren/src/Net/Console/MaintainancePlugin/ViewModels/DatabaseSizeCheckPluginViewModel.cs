/*
 * Edits the database size check settings for binding, passing the warning percent, the console
 * warning flag and the recipients expression straight through to a DatabaseSizeDataAdapter built
 * from the given native properties. An EmailListViewModel edits the recipients. When its
 * EmailsExpression changes, the value is copied into RecipientsExpression. Changes to
 * RecipientsExpression or WarnInConsole re-run validation, which includes the class-level
 * DatabaseSizeCheckValidation rule. The results are published in BusinessErrors.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Velraren.Net.Console.Infrastructure.Common;
using Velraren.Zalrivo.Util;
using Velraren.Net.Console.MaintainancePlugin.Controls;
using Velraren.Zalrivo.MaintainancePlugin.Iface;
using Velraren.Zalrivo.Model;
using System.ComponentModel.DataAnnotations;

namespace Velraren.Net.Console.MaintainancePlugin.ViewModels
{
	[DatabaseSizeCheckValidation]
	public class DatabaseSizeCheckPluginViewModel : ViewModelBase
	{
		/// <summary>
		/// Holds every stored setting, so the view model keeps no copies and each getter reads the
		/// adapter's current value.
		/// </summary>
		private readonly DatabaseSizeDataAdapter _databaseSizeDataAdapter;
		private EmailListViewModel _emailListViewModel;
		private ObservableCollection<ValidationResult> _businessErrors;

		public IEnumerable<string> Recipients
		{
			get { return _databaseSizeDataAdapter.Recipients; }
		}

		public string RecipientsExpression
		{
			get { return _databaseSizeDataAdapter.RecipientsExpression; }
			set
			{
				_databaseSizeDataAdapter.RecipientsExpression = value;
				RaisePropertyChanged("RecipientsExpression");
			}
		}

		[Required]
		public int WarningPercent
		{
			get
			{
				return _databaseSizeDataAdapter.WarningPercent;
			}
			set
			{
				_databaseSizeDataAdapter.WarningPercent = value;
				RaisePropertyChanged("WarningPercent");
			}
		}

		public bool WarnInConsole
		{
			get
			{
				return _databaseSizeDataAdapter.WarnInConsole; 

			}
			set
			{
				_databaseSizeDataAdapter.WarnInConsole = value;
				RaisePropertyChanged("WarnInConsole");
			}
		}

		public EmailListViewModel EmailListViewModel
		{
			get
			{
				return _emailListViewModel;
			}
			set
			{
				_emailListViewModel = value;
				// Subscribing lets edits in the email list flow back into RecipientsExpression and
				// the error state.
				_emailListViewModel.PropertyChanged += OnEmailListViewModelPropertyChanged;
				RaisePropertyChanged("EmailListViewModel");
			}
		}

		public override bool IsValid
		{
			get
			{
				// Without an email list there is nothing to check the recipients against, so the
				// model counts as invalid.
				if (_emailListViewModel == null)
				{
					return false;
				}
				
				return _emailListViewModel.IsValid && base.IsValid;
			}
		}

		public ObservableCollection<ValidationResult> BusinessErrors
		{
			get {
				// Created on first read so bindings get an empty collection rather than null
				// before any validation runs.
				if (_businessErrors == null)
				{
					_businessErrors = new ObservableCollection<ValidationResult>();
				}
				return _businessErrors; 
			}

			set
			{
				_businessErrors = value;
				RaisePropertyChanged("BusinessErrors");}
		}

		public DatabaseSizeCheckPluginViewModel(IEnumerable<NativeProperty> nativeProperties)
		{
			_databaseSizeDataAdapter = new DatabaseSizeDataAdapter(nativeProperties);

			// Only the two properties the class-level rule reads trigger validation, so a
			// WarningPercent change does not refresh BusinessErrors.
			PropertyChanged += (sender, e) =>
			                   	{
			                   		if (e.PropertyName == "WarnInConsole" || e.PropertyName == "RecipientsExpression")
			                   		{
			                   			PerformObjectValidation();
			                   		}
			                   	};
			// Seeded with the stored expression. The setter also subscribes to its changes.
			EmailListViewModel = new EmailListViewModel(RecipientsExpression);
			// Runs once so BusinessErrors reflects the stored settings before the first edit.
			PerformObjectValidation();
		}

		private void OnEmailListViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if(e.PropertyName == "EmailsExpression")
			{
				// Going through the setter raises RecipientsExpression's change, and the
				// constructor's handler then re-validates.
				RecipientsExpression = EmailListViewModel.EmailsExpression;
			}

			// Passed on for every email list property change, not only EmailsExpression.
			HandleHasErrorsChanged(sender, e);
		}

		private void PerformObjectValidation()
		{
			// Assigns through the setter so a BusinessErrors change notification fires and
			// bindings switch to the new collection.
			BusinessErrors = Validate(false).ToObservableCollection();
		}
	}
}
