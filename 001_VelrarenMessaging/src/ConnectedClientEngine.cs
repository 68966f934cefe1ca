/*
 * Sends messages by passing their raw bytes to a send buffer. Messages that expect confirmation
 * are recorded in the base class's message queue before the send and updated after it. On a
 * transport failure, required messages are kept in the queue, others are dropped, and Disconnected
 * is raised. Queue failures are logged rather than rethrown.
 */
using System;
using log4net;

namespace Velraren.Messaging
{
    public class ConnectedClientEngine : ClientEngine, IConnectedClientEngine
    {
        /// <summary>
        /// One static logger shared by every instance, used for send tracing and for queue errors.
        /// </summary>
        protected static ILog _log = LogManager.GetLogger(typeof(ConnectedClientEngine));
        /// <summary>
        /// Set only by the protected constructor; both Send and SendMessage write to it.
        /// </summary>
        protected readonly ISendBuffer _sendBuffer;

        public ConnectedClientEngine()
        {
        }

        protected ConnectedClientEngine(ISendBuffer sendBuffer)
        {
            _sendBuffer = sendBuffer;
        }

        /// <summary>
        /// Raised through OnDisconnected when a send hits a MessagingTransportException.
        /// </summary>
        public event EventHandler Disconnected;
        public IMessagingChannel Channel { get; set; }

        /// <summary>
        /// Enqueues raw bytes directly, with none of the queue bookkeeping or transport-failure
        /// handling that SendMessage does.
        /// </summary>
        public void Send(byte[] data)
        {
            _sendBuffer.Enqueue(data);
        }

        protected override void SendMessage(Message message)
        {
            // Becomes true once the message has been inserted before sending, so the transport
            // handler does not insert it a second time.
            bool messageUpdated = false;
            try
            {
                try
                {
                    _log.DebugFormat("Trying to send message {0}", message);
                    // Set before any queue insert, so the inserted message carries this attempt's
                    // UTC time.
                    message.Header.LastSendAttempt = DateTime.UtcNow;
                    // Only messages expecting confirmation are recorded ahead of the send; other
                    // messages reach the queue only if sending fails and they are Required.
                    if (_messageQueue != null && message.Confirmation)
                    {
                        _messageQueue.Insert(message, false);
                        messageUpdated = true;
                    }
                    _sendBuffer.Enqueue(message.Raw);
                    _log.DebugFormat("Message successfully sent");
                    if (_messageQueue != null)
                    {
                        if (messageUpdated)
                        {
                            // Reached only when Enqueue returned without throwing.
                            _messageQueue.Update(message, true);
                        }
                    }
                }
                catch (MessagingTransportException)
                {
                    // An already inserted message stays queued; otherwise a Required message is
                    // inserted now and an optional one is dropped.
                    if (!messageUpdated)
                    {
                        if (_messageQueue != null)
                        {
                            if (message.Required)
                            {
                                _messageQueue.Insert(message, false);
                            }
                            else
                            {
                                _log.DebugFormat("Message {0} for node {1} has been discarded (message delivery is NOT required)", message.Header.MessageName, _messageQueue.NodeId);
                            }
                        }
                        else
                        {
                            _log.DebugFormat("Message {0} has been discarded (no message queue present)", message.Header.MessageName);
                        }
                    }
                    // Raised after the queue handling in every transport failure, unless an insert
                    // here throws a queue exception first.
                    OnDisconnected();
                }
            }
            catch (MessageQueueException e)
            {
                // Covers queue failures from the pre-send insert, the post-send update and the
                // failure-path insert; Disconnected is not raised for these.
                _log.Error(string.Format("Unexpected message queue exception while trying to handle message {0}", message.Header.MessageName), e);
            }
        }
        
        protected virtual void OnDisconnected()
        {
            // Copying to a local keeps a handler that unsubscribes after the null check from
            // causing a null invocation.
            var eventHandler = Disconnected;
            if (eventHandler != null)
            {
                eventHandler(this, EventArgs.Empty);
            }
        }
    }
}
