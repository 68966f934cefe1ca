/*
 * Holds the unattended deployment settings, each exposed through a ConfigurationItem label. Unless
 * they are overridden, results are checked every 250 ms and a progress delay of up to 60 s is
 * allowed.
 */
using Velraren.Zalrivo.Management.Iface;
using System.IO;
using System.Security;
using Velraren.Zalrivo.Util;
using System.Reflection;

namespace Velraren.Zalrivo.UpdateEngine.Iface
{
    [ConfigurationClass("Unattended deployment configuration")]
    public class UnattendedDeploymentConfiguration : AbstractConfiguration
	{
        [ConfigurationItem("Executable folder")]
        public string ExecutableFolder;

        [ConfigurationItem("Data folder")]
        public string DataFolder;

        [ConfigurationItem("Install result check interval (ms)")]
        public int InstallResultCheckInterval = 250;

        [ConfigurationItem("Maximum allowed delay between updates (s)")]
        public int MaximumProgressDelay = 60;

        /// <summary>
        /// The default executable folder is the directory of the running assembly, and the default
        /// data folder is the product's ProgramData path.
        /// </summary>
        public UnattendedDeploymentConfiguration()
        {
            ExecutableFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            DataFolder = Velraren.Net.Util.ProductPaths.Instance.ProgramData;
        }
    }
}
