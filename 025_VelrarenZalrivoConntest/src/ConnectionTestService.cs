using System.ServiceProcess;
using System;
using System.Threading;
using Velraren.Zalrivo.Util.Service;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Velraren.Zalrivo.Conntest
{
    /// <summary>
    /// Service host that runs the test once and then stops itself.
    /// </summary>
    public class ConnectionTestService : ServiceBase
    {
        private readonly IServiceWrapper _serviceWrapper;

        private IContainer components;

        public ConnectionTestService(IServiceWrapper serviceWrapper)
        {
            InitializeComponent();

            // wire the service wrapper
            _serviceWrapper = serviceWrapper;
        }

        /// <summary>
        /// On service start event handler
        /// </summary>
        protected override void OnStart(string[] args)
        {
            try
            {
                // forward the call to the wrapper
                _serviceWrapper.OnStart(args);
            }
            catch (ExternalException ex)
            {
                // An external error's own code becomes the service exit code; any other failure
                // exits with -1.
                ExitCode = ex.ErrorCode;
            }
            catch (Exception)
            {
                ExitCode = -1;
            }
            finally
            {
                // the connection test should run just one time - let's stop the service after the
                // task finishes
                ThreadPool.QueueUserWorkItem(SelfStop, this);
            }
        }

        /// <summary>
        /// On service stop event handler
        /// </summary>
        protected override void OnStop()
        {
            // forward the call to the wrapper
            _serviceWrapper.OnStop();
        }

        /// <summary>
        /// State is the service instance passed when the work item is queued.
        /// </summary>
        private void SelfStop(object state)
        {
            var serviceBase = (ServiceBase) state;

            serviceBase.Stop();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ServiceName = "ConnectionTestService";
        }

        #endregion
    }
}
