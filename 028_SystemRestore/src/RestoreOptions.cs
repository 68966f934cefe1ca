/*
 * Settings read by SystemRestoreUtility: which items to restore as bit flags, how to react when an
 * item is missing from the backup, and the archive path, license destination and connection
 * string.
 */
using System;
using Velraren.Zalrivo.Service.Core;

namespace SystemRestore
{
    public enum ItemMissingBehavior
    {
        NONE,
        WARN,
        ERROR,
    }

    /// <summary>
    /// Values combine with | and are tested with &amp;; ALL equals 3.
    /// </summary>
    [Flags]
    public enum RestoreItem
    {
        NONE = 0,
        LICENSE = 1 << 0,
        DATABASE = 1 << 1,
        ALL = LICENSE | DATABASE
    }

    public class RestoreOptions
    {
        public RestoreItem RestoreSelection { get; set; }
        public ItemMissingBehavior ItemMissingBehavior { get; set; }
        public string BackupFilePath { get; set; }
        public string LicenseFilePath { get; set; }
        public string ConnectionString { get; set; }

        public RestoreOptions()
        {
            RestoreSelection = RestoreItem.ALL;
            ItemMissingBehavior = ItemMissingBehavior.WARN;
            // Reading the server configuration here depends on ProductPaths having been
            // initialized before any RestoreOptions is created.
            LicenseFilePath = new ZalrivoServerConfiguration().LicenceFileLocation;
        }

        /// <summary>
        /// Returns false when either path is null or empty. The connection string may be absent
        /// because the resolver then falls back to the service assembly's data.
        /// </summary>
        public bool Validate()
        {
            if (string.IsNullOrEmpty(BackupFilePath))
            {
                return false;
            }

            if (string.IsNullOrEmpty(LicenseFilePath))
            {
                return false;
            }

            return true;
        }
    }
}
