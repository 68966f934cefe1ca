/*
 * Produces the standard composer with a dispatcher that sends only through Rebex, with no fallback
 * dispatcher.
 */
using Velraren.Zalrivo.Service.Database;

namespace Velraren.Zalrivo.Service.Core.Mail
{
    public class RebexMailFactory : SystemMailFactory
    {
        public override IMailDispatcher CreateMailDispatcher(EmailsConfiguration emailsConfiguration)
        {
            return new RebexMailDispatcher(emailsConfiguration);
        }
    }
}
