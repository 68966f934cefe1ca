using System;
using System.Collections.Generic;
using Velraren.Zalrivo.Management.Iface;
using log4net;

namespace Velraren.Zalrivo.Service.Core
{
    /// <summary>
    /// Dispatches configuration changes to the handlers registered for the configuration's type,
    /// keyed by the type.
    /// </summary>
    public class ConfigurationTracker : IConfigurationTracker
    {
        private readonly IDictionary<Type, IList<Action<IConfigurationClass, IConfigurationClass>>> _registeredHandlers;
        protected static readonly ILog _log = LogManager.GetLogger(typeof(ConfigurationTracker));

/// <summary>
/// Initializes a new instance of the <see cref="ConfigurationTracker"/> class.
/// </summary>
        public ConfigurationTracker()
        {
            _registeredHandlers = new Dictionary<Type, IList<Action<IConfigurationClass, IConfigurationClass>>>();
        }

/// <summary>
/// Configurations the changed.
/// </summary>
/// <param name="oldConfiguration">The old configuration.</param>
/// <param name="newConfiguration">The new configuration.</param>
        public void ConfigurationChanged(IConfigurationClass oldConfiguration, IConfigurationClass newConfiguration)
        {
            // Lookup uses the runtime type of the new configuration, so a handler registered for a
            // base type or interface is not called for a derived instance.
            if (!_registeredHandlers.ContainsKey(newConfiguration.GetType()))
                return;

            // Handlers run in registration order; an exception in one stops the rest from running.
            foreach (var callback in _registeredHandlers[newConfiguration.GetType()])
                callback(oldConfiguration, newConfiguration);
        }

/// <summary>
/// Registers the specified type.
/// </summary>
/// <param name="configurationType">Type of the configuration.</param>
/// <param name="changeHandler">The change handler.</param>
        public void Register(Type configurationType, Action<IConfigurationClass, IConfigurationClass> changeHandler)
        {
            _log.DebugFormat("Registering new change handler for the {0}.", configurationType.Name);
            // Registering the same handler twice adds it twice, so it will then run twice per
            // change.
            if (!_registeredHandlers.ContainsKey(configurationType))
                _registeredHandlers[configurationType] = new List<Action<IConfigurationClass, IConfigurationClass>>();

            _registeredHandlers[configurationType].Add(changeHandler);
        }
    }
}
