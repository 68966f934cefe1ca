/*
 * Copies installer-supplied settings from InstallData onto existing configuration objects, with
 * one extension method each for email, mirror proxy and server settings. Null or unparsable inputs
 * mostly leave the target's current value alone. The upgradeOnly flag keeps stored passwords from
 * being overwritten during an upgrade.
 */
using System;
using Velraren.Zalrivo.UpdateEngine.Iface;
using Velraren.Zalrivo.Util;
using Velraren.Zalrivo.Service.Database;
using Velraren.Zalrivo.Service.Core;
using System.Reflection;

namespace Velraren.Zalrivo.Service
{
    #region EmailConfigurationAdapter

    static class InstallDataToConfigurationAdapter
    {
        static readonly log4net.ILog _log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static void MergeEmailConfiguration(this InstallData data, EmailsConfiguration config, bool upgradeOnly)
        {
            // Email sources
            bool boolParam;
            // The sender address, login, display name, SSL flag and password change only when an
            // SMTP account name is given; otherwise they keep their current values.
            if (!String.IsNullOrEmpty(data.SmtpAccount))
            {
                config.FromEmailAddress = data.SmtpAccount + "@" + data.SmtpServerAddress;
                config.CredentialsLogin = data.SmtpAccount;
                config.FromName = "velraren! Administration Console";
                // SmtpTroughSSL text that bool.TryParse rejects, such as "yes" or null, keeps the
                // existing EnableSsl value.
                config.EnableSsl = bool.TryParse(data.SmtpTroughSSL, out boolParam) ? boolParam : config.EnableSsl;
                if (!upgradeOnly)
                {
                    config.CredentialsPassword = data.SmtpPassword;
                }
            }

            // Unlike the fields above, the host is assigned unconditionally, so a null server
            // address clears it.
            config.SmtpHost = data.SmtpServerAddress;

            int intParam;
            // Port text that fails int.TryParse, such as an empty string or "abc", resets the port
            // to 25 instead of keeping the old value.
            config.SmtpPort = int.TryParse(data.SmtpServerPort, out intParam) ? intParam : 25;
        }

        public static void MergeMirrorConfiguration(this InstallData data, MirrorConfiguration config, bool upgradeOnly)
        {
            // Each proxy field is copied only when it is non-null, so an absent value keeps the
            // existing setting.
            if (data.ProxyAddress != null)
            {
                config.ProxyAddress = data.ProxyAddress;
            }

            // On upgrade the stored proxy password is kept even when a new one is supplied.
            if (data.ProxyPassword != null && !upgradeOnly)
            {
                config.ProxyPassword = data.ProxyPassword;
            }

            if (data.ProxyPort != null)
            {
                config.ProxyPort = data.ProxyPort;
            }

            if (data.ProxyType != null)
            {
                config.ProxyType = data.ProxyType;
            }

            if (data.ProxyUsername != null)
            {
                config.ProxyUsername = data.ProxyUsername;
            }

            if (data.ProxyUseNtlm != null)
            {
                config.ProxyUseNtlm = data.ProxyUseNtlm;
            }
        }

        public static void MergeZalrivoServerConfiguration(this InstallData data, ZalrivoServerConfiguration zalrivoServerConfiguration)
        {
            if (data.WebConfigurationFolder != null)
            {
                zalrivoServerConfiguration.WebConfigurationLocation = data.WebConfigurationFolder;
            }

            if (data.ServerFullName != null)
            {
                zalrivoServerConfiguration.ServerFullName = data.ServerFullName;
            }

            if (data.ServerPath != null)
            {
                zalrivoServerConfiguration.ServerPath = data.ServerPath;
            }

            if (data.ServerPort != null)
            {
                // short.Parse throws on non-numeric text and on values outside -32768..32767, such
                // as "70000", so a bad port ends the merge after the other fields have already
                // been assigned.
                zalrivoServerConfiguration.ServerPort = short.Parse(data.ServerPort);
            }
        }

    }
    #endregion
}
