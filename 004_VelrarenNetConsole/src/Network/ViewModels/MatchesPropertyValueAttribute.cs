using System;
using System.ComponentModel.DataAnnotations;

namespace Velraren.Zalrivo.Model.Validation
{
	/// <summary>
	/// Valid when the property carries the same value as the other property of the same object,
	/// named in the constructor (two entries of one password); the message comes from the
	/// attribute's ErrorMessage or its resource.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	public class MatchesPropertyValueAttribute : ValidationAttribute
	{
		public string OtherPropertyName { get; private set; }

		public MatchesPropertyValueAttribute(string otherPropertyName)
		{
			if (otherPropertyName == null)
			{
				throw new ArgumentNullException("otherPropertyName");
			}

			OtherPropertyName = otherPropertyName;
		}

		protected override ValidationResult IsValid(object value, ValidationContext validationContext)
		{
			var otherProperty = validationContext.ObjectType.GetProperty(OtherPropertyName);
			if (otherProperty == null)
			{
				throw new InvalidOperationException("There is no property " + OtherPropertyName + " on " + validationContext.ObjectType);
			}

			var otherValue = otherProperty.GetValue(validationContext.ObjectInstance, null);
			if (Equals(value, otherValue))
			{
				return ValidationResult.Success;
			}

			var memberNames = validationContext.MemberName == null ? null : new[] { validationContext.MemberName };
			return new ValidationResult(FormatErrorMessage(validationContext.DisplayName), memberNames);
		}
	}
}
