using Velraren.Zalrivo.Management.Iface;

namespace Velraren.Zalrivo.Scheduler.Core
{
    /// <summary>
    /// Stores all variables used for configuration of Server scheduler
    /// </summary>
    [ConfigurationClass("Server.Scheduler")]
    public class SchedulerConfigurationClass
    {
        /// <summary>
        /// Interval in miliseconds in which scheduler checks for new job status and newly scheduled job action
        /// </summary>
        [ConfigurationItem("SchedulerThreadWait")]
        public int SchedulerThreadWait = 250;

        /// <summary>
        /// Maximal number of threads used to execute jobs
        /// </summary>
        [ConfigurationItem("Scheduler.Maximum.Workers")]
        public int SchedulerMaximumWorkers = 5;
        /// <summary>
        /// Interval in miliseconds in whish scheduler refreshes its configuration
        /// </summary>
        [ConfigurationItem("Scheduler.Cache.Flush.Interval")]
        public int SchedulerCacheFlushInterval = 10000;
    }
}
