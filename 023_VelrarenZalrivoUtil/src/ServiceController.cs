/*
 * Controls one named Windows service through System.ServiceProcess.ServiceController. After each
 * start or stop command it waits until the service reaches the target state or the timeout passes.
 * The instance owns its inner controller and disposes it. GetServices and ServiceExists treat a
 * platform without a service control manager as having no services.
 */
using System;
using System.ServiceProcess;
using log4net;

namespace Velraren.Zalrivo.Util
{
    public class ServiceController : IServiceController, IDisposable
    {
        protected static ILog _log = LogManager.GetLogger(typeof(ServiceController));

        private readonly string _serviceName;
        private readonly TimeSpan _timeout;

        private readonly System.ServiceProcess.ServiceController _serviceController;

        public ServiceController(string serviceName, TimeSpan? timeout = null)
        {
            _serviceName = serviceName;
            // A null timeout means 30 seconds for every wait in Start and Stop.
            _timeout = timeout ?? TimeSpan.FromSeconds(30);
            _serviceController = new System.ServiceProcess.ServiceController(_serviceName);
        }

        /// <summary>
        /// The services installed on this machine. Where there is no Windows service control
        /// manager (Mono outside Windows does not implement the query), there are none.
        /// </summary>
        public static System.ServiceProcess.ServiceController[] GetServices()
        {
            try
            {
                return System.ServiceProcess.ServiceController.GetServices();
            }
            catch (NotImplementedException)
            {
                return new System.ServiceProcess.ServiceController[0];
            }
        }

        public string ServiceName
        {
            get { return _serviceController.ServiceName; }
        }

        /// <summary>
        /// Returns true only when the stop command was accepted. If the command is rejected in the
        /// current state, it still waits for Stopped and returns false, so false can mean the
        /// service was already stopped. A wait that runs out throws
        /// System.ServiceProcess.TimeoutException, which is not caught here.
        /// </summary>
        public virtual bool Stop()
        {
            try
            {
                _log.InfoFormat("Trying to stop {0} service", _serviceName);
                _serviceController.Stop();
                _serviceController.WaitForStatus(ServiceControllerStatus.Stopped, _timeout);
                _log.InfoFormat("{0} has been successfully stopped", _serviceName);
                return true;
            }
            catch(InvalidOperationException)
            {
                _log.DebugFormat("Invalid state {0} to issue stop command to service control manager.", _serviceController.Status);
                _serviceController.WaitForStatus(ServiceControllerStatus.Stopped, _timeout);
                return false;
            }
        }

        /// <summary>
        /// Mirrors Stop: it returns false after a rejected start command, once the service has
        /// reached Running within the timeout.
        /// </summary>
        public virtual bool Start()
        {
            try
            {
                _log.InfoFormat("Trying to start {0} service", _serviceName);
                _serviceController.Start();
                _serviceController.WaitForStatus(ServiceControllerStatus.Running, _timeout);
                _log.InfoFormat("{0} has been successfully started", _serviceName);
                return true;
            }
            catch(InvalidOperationException)
            {
                _log.DebugFormat("Invalid state {0} to issue start command to service control manager.", _serviceController.Status);
                _serviceController.WaitForStatus(ServiceControllerStatus.Running, _timeout);
                return false;
            }

        }

        public bool ServiceExists
        {
            get
            {
                try
                {
                    // Reading Status queries the service control manager, which throws
                    // InvalidOperationException when no service has this name.
                    var unused = _serviceController.Status;
                    return true;
                }
                catch (InvalidOperationException)
                {
                    return false;
                }
                catch (NotImplementedException)
                {
                    // No service control manager (Mono elsewhere than Windows): no service exists.
                    return false;
                }
            }
        }

        public ServiceControllerStatus Status 
        {
            get { return _serviceController.Status; }
        }

        public void Dispose()
        {
            // Dispose service controller
            if (_serviceController != null)
            {
                _serviceController.Dispose();
            }
        }
    }
}
