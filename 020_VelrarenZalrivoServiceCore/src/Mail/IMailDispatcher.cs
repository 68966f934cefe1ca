/*
 * Contract that sends MailMessageData synchronously or asynchronously with a token, cancels
 * asynchronous sending and reports completion through SendCompleted.
 */
using System.Net.Mail;

namespace Velraren.Zalrivo.Service.Core.Mail
{
    public interface IMailDispatcher
    {
        void Send(MailMessageData messageData);
        void SendAsync(MailMessageData messageData, object token);
        void SendAsyncCancel();

        event SendCompletedEventHandler SendCompleted;
    }
}
