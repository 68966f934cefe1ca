using System.Net.Mail;

namespace Velraren.Zalrivo.Service.Core.Mail
{
    /// <summary>
    /// Message settings that do not come from the e-mails configuration; a new instance gives a
    /// plain-text body with normal priority.
    /// </summary>
    public class MailOptions
    {
        public MailOptions()
        {
            IsBodyHtml = false;
            Priority = MailPriority.Normal;
        }

        public bool IsBodyHtml { get; set; }

        public MailPriority Priority { get; set; }
    }
}
