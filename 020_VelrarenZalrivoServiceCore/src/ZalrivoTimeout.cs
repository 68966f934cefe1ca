using System;

namespace Velraren.Zalrivo.Service.Core
{
    /// <summary>
    /// Internal class to hold timeout constants
    /// </summary>
    internal sealed class ZalrivoTimeout
    {
        /// <summary>
        /// Number of retries before configLoad timeout fails 
        /// </summary>
        public const Int32 ConfigurationLoadMaxRetryCount = 10;

        /// <summary>
        /// Interval (in minutes) for configLoad 
        /// </summary>
        public const Int32 ConfigurationLoad = 5;
    }
}
