using System;
using System.Collections.Generic;
using Velraren.Zalrivo.Model;

namespace Velraren.Zalrivo.Scheduler.Iface
{
    /// <summary>
    /// Manages system messages.
    /// </summary>
    public interface ISystemMessageManager : IDisposable
    {
        /// <summary>
        /// Sends the message.
        /// </summary>
        /// <param name="systemMessage">The system message.</param>
        void SendMessage(SystemMessage systemMessage);

        /// <summary>
        /// Sends the message.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="subject">The subject.</param>
        /// <param name="message">The message.</param>
        /// <param name="level">The level.</param>
        /// <param name="startTime">The start time.</param>
        /// <param name="currentTime">The current time.</param>
        /// <param name="read">if set to <c>true</c> [read].</param>
        /// <param name="args">The args.</param>
        void SendMessage(string source, string subject, string message, SystemMessageLevel level, DateTime startTime, DateTime currentTime, bool read, params object[] args);

        /// <summary>
        /// Sends the message.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="subject">The subject.</param>
        /// <param name="message">The message.</param>
        /// <param name="level">The level.</param>
        /// <param name="startTime">The start time.</param>
        /// <param name="currentTime">The current time.</param>
        /// <param name="args">The args.</param>
        void SendMessage(string source, string subject, string message, SystemMessageLevel level, DateTime startTime, DateTime currentTime, params object[] args);

        /// <summary>
        /// Sends the message.
        /// </summary>
        /// <param name="reuseUnread">if set to <c>true</c> [reuse unread].</param>
        /// <param name="source">The source.</param>
        /// <param name="subject">The subject.</param>
        /// <param name="message">The message.</param>
        /// <param name="level">The level.</param>
        /// <param name="time">The time.</param>
        /// <param name="args">The args.</param>
        void SendMessage(bool reuseUnread, string source, string subject, string message, SystemMessageLevel level, DateTime time, params object[] args);

        /// <summary>
        /// Retrieves all messages.
        /// </summary>
        /// <param name="maxAge">The max age.</param>
        IList<SystemMessage> RetrieveAllMessages(TimeSpan maxAge);

        /// <summary>
        /// Retrieves the unread messages.
        /// </summary>
        /// <param name="maxAge">The max age.</param>
        IList<SystemMessage> RetrieveUnreadMessages(TimeSpan maxAge);

        /// <summary>
        /// Retrieves the messages.
        /// </summary>
        /// <param name="query">Specification of the queried messages.</param>
        /// <param name="queryResult">The total count of messages satisfying the query.</param>
        /// <returns>List of requested messages</returns>
        IList<SystemMessage> RetrieveMessages(RemoteQuery query, out RemoteQueryResult queryResult);

        /// <summary>
        /// Deletes the old messages.
        /// </summary>
        void DeleteOldMessages();

        /// <summary>
        /// Marks the message as read.
        /// </summary>
        /// <param name="systemMessage">The system message.</param>
        void MarkMessageAsRead(SystemMessage systemMessage);

        /// <summary>
        /// Occurs when [message sent].
        /// </summary>
        event EventHandler<SystemMessageEventArgs> MessageSent;

    }
}
