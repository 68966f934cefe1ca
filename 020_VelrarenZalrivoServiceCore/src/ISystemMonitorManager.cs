/*
 * Contract that collects monitors, each with an interval and an optional start delay given as int
 * or TimeSpan. It starts them and stops them through StopWait, and Monitors exposes the
 * collection.
 */
using System;
using System.Collections.Generic;

namespace Velraren.Zalrivo.Service.Core
{
    public interface ISystemMonitorManager
    {
        void AddMonitor(IMonitor monitor, int interval, int delay);
        void AddMonitor(IMonitor monitor, int interval);
        void AddMonitor(IMonitor monitor, TimeSpan interval);
        void AddMonitor(IMonitor monitor, TimeSpan interval, TimeSpan delay);
        void Start();
        void StopWait();
        IEnumerable<IMonitor> Monitors { get; }
    }
}
