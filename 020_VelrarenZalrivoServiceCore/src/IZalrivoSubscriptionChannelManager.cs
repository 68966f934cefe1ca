/*
 * Contract that pairs string requests with subscribe channels and raises change events for jobs,
 * single catalog nodes, node groups, multiple nodes, sent system messages and node login requests.
 * Adding and removing a subscription both take the same request-and-channel pair of arguments.
 */
using System;
using Velraren.Zalrivo.ComputerCatalog.Iface;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Scheduler.Iface;

namespace Velraren.Zalrivo.Service.Core
{
    public interface IZalrivoSubscriptionChannelManager
    {
        void AddOperationSubscription(string request, IZalrivoSubscribeChannel channel);
        void RemoveOperationSubscription(string request, IZalrivoSubscribeChannel channel);
        event JobChangeDelegate TaskChanged;
        event EventHandler<ComputerCatalogNodeChangedArgs> ComputerCatalogNodeChanged;
        event EventHandler<ComputerCatalogNodeGroupChangedEventArgs> ComputerCatalogNodeGroupChanged;
        event EventHandler<ComputerCatalogMultipleNodesChangedArgs> ComputerCatalogMultipleNodesChanged;
        event EventHandler<SystemMessageEventArgs> SystemMessageSent;
        event EventHandler<NodeLoginRequestsEventArgs> NodeLoginRequestsChanged;
    }
}
