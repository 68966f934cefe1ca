/*
 * Contract that extends the base messaging queue with listing, filtering by send age, removal,
 * age-based purging and flushing of queued messages. Each operation takes an optional transaction
 * that defaults to null.
 */
using System;
using System.Collections.Generic;
using Velraren.Messaging;
using Velraren.Zalrivo.Model;

namespace Velraren.Zalrivo.Service.Core
{
    public interface IMessageQueue : IMessageQueueBase
    {
        IEnumerable<QueuedMessage> GetMessages(IContextTransaction tx = null);
        IEnumerable<QueuedMessage> GetMessagesSentBefore(TimeSpan timeSpan, IContextTransaction tx = null);
        void Remove(QueuedMessage message, IContextTransaction tx = null);
        void DeleteOldMessages(TimeSpan maxAge, IContextTransaction tx = null);
        void Flush(IContextTransaction tx = null);
    }
}
