/*
 * Exception type for message queue failures, with the usual constructors plus the serialization
 * constructor needed for deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace Velraren.Messaging
{
    /// <summary>
    /// Exceptions thrown by IMessageQueue
    /// </summary>
    [Serializable]
    public class MessageQueueException : Exception
    {
        public MessageQueueException()
        {
        }
        public MessageQueueException(string message)
            : base(message)
        { 
        }

        public MessageQueueException(string message, Exception inner)
            : base(message, inner)
        { 
        }

        /// <summary>
        /// Called during deserialization; the type adds no fields, so the base Exception restores
        /// all state.
        /// </summary>
        protected MessageQueueException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context) { }
    }
}
