/*
 * WCF error handler that passes service errors to the ExceptionManager singleton. HandleError runs
 * the configured handler and reports the error as handled. ProvideFault replaces the outgoing
 * fault when the manager returns a FaultException. ExceptionManager.Configure must have run first,
 * or Instance throws.
 */
using System;
using log4net;
using System.ServiceModel;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;

namespace Velraren.Zalrivo.Util.Exceptions
{
    public class ErrorHandler : IErrorHandler
    {
        public bool HandleError(Exception error)
        {
            ExceptionManager.Instance.Handle(error);
            // True tells WCF the error was handled, so it does not abort the session and instance
            // context.
            return true;
        }

        public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
            FaultException detail = ExceptionManager.Instance.ProvideFault(error);
            // A null result leaves the fault WCF has already prepared.
            if (detail != null)
            {
                // A fault without an action of its own answers with the request's action.
                fault = Message.CreateMessage(version, detail.CreateMessageFault(), string.IsNullOrEmpty(detail.Action)
                    ? OperationContext.Current.IncomingMessageHeaders.Action : detail.Action);
            }
        }
    }
}
