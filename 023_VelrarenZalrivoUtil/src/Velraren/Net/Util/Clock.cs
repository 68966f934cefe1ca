/*
 * Gives the local and UTC time through one shared instance, read afresh on each access.
 */
using System;

namespace Velraren.Net.Util
{
    /// <summary>
    /// The time the program reads.
    /// </summary>
    public class Clock
    {
        private static readonly Clock _instance = new Clock();

        public static Clock Instance
        {
            get { return _instance; }
        }

        public DateTime Now
        {
            get { return DateTime.Now; }
        }

        public DateTime UtcNow
        {
            get { return DateTime.UtcNow; }
        }
    }
}
