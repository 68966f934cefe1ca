/*
 * Stores system messages in an events database after checking that their subject and text format
 * correctly with their arguments, then raises MessageSent for each one stored. The overloads that
 * take separate fields build a SystemMessage, wrapping each argument in a SystemMessageArgument
 * with a new id, and pass it to SendMessage(SystemMessage), which validates, stores and notifies
 * in that order. The reuseUnread overload first looks for a matching unread message and, if it
 * finds one, extends that message instead of creating a new one. Retrieval, deletion and mark-read
 * calls go straight to the database, with age limits taken from the configuration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Service.Database;
using Velraren.Zalrivo.Util;
using Velraren.Net.Console.Iface;
using log4net;

namespace Velraren.Zalrivo.Scheduler.Iface
{
    public class SystemMessageManager : ISystemMessageManager
    {
        private readonly IEventsDatabase _eventsDatabase;

        private readonly SystemManagerConfiguration _configuration;
        /// <summary>
        /// The formatter is used only to test that the subject, text and arguments format together.
        /// Its output is discarded.
        /// </summary>
        private readonly MultiTemplateFormatter _mft;

        protected static ILog _log = LogManager.GetLogger(typeof(SystemMessageManager));

        public SystemMessageManager(IEventsDatabase eventsDatabase, SystemManagerConfiguration configuration)
        {
            _eventsDatabase = eventsDatabase;
            _configuration = configuration;

            // This check must run before the formatter is built, because the formatter is created
            // from ResourceType. A null resource type throws InvalidOperationException here.
            CheckConfiguration();
            _mft = new MultiTemplateFormatter(_configuration.ResourceType);
        }
        
        public void SendMessage(SystemMessage systemMessage)
        {
            _log.DebugFormat("Sending new system message {0}", systemMessage);
               
            // Validation comes before storing, so a FormatException leaves the database unchanged
            // and raises no event.
            CheckValidArguments(systemMessage.MessageSubject, systemMessage.MessageText,
                systemMessage.SystemMessageArguments.Select(a => a.ArgumentValue).ToArray());

            _eventsDatabase.StoreMessage(systemMessage);

            // Subscribers are notified only after StoreMessage returns. If storing throws, no
            // event is raised.
            OnMessageSent(systemMessage);
        }
        
        public void SendMessage(string source, string subject, string message, SystemMessageLevel level,
            DateTime startTime, DateTime currentTime, bool read, params object[] args)
        {           
            // Each call gets a new MessageId. startTime and currentTime become the start and end
            // of the message's time span.
            var systemMessage = new SystemMessage
                {
                    MessageId = Guid.NewGuid(),
                    Source = source,
                    MessageSubject = subject,
                    MessageText = message,
                    MessageLevel = (int) level,
                    StartDateTime = startTime,
                    EndDateTime = currentTime,
                    IsRead = read,
                };
            // Arguments keep their order, and each one gets its own new ArgumentId.
            foreach (var arg in args)
            {
                var argument = new SystemMessageArgument {ArgumentId = Guid.NewGuid(), ArgumentValue = arg};
                systemMessage.SystemMessageArguments.Add(argument);
            }
            SendMessage(systemMessage);
        }
        
        public void SendMessage(string source, string subject, string message, SystemMessageLevel level,
            DateTime startTime, DateTime currentTime, params object[] args)
        {
            SendMessage(source, subject, message, level, startTime, currentTime, false, args);
        }
        
        public void SendMessage(bool reuseUnread, string source, string subject, string message, SystemMessageLevel level,
            DateTime time, params object[] args)
        {
            if (reuseUnread)
            {
                // This is the same database call that RetrieveUnreadMessages makes with its
                // maximum age. Only unread messages within that window can be reused.
                var unreadMessages = _eventsDatabase.LoadUnreadMessages(_configuration.ForceResend);

                var similarMessages =
                    unreadMessages.Where(
                        u =>
                        u.Source == source && u.MessageSubject == subject && u.MessageText == message &&
                        u.MessageLevel == (int) level);

                foreach (var similarMessage in similarMessages)
                {
                    // test arguments
                    var match = true;
                    // A candidate matches when every argument, after ConvertValue, equals at least
                    // one stored argument value. Order and count are not checked. For example,
                    // args (5, 5) match stored [5], and args (5) match stored [5, "x"]. When there
                    // are no args, any similar message matches.
                    foreach (var arg in args)
                    {
                        var coll = similarMessage.SystemMessageArguments;
                        var result = coll.Where(a => Equals(a.ArgumentValue, SystemMessageArgument.ConvertValue(arg)));
                        if (result.Count() <= 0)
                            match = false;
                    }
                    if (match)
                    {
                        // Only the first match is changed. Its StartDateTime and IsRead stay as
                        // they are, and EndDateTime moves to the latest occurrence.
                        similarMessage.EndDateTime = time;
                        // The reused message goes through the full send path, so it is
                        // revalidated, stored again and MessageSent fires again.
                        SendMessage(similarMessage);
                        return;
                    }
                }
            }
			// This runs when reuse is off or nothing matched. The new unread message starts and
			// ends at the same time.
			SendMessage(source, subject, message, level, time, time, false, args);
        }
        
        public IList<SystemMessage> RetrieveAllMessages(TimeSpan maxAge)
        {
            return _eventsDatabase.LoadAllMessages(maxAge);
        }
        
        public IList<SystemMessage> RetrieveUnreadMessages(TimeSpan maxAge)
        {
            return _eventsDatabase.LoadUnreadMessages(maxAge);
        }

        public IList<SystemMessage> RetrieveMessages(RemoteQuery query, out RemoteQueryResult queryResult)
        {
            return _eventsDatabase.LoadMessages(query, out queryResult);
        }
        
        public void DeleteOldMessages()
        {
            // Both age limits are passed, so how long a message is kept can depend on whether it
            // has been read.
            _eventsDatabase.DeleteOldMessages(_configuration.MaxUnreadAge, _configuration.MaxReadAge);
        }
        
        public void MarkMessageAsRead(SystemMessage systemMessage)
        {
            // The flag is set on the caller's object before storing, so the object stays marked
            // read even if StoreMessage throws. No MessageSent event is raised here.
            systemMessage.IsRead = true;
            _eventsDatabase.StoreMessage(systemMessage);
        }

        public event EventHandler<SystemMessageEventArgs> MessageSent;

        public void Dispose() { }

        protected virtual void OnMessageSent(SystemMessage systemMessage)
        {
            // Copying the delegate to a local means an unsubscribe between the null check and the
            // call cannot cause a null invocation.
            var handler = MessageSent;
            if (handler != null)
                handler(this, new SystemMessageEventArgs(systemMessage));
        }

        private void CheckConfiguration()
        {
            if (_configuration.ResourceType == null)
                throw new InvalidOperationException("The configuration is invalid (null resource type)");
        }

        private void CheckValidArguments(string subject, string message, params object[] args)
        {
            try
            {
                // A null subject or text is left out rather than passed to the formatter. If both
                // are null, the formatter gets an empty array.
                IList<string> list = new List<string>();
                if (subject != null)
                    list.Add(subject);
                if (message != null)
                    list.Add(message);
                
                _mft.Format(list.ToArray(), null, args);
            }
            catch (FormatException e)
            {
                _log.Error("Invalid subject or message arguments");
                // Only FormatException is wrapped, with the original kept as the inner exception.
                // Other exceptions propagate unchanged.
                throw new FormatException("Optional arguments for subject or message do not match!", e);
            }
        }
    }
}
