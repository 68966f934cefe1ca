/*
 * Starts a background thread at construction that writes two caches to the database after each
 * configured interval. The first is the active progress-monitor state, written through the
 * visitor. The second is the events provider status cache. Each write runs in its own transaction,
 * and an exception in one is logged without skipping the other. When the stop handle is signaled,
 * the thread flushes one last time and exits.
 */
using System;
using System.Reflection;
using System.Threading;
using Velraren.Zalrivo.Scheduler.Core.Helper;
using Velraren.Zalrivo.Service.Database;
using log4net;

namespace Velraren.Zalrivo.Scheduler.Core
{
    /// <summary>
    /// Periodically saves the state of the scheduler caches into database.
    /// </summary>
    internal class CacheMediator
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        readonly WaitHandle _stop;
        readonly TaskProgressMonitorVisitor _progressMonitorVisitor;
        readonly IZalrivoDatabase _database;        
        readonly SchedulerConfigurationClass _schedulerConfiguration;

        public CacheMediator(WaitHandle schedulerStop, TaskProgressMonitorVisitor progressMonitorVisitor, IZalrivoDatabase database, 
            SchedulerConfigurationClass configuraton)
        {
            _stop = schedulerStop;
            _progressMonitorVisitor = progressMonitorVisitor;
            _database = database;
            _schedulerConfiguration = configuraton;
            
            // The fields above are assigned before the thread starts because the thread reads them
            // right away. As a background thread it does not keep the process alive by itself.
            var cachingThread = new Thread(SchedulerCacheThread) { IsBackground = true, Name = "SchedulerCacheMediator" };
            
            cachingThread.Start();
        }

        void SchedulerCacheThread()
        {
            _log.Info("Starting scheduler cache thread.");

            while (true)
            {                
                // WaitOne returns false on timeout, which leads to a regular flush, and true when
                // stop is signaled, which leads to a final flush and return.
                if (_stop.WaitOne(_schedulerConfiguration.SchedulerCacheFlushInterval))
                {
                    _log.Info("Scheduler cache received shutdown signal. Flushing...");
                    FlushCaches();
                    return;
                }

                FlushCaches();
            }
        }

        public void FlushCaches()
        {
            _log.Debug("Saving state of caches into DB.");
            
            //Save cache of active progress monitors into DB
            try
            {
                // Progress monitors and events use separate transactions, so a failure in one does
                // not prevent the other from committing.
                using (var tx = _database.SchedulerDatabase.OpenTransaction())
                {
                    _progressMonitorVisitor.Flush(tx);
                    tx.Commit();
                }

            }
            catch (Exception e)
            {
                _log.Error("Error saving state of active progress monitors.", e);
            }

            // save cached events to DB
            try
            {
                using (var tx = _database.Events.OpenTransaction())
                {
                    _database.Events.PersistProviderStatusCache(tx);
                    tx.Commit();
                }
            }
            catch (Exception e)
            {
                _log.Error("Error saving provider status cache into DB.", e);
            }        
        }
    }
}
