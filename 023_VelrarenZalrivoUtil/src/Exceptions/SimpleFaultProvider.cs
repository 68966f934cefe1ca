using System;
using System.ServiceModel;

namespace Velraren.Zalrivo.Util.Exceptions
{
    /// <summary>
    /// Simple untyped fault. Reason contains exception message.
    /// </summary>
    public class SimpleFaultProvider : IFaultProvider
    {
        /// <summary>
        /// The client receives the exception message verbatim, with no typed detail.
        /// </summary>
        public FaultException Provide(Exception e)
        {
            return new FaultException(new FaultReason(e.Message), FaultCode.CreateSenderFaultCode(null));
        }
    }
}
