/*
 * Extends IThreadPool with typed overloads that queue an action taking one or two arguments.
 */
using System;

namespace Velraren.Zalrivo.Util
{
    public interface IThreadPoolExt : IThreadPool
    {
        void QueueUserWorkItem<T1, T2>(Action<T1, T2> action, T1 arg1, T2 arg2);
        void QueueUserWorkItem<T>(Action<T> action, T arg);
    }
}
