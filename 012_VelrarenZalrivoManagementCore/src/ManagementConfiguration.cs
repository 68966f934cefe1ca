/*
 * Holds the backup settings: a file name template whose {date} placeholder is filled in at backup
 * time, and the target directory.
 */
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Util;

namespace Velraren.Zalrivo.Management.Core
{
	[ConfigurationClass("Management")]
	class ManagementConfiguration : AbstractConfiguration
	{
		[ConfigurationItem("Backup file name template")]
		public string BackupFileNameTemplate = "backup{date}.dat";

		[ConfigurationItem("Backup files path")]
		public string BackupFilesPath = ZalrivoPaths.SystemBackup;
	}
}
