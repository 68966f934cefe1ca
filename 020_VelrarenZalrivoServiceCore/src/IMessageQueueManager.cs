/*
 * Contract that hands out one message queue per node id, plus flushing, counting and age-based
 * purging across queues.
 */
using System;
using Velraren.Messaging;
using Velraren.Zalrivo.Model;

namespace Velraren.Zalrivo.Service.Core
{
    public interface IMessageQueueManager
    {
        IMessageQueue ForNode(Guid nodeId);
        void FlushQueues(IContextTransaction tx);
        int GetTotalMessageCount();
        void DeleteOldMessages(TimeSpan maxAge, IContextTransaction tx = null);
    }
}
