/*
 * Child window listing validation errors under an optional message; every constructor funnels into
 * the first, and ValidationItem sequences are first mapped to data-annotation results. OK closes
 * it with DialogResult true.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using ValidationResult = System.ComponentModel.DataAnnotations.ValidationResult;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using Velraren.Zalrivo.Model.Validation;

namespace Velraren.Net.Console.Controls
{
	public partial class ValidationErrorWindow : ChildWindow
	{
		public ValidationErrorWindow(IEnumerable<ValidationResult> errors, string message)
		{
			InitializeComponent();

			// set message
			if (!string.IsNullOrEmpty(message))
			{
				lblMessage.Text = message;
			}
			// ToList runs any deferred projection once and gives the list a fixed snapshot.
			lstValidationErrors.ItemsSource = errors.ToList();
		}

		public ValidationErrorWindow(IEnumerable<ValidationResult> errors)
			: this(errors, null)
		{
		}

		public ValidationErrorWindow(IEnumerable<ValidationItem> errors, string message) :
			this(errors.Select(x => new ValidationResult(x.ErrorMessage, new []{x.PropertyName})), message)
		{

		}

		public ValidationErrorWindow(IEnumerable<ValidationItem> errors) :
			this(errors, null)
		{
			
		}

		private void OKButton_Click(object sender, RoutedEventArgs e)
		{
			DialogResult = true;
		}
	}
}
