/*
 * Messaging channel backed by one ISocket. The socket is required at construction; Stop shuts it
 * down in both directions and closes it, and RemoteEndpoint reports the peer. The corrupt count
 * passes straight to the base channel.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Velraren.Messaging;
using log4net;

namespace Velraren.Messaging
{
    public class SocketMessagingChannel<TClient, TReplyChannel>
        : MessagingChannel<TClient, TReplyChannel>
        where TClient : class
        where TReplyChannel : class
    {
        #region "Non-public constructs"

        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly ISocket _socket;

        #endregion

        #region "Constructor, Destructor, Dispose"

        /// <exception cref="ArgumentNullException"><paramref name="socket"/> is <see langword="null"/>.</exception>
        public SocketMessagingChannel(ISocket socket, int corruptCount)
            : base(corruptCount)
        {
            if (socket == null)
                throw new ArgumentNullException("socket", "Socket must not be null.");
            _socket = socket;
        }

        #endregion

        #region "Public methods"

        /// <summary>
        /// Locks the socket, the same object the monitor's read path locks, so Stop waits for a
        /// read in progress. A socket neither bound nor connected is left alone, and a failing
        /// Shutdown is logged while Close still runs. ObjectDisposedException means the socket was
        /// already closed, as after the monitor's cleanup.
        /// </summary>
        public override void Stop()
        {
            _log.Debug("Closing socket messaging channel.");
            if (_socket == null)
                return;
            lock (_socket)
            {
                try
                {
                    if (!_socket.IsBound && !_socket.Connected)
                        return;
                    try
                    {
                        _socket.Shutdown(SocketShutdown.Both);
                    }
                    catch (SocketException)
                    {
                        _log.Debug("Socket was no longer connected at shutdown.");
                    }
                    _socket.Close();
                }
                catch (ObjectDisposedException)
                {
                    _log.Debug("Stop called twice on a channel.");
                }
            }
        }

        #endregion

        #region "Public properties"
        public override EndPoint RemoteEndpoint
        {
            get
            {
                if (_socket == null)
                    return null;
                return _socket.RemoteEndPoint;
            }
        }
        #endregion
    }
}
