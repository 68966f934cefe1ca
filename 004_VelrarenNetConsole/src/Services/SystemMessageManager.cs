/*
 * Relays system messages between the server connection point and UI subscribers, and tracks
 * whether they have been read. If the user is not yet logged in, the constructor waits for the
 * LoginSuccess event before attaching to the server; otherwise it attaches at once. Server
 * notifications are raised again as SystemMessageRecieved. Marking a message read updates the
 * server and the local copy, then raises SystemMessageRead. The detail dialog marks a message read
 * only when it closes with a positive result, and Dispose turns the server subscription off.
 */
using System;
using Velraren.Zalrivo.Model;
using Velraren.Net.Console.Reports.Views;
using Velraren.Net.Console.ZalrivoServiceConnectionPoint;

namespace Velraren.Net.Console.Services
{

    /// <summary>
    /// Holds the one message involved and is used by both the received and the read events.
    /// </summary>
    public class SystemMessageRecievedEventArgs : EventArgs
    {
        public SystemMessage SystemMessage { get; private set; }

        public SystemMessageRecievedEventArgs(SystemMessage systemMessage)
        {
            this.SystemMessage = systemMessage;
        }
    }


    public class SystemMessageManager : ISystemMessageManager, IDisposable
    {

        /// <summary>
        /// The empty delegates let both events be raised without a null check when nothing has
        /// subscribed.
        /// </summary>
        public event EventHandler<SystemMessageRecievedEventArgs> SystemMessageRecieved = delegate { };
        public event EventHandler<SystemMessageRecievedEventArgs> SystemMessageRead = delegate { };

        #region Constructor

        public SystemMessageManager()
        {
            if (!ZalrivoApplication.Current.IsLogged)
            {
                ZalrivoApplication.Current.LoginSuccess += OnLoginSuccess;
                return;
            }

            RegisterServices();
        }

        private void OnLoginSuccess()
        {
            // Each login after the first is made on the new connection that a log out creates,
            // so the server handler and subscription are registered on it again.
            RegisterServices();
        }

        /// <summary>
        /// The handler is attached before the subscription request, so notifications that arrive
        /// once the subscription is active find a handler.
        /// </summary>
        private void RegisterServices()
        {
            ZalrivoApplication.ZalrivoConnectionPoint.SystemMessageSentReceived += OnSystemMessageSentReceived;
            ZalrivoApplication.ZalrivoConnectionPoint.SubscribeSystemMessagesChangedAsync(true);
        }
        #endregion

        #region ISystemMessageManager implementation

        /// <summary>
        /// Marks message as readed
        /// </summary>
        public void MarkMessageAsRead(SystemMessage message)
        {
            if (message == null)
            {
                throw new ArgumentNullException("message");
            }

            ZalrivoApplication.ZalrivoConnectionPoint.MarkSystemMessageAsReadAsync(message);
            // The local copy is set to read and its changes are accepted, so it no longer counts
            // as modified before subscribers are told.
            message.IsRead = true;
            message.AcceptAllChanges();

            this.SystemMessageRead(this, new SystemMessageRecievedEventArgs(message));
        }

        /// <summary>
        /// Open message detail
        /// </summary>
        /// <param name="message">Message to sho details of.</param>
        public void ShowMessageDetail(SystemMessage message)
        {
            if (message == null)
            {
                throw new ArgumentNullException("message");
            }

            var dialog = new SystemMessageDetailView(message);
            dialog.Closed += (sender, e) =>
                                 {
                                     // Only a DialogResult of true marks the message read; false
                                     // or null leaves it unread.
                                     if (dialog.DialogResult == true)
                                     {
                                         this.MarkMessageAsRead(message);
                                     }
                                 };
            dialog.Show();
        }

        #endregion

        #region Event Handling
        /// <summary>
        /// Proccess events occured on server side. 
        /// </summary>
        private void OnSystemMessageSentReceived(object sender, SystemMessageSentReceivedEventArgs e)
        {
            // Only the updated message is passed on, and this manager is the sender.
            this.SystemMessageRecieved(this, new SystemMessageRecievedEventArgs(e.updatedMessage));
        }

        public void Dispose()
        {
            // Passing false reverses the subscription that RegisterServices requested with true.
            ZalrivoApplication.ZalrivoConnectionPoint.SubscribeSystemMessagesChangedAsync(false);
        }

        #endregion
    }
}
