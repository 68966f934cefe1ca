/*
 * A service behavior, usable as an attribute, that adds an ErrorHandler to every channel
 * dispatcher of the host. Service exceptions then go through ExceptionManager. Only
 * ApplyDispatchBehavior does work; the other two interface methods are empty.
 */
using System;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace Velraren.Zalrivo.Util.Exceptions
{
    public sealed class ExceptionShieldingBehaviorAttribute : Attribute, IServiceBehavior
    {
        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            foreach (ChannelDispatcherBase dispatcherBase in serviceHostBase.ChannelDispatchers)
            {
                // ChannelDispatchers can hold other dispatcher kinds, which the as-cast skips.
                ChannelDispatcher dispatcher = dispatcherBase as ChannelDispatcher;
                if (dispatcher != null)
                {
                    // Added next to any handlers already present; each new instance works against
                    // the shared ExceptionManager.Instance.
                    dispatcher.ErrorHandlers.Add(new ErrorHandler());
                }
            }
        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
        }

        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase,
                                         Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
        }
    }
}
