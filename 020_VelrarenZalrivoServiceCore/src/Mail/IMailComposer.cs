/*
 * Contract that builds MailMessageData for a culture from recipients, attachments, options, and
 * subject and body templates, with extra arguments passed as params.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Net.Mail;

namespace Velraren.Zalrivo.Service.Core.Mail
{
    public interface IMailComposer
    {
        MailMessageData Compose(CultureInfo cultureInfo, IEnumerable<MailAddress> recipients, IEnumerable<Attachment> attachments, MailOptions mailOptions, string subjectTemplate, string bodyTemplate,
            params object[] args);
    }
}
