/*
 * An ApplicationException for task failures. Every constructor chains to the two-argument one,
 * using a fixed default message when none is given and a null inner exception when none is
 * wrapped.
 */
using System;

namespace Velraren.Zalrivo.Scheduler.Iface
{
    public class TaskException : ApplicationException
    {
        private const string TaskExecutionError = "Task execution error";

        public TaskException() : this(TaskExecutionError) { }

        public TaskException(string message) : this(message, null) { }

        public TaskException(Exception exception) : this(TaskExecutionError, exception) { }

        public TaskException(string message, Exception innerException) : base(message, innerException) { }
    }
}
