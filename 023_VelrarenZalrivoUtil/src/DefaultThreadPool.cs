/*
 * Queues work items on the .NET thread pool. Each callback is wrapped so that the pool thread's UI
 * culture is set to SystemCulture.Value right before the callback runs. If the pool refuses the
 * item, the false return becomes an exception.
 */
using System;
using System.Threading;

namespace Velraren.Zalrivo.Util
{
    /// <summary>
    /// Default <see cref="IThreadPool"/> implementation that sets CurrentUICulture for all new threads.
    /// </summary>
    public class DefaultThreadPool : IThreadPool
    {
        #region IThreadPool Members

        /// <summary>
        /// QueueUserWorkItem 
        /// </summary>
        /// <param name="callback">callback</param>
        public void QueueUserWorkItem(WaitCallback callback)
        {
            // The name is fully qualified because inside this namespace a plain ThreadPool would
            // bind to Velraren.Zalrivo.Util.ThreadPool, not the framework pool.
            var qued = System.Threading.ThreadPool.QueueUserWorkItem((s) =>
                                          {
                                              // Pool threads are reused between work items, so the
                                              // culture is set on every run rather than once per
                                              // thread.
                                              Thread.CurrentThread.CurrentUICulture = SystemCulture.Value;
                                              callback(s);
                                          });

            // The framework reports a failure to queue as false rather than an exception.
            if (!qued)
            {
                throw new ApplicationException("Unable to queue work item!");
            }

        }

        /// <summary>
        /// queue work item with state
        /// </summary>
        /// <param name="callback">callback</param>
        /// <param name="state">state</param>
        public void QueueUserWorkItem(WaitCallback callback, object state)
        {
            // The state object arrives as s and is passed to the callback; the overload without
            // state gets null there.
            var qued = System.Threading.ThreadPool.QueueUserWorkItem((s) =>
            {
                Thread.CurrentThread.CurrentUICulture = SystemCulture.Value;
                callback(s);
            }, state);

            if (!qued)
            {
                throw new ApplicationException("Unable to queue work item!");
            }
        }

        #endregion
    }
}
