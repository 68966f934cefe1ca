/*
 * Builds a typed FaultException by mapping the exception to TDetail with AutoMapper's static
 * Mapper, with the exception message as the reason. It needs a map from TException to TDetail in
 * that Mapper. Any failure is logged and null is returned, so ErrorHandler keeps WCF's own fault.
 */
using System;
using System.Reflection;
using System.ServiceModel;
using AutoMapper;
using log4net;

namespace Velraren.Zalrivo.Util.Exceptions
{
    public class MappingFaultProvider<TException, TDetail> : IFaultProvider
    {
        protected static ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public FaultException Provide(Exception e)
        {
            FaultException fault = null;
            try
            {
                // The mapping treats e as TException; if it is not one, or no map exists, the
                // throw is caught below.
                TDetail detail = (TDetail)Mapper.Map(e, typeof(TException), typeof(TDetail));
                fault = new FaultException<TDetail>(detail, e.Message);
            }
            catch (Exception ex)
            {
                _log.Error("Unable to map incoming exception to fault!", ex);
            }

            return fault;
        }
    }
}
