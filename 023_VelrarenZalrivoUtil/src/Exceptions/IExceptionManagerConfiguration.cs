/*
 * Registers exception handlers and WCF fault providers keyed by a generic exception type, plus one
 * default of each; every method returns an ExceptionManagerConfiguration.
 */
using System.ServiceModel;

namespace Velraren.Zalrivo.Util.Exceptions
{
    public interface IExceptionManagerConfiguration
    {
        ExceptionManagerConfiguration AddHandler<TException>(IExceptionHandler manager);
        ExceptionManagerConfiguration SetDefaultHandler(IExceptionHandler handler);
        ExceptionManagerConfiguration AddFaultProvider<TException>(IFaultProvider provider);
        ExceptionManagerConfiguration SetDefaultFaultProvider(IFaultProvider provider);
    }
}
