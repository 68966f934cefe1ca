using System;
using System.Net;

namespace Velraren.Messaging
{
    /// <summary>
    /// One connection to a client: it gathers the received bytes, hands each message built from
    /// them to the server processor, and carries the client proxy that replies on the connection.
    /// </summary>
    public abstract class MessagingChannel<TClient, TReplyChannel> : IMessagingChannel
        where TClient : class
        where TReplyChannel : class
    {
        private readonly int _corruptCount;
        private int _failedMessages;
        private IMessageProcessor _server;

        /// <summary>
        /// corruptCount is how many messages in a row may fail before the channel is reported
        /// corrupt.
        /// </summary>
        protected MessagingChannel(int corruptCount)
        {
            _corruptCount = corruptCount;
        }

        /// <summary>
        /// The client proxy of this connection.
        /// </summary>
        public TClient RequestChannel { get; private set; }

        /// <summary>
        /// Received bytes not yet consumed by a message, or null.
        /// </summary>
        public byte[] PendingData { get; set; }

        public abstract EndPoint RemoteEndpoint { get; }

        public abstract void Stop();

        public void SetClientServer(TClient client, IMessageProcessor server)
        {
            if (client == null || server == null)
                throw new ArgumentNullException();
            RequestChannel = client;
            _server = server;
            var connectedClient = client as IConnectedClientEngine;
            if (connectedClient != null)
                connectedClient.Channel = this;
        }

        public void AppendData(byte[] data)
        {
            if (PendingData == null || PendingData.Length == 0)
            {
                PendingData = data;
                return;
            }
            var joined = new byte[PendingData.Length + data.Length];
            Buffer.BlockCopy(PendingData, 0, joined, 0, PendingData.Length);
            Buffer.BlockCopy(data, 0, joined, PendingData.Length, data.Length);
            PendingData = joined;
        }

        /// <summary>
        /// Dispatches the message and removes its bytes from <see cref="PendingData"/>, also when
        /// the dispatch fails.
        /// </summary>
        public void ProcessMessage(Message message)
        {
            var consumed = message.Header.Length;
            try
            {
                consumed = _server.ProcessMessage(message);
                _failedMessages = 0;
            }
            catch (MessagingException e)
            {
                if (++_failedMessages > _corruptCount)
                    throw new MessagingCorruptException(_failedMessages + " messages in a row failed, the last with: " + e.Message);
                throw;
            }
            finally
            {
                Consume(consumed);
            }
        }

        private void Consume(int count)
        {
            if (PendingData == null || count >= PendingData.Length)
            {
                PendingData = null;
                return;
            }
            var rest = new byte[PendingData.Length - count];
            Buffer.BlockCopy(PendingData, count, rest, 0, rest.Length);
            PendingData = rest;
        }
    }
}
