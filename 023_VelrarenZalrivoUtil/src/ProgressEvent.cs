/*
 * Raises progress events, passing on only values above the last one reported. Subscribing and
 * unsubscribing swap the delegate field with a compare-and-swap loop rather than a lock.
 */
using System;
using System.Threading;

namespace Velraren.Zalrivo.Util
{
    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(int progress)
        {
            Progress = progress;
        }

        public int Progress { get; private set; }
    }

    public class ProgressMonitor
    {
        private EventHandler<ProgressEventArgs> _progressed;

        public event EventHandler<ProgressEventArgs> Progressed
        {
            add
            {
                // Retries until no other thread replaced _progressed between the read and the
                // swap. CompareExchange returns the value it found, which equals assumed on
                // success.
                EventHandler<ProgressEventArgs> handler = _progressed;
                EventHandler<ProgressEventArgs> assumed;

                do
                {
                    assumed = handler;
                    EventHandler<ProgressEventArgs> next = (EventHandler<ProgressEventArgs>)Delegate.Combine(assumed, value);
                    handler = Interlocked.CompareExchange(ref _progressed, next, assumed);
                }
                while (handler != assumed);
            }

            remove 
            {
                EventHandler<ProgressEventArgs> handler = _progressed;
                EventHandler<ProgressEventArgs> assumed;

                do
                {
                    assumed = handler;
                    EventHandler<ProgressEventArgs> next = (EventHandler<ProgressEventArgs>)Delegate.Remove(assumed, value);
                    handler = Interlocked.CompareExchange(ref _progressed, next, assumed);
                }
                while (handler != assumed);
            }
        }

        /// <summary>
        /// Starting at -1 lets a first report of 0 through.
        /// </summary>
        private int _lastNotifiedProgress = -1;

        public void NotifyProgress(int progress)
        {
            // After 10 is reported, a later 5 or 10 is dropped and 11 is raised.
            if(progress <= _lastNotifiedProgress) return;
            // The local copy keeps a concurrent unsubscribe from nulling the delegate between the
            // check and the call.
            EventHandler<ProgressEventArgs> handler = _progressed;
            if(handler != null) handler(this, new ProgressEventArgs(progress));
            _lastNotifiedProgress = progress;
        }
    }
}
