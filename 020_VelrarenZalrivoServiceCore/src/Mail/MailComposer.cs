using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Mail;
using System.Text;
using Velraren.Net.Console.Iface;
using Velraren.Zalrivo.Service.Database;
using log4net;

namespace Velraren.Zalrivo.Service.Core.Mail
{
    /// <summary>
    /// Builds messages from the e-mails configuration: the configured address is both From and
    /// Sender, and subject and body come from templates filled in the requested culture.
    /// </summary>
    public class MailComposer : IMailComposer
    {
        static protected ILog _log = LogManager.GetLogger(typeof(MailComposer));

        private readonly EmailsConfiguration _emailsConfiguration;
        /// <summary>
        /// The same formatter as system messages use, so "@L1014" in a template, or in a string
        /// argument, is read from the resource type in the given culture.
        /// </summary>
        private readonly MultiTemplateFormatter _formatter;

        public MailComposer(EmailsConfiguration emailsConfiguration, Type resourceType)
        {
            if (emailsConfiguration == null)
            {
                throw new ArgumentNullException("emailsConfiguration", "Aplication level emails configuration must be set");
            }

            _emailsConfiguration = emailsConfiguration;
            _formatter = new MultiTemplateFormatter(resourceType);
        }

        /// <summary>
        /// With no recipients the message goes to the configured From address, so a send without a
        /// known recipient still reaches a mailbox. A null culture means the current UI culture.
        /// </summary>
        public MailMessageData Compose(CultureInfo cultureInfo, IEnumerable<MailAddress> recipients, IEnumerable<Attachment> attachments, MailOptions mailOptions, string subjectTemplate, string bodyTemplate,
            params object[] args)
        {
            var culture = cultureInfo ?? CultureInfo.CurrentUICulture;
            var options = mailOptions ?? new MailOptions();

            // Subject is index 0 and body index 1; null templates become empty text, since the
            // formatter cannot take null.
            string[] texts = _formatter.Format(new[] {subjectTemplate ?? String.Empty, bodyTemplate ?? String.Empty},
                                               culture, args ?? new object[0]);

            var from = new MailAddress(_emailsConfiguration.FromEmailAddress, _emailsConfiguration.FromName);
            var result = new MailMessageData
                {
                    From = from,
                    Sender = from,
                    Subject = texts[0],
                    Body = texts[1],
                    IsBodyHtml = options.IsBodyHtml,
                    Priority = options.Priority,
                    Encoding = GetEncoding(_emailsConfiguration),
                };

            if (recipients != null)
            {
                foreach (var recipient in recipients)
                {
                    result.To.Add(recipient);
                }
            }

            if (result.To.Count == 0)
            {
                _log.WarnFormat("No recipient given, sending the e-mail to the sender address {0}", from.Address);
                result.To.Add(from);
            }

            if (attachments != null)
            {
                foreach (var attachment in attachments)
                {
                    result.Attachments.Add(attachment);
                }
            }

            return result;
        }

        /// <summary>
        /// A code page of 0 or less means none is set, and the dispatchers keep their own default
        /// encoding; an unknown code page throws.
        /// </summary>
        private static Encoding GetEncoding(EmailsConfiguration emailsConfiguration)
        {
            if (emailsConfiguration.EncodingCodePage <= 0)
            {
                return null;
            }

            return Encoding.GetEncoding(emailsConfiguration.EncodingCodePage);
        }
    }
}
