using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.Threading;
using Velraren.Net.Console.Strings;
using Velraren.Zalrivo.Service.Database;
using log4net;

namespace Velraren.Zalrivo.Service.Core.Mail
{
    /// <summary>
    /// Static entry point for sending one templated e-mail synchronously; composer and dispatcher
    /// come from SystemConfiguration on every send.
    /// </summary>
    public static class Mailer
    {
        private static readonly ILog _log = LogManager.GetLogger(typeof(Mailer));

        /// <summary>
        /// Until a process sets its own, templates are looked up in Strings and sent through the
        /// System.Net dispatcher.
        /// </summary>
        private static MailerConfiguration _systemConfiguration = new MailerConfiguration { TemplateResourceType = typeof(Strings) };

        public static MailerConfiguration SystemConfiguration
        {
            get { return _systemConfiguration; }
            set { _systemConfiguration = value; }
        }

        /// <summary>
        /// Sends to one address; a null or blank recipient sends to the configured From address.
        /// </summary>
        public static void Send(EmailsConfiguration emailsConfiguration, string recipient, string subjectTemplate, string bodyTemplate,
            params object[] args)
        {
            MailAddress[] recipients = String.IsNullOrWhiteSpace(recipient)
                                           ? new MailAddress[0]
                                           : new[] {new MailAddress(recipient)};

            Send(emailsConfiguration, recipients, (IEnumerable<Attachment>) null, subjectTemplate, bodyTemplate, args);
        }

        /// <summary>
        /// Templates are filled in the current UI culture. The attachments are not disposed here;
        /// that is left to the caller.
        /// </summary>
        public static void Send(EmailsConfiguration emailsConfiguration, IEnumerable<MailAddress> recipients, IEnumerable<Attachment> attachments,
            string subjectTemplate, string bodyTemplate, params object[] args)
        {
            if (emailsConfiguration == null)
            {
                throw new ArgumentNullException("emailsConfiguration", "Aplication level emails configuration must be set");
            }

            // Read once, so a configuration replaced meanwhile does not mix factory and resources.
            var configuration = SystemConfiguration;
            var culture = Thread.CurrentThread.CurrentUICulture;

            _log.DebugFormat("Composing e-mail from template {0} in culture {1}", subjectTemplate, culture.Name);

            var composer = configuration.MailFactory.CreateMailComposer(emailsConfiguration, configuration.TemplateResourceType);
            var messageData = composer.Compose(culture, recipients, attachments, new MailOptions(), subjectTemplate, bodyTemplate, args);

            configuration.MailFactory.CreateMailDispatcher(emailsConfiguration).Send(messageData);
        }
    }
}
