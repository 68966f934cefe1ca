/*
 * Recomputes the application's load level from the number of connected engines and, when the level
 * changes, pushes the matching load-balancing settings to everything that uses them. Each Execute
 * call asks the balancing strategy for a level, passing the engine count and the level kept from
 * the previous call. On a change, the settings are merged into the stored properties in one
 * transaction. Then the global property cache is invalidated, every connected engine is notified,
 * and an activity window derived from the settings goes to the client monitors and the computer
 * catalog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velraren.Zalrivo.ComputerCatalog.Iface;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Scheduler.Iface;
using Velraren.Zalrivo.Service.Database;
using Velraren.Zalrivo.Service.Iface;
using log4net;
using Velraren.Messaging;

namespace Velraren.Zalrivo.Service.Core
{
    public class ActivityMonitor : IMonitor
    {
        private readonly IEngineLocator _connectedEngineLocator;
        private readonly ILoadBalancingStrategy _loadBalancingStrategy;
        private readonly IConfigurationDatabase _configurationDatabase;
        /// <summary>
        /// Enumerated in Execute with an explicit cast, so every element must be an
        /// IClientMonitorPlugin or the loop throws InvalidCastException.
        /// </summary>
        private readonly IEnumerable<object> _clientMonitors;
        private readonly ICachingComputerCatalog _cachingComputerCatalog;
        /// <summary>
        /// Level returned by the previous Execute call, or null before the first one.
        /// </summary>
        private PerformanceLoad _previousPerformanceLoad;
        protected static readonly ILog _log = LogManager.GetLogger(typeof(ActivityMonitor));

        public ActivityMonitor(IEngineLocator connectedEngineLocator,
                               ILoadBalancingStrategy loadBalancingStrategy,
                               IConfigurationDatabase configurationDatabase,
                               IEnumerable<object> clientMonitors,
            ICachingComputerCatalog cachingComputerCatalog)
        {
            _connectedEngineLocator = connectedEngineLocator;
            _loadBalancingStrategy = loadBalancingStrategy;
            _configurationDatabase = configurationDatabase;
            _clientMonitors = clientMonitors;
            _cachingComputerCatalog = cachingComputerCatalog;
        }

        public void Execute()
        {
            _log.Debug("Executing activity monitor.");

            PerformanceLoad newPerformanceLoad = _loadBalancingStrategy.Evaluate(_connectedEngineLocator.EngineCount, _previousPerformanceLoad);
            _log.DebugFormat("Actual application load has been evaluated to {0} (previous: {1}).", newPerformanceLoad, _previousPerformanceLoad);

            // Acts only when there is a previous level and Equals reports a difference, so the
            // first run just records a baseline and writes nothing.
            if ((_previousPerformanceLoad != null) && (!_previousPerformanceLoad.Equals(newPerformanceLoad)))
            {
                IList<NativeProperty> properties;
                using (var transaction = _configurationDatabase.OpenTransaction())
                {
                    _log.Debug("Saving new load balancing properties to the DS.");
                    NativeProperty[] currentProperties = _configurationDatabase.LoadProperties(VelrarenIniTokens.LoadBalancing.All, transaction);
                    // Indexed by path so each new parameter can reuse its stored row; ToDictionary
                    // throws if two stored properties share a path.
                    var currentPropertiesDictionary = currentProperties.ToDictionary(x => x.PropertyPath);

                    properties = new List<NativeProperty>();
                    foreach (NativeProperty potentialNewProperty in newPerformanceLoad.Parameters)
                    {
                        if (currentPropertiesDictionary.ContainsKey(potentialNewProperty.PropertyPath))
                        {
                            NativeProperty currentProperty = currentPropertiesDictionary[potentialNewProperty.PropertyPath];
                            // Stored rows keep their PropertyId and only take the new value; paths
                            // not yet stored get a fresh GUID in the branch below.
                            currentProperty.PropertyValue = potentialNewProperty.PropertyValue;
                            properties.Add(currentProperty);
                        }
                        else
                        {
                            var newProperty = new NativeProperty
                            {
                                PropertyId = Guid.NewGuid(),
                                PropertyPath = potentialNewProperty.PropertyPath,
                                PropertyValue = potentialNewProperty.PropertyValue
                            };
                            properties.Add(newProperty);
                        }
                    }

                    _configurationDatabase.SaveProperties(properties.ToArray(), transaction);
                    transaction.Commit();
                }
                // Runs after the transaction block, so the cache is cleared only once the save has
                // been committed.
                _configurationDatabase.InvalidateGlobalPropertiesCache();
                IEnumerable<IContextZalrivoEngine> engines = _connectedEngineLocator.GetEngines();
                _log.DebugFormat("{0} clients will be notified about new load balancing properties.", engines.Count());
                foreach (IContextZalrivoEngine engine in engines)
                {
                    // Each engine gets a fresh operation context and a VelrarenProperties built
                    // from a new array copy of the saved list.
                    engine.NotifyGlobalProperties(new ZalrivoOperationContext(), new VelrarenProperties(properties.ToArray()));
                }

                // Every parameter value must parse as an int or int.Parse throws, and an empty
                // parameter list makes Min throw.
                int minWaitToGetMsg = newPerformanceLoad.Parameters.Select(x => int.Parse(x.PropertyValue)).Min();

                // The window is three times the smallest value: for 90, 20, 90 and 20 the minimum
                // is 20 and the window is 60 seconds.
                TimeSpan activityWindow = TimeSpan.FromSeconds(minWaitToGetMsg * 3);
                _log.DebugFormat("Setting new activity window to {0}.", activityWindow);
                foreach (IClientMonitorPlugin clientMonitor in _clientMonitors)
                {
                    clientMonitor.ActivityWindow = activityWindow;
                }
                _cachingComputerCatalog.ActivityWindow = (int)activityWindow.TotalSeconds;
            }

            // Stored even when unchanged, so the next call evaluates from this level.
            _previousPerformanceLoad = newPerformanceLoad;
        }
    }
}
