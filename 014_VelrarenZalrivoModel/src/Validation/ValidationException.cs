using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Velraren.Zalrivo.Model.Validation
{
    /// <summary>
    /// Carries the failed checks to the service boundary, where it becomes a ValidationFault.
    /// </summary>
    public class ValidationException : Exception
    {
        public ValidationException(ValidationItem[] validationItems)
            : base(string.Join("; ", validationItems.Select(i => i.PropertyName + ": " + i.ErrorMessage)))
        {
            ValidationItems = validationItems;
        }

        public IEnumerable<ValidationItem> ValidationItems { get; private set; }
    }

    /// <summary>
    /// A single property of an entity failed its check; the message is the entity's own error for it.
    /// </summary>
    public class CustomValidationException : ValidationException
    {
        public CustomValidationException(object entity, string propertyName)
            : base(new[] { CreateItem(entity, propertyName) })
        {
        }

        private static ValidationItem CreateItem(object entity, string propertyName)
        {
            var errorInfo = entity as IDataErrorInfo;
            var property = entity.GetType().GetProperty(propertyName);
            return new ValidationItem(errorInfo == null ? null : errorInfo[propertyName], propertyName,
                property == null ? null : property.GetValue(entity, null));
        }
    }

    public interface IValidatable
    {
        void Validate();
    }
}
