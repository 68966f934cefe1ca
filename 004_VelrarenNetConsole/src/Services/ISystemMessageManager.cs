namespace Velraren.Net.Console.Services
{
    using System;
    using Velraren.Net.Console.Infrastructure;
    using Velraren.Zalrivo.Model;


    /// <summary>
    /// Raises SystemMessageRecieved for newly received messages and SystemMessageRead when
    /// MarkMessageAsRead marks one as read; both events use the same argument type.
    /// </summary>
    public interface ISystemMessageManager
    {
        event EventHandler<SystemMessageRecievedEventArgs> SystemMessageRecieved;
        event EventHandler<SystemMessageRecievedEventArgs> SystemMessageRead;
        /// <summary>
        /// Mark a message as read and raise SystemMessageRead
        /// </summary>
        /// <param name="message"></param>
        void MarkMessageAsRead(SystemMessage message);

        /// <summary>
        /// Shows the detail of a single system message.
        /// </summary>
        void ShowMessageDetail(SystemMessage message);
    }

}
