/*
 * Class-level rule that fails when the recipients expression is null or empty and WarnInConsole is
 * false. For example, recipients "" with the flag off returns the message, while either setting
 * alone passes.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Velraren.Net.Console.MaintainancePlugin.ViewModels
{
	public class DatabaseSizeCheckValidation : ValidationAttribute
	{
		protected override ValidationResult IsValid(object value,ValidationContext validationContext)
		{
			DatabaseSizeCheckPluginViewModel viewModel = value as DatabaseSizeCheckPluginViewModel;

			if (viewModel == null)
			{
				// Any other object, including null, throws instead of producing a failed result.
				throw new ArgumentNullException("value is not DatabaseSizeCheckPluginViewModel");
			}

			if (String.IsNullOrEmpty(viewModel.RecipientsExpression) && !viewModel.WarnInConsole)
			{
				return new ValidationResult("You have to choose \"Warn in console\" or provide one or more email adresses.");
			}
			
			return ValidationResult.Success;
		}
	}
}
