using System;
using System.Reflection;
using System.Threading;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Service.Database;
using Velraren.Zalrivo.Service.Iface;
using log4net;

namespace Velraren.Zalrivo.Service.Core
{
    /// <summary>
    /// State kept for one connected engine: asks it for provider status history on each visitor
    /// pass and stores the answers in the events database.
    /// </summary>
    internal class EngineProxyContext
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Granularity for each history type number the engine understands; the index is the type.
        /// </summary>
        private static readonly Guid[] HistoryGranularities =
            {
                Granularity.TodayId,
                Granularity.WeekId,
                Granularity.MonthId,
                Granularity.YearId
            };

        private readonly IContextZalrivoEngine _engine;
        private readonly IEventsDatabase _events;
        private readonly EngineProxyVisitor _visitor;
        private readonly object _syncRoot = new object();

        private Node _node;
        private DateTime[] _since;
        private DateTime _lastRequest = DateTime.MinValue;

        public EngineProxyContext(IContextZalrivoEngine engine, IEventsDatabase events, EngineProxyVisitor visitor)
        {
            if (engine == null) throw new ArgumentNullException("engine");
            if (events == null) throw new ArgumentNullException("events");
            if (visitor == null) throw new ArgumentNullException("visitor");

            _engine = engine;
            _events = events;
            _visitor = visitor;
        }

        /// <summary>
        /// The engine this context belongs to.
        /// </summary>
        public IContextZalrivoEngine Engine
        {
            get { return _engine; }
        }

        /// <summary>
        /// Sets once, for each history type, the time from which history is first asked for: the
        /// latest status stored for the node, or the start of the kept period when none is stored.
        /// </summary>
        public void PrepareProviderDataResendBoundaries()
        {
            var node = GetNode();
            if (node == null)
            {
                _log.Warn("Unable to prepare provider status history boundaries, engine is not registered.");
                return;
            }

            try
            {
                var now = DateTime.UtcNow;
                var since = new DateTime[HistoryGranularities.Length];
                for (int type = 0; type < since.Length; type++)
                {
                    var latest = _events.GetLatestProviderStatusDate(node.NodeId, HistoryGranularities[type]);
                    since[type] = latest ?? KeptPeriodStart(HistoryGranularities[type], now);
                }

                lock (_syncRoot)
                {
                    // Boundaries already advanced by a request are kept.
                    if (_since == null)
                    {
                        _since = since;
                    }
                }
            }
            catch (Exception e)
            {
                _log.Error(string.Format("Unable to prepare provider status history boundaries for node {0}.", node.Name), e);
            }
        }

        /// <summary>
        /// Asks the engine for the history of every type since it was last asked, unless the last
        /// request is not older than timestamp.
        /// </summary>
        public void Pump(DateTime timestamp, WaitHandle stop)
        {
            bool prepared;
            lock (_syncRoot)
            {
                if (_lastRequest >= timestamp)
                {
                    return;
                }
                prepared = _since != null;
            }

            // Normally prepared at login; done here when the pass came first or that call failed.
            if (!prepared)
            {
                PrepareProviderDataResendBoundaries();
            }

            lock (_syncRoot)
            {
                if (_since == null)
                {
                    return;
                }

                var now = DateTime.UtcNow;
                _lastRequest = now;

                try
                {
                    for (int type = 0; type < _since.Length; type++)
                    {
                        if (stop.WaitOne(0))
                        {
                            return;
                        }

                        _engine.QueryProviderStatusesHistory(new ZalrivoOperationContext(), type, _since[type]);
                        _since[type] = now;
                    }
                }
                catch (Exception e)
                {
                    // Caught here so one failing engine does not end the pass for the others.
                    _log.Error("Unable to query provider status history from engine.", e);
                }
            }
        }

        /// <summary>
        /// Stores one provider status history record answered by the engine.
        /// </summary>
        public void ProviderStatusResponse(DateTime start, int type, Guid computerGUID, string providerName,
            int numOfScanned, int numOfInfected)
        {
            Guid nodeId;
            Guid granularityId;
            if (!CheckResponse(type, computerGUID, out nodeId, out granularityId))
            {
                return;
            }

            try
            {
                _events.UpdateProviderStatus(start, granularityId, nodeId, providerName, numOfScanned, numOfInfected);
            }
            catch (Exception e)
            {
                _log.Error(string.Format("Unable to save provider status history of {0} for node {1}.", providerName, nodeId), e);
            }
        }

        /// <summary>
        /// Stores a batch of provider status history records answered by the engine; data holds
        /// "date;scanned;infected" records, each ended by "@".
        /// </summary>
        public void ProviderStatusResponseBatch(int type, Guid computerGUID, string providerName, string data)
        {
            Guid nodeId;
            Guid granularityId;
            if (string.IsNullOrEmpty(data) || !CheckResponse(type, computerGUID, out nodeId, out granularityId))
            {
                return;
            }

            try
            {
                _events.UpdateProviderStatusBatch(granularityId, nodeId, providerName, data);
            }
            catch (Exception e)
            {
                _log.Error(string.Format("Unable to save provider status history batch of {0} for node {1}.", providerName, nodeId), e);
            }
        }

        /// <summary>
        /// Accepts an answer only for a known type and for the node this engine is registered for.
        /// </summary>
        private bool CheckResponse(int type, Guid computerGUID, out Guid nodeId, out Guid granularityId)
        {
            nodeId = Guid.Empty;
            granularityId = Guid.Empty;

            if (type < 0 || type >= HistoryGranularities.Length)
            {
                _log.WarnFormat("Ignoring provider status history of unknown type {0}.", type);
                return false;
            }

            var node = GetNode();
            if (node == null || node.NodeId != computerGUID)
            {
                _log.WarnFormat("Ignoring provider status history for node {0}, engine is not registered for it.", computerGUID);
                return false;
            }

            nodeId = node.NodeId;
            granularityId = HistoryGranularities[type];
            return true;
        }

        private Node GetNode()
        {
            if (_node == null)
            {
                _node = _visitor.GetRegisteredNode(_engine);
            }
            return _node;
        }

        /// <summary>
        /// Oldest time still kept for the granularity, as the provider status cleanup keeps it.
        /// </summary>
        private static DateTime KeptPeriodStart(Guid granularityId, DateTime utcNow)
        {
            if (granularityId == Granularity.TodayId)
            {
                return utcNow.AddDays(-1);
            }
            if (granularityId == Granularity.WeekId)
            {
                return utcNow.AddDays(-7);
            }
            if (granularityId == Granularity.MonthId)
            {
                return utcNow.AddMonths(-1);
            }
            return utcNow.AddYears(-1);
        }
    }
}
