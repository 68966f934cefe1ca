using System;

namespace Velraren.Zalrivo.Scheduler.Iface
{
    /// <summary>
    /// Exception class for scheduler.
    /// </summary>
    public class SchedulerException : ApplicationException
    {
        /// <summary>
        /// Only a message can be supplied; there is no constructor for an inner exception.
        /// </summary>
        public SchedulerException(string s)
            : base(s)
        {
        }
    }
}
