/*
 * Accepts TCP client connections on a configured address, wraps each accepted socket in a
 * messaging channel, and watches all sockets from one monitor thread that polls them with a
 * zero-timeout select every 200 ms. Sockets found readable or in error go into shared queues, and
 * a manual-reset event wakes a pool of five processor threads. Those threads read the bytes, build
 * messages through the message factory and pass them to the socket's channel. A generation
 * observer tracks socket activity, and on each new generation its inactive sockets go through the
 * same cleanup path as read errors, which also raises ChannelError. The constructor starts the
 * monitor thread; Initialize must then start the processor threads, bind the listener and open a
 * UDP receiver, while Stop sets a shared event that every loop and callback checks.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Velraren.Messaging;
using Velraren.Zalrivo.Service.Iface;
using log4net;

namespace Velraren.Messaging
{
    public class ClientHeartbeatSocketMonitor : IClientMonitor<IContextZalrivoEngine, IContextZalrivoEngineConnectionPoint>, IClientMonitorPlugin
    {
        /// <summary>
        /// Fixed port of the UDP receiver opened in Initialize; it binds on every local interface,
        /// unlike the TCP listener.
        /// </summary>
        public const int UdpListenPort = 2075;
        #region "Non-public constructs"

        /// <summary>
        /// Number of worker threads that drain the read and error queues; each is created in the
        /// constructor but only started by Initialize.
        /// </summary>
        private const int SocketActivityProcessorCount = 5;

        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set once by Stop and never reset; the threads wait on it, and the callbacks test it with
        /// WaitOne(0) to tell shutdown apart from real failures.
        /// </summary>
        private readonly ManualResetEvent _stop;
        private readonly Thread _socketActivityMonitorThread;
        private readonly Thread[] _socketActivityProcessThreads;

        private Socket _listenSocket;
        /// <summary>
        /// Maps each accepted socket to its channel; every access locks this dictionary, and the
        /// monitor thread takes its key snapshot from it. Entries are removed only in
        /// CleanupConnection.
        /// </summary>
        private readonly Dictionary<ISocket, MessagingChannel<IContextZalrivoEngine, IContextZalrivoEngineConnectionPoint>>
            _socketChannels;

        private readonly ZalrivoServerMessagingConfiguration _configuration;
        /// <summary>
        /// Readable sockets queued by the monitor thread without duplicates and taken one at a time
        /// by the processor threads through RemoveReadSocket; guarded by locking the list itself.
        /// </summary>
        private readonly List<ISocket> _readSockets;

        /// <summary>
        /// Sockets that select reported in error, queued by the monitor thread and drained
        /// completely by processSocketDisconnections under a lock on the list.
        /// </summary>
        private readonly List<ISocket> _errorSockets;

        /// <summary>
        /// Manual-reset event that the monitor thread sets when it has queued new work; a processor
        /// thread that wakes on it resets it, so another Set is needed to wake threads that wait
        /// later.
        /// </summary>
        private readonly ManualResetEvent _processSockets;
        private readonly MessageFactory _messageFactory;
        private IContextZalrivoEngineConnectionPoint _zalrivoEngineConnectionPoint; 
        private UdpClient _udpClient;
        /// <summary>
        /// Set to null by Stop, so readers such as ActivityWindow copy it to a local before use.
        /// </summary>
        private SocketActivityObserver _socketGenerationObserver;
        #endregion


        #region "Constructor, Destructor, Dispose"

        public ClientHeartbeatSocketMonitor(TimeSpan generationSpan)
           : this(null, generationSpan)
        {
        }

        /// <summary>
        /// A null config falls back to a default ZalrivoServerMessagingConfiguration. The
        /// generation span sets how long a socket may stay idle before its generation is swept.
        /// </summary>
        public ClientHeartbeatSocketMonitor(ZalrivoServerMessagingConfiguration config, TimeSpan generationSpan)
        {
            _configuration = config ?? new ZalrivoServerMessagingConfiguration();
            _socketGenerationObserver = new SocketActivityObserver(generationSpan);
            _socketGenerationObserver.NextGeneration += CleanupDeadGenerations;

            _stop = new ManualResetEvent(false);
            _processSockets = new ManualResetEvent(false);

            // Both message sets are registered here, before any processor thread can call
            // BuildMessage, since those threads start only in Initialize.
            _messageFactory = new MessageFactory(ChecksumProviderFactory.Create(_configuration.ChecksumAlgorithm));
            _messageFactory.RegisterMessages(new IZalrivoEngineConnectionPointMessageFactoryHelper());
            _messageFactory.RegisterMessages(new IZalrivoEngineMessageFactoryHelper());

            _socketActivityProcessThreads = new Thread[SocketActivityProcessorCount];
            // Threads are only created here; starting them needs the connection point, so
            // Initialize does it.
            for (var i = 0; i < SocketActivityProcessorCount; i++)
            {
                _socketActivityProcessThreads[i] = new Thread(ActivityProcessorThread)
                                                   {
                                                       Name = "SocketActivityProcessor" + i,
                                                       IsBackground = true
                                                   };
            }

            _socketChannels = new Dictionary<ISocket, MessagingChannel<IContextZalrivoEngine, IContextZalrivoEngineConnectionPoint>>();

            _readSockets = new List<ISocket>();
            _errorSockets = new List<ISocket>();

            _socketActivityMonitorThread = new Thread(SocketActivityMonitorThread)
                                           {
                                               Name = "SocketMonitor",
                                               IsBackground = true
                                           };
            // The monitor thread runs from construction on, but it finds no sockets to poll until
            // the listener accepts one.
            _socketActivityMonitorThread.Start();
        }

        /// <summary>
        /// Handler for the observer's NextGeneration event. Each socket the observer lists as
        /// inactive is looked up and cleaned up, which closes it, stops its channel and raises
        /// ChannelError. A failure on one socket is logged and the loop goes on with the rest.
        /// </summary>
        private void CleanupDeadGenerations(int newGeneration)
        {
            _log.DebugFormat("Running dead generation cleanup, current generation is {0}", newGeneration);
            try
            {
                // Once the generation number reaches int.MaxValue, the observer is rejuvenated
                // before its inactive sockets are read.
                if (newGeneration == int.MaxValue)
                {
                    _socketGenerationObserver.Rejuvenate();
                }

                foreach (var socket in _socketGenerationObserver.InactiveSockets)
                {
                    try
                    {
                        var channel = FindSocketChannel(socket);
                        CleanupConnection(channel, socket);
                    }
                    catch (Exception ex2)
                    {
                        _log.Error("Error deleting a socket.", ex2);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Error("Error cleaning up dead generations.", ex);
            }
        }

        /// <summary>
        /// Shuts down in a fixed order. The stop event comes first, so callbacks and loops treat
        /// the exceptions that follow as shutdown. Next the observer goes, so no more generation
        /// sweeps run. Then come the listener and the UDP client, then every channel, and last the
        /// threads, which are joined and aborted if they do not finish in time.
        /// </summary>
        public void Stop()
        {
            _stop.Set();
            if (_socketGenerationObserver != null)
            {
                // Detaches the handler and disposes the observer under a lock on it; the field is
                // then set to null, which ActivityWindow reports as a zero window.
                lock (_socketGenerationObserver)
                {
                    _socketGenerationObserver.NextGeneration -= CleanupDeadGenerations;
                    _socketGenerationObserver.Dispose();
                }
                _socketGenerationObserver = null;
            }

            // Linger off with a zero timeout, so Close returns without waiting for unsent data.
            var lingerOption = new LingerOption(false, 0);
            if (_listenSocket != null)
            {
                try
                {
                    try
                    {
                        _log.Debug("Closing the listen socket.");
                        _listenSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Linger,
                                                      lingerOption);
                        _listenSocket.Disconnect(true);
                    }
                        // probably already disposed
                    catch (ObjectDisposedException)
                    {
                        _log.Debug("Listen socket was already disposed.");
                    }
                    catch (SocketException ex)
                    {
                        _log.Debug("Problem occured while shutting down the listen socket.", ex);
                    }
                }
                finally
                {
                    // Runs even if Disconnect failed, so the field is null afterwards;
                    // AcceptCallback then returns early on its null check.
                    _listenSocket.Close();
                    _listenSocket = null;
                }
            }

            // Close UDP client.
            if (_udpClient != null)
            {
                try
                {
                    _log.Debug("Closing UDP Client.");
                    _udpClient.Client.Shutdown(SocketShutdown.Both);
                    _udpClient.Close();
                }
                catch (Exception ex)
                {
                    _log.Error("Error closing the UDP client.", ex);
                }
            }

            _log.Debug("Closing channels.");
            // Channels are stopped but stay in the dictionary; an error from one channel is logged
            // so the rest are still stopped.
            foreach (var channel in _socketChannels.Values)
            {
                try
                {
                    channel.Stop();
                }
                catch (Exception ex)
                {
                    _log.Warn("Problem closing a channel.", ex);
                }
            }

            // Each live processor thread gets 200 ms to see the stop event, since its wait times
            // out after at most 200 ms; a thread that has not finished by then is aborted.
            for (var i = 0; i < SocketActivityProcessorCount; i++)
            {
                try
                {
                    if (_socketActivityProcessThreads[i].IsAlive &&
                        !_socketActivityProcessThreads[i].Join(200))
                    {
                        _log.Warn("Error waiting for processor thread to finish. Aborting...");
                        _socketActivityProcessThreads[i].Abort();
                    }
                }
                catch (Exception ex)
                {
                    _log.Error("Error stopping/aborting a thread.", ex);
                }
            }
            if (!_socketActivityMonitorThread.IsAlive)
                return;


            // The monitor thread gets up to 30 seconds, since it may be inside a select or a
            // cleanup when stop is set.
            if (!_socketActivityMonitorThread.Join(30000))
            {
                _log.Debug("Forcing abort of socket activity monitor thread.");
                _socketActivityMonitorThread.Abort();
            }
 
        }

        #endregion

        #region "Public methods"

        /// <summary>
        /// Must be called once after construction, before any connection arrives; a null connection
        /// point throws before anything starts. The address and port are used for the TCP listener.
        /// </summary>
        public void Initialize(string address, short port, string path, IContextZalrivoEngineConnectionPoint contextZalrivoEngineConnectionPoint)
        {
            if(contextZalrivoEngineConnectionPoint == null)
            {
                throw new ArgumentNullException();  
            }
            _zalrivoEngineConnectionPoint = contextZalrivoEngineConnectionPoint;
            // Processor threads start only here because the channels that Accept builds need the
            // connection point stored just above.
            foreach (var thread in _socketActivityProcessThreads)
            {
                thread.Start();
            }

            if (address == null)
                throw new ArgumentNullException("address");

            IPAddress ipAddress = null;
            try
            {
                ipAddress = IPAddress.Parse(address);
            }
            catch (FormatException)
            {
                if (address.ToLower() == "localhost")
                {
                        _log.Warn(
                            "Using localhost (loopback) for ClientHeartbeatMonitor. Check your configuration?");
                        ipAddress = IPAddress.Loopback;
                }
                else
                {
                    try
                    {
                        var ipAddresses = Dns.GetHostAddresses(address);
                        foreach (var ip in ipAddresses)
                        {
                            if (ip.AddressFamily != AddressFamily.InterNetwork)
                            {
                                _log.Debug("Skipping address because it was not IPv4");
                                continue;
                            }
                            ipAddress = ip;
                            break;
                        }
                    }
                    catch (SocketException ex)
                    {
                        // A DNS failure reaches the caller as an ArgumentException with the socket
                        // error as inner exception.
                        throw new ArgumentException(ex.Message, ex);
                    }
                }
            }

            if (ipAddress == null)
                throw new ArgumentException("Unable to parse IP address from " + address);
            _log.Debug("Binding socket: " + address + ":" + port);
            // Listens with a backlog of 7 pending connections; the first BeginAccept starts the
            // accept chain that AcceptCallback keeps re-arming.
            _listenSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            _listenSocket.Bind(new IPEndPoint(ipAddress, port));
            _listenSocket.Listen(7);
            _listenSocket.BeginAccept(AcceptCallback, null);
            // IPAddress does not overload ==, so this is a reference comparison that holds when
            // the localhost branch assigned IPAddress.Loopback itself. Linger on with a zero
            // timeout then makes Close reset the connection instead of waiting.
            if (ipAddress == IPAddress.Loopback)
            {
                var linger = new LingerOption(true, 0);
                _listenSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Linger,
                                              linger);
            }

            
            _log.Debug("Starting UdpClient for help messages.");
            // Binds on all interfaces at UdpListenPort with broadcast enabled; ReceivedUdpPacket
            // re-arms the receive after each datagram.
            _udpClient = new UdpClient(new IPEndPoint(IPAddress.Any, UdpListenPort))
                {
                    EnableBroadcast = true
                };
            _udpClient.BeginReceive(ReceivedUdpPacket, null);

        }

        /// <summary>
        /// Completes one UDP receive, passes the datagram and its sender to processPacket, then
        /// starts the next receive. Only a pass that succeeds re-arms it, so after any exception
        /// the UDP receiver stays silent while TCP keeps working.
        /// </summary>
        private void ReceivedUdpPacket(IAsyncResult ar)
        {
            _log.Debug("Received UDP data.");
            // EndReceive replaces this endpoint with the sender's address.
            var endPoint = new IPEndPoint(IPAddress.None, 0);
            try
            {
                var bytes = _udpClient.EndReceive(ar, ref endPoint);
                processPacket(bytes, endPoint);

                _udpClient.BeginReceive(ReceivedUdpPacket, null);
            }
            catch (ObjectDisposedException)
            {
                _log.Warn("Object disposed exception in ReceivedUdpPacket. Closing?");
                // ignore, we're probably shutting down or something.
            }
            catch (Exception e)
            {
                _log.Fatal("No longer listening on UDP!", e);
                // this is fatal for discovery, but we don't need to take down the whole thing.
            }

        }

        private void processPacket(byte[] bytes, IPEndPoint endPoint)
        {
            if (bytes == null || bytes.Length == 0 || endPoint == null)
                return; // Nothing to do.
        }

        #endregion
        #region "Public properties"

        public string Protocol
        {
            get { return "tcp://"; }
        }

        /// <summary>
        /// The generation span of the socket observer: a socket with no activity during a whole
        /// generation is closed. Zero once the monitor has stopped.
        /// </summary>
        public TimeSpan ActivityWindow
        {
            get
            {
                // Copied to a local because Stop may set the field to null between the check and
                // the read.
                var observer = _socketGenerationObserver;
                return observer == null ? TimeSpan.Zero : observer.GenerationSpan;
            }
            set
            {
                var observer = _socketGenerationObserver;
                if (observer != null)
                    observer.GenerationSpan = value;
            }
        }
        #endregion

        #region "Unimplemented"

        /// <summary>
        /// Builds the channel for an accepted socket: a client proxy that writes through a
        /// SocketSendBuffer, and a server side bound to the connection point from Initialize, with
        /// PrimaryRetryCount as the channel's corrupt count. The socket is registered with the
        /// generation observer so its inactivity is tracked. If the socket is no longer connected,
        /// SocketSendBuffer throws and AcceptCallback closes the socket; a context that is not an
        /// ISocket returns null, which AddAcceptedSocket stores as that socket's channel.
        /// </summary>
        public MessagingChannel<IContextZalrivoEngine, IContextZalrivoEngineConnectionPoint> Accept(object context)
        {
            var socket = context as ISocket;
            if (socket == null)
            {
                _log.Error("Problem accepting a connection (unable to acquire socket from context).");
                return null;
            }

            var ifc = new ClientForIZalrivoEngine(new SocketSendBuffer(socket), ChecksumProviderFactory.Create(_configuration.ChecksumAlgorithm));
            var channel = new SocketMessagingChannel<IContextZalrivoEngine, IContextZalrivoEngineConnectionPoint>(socket
                                                                                , _configuration.PrimaryRetryCount);
            channel.SetClientServer(ifc, new ServerForIZalrivoEngineConnectionPoint(_zalrivoEngineConnectionPoint, ifc));
            _socketGenerationObserver.RegisterSocket(socket);
            return channel;
        }

        #endregion

        /// <summary>
        /// Raised by CleanupConnection with the stopped channel's RequestChannel, on whichever
        /// thread ran the cleanup: a processor thread, the observer's generation callback, or a
        /// caller of CloseChannel.
        /// </summary>
        public event MonitorChannelErrorDelegate ChannelError;

        /// <summary>
        /// Closes the connection of a channel accepted by this monitor and raises ChannelError for
        /// it. Other channels, and any call after Stop, are ignored.
        /// </summary>
        public void CloseChannel(IMessagingChannel channel)
        {
            if (channel == null || _stop.WaitOne(0))
                return;

            ISocket socket = null;
            MessagingChannel<IContextZalrivoEngine, IContextZalrivoEngineConnectionPoint> socketChannel = null;
            // Linear search by reference, since the dictionary is keyed by socket rather than by
            // channel.
            lock (_socketChannels)
            {
                foreach (var pair in _socketChannels)
                {
                    if (pair.Value != channel)
                        continue;
                    socket = pair.Key;
                    socketChannel = pair.Value;
                    break;
                }
            }
            if (socket == null)
                return;

            // Takes the socket off the read queue so it is no longer queued for reading when it is
            // closed.
            RemoveReadSocket(socket);
            CleanupConnection(socketChannel, socket);
        }

        #region "Private methods"

        /// <summary>
        /// Completion of an asynchronous accept. The next BeginAccept is issued right after
        /// EndAccept, before the new socket is set up, so a slow or failing setup does not hold up
        /// further accepts. acceptPending records that this happened, so the error path does not
        /// issue a second one.
        /// </summary>
        private void AcceptCallback(IAsyncResult ar)
        {
            ISocket acceptedSocket = null;
            var acceptPending = false;
            try
            {
                // Skip all this if we're shutting down.
                if (_listenSocket == null)
                    return;
                // EndAccept on a closed listener throws ObjectDisposedException, which is how
                // shutdown reaches this callback.
                var socket = new NetSocket(_listenSocket.EndAccept(ar));
                acceptedSocket = socket;
                _listenSocket.BeginAccept(AcceptCallback, null);
                acceptPending = true;

                _log.Debug("Socket has been accepted from " + socket.RemoteEndPoint.Serialize());
                // Create a channel for this socket in the map.
                AddAcceptedSocket(socket);
            }
            catch (ObjectDisposedException oe)
            {
                // Event is called on shutdown.
                if (_stop.WaitOne(0))
                {
                    return;
                }
                _log.Warn("Object has been disposed but stop is not signalled!", oe);
                // Disposed without stop means the listener is gone; clearing the field keeps later
                // callbacks from using it.
                _listenSocket = null;
            }
            catch (Exception ex)
            {
                if (_stop.WaitOne(0))
                {
                    _log.Debug("Stop was signalled and callback threw an exception.", ex);
                    return;
                }
                _log.Error("Stop not signalled but exception caught in a callback.", ex);
                // Closes a socket whose channel setup failed, for example when Accept's send
                // buffer rejected it as not connected, so it is not left open without a channel.
                if (acceptedSocket != null)
                {
                    try
                    {
                        acceptedSocket.Close();
                    }
                    catch (Exception closeEx)
                    {
                        _log.Warn("Problem closing an accepted socket.", closeEx);
                    }
                }
                // Re-arms only if the failure came before the earlier BeginAccept. If this attempt
                // also fails, the listener is closed and accepting ends.
                if (!acceptPending)
                {
                    var listenSocket = _listenSocket;
                    try
                    {
                        if (listenSocket != null)
                            listenSocket.BeginAccept(AcceptCallback, null);
                    }
                    catch (Exception acceptEx)
                    {
                        _log.Error("Unable to continue accepting connections.", acceptEx);
                        _listenSocket = null;
                        try
                        {
                            listenSocket.Close();
                        }
                        catch (Exception closeEx)
                        {
                            _log.Warn("Problem closing the listen socket.", closeEx);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the channel through Accept and stores it under the lock; Dictionary.Add throws
        /// ArgumentException if the same socket is added twice.
        /// </summary>
        internal void AddAcceptedSocket(ISocket socket)
        {
            lock (_socketChannels)
            {
                _socketChannels.Add(socket, Accept(socket));
            }
        }

        /// <summary>
        /// Body of each processor thread. It waits for the stop event or the work event: 200 ms
        /// when both queues look empty, no wait when work is queued, so a backlog is drained
        /// without sleeping. Each pass takes one readable socket and then empties the error queue.
        /// MessagingNoDataAvailableException, thrown when a queued socket has no bytes left, is
        /// ignored; any other error is logged and the thread keeps running.
        /// </summary>
        private void ActivityProcessorThread()
        {
            while (true)
            {
                try
                {
                    var waits = new[] { _stop, _processSockets };
                    var timeout = 200;
                    if ((_readSockets.Count > 0) || (_errorSockets.Count > 0))
                    {
                        timeout = 0;
                        _log.DebugFormat("Timeout is zero, sockets to read is {0}.", _readSockets.Count);
                    }

                    // A timeout returns WaitHandle.WaitTimeout, which matches neither case and
                    // still falls through to the queue checks.
                    switch (WaitHandle.WaitAny(waits, timeout))
                    {
                        case 0:
                            _log.Debug("Shutdown received.");
                            return;
 
                        case 1:
                            // Manual-reset, so it must be reset here or every later wait would
                            // return at once; threads already released by the same Set still run
                            // their pass.
                            _processSockets.Reset();
                            break;
                    }
                    if (_readSockets.Count > 0)
                    {
                        var socket = RemoveReadSocket(null);
                        processSocketRead(socket);
                     }
                    if (_errorSockets.Count > 0)
                    {
                        processSocketDisconnections();
                    }
                }
                catch (MessagingNoDataAvailableException)
                {
                }
                catch (Exception ex)
                {
                    _log.Error("Error while processing socket activity.", ex);
                }
            }
        }

        /// <summary>
        /// Drains the whole error queue while holding its lock, so the monitor thread cannot add
        /// entries until it is empty. FindSocketChannel returns null for a socket already removed,
        /// and cleanup then raises no ChannelError.
        /// </summary>
        private void processSocketDisconnections()
        {
            lock (_errorSockets)
            {
                while (_errorSockets.Count > 0)
                {
                    ISocket socket = _errorSockets[0];
                    _errorSockets.RemoveAt(0);

                    CleanupConnection(FindSocketChannel(socket), socket);
                }
            }

        }

        /// <summary>
        /// Reads everything available on one socket and turns it into messages. Locking the socket
        /// serialises this with other readers and with SocketMessagingChannel.Stop, which locks the
        /// same object; the channel lock keeps appends and message building for one channel in
        /// order. A read that yields no bytes, as when the peer has closed, or a socket with no
        /// channel, ends in cleanup.
        /// </summary>
        private void processSocketRead(ISocket socket)
        {
            try
            {
                // A socket queued earlier may already have been drained by another thread; nothing
                // is read then.
                if ((socket == null) || (socket.Available <= 0))
                    return;
                lock (socket)
                {
                    var data = GetSocketData(socket);
                    var channel = FindSocketChannel(socket);


                    if ((channel == null) || (data.Length == 0))
                    {
                        _log.Error(
                            "Could not find a channel for a socket that received data or no data successfully received. Socked and channel will be closed.");
                        CleanupConnection(channel, socket);
                        return;
                    }
                    lock (channel)
                    {
                        try
                        {
                            channel.AppendData(data);

                            Message message;
                            // BuildMessage returning null means the buffered bytes do not yet hold
                            // a whole message; the loop stops and the rest waits for the next read
                            // on this socket.
                            while (channel.PendingData != null)
                            {
                                message = _messageFactory.BuildMessage(channel.PendingData);
                                if (message == null)
                                    break; // need more data.
                                channel.ProcessMessage(message);
                            }
                        }
                        catch (MessagingCorruptException mce)
                        {
                            // Corruption closes the connection, which raises ChannelError through
                            // CleanupConnection.
                            _log.Error("Messaging layer reported corruption. The socket will be closed.", mce);
                            RemoveReadSocket(socket);
                            CleanupConnection(channel, socket);
                            return;
                        }
                        catch (MessagingException)
                        {
                            // Other messaging errors keep the connection open: leftover bytes stay
                            // buffered for the next read, and an empty buffer is reset to null.
                            if (channel.PendingData != null)
                            {
                                if (channel.PendingData.Length > 0)
                                {
                                    _log.DebugFormat("Data left in buffer. It is {0} bytes.",
                                                     channel.PendingData.Length);
                                }
                                else
                                {
                                    channel.PendingData = null;
                                }
                            }

                        }
                        catch (System.Security.SecurityException secx)
                        {
                            _log.Warn("Security exception, closing connection. ", secx);
                            CleanupConnection(channel, socket);
                        }
                    }
                }
            }
            catch (ObjectDisposedException)
            {
                // The socket was closed underneath this read, for example by a concurrent cleanup;
                // it is cleaned up again without a channel, so no ChannelError is raised here.
                CleanupConnection(null, socket);
                _log.Warn("A connection was disposed by the worker thread.");
            }
        }

        /// <summary>
        /// Takes a socket off the read queue under its lock. With null it dequeues the oldest
        /// entry, or returns null on an empty queue; otherwise it removes the given socket and
        /// returns it, or returns null if that socket was not queued.
        /// </summary>
        private ISocket RemoveReadSocket(ISocket socket)
        {
            lock (_readSockets)
            {
                if (socket == null)
                {
                    if (_readSockets.Count <= 0)
                        return null;

                    socket = _readSockets[0];
                    _readSockets.RemoveAt(0);
                    return socket;
                }
                if (!_readSockets.Contains(socket))
                    return null;

                _readSockets.Remove(socket);
                return socket;
            }

        }

        /// <summary>
        /// Reads all bytes the socket reports as available in one Receive. Zero available throws
        /// MessagingNoDataAvailableException, which the processor thread ignores. A receive of zero
        /// bytes, or a receive error, returns an empty array that processSocketRead treats as a
        /// dead connection.
        /// </summary>
        private byte[] GetSocketData(ISocket socket)
        {
            var result = new Byte[socket.Available];

            if (result.Length == 0)
                throw new MessagingNoDataAvailableException(
                    "No data available in the socket.");
            var bytesRead = 0;
            try
            {
                bytesRead = socket.Receive(result); // Just get all data in.
                if (bytesRead == 0)
                    return new Byte[0];
            }
            catch (Exception ex)
            {
                _log.Error("Error during receive.", ex);
                return new Byte[0];
            }

            return result;
        }


        /// <summary>
        /// Returns null when the socket has no entry, for example after CleanupConnection removed
        /// it.
        /// </summary>
        private MessagingChannel<IContextZalrivoEngine, IContextZalrivoEngineConnectionPoint> FindSocketChannel(
            ISocket socket)
        {
            MessagingChannel<IContextZalrivoEngine, IContextZalrivoEngineConnectionPoint> result;
            lock (_socketChannels)
            {
                _socketChannels.TryGetValue(socket, out result);
            }
            return result;
        }

        /// <summary>
        /// Shared teardown for a connection: unregisters the socket from the generation observer,
        /// removes its dictionary entry and closes it, ignoring ObjectDisposedException from a
        /// socket already closed. Only when a channel is given is it stopped and ChannelError
        /// raised, so passing null tears down the socket without notice.
        /// </summary>
        private void CleanupConnection(MessagingChannel<IContextZalrivoEngine, IContextZalrivoEngineConnectionPoint> channel,
            ISocket socket)
        {
            _log.Info("Cleaning up connection.");
            try
            {
                _socketGenerationObserver.UnregisterSocket(socket);
                lock (_socketChannels)
                {
                    if (_socketChannels.ContainsKey(socket))
                        _socketChannels.Remove(socket);
                }
                socket.Close();
                socket = null;
            }
            catch (ObjectDisposedException)
            {
            }
            // FYI: If the channel was already disconnected then there is nothing more to do.
            if (channel == null)
                return;
            channel.Stop();
            if (ChannelError != null)
                ChannelError(this, new MonitorChannelErrorDelegateArgs(channel.RequestChannel));
        }

        /// <summary>
        /// Body of the monitor thread. Every 200 ms it copies the socket keys under the dictionary
        /// lock, runs a zero-timeout select outside that lock, and queues each readable or failed
        /// socket not already queued. The work event is set only when something new was queued, so
        /// sockets still waiting in a queue do not wake the processors again.
        /// </summary>
        private void SocketActivityMonitorThread()
        {
            while (true)
            {
                try
                {
                    // The wait serves as both the 200 ms polling pause and the shutdown check.
                    if (_stop.WaitOne(200))
                    {
                        _log.Debug("Shutdown received in the socket heartbeat thread.");
                        break;
                    }

                    IList<ISocket> wantReads, wantErrors;
                    bool someoneAlerted;
                    lock (_socketChannels)
                    {
                        // With no sockets the pass is skipped; continue leaves the lock and goes
                        // back to the 200 ms wait.
                        if (_socketChannels.Count == 0)
                            continue;

                        wantReads = new List<ISocket>(_socketChannels.Keys);
                        wantErrors = new List<ISocket>(_socketChannels.Keys);
                    }
                    
                    // The lists are read afterwards as the readable and failed sockets, so this
                    // call is expected to trim them in place as Socket.Select does; the zero
                    // timeout polls without blocking.
                    ISocketHelper.Select(wantReads, null, wantErrors, 0);

                    someoneAlerted = false;
                    lock (_readSockets)
                    {
                        foreach (var socket in wantReads)
                        {
                            if (_readSockets.Contains(socket))
                                continue;
                            _readSockets.Add(socket);
                            someoneAlerted = true;
                        }
                    }
                    if (wantErrors.Count > 0)
                    {
                        _log.DebugFormat("At least {0} ISocket instances seem to be in error.", wantErrors.Count);
                        lock (_errorSockets)
                        {
                            foreach (var errorSock in wantErrors)
                            {
                                if (_errorSockets.Contains(errorSock))
                                    continue;
                                _errorSockets.Add(errorSock);
                                someoneAlerted = true;
                            }
                        }
                   }


                    if (someoneAlerted)
                    {
                        _processSockets.Set();
                    }
                }
                catch (Exception ex)
                {
                    _log.Error("Error in heartbeat monitor", ex);
                }
            }
        }

        #endregion
    }
}
