using System;

namespace Velraren.Zalrivo.Service.Core
{
    /// <summary>
    /// A licence file was refused. Carried to the service boundary, where it becomes a
    /// LicenseValidationFault with the message as its reason.
    /// </summary>
    public class LicenseValidationException : Exception
    {
        public LicenseValidationException(string message)
            : base(message)
        {
        }

        public LicenseValidationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
