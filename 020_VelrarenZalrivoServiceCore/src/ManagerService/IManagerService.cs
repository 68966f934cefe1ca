using System;
using System.CodeDom.Compiler;
using System.ServiceModel;

namespace Velraren.Zalrivo.Service.Core.ManagerService
{
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(Namespace = "http://velraren.com/AC/ManagerService/",
        ConfigurationName = "ManagerService.IManagerService")]
    public interface IManagerService
    {
        [OperationContract(
            Action = "http://velraren.com/AC/ManagerService/IManagerService/Restart",
            ReplyAction = "http://velraren.com/AC/ManagerService/IManagerService/RestartResponse")]
        void Restart(
            TimeSpan timeout,
            int maxRetrials);
    }
}
