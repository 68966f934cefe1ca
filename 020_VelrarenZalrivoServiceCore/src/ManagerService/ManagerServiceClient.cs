using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Velraren.Zalrivo.Service.Core.ManagerService
{
    /// <summary>
    /// WCF client of the manager service, which restarts the server on request.
    /// </summary>
    public class ManagerServiceClient : ClientBase<IManagerService>, IManagerService
    {
        public ManagerServiceClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public void Restart(TimeSpan timeout, int maxRetrials)
        {
            Channel.Restart(timeout, maxRetrials);
        }
    }
}
