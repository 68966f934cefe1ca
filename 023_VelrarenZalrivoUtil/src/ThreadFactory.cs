/*
 * Gives lazy, lock-guarded access to a single IThreadFactory, a DefaultThreadFactory created on
 * first use. The lock makes concurrent first calls share one instance instead of each creating its
 * own.
 */
namespace Velraren.Zalrivo.Util
{
    /// <summary>
    /// Static wrapper for <see cref="IThreadFactory"/>
    /// </summary>
    public static class ThreadFactory
    {
        private static readonly object _syncRoot = new object();

        private static IThreadFactory _instance;

        /// <summary>
        /// Instance of <see cref="IThreadFactory"/>
        /// </summary>
        public static IThreadFactory Instance
        {
            get
            {
                lock (_syncRoot)
                {
                    if (_instance == null)
                    {
                        _instance = new DefaultThreadFactory();
                    }
                }

                return _instance;
            }
        }
    }
}
