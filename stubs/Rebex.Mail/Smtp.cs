// Stand-in for the SMTP client of the Rebex mail library (Rebex.Net), a paid product, with only the
// members the project calls. Smtp.Send turns the Rebex.Mail message into a System.Net.Mail message and
// sends it with System.Net.Mail.SmtpClient. System.Net.Mail has no implicit TLS, so Implicit and
// Explicit both just turn on EnableSsl (STARTTLS); the authentication method is left to SmtpClient.
using System.Collections.Generic;
using System.Net;
using System.Net.Mail;
using System.Text;
using RebexAttachment = Rebex.Mail.Attachment;
using RebexMailMessage = Rebex.Mail.MailMessage;
using RebexMailPriority = Rebex.Mail.MailPriority;

namespace Rebex.Net
{
    public enum SmtpSecurity
    {
        Unsecure,
        Implicit,
        Explicit
    }

    public enum SmtpAuthentication
    {
        Auto
    }

    public class SmtpConfiguration
    {
        public SmtpConfiguration()
        {
            ServerPort = 25;
            Security = SmtpSecurity.Unsecure;
            AuthenticationMethod = SmtpAuthentication.Auto;
        }

        public string ServerName { get; set; }

        public int ServerPort { get; set; }

        /// <summary>Credentials are sent only when this is not empty.</summary>
        public string UserName { get; set; }

        public string Password { get; set; }

        public SmtpSecurity Security { get; set; }

        public SmtpAuthentication AuthenticationMethod { get; set; }
    }

    public static class Smtp
    {
        public static void Send(RebexMailMessage message, SmtpConfiguration configuration)
        {
            using (System.Net.Mail.MailMessage netMessage = ToNetMessage(message))
            using (SmtpClient client = new SmtpClient(configuration.ServerName, configuration.ServerPort))
            {
                client.EnableSsl = configuration.Security != SmtpSecurity.Unsecure;
                if (!string.IsNullOrEmpty(configuration.UserName))
                {
                    client.Credentials = new NetworkCredential(configuration.UserName, configuration.Password);
                }
                client.Send(netMessage);
            }
        }

        /// <summary>
        /// With both bodies set, the text one is the body and the HTML one an alternate view; with only
        /// one set, that one is the body.
        /// </summary>
        private static System.Net.Mail.MailMessage ToNetMessage(RebexMailMessage message)
        {
            System.Net.Mail.MailMessage result = new System.Net.Mail.MailMessage();
            if (message.DefaultCharset != null)
            {
                result.BodyEncoding = message.DefaultCharset;
                result.SubjectEncoding = message.DefaultCharset;
                result.HeadersEncoding = message.DefaultCharset;
            }
            if (message.From != null)
            {
                result.From = message.From.ToNetAddress();
            }
            if (message.Sender != null)
            {
                result.Sender = message.Sender.ToNetAddress();
            }
            CopyAddresses(message.To, result.To);
            CopyAddresses(message.CC, result.CC);
            CopyAddresses(message.Bcc, result.Bcc);
            CopyAddresses(message.ReplyTo, result.ReplyToList);
            result.Subject = message.Subject ?? string.Empty;
            result.Priority = ToNetPriority(message.Priority);

            string text = message.BodyText ?? string.Empty;
            string html = message.BodyHtml ?? string.Empty;
            if (html.Length == 0)
            {
                result.Body = text;
            }
            else if (text.Length == 0)
            {
                result.Body = html;
                result.IsBodyHtml = true;
            }
            else
            {
                result.Body = text;
                result.AlternateViews.Add(AlternateView.CreateAlternateViewFromString(html, message.DefaultCharset ?? Encoding.UTF8, "text/html"));
            }

            foreach (RebexAttachment attachment in message.Attachments.Items)
            {
                result.Attachments.Add(attachment.ToNetAttachment());
            }
            foreach (KeyValuePair<string, string> header in message.Headers.Items)
            {
                result.Headers.Add(header.Key, header.Value);
            }
            return result;
        }

        private static void CopyAddresses(Rebex.Mime.Headers.MailAddressCollection source, System.Net.Mail.MailAddressCollection target)
        {
            foreach (Rebex.Mime.Headers.MailAddress address in source.Items)
            {
                target.Add(address.ToNetAddress());
            }
        }

        private static System.Net.Mail.MailPriority ToNetPriority(RebexMailPriority priority)
        {
            switch (priority)
            {
                case RebexMailPriority.Low:
                    return System.Net.Mail.MailPriority.Low;
                case RebexMailPriority.High:
                    return System.Net.Mail.MailPriority.High;
                default:
                    return System.Net.Mail.MailPriority.Normal;
            }
        }
    }
}
