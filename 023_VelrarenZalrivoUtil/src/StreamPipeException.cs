/*
 * Exception thrown by StreamPipe when copying fails. It records in ExceptionThrower which side
 * failed: StreamPipe passes SOURCE for read errors and TARGET for write errors, with the original
 * exception as the inner one.
 */
using System;
using System.Runtime.Serialization;

namespace Velraren.Zalrivo.Util
{
    [Serializable]
    public class StreamPipeException : Exception
    {
        public StreamPipeExceptionThrower ExceptionThrower;

        public StreamPipeException(String message, StreamPipeExceptionThrower exceptionThrower, Exception innerException)
            : base(message, innerException)
        {
            this.ExceptionThrower = exceptionThrower;
        }

        public StreamPipeException(String message, StreamPipeExceptionThrower exceptionThrower)
            : base(message)
        {
            this.ExceptionThrower = exceptionThrower;
        }

        /// <summary>
        /// Without a message argument, the base Exception default message is used.
        /// </summary>
        public StreamPipeException(StreamPipeExceptionThrower exceptionThrower)
        {
            this.ExceptionThrower = exceptionThrower;
        }

        protected StreamPipeException(SerializationInfo info, StreamingContext context, StreamPipeExceptionThrower exceptionThrower)
            : base(info, context)
        {
            this.ExceptionThrower = exceptionThrower;
        }

    }
}
