/*
 * Queues WaitCallback work items, with or without a state object.
 */
using System.Threading;

namespace Velraren.Zalrivo.Util
{
    public interface IThreadPool
    {
        void QueueUserWorkItem(WaitCallback callback);
        void QueueUserWorkItem(WaitCallback callback, object state);
    }
}
