// Stand-in for the SmartThreadPool library (namespace Amib.Threading), which no registry serves.
// It holds only the members that the project calls and runs each work item on a .NET pool thread.
using System;
using System.Threading;

namespace Amib.Threading
{
    public class STPStartInfo
    {
    }

    public interface IThreadFactory
    {
        Thread CreateThread(ThreadStart threadStart);

        string ThreadNamingPattern { get; set; }
    }

    public class SmartThreadPool
    {
        public SmartThreadPool()
        {
        }

        public SmartThreadPool(STPStartInfo stpStartInfo)
        {
        }

        public void QueueWorkItem(Action action)
        {
            ThreadPool.QueueUserWorkItem(state => action());
        }

        public void QueueWorkItem<T>(Action<T> action, T arg)
        {
            ThreadPool.QueueUserWorkItem(state => action(arg));
        }

        public void QueueWorkItem<T1, T2>(Action<T1, T2> action, T1 arg1, T2 arg2)
        {
            ThreadPool.QueueUserWorkItem(state => action(arg1, arg2));
        }
    }
}
