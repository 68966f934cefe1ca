using System;

namespace Velraren.Zalrivo.Scheduler.Iface
{
    /// <summary>
    /// One of error codes that are thrown by task execution implementation
    /// </summary>
    public class TaskExecutionException : ApplicationException
    {
        /// <summary>
        /// Default message for the parameterless constructor and for the constructor that only
        /// wraps an inner exception, so both carry this same text. A message passed in explicitly,
        /// null included, goes to the base constructor unchanged and never falls back to this one.
        /// </summary>
        private const string TaskExecutionError = "Task execution error";

        /// <summary>
        /// Creates new instance of TaskExecutionException
        /// </summary>
        public TaskExecutionException() : this(TaskExecutionError)
        {
        }

        /// <summary>
        /// Creates new instance of TaskExecutionException
        /// with given message
        /// </summary>
        /// <param name="message">Error message</param>
        public TaskExecutionException(string message) : this(message, null)
        {
        }

        /// <summary>
        /// Creates new instance of TaskExecutionException
        /// with given exception with default message
        /// </summary>
        /// <param name="exception">Inner exception</param>
        public TaskExecutionException(Exception exception) : this(TaskExecutionError, exception)
        {
        }

        /// <summary>
        /// Creates new instance of TaskExecutionException
        /// with given message and containing inner exception
        /// </summary>
        /// <param name="message">Error message</param>
        /// <param name="innerException">Inner exception</param>
        public TaskExecutionException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
