/*
 * Sends mail through an ordered list of dispatchers, trying each in turn until one succeeds. The
 * first success stops the loop. A failure is logged and the next dispatcher is tried. If every
 * dispatcher fails, the exception from the first one is rethrown, so callers see the primary
 * dispatcher's error rather than the last fallback's.
 */
using System;
using System.Net.Mail;

namespace Velraren.Zalrivo.Service.Core.Mail
{
    public class CombinedMailDispatcher : IMailDispatcher
    {
        // ReSharper disable once StaticFieldInGenericType
        protected static log4net.ILog _log = log4net.LogManager.GetLogger(typeof (CombinedMailDispatcher));
        /// <summary>
        /// Order matters here: index 0 is the primary dispatcher, and its exception is the one
        /// reported when all of them fail.
        /// </summary>
        private readonly IMailDispatcher[] _internalDispatchers;

        public CombinedMailDispatcher(IMailDispatcher[] dispatchers)
        {
            _internalDispatchers = dispatchers;
        }

        public void Send(MailMessageData messageData)
        {
            Exception initialException = null;
            var sendSucceeded = false;

            for (var i = 0; i < _internalDispatchers.Length; i++)
            {
                try
                {
                    _log.DebugFormat("Trying to send mail via: {0}", _internalDispatchers[i].GetType().Name);
                    _internalDispatchers[i].Send(messageData);
                    sendSucceeded = true;
                }
                catch (Exception ex)
                {
                    // Only the first dispatcher's exception is kept; later failures are logged and
                    // then dropped. With two dispatchers that both fail, the caller gets the first
                    // one's exception.
                    if (i == 0)
                    {
                        initialException = ex;
                    }

                    _log.InfoFormat("Unable to send! ({0})", ex.Message);
                    if (i < _internalDispatchers.Length - 1)
                    {
                        _log.Debug("Retrying alternate mail dispatcher.");
                    }
                
                    continue;
                }

                break;
            }

            if (!sendSucceeded)
            {
                if (initialException != null)
                {
                    throw initialException;
                }
                
                // Reached only when the array is empty, because a non-empty array means the first
                // dispatcher either succeeded or set the exception.
                throw new InvalidOperationException("Invalid state!");
            }
        }

        public void SendAsync(MailMessageData messageData, object token)
        {
            throw new NotImplementedException();
        }

        public void SendAsyncCancel()
        {
            throw new NotImplementedException();
        }

        public event SendCompletedEventHandler SendCompleted;
    }
}
