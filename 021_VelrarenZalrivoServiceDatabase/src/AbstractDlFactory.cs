using System;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Util;

namespace Velraren.Zalrivo.Service.Database
{
    public abstract class AbstractDlFactory
    {
        /// <summary>
        /// Checks, whether persistence layer is available.
        /// If not, waits 30 seconds for availability.
        /// Throws exception, if persistence layer is not available even after 30 seconds.
        /// </summary>
        protected void CheckPersistenceAccessibility()
        {
            // Blocks up to 30 seconds on the persistence-available signal; returns at once if it
            // is already set.
            bool persistenceLayerAvailable = GlobalEvents.Instance.PersistenceLayerAvailable.WaitOne(TimeSpan.FromSeconds(30));

            if (!persistenceLayerAvailable)
            {
                // Callers resolving data-layer objects get this instead of waiting indefinitely.
                throw new TimeoutException("DL object resolution timed out!");
            }
        }
    }
}
