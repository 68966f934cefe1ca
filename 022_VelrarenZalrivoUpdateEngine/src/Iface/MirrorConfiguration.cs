/*
 * Holds the mirror's settings as configuration items and writes the proxy part of them into the
 * mirror's INI file. The constructor fills in the defaults: directories under the product's
 * ProgramData folder and a proxy of type 1 on port 0, with NTLM off and an empty address and
 * credentials. Update reads mirror.ini from ConfigDirectory, passes it through UpdateIniStream to
 * rewrite the proxy lines, and writes the result back over the file.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Util;

namespace Velraren.Zalrivo.UpdateEngine.Iface
{
    [ConfigurationClass("Mirror configuration")]
    public class MirrorConfiguration : AbstractConfiguration
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this base path is ready when the
        /// directory defaults are built from it.
        /// </summary>
        private readonly string VelrarenMirrorPath = Velraren.Net.Util.ProductPaths.Instance.ProgramData + "Mirror\\";

        [ConfigurationItem("Setup INI creation timeout (s)")]
        public int SetupIniCreationTimeout = 30;

        [ConfigurationItem("Proxy type")]
        public string ProxyType;

        [ConfigurationItem("Proxy address", true)]
        public string ProxyAddress;

        [ConfigurationItem("Proxy port")]
        public string ProxyPort;

        [ConfigurationItem("Proxy user name", true)]
        public string ProxyUsername;

        [ConfigurationItem("Proxy password", true)]
        public string ProxyPassword;

        [ConfigurationItem("Proxy use NTLM")]
        public string ProxyUseNtlm;

        [ConfigurationItem("Mirror directory", false)]
        public string MirrorDirectory;

        [ConfigurationItem("Configuration directory")]
        public string ConfigDirectory;

        [ConfigurationItem("Distribution directory")]
        public string DistribDirectory;

        [ConfigurationItem("Log directory")]
        public string LogDirectory;
        
        [ConfigurationItem("Packages directory")]
        public string PackagesDirectory;
        
        [ConfigurationItem("MSI packages directory")]
        public string MsiDirectory;

        [ConfigurationItem("Debug mirror")]
        public bool Debug;

        public MirrorConfiguration()
        {
            LogDirectory = VelrarenMirrorPath + "Logs\\";
            ConfigDirectory = VelrarenMirrorPath + "Config\\";
            // With a ProgramData of C:\Data\ the mirror directory becomes C:\Data\Mirror\Mirror\
            // and logs go to C:\Data\Mirror\Logs\. The packages and MSI folders sit directly under
            // ProgramData without a trailing backslash.
            MirrorDirectory = VelrarenMirrorPath + "Mirror\\";
            DistribDirectory = VelrarenMirrorPath + "Distrib\\";
            PackagesDirectory = Velraren.Net.Util.ProductPaths.Instance.ProgramData + "Packages";
            MsiDirectory = Velraren.Net.Util.ProductPaths.Instance.ProgramData + "Install";
            Debug = false;

            // Proxy values are kept as strings because they are copied verbatim after the INI
            // keys.
            ProxyType = "1";
            ProxyAddress = string.Empty;
            ProxyPort = "0";
            ProxyUsername = string.Empty;
            ProxyPassword = string.Empty;
            ProxyUseNtlm = "0";
        }

        /// <summary>
        /// Throws if mirror.ini does not exist, since the first stream opens with FileMode.Open.
        /// </summary>
        public void Update()
        {
            string content;
            string fileName = Path.Combine(ConfigDirectory, "mirror.ini");
            //Obtain content.
            using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.ReadWrite))
            using (var reader = new StreamReader(fs))
            {
                content = UpdateIniStream(reader);
            }

            //Write replaced content.
            using (var fs = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite))
            {
                // FileMode.Create truncated the file, which is why the content was read in full
                // before reopening; ASCII encoding writes any non-ASCII character as '?'.
                byte[] arrWrite = Encoding.ASCII.GetBytes(content);
                fs.Write(arrWrite, 0, arrWrite.Length);
            }
        }

        /// <summary>
        /// Rebuilds the INI text line by line. A line that starts with one of the proxy keys
        /// becomes that key followed by the configured value; for example, http_proxy_port=8080
        /// becomes http_proxy_port=0 with the default port. All other lines are copied. Keys
        /// missing from the input are not added, and a match needs the key, in the same case, at
        /// the very start of the line.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal string UpdateIniStream(StreamReader reader)
        {
            var sb = new StringBuilder();

            string line;
            while ((line = reader.ReadLine()) != null)
            {
                if (line.StartsWith(ProxyTypeKey))
                {
                    sb.Append(ProxyTypeKey);
                    sb.AppendLine(ProxyType);
                }
                else if (line.StartsWith(ProxyAddressKey))
                {
                    sb.Append(ProxyAddressKey);
                    sb.AppendLine(ProxyAddress);
                }
                else if (line.StartsWith(ProxyUserKey))
                {
                    sb.Append(ProxyUserKey);
                    sb.AppendLine(ProxyUsername);
                }
                else if (line.StartsWith(ProxyPasswordKey))
                {
                    sb.Append(ProxyPasswordKey);
                    sb.AppendLine(ProxyPassword);
                }
                else if (line.StartsWith(ProxyUseNtlmKey))
                {
                    sb.Append(ProxyUseNtlmKey);
                    sb.AppendLine(ProxyUseNtlm);
                }
                else if (line.StartsWith(ProxyPortKey))
                {
                    sb.Append(ProxyPortKey);
                    sb.AppendLine(ProxyPort);
                }
                else
                    sb.AppendLine(line);
            }
            // Every line, including the last, ends with Environment.NewLine in the result.
            return sb.ToString();
        }

        /// <summary>
        /// Each key ends with its '=' and none is a prefix of another, so a line matches at most
        /// one key and the order of checks does not matter.
        /// </summary>
        private const string ProxyAddressKey = "http_proxy_address=";
        private const string ProxyTypeKey = "http_proxy_type=";
        private const string ProxyPortKey = "http_proxy_port=";
        private const string ProxyUserKey = "http_proxy_username=";
        private const string ProxyPasswordKey = "http_proxy_password=";
        private const string ProxyUseNtlmKey = "http_proxy_ntlm=";
    }
}
