/*
 * Checks a whole ReportsPluginViewModel for two cross-field rules. It fails when there is no email
 * expression and web publishing is off. It also fails when the report format's enum name is Text
 * while an email expression is set. A value of any other type, null included, throws instead of
 * returning a failure.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Velraren.Zalrivo.Model;
using Velraren.Net.Console.Strings;

namespace Velraren.Net.Console.MaintainancePlugin.ViewModels
{
  public class EmailsOrWebValidation : ValidationAttribute
  {
    #region Methods (1)

    // Protected Methods (1) 

    protected override ValidationResult IsValid(object value, ValidationContext validationContext)
    {
      ReportsPluginViewModel reportsPluginViewModel = value as ReportsPluginViewModel;
      if (reportsPluginViewModel == null)
      {
        throw new ArgumentNullException("value is not ReportsPluginViewModel");
      }
      
      if (String.IsNullOrEmpty(reportsPluginViewModel.EmailsExpression) && !reportsPluginViewModel.PublishOnWeb)
      {
        return new ValidationResult(Strings.Strings.L0729);
      }

      if (reportsPluginViewModel.ReportFormat.ToString() == "Text" && !String.IsNullOrEmpty(reportsPluginViewModel.EmailsExpression))
      {
        return new ValidationResult(Strings.Strings.L0979);
      }

      return ValidationResult.Success;
    }


    #endregion // Methods
  }
}
