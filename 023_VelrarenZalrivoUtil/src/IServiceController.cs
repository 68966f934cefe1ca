/*
 * Disposable view of a Windows service: its name, status, an existence check, and Start and Stop
 * methods that return bool.
 */
using System;
using System.ServiceProcess;

namespace Velraren.Zalrivo.Util
{
    public interface IServiceController : IDisposable
    {
        string ServiceName { get; }
        bool Stop();
        bool Start();
        ServiceControllerStatus Status { get; }

        bool ServiceExists { get; }
    }
}
