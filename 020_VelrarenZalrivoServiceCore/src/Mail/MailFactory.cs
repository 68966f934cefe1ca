/*
 * Factories that build the mail composer and dispatcher from the emails configuration. Subclasses
 * override only the choice of dispatcher.
 */
using System;
using Velraren.Zalrivo.Service.Database;

namespace Velraren.Zalrivo.Service.Core.Mail
{
    public class SystemMailFactory
    {
        public virtual IMailComposer CreateMailComposer(EmailsConfiguration emailsConfiguration, Type resourceType)
        {
            return new MailComposer(emailsConfiguration, resourceType);
        }

        public virtual IMailDispatcher CreateMailDispatcher(EmailsConfiguration emailsConfiguration)
        {
            return new SystemMailDispatcher(emailsConfiguration);
        }
    }

    public class CombinedMailFactory : SystemMailFactory
    {
        public override IMailDispatcher CreateMailDispatcher(EmailsConfiguration emailsConfiguration)
        {
            // Rebex is listed first, so it is tried first, and its exception is the one raised
            // when both fail. The system dispatcher serves as the fallback.
            return new CombinedMailDispatcher(new IMailDispatcher[]
                {
                    new RebexMailDispatcher(emailsConfiguration),
                    new SystemMailDispatcher(emailsConfiguration),
                });
        }
    }
}
