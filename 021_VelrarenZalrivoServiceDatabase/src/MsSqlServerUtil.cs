/*
 * Finds the backup folder of a local SQL Server instance by reading the registry. The instance
 * name is mapped to its instance ID under Instance Names\SQL, and that ID's MSSQLServer key holds
 * BackupDirectory. GetBackupFolder tries the 32-bit registry view first and then the 64-bit one.
 * It returns null when neither view leads to a value.
 */
using Microsoft.Win32;
 using System.Linq;

 namespace Velraren.Zalrivo.Service.Database
{
    public static class MsSqlServerUtil
    {
        private const string DEFAULT_INSTANCE_ID = "MSSQLSERVER";

        public static string GetBackupFolder(string instanceName)
        {
            // Null selects the default instance, while an empty name is rejected below.
            if (instanceName == null)
            {
                instanceName = DEFAULT_INSTANCE_ID;
            }

            if (string.Empty.Equals(instanceName))
            {
                throw new System.ArgumentException("Invalid instance name!", "instanceName");
            }

            // Upper-cased because GetBackupFolderInternal matches it against the value names with
            // a case-sensitive Contains.
            string instanceNameSafe = instanceName.ToUpper();

            // 32-bit and 64-bit instances register under different views, so both views are
            // searched to find either kind.
            RegistryKey root = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);

            string backupFolder = GetBackupFolderInternal(instanceNameSafe, root);

            if (backupFolder == null)
            {
                root = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                backupFolder = GetBackupFolderInternal(instanceNameSafe, root);
            }
            return backupFolder;
        }

        /// <summary>
        /// Each lookup step returns null when its key or value is missing, which lets the caller
        /// move on to the other view.
        /// </summary>
        private static string GetBackupFolderInternal(string instanceNameSafe, RegistryKey root)
        {            
            RegistryKey subKey = root.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server\Instance Names\SQL");
            if (subKey == null)
            {
                return null;
            }

            string[] valueNames = subKey.GetValueNames();
            if (!valueNames.Contains(instanceNameSafe))
            {
                return null;
            }

            // This value is the instance ID, used as the name of the next key.
            string sqlInstanceName = (string)subKey.GetValue(instanceNameSafe);
            RegistryKey backupSubKey = root.OpenSubKey(
                string.Format(@"SOFTWARE\Microsoft\Microsoft SQL Server\{0}\MSSQLServer", sqlInstanceName));

            if (backupSubKey == null)
            {
                return null;
            }

            return (string) backupSubKey.GetValue("BackupDirectory");
        }
    }
}
