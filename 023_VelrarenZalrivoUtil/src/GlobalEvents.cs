using System.Threading;

namespace Velraren.Zalrivo.Util
{
    /// <summary>
    /// Signals shared by the whole process.
    /// </summary>
    public class GlobalEvents
    {
        private static readonly GlobalEvents _instance = new GlobalEvents();

        public static GlobalEvents Instance
        {
            get { return _instance; }
        }

        private GlobalEvents()
        {
            PersistenceLayerAvailable = new ManualResetEvent(true);
        }

        /// <summary>
        /// Set while the database may be used; a backup resets it for the time of the copy.
        /// </summary>
        public ManualResetEvent PersistenceLayerAvailable { get; private set; }
    }
}
