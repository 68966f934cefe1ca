/*
 * Gives lazy, lock-guarded access to a single IThreadPool, a DefaultThreadPool created on first
 * access. Because of the lock, concurrent first callers receive the same instance.
 */
namespace Velraren.Zalrivo.Util
{
    /// <summary>
    /// Static wrapper for <see cref="IThreadPool"/>
    /// </summary>
    public static class ThreadPool
    {
        private static readonly object _syncRoot = new object();

        private static IThreadPool _instance;

        /// <summary>
        /// Instance of <see cref="IThreadPool"/>
        /// </summary>
        public static IThreadPool Instance
        {
            get
            {
                lock (_syncRoot)
                {
                    if (_instance == null)
                    {
                        _instance = new DefaultThreadPool();
                    }
                }

                return _instance;
            }
        }
    }
}
