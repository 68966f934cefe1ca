/*
 * Hands out one message queue per node, created on first request and cached for the life of the
 * manager, and runs maintenance over the message store. Flushing goes through the queues of the
 * nodes listed in the computer catalog. Old-message cleanup and the total count query the message
 * database directly. Flush and cleanup run inside the caller's transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity.Core;
using System.Linq;
using Velraren.Net.Util;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Service.Database;


namespace Velraren.Zalrivo.Service.Core
{
    public class MessageQueueManager : IMessageQueueManager
    {
        // ReSharper disable InconsistentNaming
        protected static log4net.ILog _log = log4net.LogManager.GetLogger(typeof(MessageQueueManager));
        // ReSharper restore InconsistentNaming
        private readonly IDictionary<Guid, IMessageQueue> _messageQueues;
        private readonly IMessageQueueDatabase _messageQueueDb;
        private readonly IComputerCatalogDatabase _computerCatalogDb;

        public MessageQueueManager(IMessageQueueDatabase messageQueueDb, IComputerCatalogDatabase computerCatalogDb)
        {
            _messageQueueDb = messageQueueDb;
            _computerCatalogDb = computerCatalogDb;
            _messageQueues = new Dictionary<Guid, IMessageQueue>();
        }

        /// <summary>
        /// Repeated calls for the same node return the same instance. The lock keeps two threads
        /// from creating separate queues for one node.
        /// </summary>
        public IMessageQueue ForNode(Guid nodeId)
        {
            lock (_messageQueues)
            {
                if (!_messageQueues.ContainsKey(nodeId))
                {
                    _messageQueues[nodeId] = new MessageQueue(nodeId, _messageQueueDb);
                }

                // Read inside the lock too, as another node's queue may be added meanwhile.
                return _messageQueues[nodeId];
            }
        }

        /// <summary>
        /// Every node the catalog returns gets a queue, created if needed. Each queue is flushed in
        /// the same transaction, so one commit by the caller covers them all.
        /// </summary>
        public void FlushQueues(IContextTransaction tx)
        {
            _log.Debug("Flushing all managed message queues");
            foreach (var queue in AllMessageQueues())
            {
                queue.Flush(tx);
            }
        }

        public int GetTotalMessageCount()
        {
            return _messageQueueDb.GetTotalMessageCount(null);
        }

        public void DeleteOldMessages(TimeSpan maxAge, IContextTransaction tx = null)
        {
            try
            {
                _log.Debug("Deleting old queued messages");
                // Uses the same cutoff as the per-node version. Here, though, Guid.Empty is passed
                // instead of a node id, and entities are deleted directly rather than through node
                // queues.
                var borderTime = Clock.Instance.UtcNow.Subtract(maxAge);
                var oldMessages = _messageQueueDb.LoadMessagesOlderThan(Guid.Empty, borderTime, tx);
                if (_log.IsDebugEnabled)
                {
                    _log.DebugFormat("{0} queued messages will be deleted", oldMessages.Count());
                }

                foreach (var oldMessage in oldMessages)
                {
                    _messageQueueDb.DeleteEntity(oldMessage, tx);
                }
            }
            catch (OptimisticConcurrencyException e)
            {
                _log.DebugFormat("Unable to delete old queued messages ({0})", e.Message);
            }
        }

        private IEnumerable<IMessageQueue> AllMessageQueues()
        {
            var nodes = _computerCatalogDb.GetNodes(false);
            var queues = nodes.Select(x => ForNode(x.NodeId)).ToList();

            return queues;
        }
    }
}
