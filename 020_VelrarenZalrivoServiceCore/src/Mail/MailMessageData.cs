/*
 * Carries the fields of an outgoing mail independently of any one mail library, so each dispatcher
 * can translate it into its own message type.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net.Mail;
using System.Text;

namespace Velraren.Zalrivo.Service.Core.Mail
{
    public class MailMessageData
    {
        /// <summary>
        /// Every collection is created here and has a private setter, so none is ever null. Callers
        /// add recipients, headers and attachments to them instead of replacing them.
        /// </summary>
        public MailMessageData()
        {
            ReplyTo = new MailAddressCollection();
            Headers = new NameValueCollection();
            Attachments = new List<Attachment>();
            Bcc = new MailAddressCollection();
            CC = new MailAddressCollection();
            To = new MailAddressCollection();
        }

        public IList<Attachment> Attachments { get; private set; }

        public MailAddressCollection Bcc { get; private set; }

        public string Body { get; set; }

        /// <summary>
        /// Left null unless set. The Rebex dispatcher passes it straight through as the default
        /// charset.
        /// </summary>
        public Encoding Encoding { get; set; }

        public MailAddressCollection CC { get; private set; }

        public DeliveryNotificationOptions DeliveryNotificationOptions { get; set; }

        public MailAddress From { get; set; }

        public NameValueCollection Headers { get; private set; }

        public bool IsBodyHtml { get; set; }

        public MailPriority Priority { get; set; }

        public MailAddressCollection ReplyTo { get; private set; }

        public MailAddress Sender { get; set; }

        public string Subject { get; set; }

        public MailAddressCollection To { get; private set; }
    }
}
