/*
 * Contract that either turns an exception into a WCF FaultException or handles it.
 */
using System;
using System.ServiceModel;

namespace Velraren.Zalrivo.Util.Exceptions
{
    public interface IExceptionManager
    {
        FaultException ProvideFault(Exception e);

        void Handle(Exception e);
    }
}
