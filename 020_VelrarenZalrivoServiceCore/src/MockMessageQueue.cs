/*
 * Stands in for a message queue by storing nothing: every read returns a new empty list, and every
 * write, removal or flush does nothing.
 */
using System;
using System.Collections.Generic;
using Velraren.Messaging;
using Velraren.Zalrivo.Model;

namespace Velraren.Zalrivo.Service.Core
{
    class MockMessageQueue : IMessageQueue
    {
        /// <summary>
        /// The node id is the only state kept, so NodeId still reports the node the mock was
        /// created for.
        /// </summary>
        private readonly Guid _nodeId;

        public MockMessageQueue(Guid nodeId)
        {
            _nodeId = nodeId;
        }

        /// <summary>
        /// Each call returns a fresh list, so callers that modify the result cannot affect later
        /// calls.
        /// </summary>
        public IEnumerable<QueuedMessage> GetMessages(IContextTransaction tx = null)
        {
            return new List<QueuedMessage>();
        }

        public IEnumerable<QueuedMessage> GetMessagesSentBefore(TimeSpan timeSpan, IContextTransaction tx)
        {
            return new List<QueuedMessage>();
        }

        public void Remove(QueuedMessage message, IContextTransaction tx = null)
        {
            
        }

        public void Flush(IContextTransaction tx = null)
        {
            
        }

        public void DeleteOldMessages(TimeSpan maxAge, IContextTransaction tx)
        {
        }

        public void Insert(Message message, bool delivered)
        {
        }

        public void Update(Message message, bool delivered)
        {
        }

        public void Confirmed(Message confirmationMessage)
        {
        }

        public Guid NodeId
        {
            get { return _nodeId; }
        }
    }
}
