using System;

namespace Velraren.Zalrivo.Service.Core.Mail
{
    /// <summary>
    /// Process-wide settings of Mailer: where "@" templates are looked up and which factory builds
    /// the composer and the dispatcher.
    /// </summary>
    public class MailerConfiguration
    {
        /// <summary>
        /// The factory defaults to the System.Net one, so a configuration that sets only the
        /// resource type still sends.
        /// </summary>
        public MailerConfiguration()
        {
            MailFactory = new SystemMailFactory();
        }

        /// <summary>
        /// Resource class whose ResourceManager resolves "@" keys; with null, templates are used as
        /// literal text.
        /// </summary>
        public Type TemplateResourceType { get; set; }

        public SystemMailFactory MailFactory { get; set; }
    }
}
