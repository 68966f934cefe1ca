/*
 * Sends mail through the Rebex SMTP client by translating the library-neutral message data into a
 * Rebex message. The constructor derives the SMTP settings once from the emails configuration, and
 * every send reuses them. Each send converts the body, addresses, priority, headers and
 * attachments, then hands the result to the static Rebex send call.
 */
using System;
using System.IO;
using System.Net.Mail;
using System.Text;
using Velraren.Zalrivo.Service.Database;
using Velraren.Zalrivo.Util;
using Rebex.Mail;
using Rebex.Mime.Headers;
using Rebex.Net;
using Attachment = Rebex.Mail.Attachment;
using MailAddress = Rebex.Mime.Headers.MailAddress;
using MailAddressCollection = Rebex.Mime.Headers.MailAddressCollection;
using MailPriority = Rebex.Mail.MailPriority;
using RebexMailMessage = Rebex.Mail.MailMessage;

namespace Velraren.Zalrivo.Service.Core.Mail
{
    public class RebexMailDispatcher : IMailDispatcher
    {
        // ReSharper disable once StaticFieldInGenericType
        protected static log4net.ILog _log = log4net.LogManager.GetLogger(typeof (RebexMailDispatcher));
        private readonly EmailsConfiguration _emailsConfiguration;
        /// <summary>
        /// Values are copied out of the configuration at construction, so later changes to that
        /// configuration object are not seen by later sends.
        /// </summary>
        private readonly SmtpConfiguration _smtpConfiguration;

        /// <summary>
        /// Exposed to subclasses. This class itself reads the configuration only in the
        /// constructor.
        /// </summary>
        protected EmailsConfiguration EmailsConfiguration
        {
            get
            {
                return _emailsConfiguration;
            }
        }

        public RebexMailDispatcher(EmailsConfiguration emailsConfiguration)
        {
            _emailsConfiguration = emailsConfiguration;
            _smtpConfiguration = Configure(_emailsConfiguration);
        }

        public void Send(MailMessageData messageData)
        {
            _log.DebugFormat("Sending e-mail message with subject {0} to {1}", messageData.Subject, messageData.To);
            
            var message = WrapMessage(messageData);
            // Any SMTP failure propagates to the caller, which lets a combined dispatcher fall
            // back to another one.
            Smtp.Send(message, _smtpConfiguration);
        }

        public void SendAsync(MailMessageData messageData, object token)
        {
            throw new NotImplementedException();
        }

        public void SendAsyncCancel()
        {
            throw new NotImplementedException();
        }

        public event SendCompletedEventHandler SendCompleted;

        /// <summary>
        /// Maps the configuration's credentials, host and port onto Rebex settings and leaves the
        /// choice of authentication method to Rebex.
        /// </summary>
        private static SmtpConfiguration Configure(EmailsConfiguration emailsConfiguration)
        {
            return new SmtpConfiguration()
                {
                    UserName = emailsConfiguration.CredentialsLogin,
                    Password = emailsConfiguration.CredentialsPassword,
                    ServerName = emailsConfiguration.SmtpHost,
                    ServerPort = emailsConfiguration.SmtpPort,
                    Security = DetectSecurity(emailsConfiguration),
                    AuthenticationMethod = SmtpAuthentication.Auto,
                };
        }

        private RebexMailMessage WrapMessage(MailMessageData messageData)
        {
            // Only one body part is filled: an HTML message gets BodyHtml and an empty BodyText,
            // and a plain message gets the reverse. A null From or Sender stays null rather than
            // being converted.
            var resultMessage = new RebexMailMessage()
            {
                BodyHtml = messageData.IsBodyHtml ? messageData.Body : String.Empty,
                BodyText = messageData.IsBodyHtml ? String.Empty : messageData.Body,
                DefaultCharset = messageData.Encoding,
                From = messageData.From == null ? null : new MailAddress(messageData.From.Address, messageData.From.DisplayName),
                Priority = GetPriority(messageData.Priority),
                Sender = messageData.Sender == null ? null : new MailAddress(messageData.Sender.Address, messageData.Sender.DisplayName),
                Subject = messageData.Subject
            };

            // Each address is rebuilt as a Rebex address from its address and display name.
            messageData.Attachments.ForEach(x => resultMessage.Attachments.Add(WrapAttachment(x)));
            messageData.Bcc.ForEach(x => resultMessage.Bcc.Add(new MailAddress(x.Address, x.DisplayName)));
            messageData.CC.ForEach(x => resultMessage.CC.Add(new MailAddress(x.Address, x.DisplayName)));
            messageData.To.ForEach(x => resultMessage.To.Add(new MailAddress(x.Address, x.DisplayName)));
            messageData.ReplyTo.ForEach(x => resultMessage.ReplyTo.Add(new MailAddress(x.Address, x.DisplayName)));

            // Headers are copied by index. For a name with several values,
            // NameValueCollection.Get(i) returns them joined with commas as a single header value.
            for (var i = 0; i < messageData.Headers.Count; i++)
            {
                resultMessage.Headers.Add(messageData.Headers.GetKey(i), messageData.Headers.Get(i));
            }
            
            return resultMessage;
        }

        /// <summary>
        /// Maps the three System.Net.Mail priorities one to one. Any other value, such as an
        /// undefined integer cast to the enum, throws.
        /// </summary>
        private static MailPriority GetPriority(System.Net.Mail.MailPriority priority)
        {
            switch (priority)
            {
                case System.Net.Mail.MailPriority.Normal:
                    return MailPriority.Normal;
                case System.Net.Mail.MailPriority.Low:
                    return MailPriority.Low;
                case System.Net.Mail.MailPriority.High:
                    return MailPriority.High;
                default:
                    throw new ArgumentOutOfRangeException("priority");
            }
        }

        /// <summary>
        /// Without SSL the connection is plain. With SSL, port 465 uses implicit TLS from the start
        /// of the connection, and any other port, for example 587, uses explicit TLS.
        /// </summary>
        private static SmtpSecurity DetectSecurity(EmailsConfiguration configuration)
        {
            if (!configuration.EnableSsl)
            {
                return SmtpSecurity.Unsecure;
            }

            switch (configuration.SmtpPort)
            {
                case 465:
                    return SmtpSecurity.Implicit;
                default:
                    return SmtpSecurity.Explicit;
            }
        }

        /// <summary>
        /// A file-backed attachment is added again by its file path, and a memory-backed one passes
        /// its stream through. The content type's name and media type become the attachment's name
        /// and MIME type. Any other stream type is rejected.
        /// </summary>
        private static Attachment WrapAttachment(System.Net.Mail.Attachment input)
        {
            if (input.ContentStream is FileStream)
            {
                return new Attachment(((FileStream) input.ContentStream).Name, input.ContentType.Name, input.ContentType.MediaType);
            }

            if (input.ContentStream is MemoryStream)
            {
                return new Attachment(input.ContentStream, input.ContentType.Name, input.ContentType.MediaType);
            }

            throw new InvalidOperationException("Unsupported attachment type!");
        }
    }
}
