using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Velraren.Messaging;
using Velraren.Zalrivo.Service.Iface;
using Velraren.Zalrivo.Util;
using log4net;

namespace Velraren.Zalrivo.Service.Core.Rpc.Iface
{
    /// <summary>
    /// A tool for creating an instance of a newly created client monitor.
    /// </summary>
    public class ClientMonitorFactory
    {
        /// <summary>
        /// Logging.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Dictionary of registered clientmonitors.
        /// </summary>
        private static readonly Dictionary<string, Type> _clientMonitors;

        /// <summary>
        /// Static c-tor of factory.
        /// </summary>
        static ClientMonitorFactory()
        {
            _clientMonitors = new Dictionary<string, Type>();
        }

        /// <summary>
        /// Register a prefix to be used by the factory.
        /// </summary>
        /// <param name="protocolPrefix">Prefix.</param>
        /// <param name="monitorType">Monitor.</param>
        public static void RegisterClientMonitorType(string protocolPrefix, Type monitorType)
        {
            // The same lock guards registration, creation and unregistration of the static map.
            lock (_clientMonitors)
            {
                // Registering a prefix twice never replaces the first type. A different type is
                // logged as fatal and ignored; the same type only logs a warning.
                if (_clientMonitors.ContainsKey(protocolPrefix) == true)
                {
                    if (_clientMonitors[protocolPrefix] != monitorType)
                    {
                        _log.Fatal("Protocol " + protocolPrefix + " from " + monitorType.AssemblyQualifiedName + " has already been registered from " + _clientMonitors[protocolPrefix].AssemblyQualifiedName + " by " + _clientMonitors[protocolPrefix].Name);
                        return;
                    }
                    else
                    {
                        _log.WarnFormat("Protocol {0}  from {1} has already been registered.", protocolPrefix, monitorType.AssemblyQualifiedName);
                        return;
                    }
                }
                _clientMonitors.Add(protocolPrefix, monitorType);
            }
        }

        /// <summary>
        /// Creates Primary monitor based on prefix.
        /// </summary>
        /// <param name="configuration">Messaging configuration.</param>
        /// <param name="generationSpan">Client generation span.</param>
        /// <param name="contextZalrivoEngineConnectionPoint">Primary context connection point.</param>
        /// <returns>An instance of IClientMonitor.</returns>
        public static IClientMonitor<IContextZalrivoEngine, IContextZalrivoEngineConnectionPoint> CreatePrimary(
            ZalrivoServerMessagingConfiguration configuration,
            TimeSpan generationSpan,
            IContextZalrivoEngineConnectionPoint contextZalrivoEngineConnectionPoint)
        {
            return CreateInternal(configuration.PrimaryProtocolPrefix, configuration.PrimaryServerPort, configuration.PrimaryServerPath, generationSpan,
                                  contextZalrivoEngineConnectionPoint, configuration);
        }

        /// <summary>
        /// Creates Secondary monitor based on prefix.
        /// </summary>
        /// <param name="configuration">Messaging configuration.</param>
        /// <param name="generationSpan">Client generation span.</param>
        /// <param name="contextZalrivoEngineConnectionPoint">Secondary context connection point.</param>
        /// <returns>An instance of IClientMonitor.</returns>
        public static IClientMonitor<IContextZalrivoEngine, IContextZalrivoEngineConnectionPoint> CreateSecondary(
            ZalrivoServerMessagingConfiguration configuration,
            TimeSpan generationSpan,
            IContextZalrivoEngineConnectionPoint contextZalrivoEngineConnectionPoint)
        {
            return CreateInternal(configuration.SecondaryProtocolPrefix, configuration.SecondaryServerPort,
                                  configuration.SecondaryServerPath, generationSpan, contextZalrivoEngineConnectionPoint, configuration);
        }

        /// <summary>
        /// Creates client monitor based on prefix.
        /// </summary>
        /// <param name="protocolPrefix">Protocol prefix.</param>
        /// <param name="serverPort">Server UDP port.</param>
        /// <param name="serverPath">Absolute path to the endpoint.</param>
        /// <param name="generationSpan">Client generation span.</param>
        /// <param name="contextZalrivoEngineConnectionPoint">Monitor connection point.</param>
        /// <param name="configuration">Messaging configuration.</param>
        /// <returns>An instance of IClientMonitor.</returns>
        private static IClientMonitor<IContextZalrivoEngine, IContextZalrivoEngineConnectionPoint> CreateInternal(
            string protocolPrefix,
            short serverPort,
            string serverPath,
            TimeSpan generationSpan,
            IContextZalrivoEngineConnectionPoint contextZalrivoEngineConnectionPoint,
            ZalrivoServerMessagingConfiguration configuration)
        {
            lock (_clientMonitors)
            {
                // A null or empty prefix means no monitor is configured for that channel, so
                // callers get null instead of an exception.
                if (string.IsNullOrEmpty(protocolPrefix) == true)
                {
                    return null;
                }
                if (_clientMonitors.ContainsKey(protocolPrefix) == true)
                {
                    Type monitorType = _clientMonitors[protocolPrefix];

                    // The monitor type needs a public instance constructor taking exactly
                    // (ZalrivoServerMessagingConfiguration, TimeSpan). Without one, the result is null
                    // with nothing logged.
                    ConstructorInfo monitorCtor = monitorType.GetConstructor(
                        BindingFlags.Public | BindingFlags.Instance,
                        null,
                        CallingConventions.Any,
                        new[] { typeof (ZalrivoServerMessagingConfiguration), typeof (TimeSpan) },
                        null);
                    if (monitorCtor == null)
                    {
                        return null;
                    }
                    IClientMonitor<IContextZalrivoEngine, IContextZalrivoEngineConnectionPoint> monitor = null;
                    try
                    {
                        // Invoke wraps constructor failures in TargetInvocationException. These
                        // are logged and then fall through to the null check below.
                        Object monitorObject = monitorCtor.Invoke(new Object[] {configuration, generationSpan});
                        monitor = monitorObject as IClientMonitor<IContextZalrivoEngine, IContextZalrivoEngineConnectionPoint>;
                    }
                    catch (Exception ex)
                    {
                        _log.Warn("Exception thrown in c-tor.", ex);
                    }

                    // Reached both when the constructor threw and when the object does not
                    // implement the expected monitor interface.
                    if (monitor == null)
                    {
                        throw new ApplicationException("Could not create ClientMonitor (" + monitorType.FullName + ")");
                    }

                    // Resolve binding.
                    String bindingAddress = NetworkAdapterBinding.Common.GetPreferredAddress().ToString();

                    // The monitor is bound to the preferred local address and the configured port
                    // only after construction, so constructors must not rely on either.
                    monitor.Initialize(bindingAddress, serverPort, serverPath, contextZalrivoEngineConnectionPoint);
                    return monitor;
                }
                else
                {
                    // A non-empty prefix that was never registered is a configuration error,
                    // unlike the empty prefix above.
                    throw new NotImplementedException("IClientMonitor protocol of " + protocolPrefix +
                                                      " has not been implemented or properly registered.");
                }
            }
        }

        /// <summary>
        /// Unregisters all previously registered client monitors.
        /// </summary>
        public static void UnregisterAll()
        {
            lock (_clientMonitors)
            {
                // Removing keys one at a time under the lock has the same effect as Clear.
                // Monitors already created keep running.
                while (_clientMonitors.Count > 0)
                {
                    _clientMonitors.Remove(_clientMonitors.Keys.First());
                }
            }
        }
    }
}
