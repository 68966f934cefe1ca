/*
 * Database settings, each bound to a named configuration item and starting from a default, such as
 * an unlimited size and a 120-second backup timeout.
 */
using System;
using Velraren.Zalrivo.Management.Iface;

namespace Velraren.Zalrivo.Service.Database
{
    [ConfigurationClass("Database")]
    public class DatabaseConfiguration : AbstractConfiguration
    {
        [ConfigurationItem("Size limit")]
        public long SizeLimit = Int64.MaxValue;

        /// <summary>
        /// Warning is raised when <see cref="WarnThreshold"/> percent of <see cref="SizeLimit"/> is reached.
        /// </summary>
        [ConfigurationItem("Warning threshold")]
        public int WarnThreshold = 80;
        public float FloatWarnThreshold
        {
            // A WarnThreshold of 80 becomes 0.8; the cast comes before the division so it is not
            // integer division, which would yield 0.
            get { return (float)this.WarnThreshold/100; }
        }

        [ConfigurationItem("Check indexes")]
        public bool CheckIndexes = true;

        [ConfigurationItem("Nodes batch operation threshold")]
        public int NodesBatchOperationThreshold = 200;

        [ConfigurationItem("Backup timeout (secs)")]
        public long BackupTimeout = 120;
    }
}
