using log4net;

namespace Velraren.Messaging
{
    /// <summary>
    /// Base of the client proxies: they build a message for each call and send it.
    /// </summary>
    public abstract class ClientEngine : IClientEngine
    {
        protected IMessageQueueBase _messageQueue;

        public IMessageQueueBase MessageQueue
        {
            get { return _messageQueue; }
            set { _messageQueue = value; }
        }

        protected abstract void SendMessage(Message message);
    }

    /// <summary>
    /// A client with no connection: messages that must be delivered or confirmed wait in its
    /// queue until the client connects; the others are dropped.
    /// </summary>
    public class DisconnectedClientEngine : ClientEngine
    {
        private static readonly ILog _log = LogManager.GetLogger(typeof(DisconnectedClientEngine));

        protected override void SendMessage(Message message)
        {
            if (_messageQueue == null || !(message.Required || message.Confirmation))
            {
                _log.DebugFormat("Message {0} has been discarded (client is not connected)", message.Header.MessageName);
                return;
            }
            try
            {
                _messageQueue.Insert(message, false);
            }
            catch (MessageQueueException e)
            {
                _log.Error(string.Format("Unexpected message queue exception while trying to queue message {0}", message.Header.MessageName), e);
            }
        }
    }
}
