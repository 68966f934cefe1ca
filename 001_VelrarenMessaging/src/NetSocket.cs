/*
 * Wraps a framework Socket behind ISocket so that receives can be observed, and offers Select over
 * ISocket lists. NetSocket forwards each call to the wrapped socket and raises Activity only when
 * Receive gets bytes. ISocketHelper reaches the wrapped sockets through Native, runs Socket.Select
 * and trims the caller's lists down to the ready ones.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace Velraren.Messaging
{
    /// <summary>
    /// <see cref="ISocket"/> over a <see cref="Socket"/>; a receive raises Activity.
    /// </summary>
    public class NetSocket : ISocket
    {
        private readonly Socket _socket;

        public NetSocket(Socket socket)
        {
            _socket = socket;
        }

        public event SocketActivity Activity;

        public EndPoint RemoteEndPoint
        {
            get { return _socket.RemoteEndPoint; }
        }

        public int Available
        {
            get { return _socket.Available; }
        }

        /// <summary>
        /// ISocketHelper casts this to Socket, so every ISocket passed to Select must expose a
        /// Socket here.
        /// </summary>
        public object Native
        {
            get { return _socket; }
        }

        public bool Connected
        {
            get { return _socket.Connected; }
        }

        public bool IsBound
        {
            get { return _socket.IsBound; }
        }

        public int Receive(byte[] buffer)
        {
            var received = _socket.Receive(buffer);
            // Copying the delegate first means a handler removed on another thread between the
            // check and the call cannot cause a null invocation.
            var activity = Activity;
            // A zero-byte receive, which on a stream socket means the peer closed, raises no
            // activity.
            if (received > 0 && activity != null)
                activity(this, new SocketActivityArgs());
            return received;
        }

        public void Close()
        {
            _socket.Close();
        }

        public int Send(byte[] buffer)
        {
            return _socket.Send(buffer);
        }

        public void Shutdown(SocketShutdown shutdown)
        {
            _socket.Shutdown(shutdown);
        }

        public ISocket Accept()
        {
            return new NetSocket(_socket.Accept());
        }

        public void Dispose()
        {
            _socket.Close();
        }
    }

    /// <summary>
    /// <see cref="Socket.Select"/> for <see cref="ISocket"/> lists: each list keeps only its
    /// sockets that are ready.
    /// </summary>
    public static class ISocketHelper
    {
        public static void Select(IList<ISocket> checkRead, IList<ISocket> checkWrite, IList<ISocket> checkError, int microSeconds)
        {
            var read = Natives(checkRead);
            var write = Natives(checkWrite);
            var error = Natives(checkError);
            Socket.Select(read, write, error, microSeconds);
            KeepReady(checkRead, read);
            KeepReady(checkWrite, write);
            KeepReady(checkError, error);
        }

        private static List<Socket> Natives(IList<ISocket> sockets)
        {
            // An empty list becomes null, so Select skips it.
            return sockets == null || sockets.Count == 0 ? null : sockets.Select(s => (Socket)s.Native).ToList();
        }

        private static void KeepReady(IList<ISocket> sockets, List<Socket> ready)
        {
            if (sockets == null)
                return;
            // Walking backwards lets RemoveAt run without shifting entries not yet visited; with a
            // null ready list every entry is removed.
            for (var i = sockets.Count - 1; i >= 0; i--)
            {
                if (ready == null || !ready.Contains((Socket)sockets[i].Native))
                    sockets.RemoveAt(i);
            }
        }
    }
}
