using System;
using System.Reflection;
using Velraren.Zalrivo.Scheduler.Iface;
using Velraren.Zalrivo.Util;
using Velraren.Zalrivo.Model;
using log4net;

namespace Velraren.Zalrivo.Scheduler.Core.Helper
{
    /// <summary>
    /// Implements server job factory interface.
    /// </summary>
    public class ServerExecutableJobFactory : IServerExecutableJobFactory
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly PluginLoader<ITaskDescription> _loader;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ServerExecutableJobFactory"/> class.
        /// </summary>
        /// <param name="loader">Loader of task definitions </param>
        public ServerExecutableJobFactory(PluginLoader<ITaskDescription> loader)
        {
            _loader = loader;
        }

        /// <summary>
        /// Creates server job from job definition.
        /// </summary>
        /// <param name="definition"> job definition </param>
        /// <returns> instance of server job class </returns>
        public ITask CreateServerExecutableJob(Job definition)
        {
            try
            {
                // The task type's defining type is instantiated through the plugin loader with no
                // constructor arguments, which is why the client task classes keep parameterless
                // constructors.
                return _loader.CreatePluginInstance(definition.TaskType.DefiningType, null);

            }
            catch (Exception e)
            {
                // Any creation failure is logged and turned into a null return, so callers must
                // check for null rather than catch.
                _log.Error("Task runtime creation error.", e);
            }            
          
            return null;
        }
    }
}
