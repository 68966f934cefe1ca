/*
 * A SmartThreadPool that adds QueueUserWorkItem overloads, each passing its work to the pool's
 * QueueWorkItem. The WaitCallback forms are wrapped in delegates, with null as the state when none
 * is given. The nested factory hands thread creation to another factory's Create. Its
 * ThreadNamingPattern is only stored.
 */
using System;
using System.Threading;
using Amib.Threading;

namespace Velraren.Zalrivo.Util
{
    public class ZalrivoThreadPool : SmartThreadPool, IThreadPoolExt
    {
        public class ZalrivoThreadFactory : Amib.Threading.IThreadFactory
        {
            private readonly IThreadFactory _innerThreadFactory;

            public ZalrivoThreadFactory(IThreadFactory innerThreadFactory)
            {
                _innerThreadFactory = innerThreadFactory;
            }

            public Thread CreateThread(ThreadStart threadStart)
            {
                // Threads are made by the wrapped factory.
                return _innerThreadFactory.Create(threadStart);
            }

            public string ThreadNamingPattern { get; set; }
        }

        /// <summary>
        /// Uses SmartThreadPool's default start settings.
        /// </summary>
        public ZalrivoThreadPool()
        {
        }

        public ZalrivoThreadPool(STPStartInfo stpStartInfo)
            : base(stpStartInfo)
        {
        }

        public void QueueUserWorkItem<T1, T2>(Action<T1, T2> action, T1 arg1, T2 arg2)
        {
            // The returned work-item result is discarded, so callers cannot wait on or cancel the
            // item through these overloads.
            QueueWorkItem(action, arg1, arg2);
        }

        public void QueueUserWorkItem<T>(Action<T> action, T arg)
        {
            QueueWorkItem(action, arg);
        }

        public void QueueUserWorkItem(WaitCallback callback)
        {
            // The callback always receives null as its state.
            QueueWorkItem(() => callback(null));
        }

        public void QueueUserWorkItem(WaitCallback callback, object state)
        {
            // The state is handed to the pool as the work item's argument and reaches the callback
            // unchanged.
            QueueWorkItem(s => callback(s), state);
        }
    }
}
