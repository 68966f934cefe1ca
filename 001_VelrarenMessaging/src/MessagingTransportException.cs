using System;

namespace Velraren.Messaging
{
    /// <summary>
    /// The transport failed to carry a message.
    /// </summary>
    public class MessagingTransportException : MessagingException
    {
        public MessagingTransportException(Exception innerException)
            : base(innerException.Message, innerException)
        {
        }
    }

    /// <summary>
    /// A read found no data waiting.
    /// </summary>
    public class MessagingNoDataAvailableException : MessagingException
    {
        public MessagingNoDataAvailableException(string message)
            : base(message)
        {
        }
    }
}
