/*
 * Creates unstarted threads for either delegate kind and gives each one the shared UI culture from
 * SystemCulture before handing it back. Callers still have to start the thread themselves.
 * ThreadFactory.Instance hands out this class as its default.
 */
using System.Threading;

namespace Velraren.Zalrivo.Util
{
    /// <summary>
    /// <see cref="IThreadFactory"/> Default implementation that sets thread UI culture to <see cref="SystemCulture.Value"/>
    /// </summary>
    public class DefaultThreadFactory : IThreadFactory
    {
        #region IThreadFactory Members

        public Thread Create(ThreadStart start)
        {
            var thread = new Thread(start);
            InitializeCulture(thread);
            return thread;
        }

        public Thread Create(ParameterizedThreadStart start)
        {
            var thread = new Thread(start);
            InitializeCulture(thread);
            return thread;
        }

        private static void InitializeCulture(Thread thread)
        {
            // When no culture has been set, the thread keeps the runtime's default UI culture.
            if (SystemCulture.Value != null)
            {
                thread.CurrentUICulture = SystemCulture.Value;
            }
        }

        #endregion
    }
}
