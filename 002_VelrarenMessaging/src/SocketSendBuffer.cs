/*
 * Send buffer that hands each buffer straight to the socket's Send on the calling thread; the
 * socket must be connected when the buffer is created.
 */
using System;
using System.Net.Sockets;
using Velraren.Messaging;

namespace Velraren.Messaging
{
    internal class SocketSendBuffer : ISendBuffer
    {
        #region "Non-public constructs"

        private readonly ISocket _socket;

        #endregion

        #region "Constructor, Destructor, Dispose"

        public SocketSendBuffer(ISocket socket)
        {
            if (socket == null)
                throw new ArgumentNullException();
            if (!socket.Connected)
                throw new MessagingException("Socket not connected, can't create send buffer.");
            _socket = socket;
        }

        #endregion

        #region "Public methods"

        public void Enqueue(byte[] buffer)
        {
            try
            {
                // Socket errors reach the messaging layer as MessagingTransportException wrapping
                // the original.
                _socket.Send(buffer);
            }
            catch (SocketException se)
            {
                throw new MessagingTransportException(se);
            }
        }

        #endregion
    }
}
