using System;

namespace Velraren.Zalrivo.Service.Core.Exceptions
{
    /// <summary>
    /// Provides methods that allow a class to configure the exception manager.
    /// </summary>
    /// <example>
    /// Use ExceptionManagerCreationStrategy to configure the Exception Manager.
    /// <code>
    ///    ExceptionManagerConfiguration policiesConfiguration =
    ///                 new ExceptionManagerConfiguration();
    /// 
    ///    newapps.ConfigurationContainer.Configure&lt;IExceptionManagerConfiguration&gt;(
    ///                                                     policiesConfiguration);   
    /// </code>
    /// </example>
    public interface IExceptionManagerConfiguration
    {
        /// <summary>
        /// Every method returns the concrete ExceptionManagerConfiguration, so calls can be
        /// chained. Handlers and fault providers are registered per exception type, each with a
        /// default for the others.
        /// </summary>
        ExceptionManagerConfiguration AddHandler<TException>(IExceptionHandler manager);
        ExceptionManagerConfiguration SetDefaultHandler(IExceptionHandler handler);
        ExceptionManagerConfiguration AddFaultProvider<TException>(IFaultProvider provider);
        ExceptionManagerConfiguration SetDefaultFaultProvider(IFaultProvider provider);
    }
}
