using System;
using System.ServiceModel;


namespace Velraren.Zalrivo.Service.Core.Exceptions
{
    /// <summary>
    /// Provides methods that allow a class to provide a self created
    /// <see cref="FaultException"/> instance from the given exception.
    /// </summary>
    public interface IFaultProvider
    {
        /// <summary>
        /// Maps an exception to the FaultException to be returned.
        /// </summary>
        FaultException Provide(Exception e);
    }
}
