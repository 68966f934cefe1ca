/*
 * Keeps a registry of connected engines keyed by node and runs two background loops over it.
 * RegisterEngine attaches a disconnect handler and the node's message queue to each engine and
 * wraps it in an EngineProxyContext. It also starts the visitor thread when the first engine
 * arrives, while the message-queue thread already starts in the constructor. The visitor loop
 * pumps every registered context once per visit interval, and the message-queue loop resends
 * stored messages older than a configured threshold. Both loops work on snapshots of the
 * dictionary taken under its lock, and both exit when Stop sets the shared stop event.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity.Core;
using System.Linq;
using System.Reflection;
using System.Threading;
using Velraren.Messaging;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Scheduler.Iface;
using Velraren.Zalrivo.Service.Database;
using Velraren.Zalrivo.Service.Iface;
using Velraren.Zalrivo.Util;
using log4net;

namespace Velraren.Zalrivo.Service.Core
{
    /// <summary>
    /// Provides functionality to manage registration and spawning threads for
    /// other functions related to engine connectivity.
    /// </summary>
    internal class EngineProxyVisitor : IEngineLocator
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Milliseconds Stop waits for each thread to finish before aborting it.
        /// </summary>
        private const int StopWaitTimeout = 500;
        /// <summary>
        /// Floors applied in the constructor: a requested delay of 2000 becomes 5000, and a visit
        /// timeout of 3000 becomes 10000, while larger values pass through unchanged.
        /// </summary>
        private const int MinimumPollDelay = 5000;
        private const int MinimumVisitTimeout = 10000;

        /// <summary>
        /// Node-to-context map; methods here lock on this dictionary itself before reading or
        /// changing it, so that lock is the one shared by both threads and all callers.
        /// </summary>
        private readonly IDictionary<Node, EngineProxyContext> _engines;
        private readonly IZalrivoDatabase _database;
        private readonly IMessageQueueManager _messageQueueManager;
        private readonly ILicenceIssuer _licenceIssuer;

        /// <summary>
        /// Loaded once in the constructor and not reloaded by this class; only its resend threshold
        /// is read, by the message-queue loop.
        /// </summary>
        private ZalrivoServerConfiguration _serverConfiguration;
        private Thread _visitorThread;
        private Thread _messageQueueThread;
        /// <summary>
        /// Both loops use this event as their sleep, so setting it both cuts the current wait short
        /// and ends the loop.
        /// </summary>
        private ManualResetEvent _stop;
        private int _engineVisitTimeout;
        private int _messageQueueTimeout;
        private int _delayVisitTime;

        public EngineProxyVisitor(IZalrivoDatabase database, IMessageQueueManager messageQueueManager,
            ILicenceIssuer licenceIssuer, int engineVisitTimeout, int delayVisitTime, int messageQueueTimeout)
        {
            _engines = new Dictionary<Node, EngineProxyContext>();
            _database = database;
            _messageQueueManager = messageQueueManager;
            _licenceIssuer = licenceIssuer;

            _serverConfiguration = _database.ConfigurationDatabase.LoadConfiguration<ZalrivoServerConfiguration>();

            _engineVisitTimeout = engineVisitTimeout < MinimumVisitTimeout ? MinimumVisitTimeout : engineVisitTimeout;
            _delayVisitTime = delayVisitTime < MinimumPollDelay ? MinimumPollDelay : delayVisitTime;
            // Unlike the other two timeouts this one is not clamped and goes straight to WaitOne.
            _messageQueueTimeout = messageQueueTimeout;
            _stop = new ManualResetEvent(false);

            // Created but not started here; RegisterEngine starts it when the first engine is
            // added.
            _visitorThread = ThreadFactory.Instance.Create(VisitorThread);
            _messageQueueThread = ThreadFactory.Instance.Create(MessageQueueThread);
            // The message-queue thread runs from construction, even before any engine is
            // registered.
            _messageQueueThread.Start();
        }

        #region IEngineLocator Members

        public IEnumerable<IContextZalrivoEngine> GetEngines()
        {
            lock (_engines)
            {
                // Returns a copied list so callers can enumerate it after the lock is released.
                return _engines.Select(e => e.Value.Engine).ToList();
            }
        }

        public IContextZalrivoEngine FindEngineForNode(Node node)
        {
            lock (_engines)
            {
                // Returns null for an unregistered node; matching depends on Node's equality as a
                // dictionary key.
                return _engines.ContainsKey(node) ? _engines[node].Engine : null;
            }
        }

        public IEnumerable<IContextZalrivoEngine> FindEnginesForNodes(IEnumerable<Node> nodes)
        {
            lock (_engines)
            {
                // FindEngineForNode takes the same lock again on this thread, which Monitor
                // allows; nodes without an engine are dropped from the result.
                return nodes.Select(FindEngineForNode).Where(engine => engine != null).ToList();
            }
        }

        public int EngineCount
        {
            get { return _engines.Count; }
        }

        public Node GetRegisteredNode(IContextZalrivoEngine context)
        {
            lock (_engines)
            {
                // FirstOrDefault yields a default pair (null key and value) when nothing matches,
                // so comparing against a new default pair detects the miss and gives null.
                var kvp = EngineForZalrivoContext(context).FirstOrDefault();
                return kvp.Equals(new KeyValuePair<Node, EngineProxyContext>()) ? null : kvp.Key;
            }
        }

        public void UnregisterEngine(IContextZalrivoEngine engine)
        {
            // Only connected client engines carry the message queue and licence state released
            // below.
            if (!(engine is IConnectedClientEngine))
            {
                throw new ArgumentException("Invalid engine to be unregistered", "engine");
            }

            lock (_engines)
            {
                // ToList takes a snapshot because UnregisterEngineForNode removes entries from the
                // dictionary inside this loop; one licence is released per matching node,
                // identified by its full name.
                foreach (var context in EngineForZalrivoContext(engine).ToList())
                {
                    _licenceIssuer.ReleaseLicence(new FullNameComputerIdentity(context.Key.FullName));
                    UnregisterEngineForNode(context.Key);
                }
            }
        }

        public void UnregisterEngineForNode(Node node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node", "Invalid node");
            }
            lock (_engines)
            {
                if (_engines.ContainsKey(node))
                {
                    ((IConnectedClientEngine)_engines[node].Engine).MessageQueue = null;
                    _log.InfoFormat("Removing engine (probably disconnected): {0}", node.Name);
                    _engines.Remove(node);
                }
            }
        }

        public EngineProxyContext RegisterEngine(Node node, IContextZalrivoEngine engine)
        {
            lock (_engines)
            {
                // Invalid input is logged and reported as a null result rather than thrown.
                if (node == null)
                {
                    _log.Error("Unable to register engine, sessionID is null.");
                    return null;
                }

                if (engine == null)
                {
                    _log.Error("Unable to register engine, engine callback context is null.");
                    return null;
                }

                // A second registration for the same node discards the earlier context, and the
                // new engine takes the key.
                if (_engines.ContainsKey(node))
                {
                    _log.Warn("A session from this computer already exists. Replacing.");
                    _engines.Remove(node);
                }

                _log.InfoFormat("Registering engine for node {0}.", node.FullName);
                
                // The cast throws InvalidCastException for an engine that is not an
                // IConnectedClientEngine.
                var connectedClientEngine = (IConnectedClientEngine) engine;
                connectedClientEngine.Disconnected += EngineDisconnectedHandler;
                connectedClientEngine.MessageQueue = _messageQueueManager.ForNode(node.NodeId);

                var proxyContext = new EngineProxyContext(engine, _database.Events, this);
                _engines.Add(node, proxyContext);

                // The ThreadState check prevents a second Start, which would throw
                // ThreadStateException, for example when the count falls to zero and later returns
                // to one.
                if (_engines.Count == 1 && _visitorThread.ThreadState == ThreadState.Unstarted)
                {
                    _visitorThread.Start();
                }

                return proxyContext;
            }
        }

        #endregion

        public EngineProxyContext GetEngineProxyContext(IContextZalrivoEngine context)
        {
            lock (_engines)
            {
                var kvp = EngineForZalrivoContext(context).FirstOrDefault();
                return kvp.Equals(new KeyValuePair<Node, EngineProxyContext>()) ? null : kvp.Value;
            }
        }

        private IEnumerable<KeyValuePair<Node, EngineProxyContext>> EngineForZalrivoContext(IContextZalrivoEngine context)
        {
            // Interface == is reference comparison, so only the exact engine instance matches; the
            // query is lazy and callers enumerate it inside the lock.
            return _engines.Where(e => e.Value.Engine == context);
        }

        private void VisitorThread()
        {
            _log.Info("Visitor thread started.");
            while (true)
            {
                // WaitOne returns true only when the stop event is set; otherwise it acts as the
                // pause between passes.
                if (_stop.WaitOne(_engineVisitTimeout))
                {
                    _log.Info("Visitor thread received a stop signal.");
                    return;
                }

                try
                {
                    // Cutoff handed to each context: with a 5000 ms delay at 12:00:10 UTC, the
                    // timestamp is 12:00:05.
                    var timestamp = DateTime.UtcNow - TimeSpan.FromMilliseconds(_delayVisitTime);
                    foreach (var engine in GetSafeEngines())
                    {
                        engine.Value.Pump(timestamp, _stop);
                    }
                }
                catch (Exception e)
                {
                    if (_log.IsErrorEnabled)
                    {
                        _log.Error("Unhandled exception during engine processing!", e);
                    }
                }
            }
        }

        private void MessageQueueThread()
        {
            Thread.CurrentThread.Name = "MessageQueueThread";
            _log.Info("Message queue thread started.");
            while (true)
            {
                try
                {
                    // Same stop-or-sleep pattern as the visitor loop, using the message-queue
                    // timeout.
                    if (_stop.WaitOne(_messageQueueTimeout))
                    {
                        _log.Info("Message queue thread received a stop signal.");
                        break;
                    }

                    _log.Debug("Traversing message queues.");
                    _log.DebugFormat("There are {0} stored messages in total.", _messageQueueManager.GetTotalMessageCount());

                    var engines = GetSafeEngines();
                    _log.DebugFormat("Processing {0} registered engines", engines.Count());

                    foreach (var engine in engines)
                    {
                        // One transaction per engine, committed after all of that engine's
                        // messages have been handled.
                        using (var transaction = _database.MessageQueueDatabase.OpenTransaction())
                        {
                            var messageQueue = _messageQueueManager.ForNode(engine.Key.NodeId);
                            var connectedEngine = ((IConnectedClientEngine)engine.Value.Engine);

                            var messageDeliveryTimeoutMilliseconds = _serverConfiguration.MessageQueueResendThreshold;
                            // The threshold is in milliseconds and selects messages whose last
                            // send lies further back than that span.
                            var messagesToResend = messageQueue.GetMessagesSentBefore(TimeSpan.FromMilliseconds(messageDeliveryTimeoutMilliseconds), transaction);

                            if (_log.IsDebugEnabled && messagesToResend.Count() > 0)
                            {
                                _log.DebugFormat("Attempting to resend {0} messages for node {1}", messagesToResend.Count(), engine.Key.Name);
                            }

                            foreach (var message in messagesToResend)
                            {
                                try
                                {
                                    _log.DebugFormat("Trying to resend message {0} to node {1}", message.MessageName, engine.Key.Name);

                                    // Stamped before Send, so the attempt time is set on the
                                    // message even when Send throws.
                                    message.LastSendAttempt = DateTime.UtcNow;
                                    connectedEngine.Send(message.RawData);

                                    _log.Debug("Message successfully sent");

                                    // messages that don't require confirmation will be removed the very moment they are resent
                                    if (!message.RequiresConfirmation)
                                    {
                                        messageQueue.Remove(message, transaction);
                                        // Each removal is saved right away; the transaction is
                                        // still committed once at the end.
                                        transaction.SaveChanges();
                                    }
                                    else
                                    {
                                        // messages that require confirmation stay in queue until the confirmation arrives from the a client
                                        message.Delivered = true;
                                    }
                                }
                                catch (OptimisticConcurrencyException ex)
                                {
                                    // A concurrency conflict on one message is logged at debug
                                    // level, and the loop moves on to the next message.
                                    _log.DebugFormat(ex.Message);
                                }
                                catch (Exception)     // don't report - we're dealing with the exception anyway..
                                {
                                    _log.Info("Unable to deliver message, will be kept in message queue");
                                }
                            }
                            transaction.Commit();
                        }
                    }
                }
                catch (Exception e)
                {
                    // The outer catch keeps the thread running after any failure in a pass,
                    // including in opening or committing a transaction.
                    _log.Error(string.Format("Unhandled exception in {0} thread", Thread.CurrentThread.Name), e);
                }
            }
        }

        public void Stop()
        {
            _log.Info("Stopping managed threads.");
            // Setting the event wakes both loops from their current wait.
            _stop.Set();

            // Each thread gets up to 500 ms to exit before being aborted, so Stop blocks for at
            // most about one second.
            if (_visitorThread.IsAlive && !_visitorThread.Join(StopWaitTimeout))
            {
                _visitorThread.Abort();
                _log.Debug("Visitor thread has been aborted by force.");
            }

            if (_messageQueueThread.IsAlive && !_messageQueueThread.Join(StopWaitTimeout))
            {
                _messageQueueThread.Abort();
                _log.Debug("Message queue thread was aborted.");
            }
        }

        private void EngineDisconnectedHandler(object sender, EventArgs args)
        {
            var engine = (IContextZalrivoEngine)sender;
            var clientEngine = (IConnectedClientEngine)engine;
            // Unsubscribing first keeps the handler from running again for this engine.
            clientEngine.Disconnected -= EngineDisconnectedHandler;
            UnregisterEngine(engine);
        }

        private IEnumerable<KeyValuePair<Node, EngineProxyContext>> GetSafeEngines()
        {
            lock (_engines)
            {
                // Callers get a snapshot so Pump and Send run without holding the lock while
                // registrations change.
                return _engines.ToList();
            }
        }

        public Node FindEngineForNodeFullName(string fullName)
        {
            lock (_engines)
            {
                // Returns the registered Node rather than its engine; SingleOrDefault gives null
                // on no match and throws InvalidOperationException if two nodes share the full
                // name.
                return _engines.Where(n => n.Key.FullName == fullName).Select(n => n.Key).SingleOrDefault();
            }
        }
    }
}
