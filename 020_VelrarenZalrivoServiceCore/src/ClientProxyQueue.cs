/*
 * Forwards server-side notifications to one remote management console through a per-client queue
 * and a dedicated worker thread, so a slow or dead client never blocks the code that raised the
 * event. Public console methods and manager event handlers check the logon flag, wrap the remote
 * call in a ClientRequest delegate and enqueue it. The worker thread wakes when a request is
 * added, or every 10 seconds. It drains the queue under a lock and runs the delegates outside it.
 * Stop signals the thread, which then removes all topic subscriptions and exits; if it has not
 * exited within a second, it is aborted.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Security;
using System.ServiceModel;
using System.Threading;
using log4net;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.ComputerCatalog.Iface;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Scheduler.Iface;
using Velraren.Zalrivo.Service.Iface;
using Velraren.Zalrivo.Util;
using System.Reflection;

namespace Velraren.Zalrivo.Service.Core
{
    /// <summary>
    /// Shared queue and thread machinery. Subclasses decide which manager events a topic name
    /// attaches (HookEvents/UnhookEvents) and whether subscribing is permitted at all
    /// (AllowSubscribe).
    /// </summary>
    public abstract class ProxyQueueBase : IZalrivoSubscribeChannel
    {
        protected readonly string _name;
        protected readonly Thread _clientProxyThread;
        /// <summary>
        /// Manual-reset, so once Stop or a communication failure sets it, it stays set. AddRequest
        /// then drops every later request, and the worker loop takes the stop branch on its next
        /// wait.
        /// </summary>
        protected readonly ManualResetEvent _stop;
        /// <summary>
        /// Set by AddRequest and reset by SendRequests, both while holding the _requests lock, so a
        /// request enqueued after a drain always leaves the event set again.
        /// </summary>
        protected readonly ManualResetEvent _requestOccured;
        /// <summary>
        /// Guarded by locking the queue object itself; it is written by callers of AddRequest and
        /// drained only by the worker thread.
        /// </summary>
        protected Queue<ClientRequest> _requests;
        /// <summary>
        /// Guarded by locking the list itself. Subscribe and Unsubscribe change it, while some
        /// queued delegates read it later on the worker thread.
        /// </summary>
        protected List<string> _subscriptionList;
        protected IZalrivoSubscriptionChannelManager _manager;

        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        protected abstract void HookEvents(string topic);
        protected abstract void UnhookEvents(string topic);
        protected abstract bool AllowSubscribe { get; }

        /// <summary>
        /// The worker thread starts before this constructor returns, so subclass fields assigned
        /// afterwards may not yet be set when the thread first runs. Null arguments and empty name
        /// or prefix strings are rejected before anything is created.
        /// </summary>
        protected ProxyQueueBase(string name, IZalrivoSubscriptionChannelManager manager, string threadPrefix)
        {
            if (threadPrefix == null || name == null || manager == null)
                throw new ArgumentNullException();

            if ((name == "") || (threadPrefix == ""))
                throw new ArgumentException();

            _name = name;
            _manager = manager;

            _requests = new Queue<ClientRequest>();
            _stop = new ManualResetEvent(false);
            _requestOccured = new ManualResetEvent(false);
            _subscriptionList = new List<string>();

            _clientProxyThread = ThreadFactory.Instance.Create(ClientProxyQueueThread);
            // For example, the prefix "CPQ:" and the default client name give the thread name
            // "CPQ:No name!".
            _clientProxyThread.Name = threadPrefix + _name;
            _clientProxyThread.Start();
        }

        /// <summary>
        /// Enqueues a request to the actual operation.
        /// </summary>
        /// <param name="action">The action.</param>
        public void AddRequest(ClientRequest action)
        {
            // WaitOne(0) polls the stop event without blocking and returns true once a stop has
            // been signalled.
            bool stopping = _stop.WaitOne(0);
            if (stopping)
            {
                _log.Info("Proxy queue is in stopping state, discarding request!");
                return;
            }

            // After the worker has exited, whether through stop or an escaped exception, nothing
            // would drain the queue, so the request is dropped instead of piling up.
            if (!_clientProxyThread.IsAlive)
            {
                _log.Warn("Proxy thread not running: " + _clientProxyThread.ThreadState);
                return;
            }


            // Enqueue and Set share the lock that SendRequests holds while draining and resetting.
            // This rules out a Set landing between the drain and the Reset and being lost.
            lock (_requests)
            {
                // Enqueue the action
                _requests.Enqueue(action);

                // Send a notification to the thread that there is new activity.
                _requestOccured.Set();
            }
        }

        protected void ClientProxyQueueThread()
        {
            try
            {
                while (true)
                {
                    // When both handles are signalled, WaitAny reports the lowest index, so a stop
                    // wins over pending requests, and anything still queued is never sent. The
                    // 10000 ms timeout makes the loop call SendRequests at least every 10 seconds
                    // even without a signal.
                    switch (WaitHandle.WaitAny(new WaitHandle[] { _stop, _requestOccured }, 10000))
                    {
                        // If the event is set, leave the loop
                        case 0:
                            _log.Debug("Stop signalled to client proxy thread.");
                            UnsubscribeAll();
                            return;
                        case 1: //a request has just been added
                        case WaitHandle.WaitTimeout:
                            SendRequests();
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Fatal("Unhandled exception in clinet proxy thread.", ex);
            }
            finally
            {
                _log.Debug("Finally block reached, thread exiting.");
            }
        }

        /// <summary>
        /// Stops this instance.
        /// </summary>
        public void Stop()
        {
            Stop(null);
        }

        /// <summary>
        /// Stops this instance.
        /// </summary>
        public void Stop(Action callback)
        {
            _log.Info("Stop received on client proxy queue: " + _name);
            _stop.Set();

            if (_clientProxyThread.Join(1000))
                return;

            _log.Debug("Client " + _name + " still shutting down.");

            if (callback != null)
                callback();

            _log.Warn("Unable to shut down proxy queue: " + _name + " Forcing abort.");
            _clientProxyThread.Abort();
        }



        /// <summary>
        /// Subscribes to event in case of ManagementConsole or to an event COPY in case of Reporting.
        /// </summary>
        /// <param name="topic">The topic.</param>
        public void Subscribe(string topic)
        {
            // For ClientProxyQueue this gate is the logon flag, so a client that is not logged in
            // gets a SecurityException instead of a subscription.
            if (!AllowSubscribe)
            {
                throw new SecurityException("Client not logged in.");
            }

            lock (_subscriptionList)
            {
                // Duplicate topics are ignored, so HookEvents runs once per listed topic.
                // Attaching the same handler twice would deliver each event twice.
                if (_subscriptionList.Contains(topic))
                    return;

                _subscriptionList.Add(topic);

                // Hooking happens inside the lock, so the list and the attached handlers change
                // together with respect to concurrent Subscribe and Unsubscribe calls.
                HookEvents(topic);
            }
        }

        /// <summary>
        /// Unsubscribes the specified topic.
        /// </summary>
        /// <param name="topic">The topic.</param>
        public void Unsubscribe(string topic)
        {
            if (!AllowSubscribe)
            {
                throw new SecurityException("Client not logged in.");
            }

            lock (_subscriptionList)
            {
                // Avoid error if just removing any old subscription
                if (_subscriptionList.Contains(topic))
                {
                    _subscriptionList.Remove(topic);
                }

                // Remove the events always
                UnhookEvents(topic);
            }
        }

        /// <summary>
        /// Sends the requests.
        /// </summary>
        private void SendRequests()
        {
            try
            {
                // The queue is copied out so that the remote calls below run without holding the
                // lock, and AddRequest can keep enqueueing while a slow client call is in flight.
                IList<ClientRequest> requestCopy = new List<ClientRequest>();
                lock (_requests)
                {
                    _log.DebugFormat("There are {0} pending client requests.", _requests.Count);
                    while (_requests.Count > 0)
                    {
                        requestCopy.Add(_requests.Dequeue());
                    }

                    _requestOccured.Reset();
                }

                // now invoke without lock (do not block the rest of the application while waiting for a remote answer)
                foreach (ClientRequest request in requestCopy)
                {
                    // Requests run in FIFO order. If one throws, the rest of this copied batch is
                    // not run and is not put back on the queue.
                    request();
                }
            }
            catch (CommunicationObjectAbortedException)
            {
                _log.Error("Unable to communicate to remote client!");
                _stop.Set();
            }
            catch (TimeoutException)
            {
                _log.Info("Operation timed out (client probably disconnected)");
                _stop.Set();
            }
            catch (Exception ex)
            {
                _log.Error("Unhandled exception during client operation invocation!", ex);
            }
        }

        /// <summary>
        /// Removes all subscriptions for this instance.
        /// </summary>
        private void UnsubscribeAll()
        {
            _log.Debug("Removing all subscriptions.");
            try
            {
                // The loop ends only once RemoveOperationSubscription has shrunk
                // _subscriptionList, because nothing in the loop removes an entry itself. Monitor
                // locks are re-entrant, so a synchronous call back into Unsubscribe on this thread
                // does not deadlock.
                lock (_subscriptionList)
                    while (_subscriptionList.Count > 0)
                        _manager.RemoveOperationSubscription(_subscriptionList[0], this);
            }
            catch (Exception ex)
            {
                _log.Error("Error while removing ClientProxyQueue subscriptions", ex);
            }
        }
    }


    /// <summary>
    /// Implements the console interface itself, so server code can call it as if it were the remote
    /// console while each call is actually deferred to the worker thread.
    /// </summary>
    public class ClientProxyQueue : ProxyQueueBase, IZalrivoManagementConsole
    {
        private const string NoNameClient = "No name!";

        private readonly IZalrivoManagementConsole _console;
        /// <summary>
        /// Starts false and gates every forwarding method and AllowSubscribe; it is changed only
        /// through IsLogged.
        /// </summary>
        private bool _logonStatus;

        public bool IsLogged
        {
            get { return _logonStatus; }
            set { _logonStatus = value; }
        }

        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public ClientProxyQueue(string name, IZalrivoManagementConsole console,
            IZalrivoSubscriptionChannelManager subscriptionChannelManager)
            : base(name, subscriptionChannelManager, "CPQ:")
        {
            _log.InfoFormat("Starting client proxy queue for {0}.", name);

            // The base constructor has already started the worker thread, so it is stopped here
            // before throwing, which can take up to one second.
            if (console == null)
            {
                Stop();
                throw new ArgumentNullException();
            }

            _console = console;
            _logonStatus = false;
        }

        public ClientProxyQueue(IZalrivoManagementConsole console, IZalrivoSubscriptionChannelManager subscriptionChannelManager)
            : this(NoNameClient, console, subscriptionChannelManager)
        {
        }

        private string ClientNotLogged
        {
            get
            {
                return "Client not logged in: " + _name;
            }
        }

        /// <summary>
        /// Maps topic names to manager events; "CatalogNodesChanged" attaches two handlers. Any
        /// other topic, including "DashboardSystemStatusChanged" and "VpsVersionsUpdate", attaches
        /// nothing but still stays in the subscription list.
        /// </summary>
        protected override void HookEvents(string topic)
        {
            _log.Debug("Hooking event: " + topic);
            switch (topic)
            {
                case "SchedulerJobChanged":
                    _manager.TaskChanged += SchedulerJobChanged;
                    break;

                case "CatalogNodesChanged":
                    _manager.ComputerCatalogNodeChanged += OnCatalogNodeChanged;
                    _manager.ComputerCatalogMultipleNodesChanged += OnCatalogMultipleNodesChanged;
                    break;

                case "CatalogNodeGroupChanged":
                    _manager.ComputerCatalogNodeGroupChanged += OnCatalogNodeGroupChanged;
                    break;

                case "SystemMessageUpdate":
                    _manager.SystemMessageSent += OnSystemMessageSent;
                    break;

                case "NodeLoginRequestsUpdated":
                    _manager.NodeLoginRequestsChanged += OnNodeLoginRequestsUpdated;
                    break;

                default:
                    _log.Debug("No events hooked for request " + topic);
                    break;
            }
        }

        /// <summary>
        /// Must mirror HookEvents topic for topic, or a handler would stay attached after
        /// unsubscribe or UnsubscribeAll.
        /// </summary>
        protected override void UnhookEvents(string topic)
        {
            _log.Debug("Unhooking event: " + topic);
            switch (topic)
            {
                case "SchedulerJobChanged":
                    _manager.TaskChanged -= SchedulerJobChanged;
                    break;

                case "CatalogNodesChanged":
                    _manager.ComputerCatalogNodeChanged -= OnCatalogNodeChanged;
                    _manager.ComputerCatalogMultipleNodesChanged -= OnCatalogMultipleNodesChanged;
                    break;

                case "CatalogNodeGroupChanged":
                    _manager.ComputerCatalogNodeGroupChanged -= OnCatalogNodeGroupChanged;
                    break;

                case "SystemMessageUpdate":
                    _manager.SystemMessageSent -= OnSystemMessageSent;
                    break;

                case "NodeLoginRequestsUpdated":
                    _manager.NodeLoginRequestsChanged -= OnNodeLoginRequestsUpdated;
                    break;

                default:
                    _log.DebugFormat("No events unhooked for request {0}.", topic);
                    break;
            }
        }


        #region SCHEDULER
        /// <summary>
        /// Every forwarding method follows the same pattern: throw SecurityException when not
        /// logged in, otherwise capture the arguments in a closure and enqueue it. When it is
        /// called from a manager event handler, that exception propagates to whoever raised the
        /// event.
        /// </summary>
        public void SchedulerJobChanged(Job updatedJob, JobChangeType changeType)
        {
            if (!_logonStatus)
            {
                throw new SecurityException(ClientNotLogged);
            }

            _log.Debug("Updating queue with task change data: " + updatedJob.Name);
            AddRequest(() =>
            {
                _log.Debug("Sending job data update: " + updatedJob.Name);
                _console.SchedulerJobChanged(updatedJob, changeType);
            });
        }
        #endregion

        #region MANAGEMENT_CONSOLE
        public void DashboardSystemStatusChanged(SystemStatusDataItem[] updatedStatus)
        {
            if (!_logonStatus)
            {
                throw new SecurityException(ClientNotLogged);
            }

            AddRequest(() =>
            {
                // The subscription is checked when the request is sent, not when it is queued, so
                // unsubscribing in between suppresses the call. The lock keeps Contains from
                // racing Subscribe and Unsubscribe.
                lock (_subscriptionList)
                {
                    if (!_subscriptionList.Contains("DashboardSystemStatusChanged"))
                        return; //we are no longer subscribed
                }

                _log.Debug("Sending SystemStatusUpdate...");
                _console.DashboardSystemStatusChanged(updatedStatus);
            });
        }

        public void VpsVersionsUpdate(VpsVersionDataItem[] updatedVersions)
        {
            if (!_logonStatus)
            {
                throw new SecurityException(ClientNotLogged);
            }

            AddRequest(() =>
            {
                lock (_subscriptionList)
                {
                    if (!_subscriptionList.Contains("VpsVersionsUpdate"))
                        return; //we are no longer subscribed
                }

                _log.Debug("Executing VPS versions update.");
                _console.VpsVersionsUpdate(updatedVersions);
            });
        }

        public void SystemMessageSent(SystemMessage message)
        {
            if (!_logonStatus)
            {
                throw new SecurityException(ClientNotLogged);
            }

            AddRequest(() =>
            {
                _log.Debug("Sending system message update...");
                _console.SystemMessageSent(message);
            });
        }

        public void GenerateTroubleshootingPackageResponse(TroubleshootingFile troubleshootingFile)
        {
            if (!_logonStatus)
            {
                throw new SecurityException(ClientNotLogged);
            }

            AddRequest(() =>
            {
                // A null file is still forwarded to the console; only the log message differs.
                if (troubleshootingFile != null)
                {
                    _log.Debug("Sending troubleshooting file info: " + troubleshootingFile.FilePath);
                }
                else
                {
                    _log.Debug("Sending null (error) troubleshooting file info");
                }
                _console.GenerateTroubleshootingPackageResponse(troubleshootingFile);
            });
        }

        public void RequestLicenceResponse(LicenseInfo licenseInfo)
        {
            if (!_logonStatus)
            {
                throw new SecurityException(ClientNotLogged);
            }

            AddRequest(() =>
            {
                _log.Debug("Sending trial response.");
                _console.RequestLicenceResponse(licenseInfo);
            });
        }


        #endregion

        #region COMPUTER_CATALOG

        public void CatalogNodesChanged(Node[] updatedNodes, ComputerCatalogChange changeType)
        {
            if (!_logonStatus)
            {
                throw new SecurityException(ClientNotLogged);
            }

            AddRequest(() =>
            {
                _log.Debug("Sending computer catalog node data.");
                _console.CatalogNodesChanged(updatedNodes, changeType);
            });
        }

        public void CatalogNodeGroupChanged(NodeGroup updatedNodeGroup, ComputerCatalogChange changeType)
        {
            if (!_logonStatus)
            {
                throw new SecurityException(ClientNotLogged);
            }

            AddRequest(() =>
            {
                _log.Debug("Sending computer catalog node group data.");
                _console.CatalogNodeGroupChanged(updatedNodeGroup, changeType);
            });
        }

        public void MirrorInfoUpdate(MirrorInfo info)
        {
            if (!_logonStatus)
            {
                throw new SecurityException(ClientNotLogged);
            }

            AddRequest(() =>
            {
                _log.Debug("Sending mirror info update.");
                _console.MirrorInfoUpdate(info);
            });
        }

        /// <summary>
        /// Wraps the single changed node in a one-element array so both catalog events reach the
        /// client through the same CatalogNodesChanged call.
        /// </summary>
        private void OnCatalogNodeChanged(object sender, ComputerCatalogNodeChangedArgs e)
        {
            CatalogNodesChanged(new Node[] { e.SourceNode }, e.Change);
        }

        private void OnCatalogMultipleNodesChanged(object sender, ComputerCatalogMultipleNodesChangedArgs e)
        {
            CatalogNodesChanged(e.Nodes, e.Change);
        }

        private void OnCatalogNodeGroupChanged(object sender, ComputerCatalogNodeGroupChangedEventArgs e)
        {
            CatalogNodeGroupChanged(e.SourceNodeGroup, e.Change);
        }
        #endregion

        #region GENERIC_SERVER
        public void GenerateReportResponse(ReportFile reportFile)
        {
            if (!_logonStatus)
            {
                throw new SecurityException(ClientNotLogged);
            }

            AddRequest(() =>
            {
                // As with troubleshooting files, a null report is forwarded; only the log text
                // changes.
                if (reportFile != null)
                {
                    _log.Debug("Sending report file info: " + reportFile.FilePath);
                }
                else
                {
                    _log.Debug("Sending null (error) report file info");
                }
                _console.GenerateReportResponse(reportFile);
            });
        }

        public void ServerShutdown(ShutdownReason shutdownReason)
        {
            if (!_logonStatus)
            {
                throw new SecurityException(ClientNotLogged);
            }

            AddRequest(() =>
            {
                _log.Debug("Sending server shutdown...");
                _console.ServerShutdown(shutdownReason);
            });
        }
        #endregion

        #region Messaging
        private void OnSystemMessageSent(object sender, SystemMessageEventArgs e)
        {
            SystemMessageSent(e.SystemMessage);
        }
        #endregion

        #region NODE_LOGIN_REQUESTS
        public void NodeLoginRequestsChanged(IEnumerable<EntityBehavior<NodeLoginRequest>> requests)
        {
            if (!_logonStatus)
            {
                throw new SecurityException(ClientNotLogged);
            }

            AddRequest(() =>
            {
                _log.Debug("Sending node login request updates.");
                _console.NodeLoginRequestsChanged(requests);
            });
        }

        private void OnNodeLoginRequestsUpdated(object sender, NodeLoginRequestsEventArgs e)
        {
            NodeLoginRequestsChanged(e.Requests);
        }
        #endregion

        protected override bool AllowSubscribe
        {
            get
            {
                return _logonStatus;
            }
        }
    }
}
