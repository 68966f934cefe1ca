using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Velraren.Zalrivo.Util;
using log4net;

namespace Velraren.Zalrivo.Service.Core
{
    /// <summary>
    /// Runs each added monitor periodically on one worker thread. The thread wakes every poll
    /// delay and executes, one after another, the monitors that are due, so a slow monitor holds
    /// back the others. A monitor that throws is logged and runs again at its next turn.
    /// </summary>
    public class SystemMonitorManager : ISystemMonitorManager
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The longest time StopWait waits for a running monitor before it aborts the thread.
        /// </summary>
        private const int StopWaitTimeout = 30000;

        private readonly int _pollDelay;
        private readonly List<MonitorSchedule> _schedules = new List<MonitorSchedule>();
        private readonly ManualResetEvent _stop = new ManualResetEvent(false);
        private Thread _thread;

        /// <summary>
        /// One monitor with its period and the time of its next run.
        /// </summary>
        private class MonitorSchedule
        {
            public IMonitor Monitor;
            public TimeSpan Interval;
            public TimeSpan Delay;
            public DateTime NextRun;
        }

        /// <param name="pollDelay">Milliseconds the worker sleeps between checks for due
        /// monitors.</param>
        public SystemMonitorManager(int pollDelay)
        {
            if (pollDelay <= 0)
                throw new ArgumentOutOfRangeException("pollDelay");
            _pollDelay = pollDelay;
        }

        /// <summary>
        /// Interval and delay in milliseconds.
        /// </summary>
        public void AddMonitor(IMonitor monitor, int interval, int delay)
        {
            AddMonitor(monitor, TimeSpan.FromMilliseconds(interval), TimeSpan.FromMilliseconds(delay));
        }

        /// <summary>
        /// Interval in milliseconds; the first run comes one interval after the start.
        /// </summary>
        public void AddMonitor(IMonitor monitor, int interval)
        {
            AddMonitor(monitor, TimeSpan.FromMilliseconds(interval));
        }

        /// <summary>
        /// The first run comes one interval after the start.
        /// </summary>
        public void AddMonitor(IMonitor monitor, TimeSpan interval)
        {
            AddMonitor(monitor, interval, interval);
        }

        /// <summary>
        /// The first run comes delay after the start, or after this call when the manager
        /// already runs; later runs follow every interval.
        /// </summary>
        public void AddMonitor(IMonitor monitor, TimeSpan interval, TimeSpan delay)
        {
            if (monitor == null)
                throw new ArgumentNullException("monitor");
            if (interval <= TimeSpan.Zero)
                throw new ArgumentOutOfRangeException("interval");
            if (delay < TimeSpan.Zero)
                throw new ArgumentOutOfRangeException("delay");

            lock (_schedules)
            {
                _schedules.Add(new MonitorSchedule
                                   {
                                       Monitor = monitor,
                                       Interval = interval,
                                       Delay = delay,
                                       NextRun = DateTime.UtcNow + delay
                                   });
            }
        }

        /// <summary>
        /// Starts the worker thread; each monitor added so far has its first run counted from
        /// now. A second call does nothing.
        /// </summary>
        public void Start()
        {
            lock (_schedules)
            {
                if (_thread != null)
                    return;

                var now = DateTime.UtcNow;
                foreach (var schedule in _schedules)
                {
                    schedule.NextRun = now + schedule.Delay;
                }

                _stop.Reset();
                _thread = ThreadFactory.Instance.Create(MonitorThread);
                _thread.Name = "SystemMonitorManager";
                _thread.IsBackground = true;
                _thread.Start();
            }
        }

        /// <summary>
        /// Signals the worker to stop and waits until the monitor it runs, if any, returns.
        /// </summary>
        public void StopWait()
        {
            Thread thread;
            lock (_schedules)
            {
                thread = _thread;
                _thread = null;
            }
            if (thread == null)
                return;

            _stop.Set();
            if (!thread.Join(StopWaitTimeout))
            {
                _log.Warn("System monitor thread did not stop in time. Aborting...");
                thread.Abort();
            }
        }

        public IEnumerable<IMonitor> Monitors
        {
            get
            {
                lock (_schedules)
                {
                    return _schedules.Select(x => x.Monitor).ToList();
                }
            }
        }

        private void MonitorThread()
        {
            _log.Debug("System monitor thread started.");
            while (!_stop.WaitOne(_pollDelay))
            {
                List<MonitorSchedule> due;
                var now = DateTime.UtcNow;
                lock (_schedules)
                {
                    due = _schedules.Where(x => x.NextRun <= now).ToList();
                }

                foreach (var schedule in due)
                {
                    if (_stop.WaitOne(0))
                        break;

                    try
                    {
                        schedule.Monitor.Execute();
                    }
                    catch (Exception ex)
                    {
                        _log.Error("System monitor " + schedule.Monitor.GetType().Name + " failed.", ex);
                    }

                    // The next run is counted from the end of this one, so a run that takes
                    // longer than the interval is not followed by a burst of catch-up runs.
                    lock (_schedules)
                    {
                        schedule.NextRun = DateTime.UtcNow + schedule.Interval;
                    }
                }
            }
            _log.Debug("System monitor thread stopped.");
        }
    }
}
