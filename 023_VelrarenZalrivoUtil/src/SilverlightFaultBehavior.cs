using System;
using System.Net;
using System.ServiceModel.Configuration;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;
using System.ServiceModel;
using System.ServiceModel.Description;

namespace Velraren.Zalrivo.Util
{
    /// <summary>
    ///  Encapsulates a custom WCF endpoint behavior for enabling providing
    ///  properly structured (and thus unchecked) faults to Silverlight.
    /// </summary>
    /// <remarks>
    /// This class also allows inspecting HTTP level fault information (the status
    /// code and description) that are otherwise unavailable via the 
    /// Silverlight HTTP fault suppression.
    /// <para>
    /// May be used ONLY if we can't configure the WCF server application for 
    ///  MessageHeader-based data transfer.
    /// </para>
    /// </remarks>
    public class SilverlightFaultBehavior : BehaviorExtensionElement, IEndpointBehavior
    {
        /// <summary>
        /// Applies custom behavior
        /// </summary>
        /// <param name="endpoint"></param>
        /// <param name="endpointDispatcher"></param>
        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            var inspector = new SilverlightFaultMessageInspector();
            // One inspector is added per endpoint, so every reply through this endpoint passes
            // BeforeSendReply.
            endpointDispatcher.DispatchRuntime.MessageInspectors.Add(inspector);
        }

        /// <summary>
        /// Add binding parameters
        /// </summary>
        /// <param name="endpoint"></param>
        /// <param name="bindingParameters"></param>
        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }

        /// <summary>
        /// Applies custom client behavior
        /// </summary>
        /// <param name="endpoint"></param>
        /// <param name="clientRuntime"></param>
        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime) { }

        /// <summary>
        /// Validator
        /// </summary>
        /// <param name="endpoint"></param>
        public void Validate(ServiceEndpoint endpoint) { }

        /// <summary>
        /// BehaviorType
        /// </summary>
        public override Type BehaviorType { get { return typeof(SilverlightFaultBehavior); } }
           
        /// <summary>
        /// CreateBehavior
        /// </summary>
        /// <returns></returns>
        protected override object CreateBehavior() { return new SilverlightFaultBehavior(); }

        /// <summary>
        /// Handles fault messages targeted at Silverlight applications
        /// </summary>
        public class SilverlightFaultMessageInspector : System.ServiceModel.Dispatcher.IDispatchMessageInspector
        {
            /// <summary>
            /// Fixes the specified reply message before sending.
            /// </summary>
            public void BeforeSendReply(ref Message reply, object correlationState)
            {
                // Non-fault replies keep their normal HTTP status.
                if (reply != null && reply.IsFault)
                {
                    // Faults are sent with HTTP 200 so a browser plug-in client can read the fault
                    // body instead of seeing a generic transport error.
                    var httpResponse = new HttpResponseMessageProperty {StatusCode = HttpStatusCode.OK};
                    // Replaces any HTTP response property already set on the reply, including its
                    // headers.
                    reply.Properties[HttpResponseMessageProperty.Name] = httpResponse;
                }
            }

            /// <summary>
            /// Called after an inbound message has been received but before the message is dispatched to the intended operation.
            /// </summary>
            /// <returns>
            /// The object used to correlate state. This object is passed back in the <see cref="M:System.ServiceModel.Dispatcher.IDispatchMessageInspector.BeforeSendReply(System.ServiceModel.Channels.Message@,System.Object)"/> method.
            /// </returns>
            public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext) { return null; }
        }
    }
}
