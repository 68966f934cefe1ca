/*
 * Contract that builds a WCF FaultException from a given exception.
 */
using System;
using System.ServiceModel;

namespace Velraren.Zalrivo.Util.Exceptions
{
    public interface IFaultProvider
    {
        FaultException Provide(Exception e);
    }
}
