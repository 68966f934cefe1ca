using System;
using System.IO;
using Velraren.Zalrivo.Util;

namespace Velraren.Zalrivo.Service
{
    /// <summary>
    /// The parameters of an install, kept in the ".install" file as one "Name=Value" line per
    /// property. A property that the file does not name keeps its default.
    /// </summary>
    public class InstallData
    {
        public InstallData(Stream stream)
        {
            ServiceUserAccount = @"NT AUTHORITY\NETWORK SERVICE";
            ServerPort = "8731";
            DatabaseName = "velraren_zalrivo_db";
            DatabaseServiceName = "MSSQL$SQLEXPRESS";
            LicenseFile = String.Empty;
            SkipMirrorDownload = Boolean.FalseString;
            SkipNetworkDiscovery = Boolean.FalseString;

            var reader = new StreamReader(stream);
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                var separator = line.IndexOf('=');
                var property = separator > 0 ? GetType().GetProperty(line.Substring(0, separator).Trim()) : null;
                if (property != null)
                {
                    var value = line.Substring(separator + 1);
                    property.SetValue(this, property.PropertyType.IsEnum
                        ? Enum.Parse(property.PropertyType, value, true)
                        : Convert.ChangeType(value, property.PropertyType));
                }
            }
        }

        public string ProductEdition { get; set; }
        public string LicenseFile { get; set; }
        public string ServiceUserAccount { get; set; }
        public string ServiceUserPassword { get; set; }

        /// <summary>
        /// SQL Server instance; empty for the Compact database file in the program data folder.
        /// </summary>
        public string DatabaseServer { get; set; }
        public string DatabaseName { get; set; }
        public DatabaseAuthModeEnum DatabaseAuthMode { get; set; }
        public string DatabaseServiceName { get; set; }
        public bool DropDatabase { get; set; }
        public bool AttachDatabase { get; set; }

        /// <summary>
        /// The administrator's password hash (Md5Helper of the salted password, as the console
        /// sends it).
        /// </summary>
        public string AdminPassword { get; set; }
        public string AdministratorEmail { get; set; }

        public string ServerFullName { get; set; }
        public string ServerPort { get; set; }
        public string ServerPath { get; set; }
        public string WebConfigurationFolder { get; set; }

        public string SmtpServerAddress { get; set; }
        public string SmtpServerPort { get; set; }
        public string SmtpAccount { get; set; }
        public string SmtpPassword { get; set; }
        public string SmtpTroughSSL { get; set; }

        public string ProxyType { get; set; }
        public string ProxyAddress { get; set; }
        public string ProxyPort { get; set; }
        public string ProxyUsername { get; set; }
        public string ProxyPassword { get; set; }
        public string ProxyUseNtlm { get; set; }

        public string SkipMirrorDownload { get; set; }
        public string SkipNetworkDiscovery { get; set; }

        /// <summary>
        /// Writes every property that has a value.
        /// </summary>
        public void Save(Stream stream)
        {
            var writer = new StreamWriter(stream);
            foreach (var property in GetType().GetProperties())
            {
                var value = property.GetValue(this);
                if (value != null)
                {
                    writer.WriteLine(property.Name + "=" + value);
                }
            }
            writer.Flush();
        }

        /// <summary>
        /// Writes the message that the install ended with, for the setup program to show.
        /// </summary>
        public void Result(Stream stream, string message)
        {
            var writer = new StreamWriter(stream);
            writer.WriteLine(message);
            writer.Flush();
        }
    }
}
