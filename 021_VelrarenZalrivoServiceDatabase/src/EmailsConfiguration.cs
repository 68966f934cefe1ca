using System.Text;
using Velraren.Zalrivo.Management.Iface;

namespace Velraren.Zalrivo.Service.Database
{
    /// <summary>
    /// Outgoing-email settings stored under the "Emails" configuration section; each field below
    /// starts at its default until configured.
    /// </summary>
    [ConfigurationClass("Emails")]
    public class EmailsConfiguration : AbstractConfiguration
    {
        /// <summary>
        /// Sender address, host and credentials start empty, so they have to be configured before
        /// mail can be sent.
        /// </summary>
        [ConfigurationItem("From email address", true)]
        // ReSharper disable InconsistentNaming
        public string FromEmailAddress = string.Empty;
        // ReSharper restore InconsistentNaming

        [ConfigurationItem("From name")]
        // ReSharper disable InconsistentNaming
        public string FromName = "velraren!";
        // ReSharper restore InconsistentNaming

        [ConfigurationItem("SMTP credentials login", true)]
        // ReSharper disable InconsistentNaming
        public string CredentialsLogin = string.Empty;
        // ReSharper restore InconsistentNaming

        [ConfigurationItem("SMTP credentials password", true)]
        // ReSharper disable InconsistentNaming
        public string CredentialsPassword = string.Empty;
        // ReSharper restore InconsistentNaming

        [ConfigurationItem("SMTP port")]
        // ReSharper disable InconsistentNaming
        public int SmtpPort = 25;
        // ReSharper restore InconsistentNaming

        [ConfigurationItem("SMTP enable SSL")]
        // ReSharper disable InconsistentNaming
        public bool EnableSsl = false;
        // ReSharper restore InconsistentNaming

        [ConfigurationItem("SMTP host", true)]
        // ReSharper disable InconsistentNaming
        public string SmtpHost = string.Empty;
        // ReSharper restore InconsistentNaming

        [ConfigurationItem("Email encoding identifier")]
        // ReSharper disable InconsistentNaming
        public int EncodingCodePage = Encoding.UTF8.CodePage;
        // ReSharper restore InconsistentNaming

        [ConfigurationItem("Sending timeout")]
        // ReSharper disable InconsistentNaming
        public int Timeout = 100000;
        // ReSharper restore InconsistentNaming
    }
}
