using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Velraren.Net.Console.Infrastructure.Common
{
    public interface IValidatable
    {
        /// <summary>
        /// Reports the current state; Validate returns the individual failures.
        /// </summary>
        bool IsValid { get; }

        ICollection<ValidationResult> Validate(bool validateAllProperties);
    }
}
