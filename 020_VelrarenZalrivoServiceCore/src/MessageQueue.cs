/*
 * Persists outgoing messages for one node so they can be tracked until they are delivered and
 * confirmed. Insert, Update and Confirmed each open and commit their own transaction. Each of them
 * swallows optimistic concurrency conflicts with a debug log and wraps any other error in
 * MessageQueueException. The read, remove, age-based cleanup and flush operations instead work
 * inside the caller's transaction and never commit it. Queries that filter by node use the node id
 * given at construction.
 */
using System;
using System.Data;
using System.Data.Entity.Core;
using System.Linq;
using System.Security.Cryptography;
using Velraren.Messaging;
using Velraren.Net.Util;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Service.Database;

using System.Collections.Generic;

namespace Velraren.Zalrivo.Service.Core
{

    public class MessageQueue : IMessageQueue
    {

        // ReSharper disable InconsistentNaming
        protected static log4net.ILog _log = log4net.LogManager.GetLogger(typeof(MessageQueue));
        // ReSharper restore InconsistentNaming
        private readonly Guid _nodeId;
        private readonly IMessageQueueDatabase _db;
        /// <summary>
        /// One hash instance serves every insert. The stored hash of the raw body is what duplicate
        /// lookups search on.
        /// </summary>
        private readonly MD5 _md5 = MD5.Create();

        public MessageQueue(Guid nodeId, IMessageQueueDatabase database)
        {
            _nodeId = nodeId;
            _db = database;
        }

        /// <summary>
        /// Converts the message and stamps the given delivery flag. When the message asks for
        /// duplicate removal, it first deletes this node's stored messages with the same body hash
        /// and bytes. Everything then merges in one transaction, so the deletes and the merge
        /// commit together.
        /// </summary>
        public void Insert(Message message, bool delivered)
        {
            try
            {
                _log.DebugFormat("Inserting new message {0} for node {1} into the message queue.", message.Header.MessageName, _nodeId);
                
                var queuedMessage = MessageToQMessage(message);
                queuedMessage.Delivered = delivered;

                using (var tx = _db.OpenTransaction())
                {
                    if (message.RemoveDuplicates)
                    {
                        var duplicatedMessages = _db.LoadByBody(queuedMessage.NodeId, queuedMessage.BodyDataHash, queuedMessage.BodyData, tx);

                        if (_log.IsDebugEnabled && duplicatedMessages.Count() > 0)
                        {
                            _log.DebugFormat("Removing {0} duplicate messages.", duplicatedMessages.Count());
                        }

                        foreach (var duplicatedMessage in duplicatedMessages)
                        {
                            _db.DeleteEntity(duplicatedMessage, tx);
                        }
                    }

                    _db.MergeMessage(queuedMessage, tx);
                    tx.Commit();
                }
            }
            catch (OptimisticConcurrencyException e)
            {
                _log.DebugFormat("Unable to insert message ({0})", e.Message);
            }
            catch (Exception e)
            {
                _log.Error("Unable to insert message", e);
                throw new MessageQueueException("Unable to insert message", e);
            }
        }

        /// <summary>
        /// Looks the message up by its id alone and sets its delivery flag. A message that is not
        /// in the queue is logged as a warning, and the transaction is left uncommitted.
        /// </summary>
        public void Update(Message message, bool delivered)
        {
            _log.DebugFormat("Updating delivery status of message {0} to {1}", message.Header.MessageName, delivered);
            
            try
            {
                using (var tx = _db.OpenTransaction())
                {
                    var inMessageQueue = _db.Find(message.MessageId, tx);
                    if (inMessageQueue == null)
                    {
                        _log.Warn("There is no message queue to be updated!");
                        return;
                    }

                    inMessageQueue.Delivered = delivered;
                    tx.Commit();
                }
            }
            catch (OptimisticConcurrencyException e)
            {
                _log.DebugFormat("Unable to update state of the queued message ({0})", e.Message);
            }
            catch (Exception e)
            {
                _log.Error("Unable to update persistent state of queued message", e);
                throw new MessageQueueException("Unable to update persistent state of queued message", e);
            }
        }

        /// <summary>
        /// Looks up the original by this node and the confirmation's correlation id, then deletes
        /// it and commits. An unknown correlation id only logs a warning.
        /// </summary>
        public void Confirmed(Message confirmationMessage)
        {
            try
            {
                using (var tx = _db.OpenTransaction())
                {
                    var originalMessage = _db.LoadByCorrelationId(_nodeId, confirmationMessage.Header.CorrelationId, tx);
                    if (originalMessage == null)
                    {
                        _log.Warn("Message being confirmed doesn't exist in the message queue");
                        return;
                    }
                    
                    _db.DeleteEntity(originalMessage, tx);
                    tx.Commit();
                    _log.DebugFormat("Message {0} correlated by {1} has been successfully confirmed", 
                        originalMessage.MessageName, originalMessage.CorrelationId);
                }
            }
            catch (OptimisticConcurrencyException e)
            {
                _log.DebugFormat("Unable to update state of the queued message ({0})", e.Message);
            }
            catch (Exception e)
            {
                _log.Error("Unable to update persistent state of queued message", e);
                throw new MessageQueueException("Unable to update persistent state of queued message", e);
            }
        }

        public Guid NodeId
        {
            get { return _nodeId; }
        }

        /// <summary>
        /// Loads this node's messages inside the caller's transaction and commits nothing.
        /// </summary>
        public System.Collections.Generic.IEnumerable<QueuedMessage> GetMessages(IContextTransaction tx)
        {
            return _db.LoadMessages(_nodeId, null, tx);
        }

        /// <summary>
        /// The time span goes to the database unchanged, and the comparison with the last send
        /// attempt is made there.
        /// </summary>
        public System.Collections.Generic.IEnumerable<QueuedMessage> GetMessagesSentBefore(TimeSpan timeSpan, IContextTransaction tx)
        {
            return _db.LoadMessagesByLastSendAttempt(_nodeId, null, timeSpan, tx);
            
        }

        public void Remove(QueuedMessage message, IContextTransaction tx)
        {
            _db.DeleteEntity(message, tx);
            _log.DebugFormat("Message {0} identified by {1} has been removed from message queue", 
                message.MessageName, message.MessageId);

        }

        /// <summary>
        /// The cutoff is the current UTC time minus maxAge. With maxAge of 7 days at noon, this
        /// node's messages older than noon seven days earlier are deleted. The deletes go through
        /// the caller's transaction, which may be null, and are not committed here.
        /// </summary>
        public void DeleteOldMessages(TimeSpan maxAge, IContextTransaction tx = null)
        {
            var borderTime = Clock.Instance.UtcNow.Subtract(maxAge);

            var messagesToBeDeleted = _db.LoadMessagesOlderThan(_nodeId, borderTime, tx);
            // Counting happens only when debug logging is on, because it enumerates the result one
            // extra time.
            if (_log.IsDebugEnabled)
            {
                var messageCount = messagesToBeDeleted.Count();
                if (messageCount > 0)
                {
                    _log.DebugFormat("Deleting {0} old messages for node {1}", messageCount, _nodeId);
                }
            }

            foreach (var message in messagesToBeDeleted)
            {
                _db.DeleteEntity(message, tx);
            }
        }
        
        /// <summary>
        /// Deletes each message loaded for this node through the caller's transaction. The caller
        /// must commit.
        /// </summary>
        public void Flush(IContextTransaction tx)
        {
            _log.DebugFormat("Flushing message queue for node {0}", _nodeId);
            var messages = _db.LoadMessages(_nodeId, null, tx);
            foreach (var message in messages)
            {
                _db.DeleteEntity(message, tx);
            }
        }
        
        /// <summary>
        /// Both the first and the last send attempt start from the header's last send attempt. The
        /// MD5 of the raw body is stored so that duplicates can be found by hash together with the
        /// body bytes.
        /// </summary>
        private QueuedMessage MessageToQMessage(Message message)
        {
            var queuedMessage = new QueuedMessage()
            {
                MessageId = message.MessageId,
                MessageName = message.Header.MessageName,
                NodeId = _nodeId,
                CorrelationId = message.Header.CorrelationId,
                RequiresDelivery = message.Required,
                RequiresConfirmation = message.Confirmation,
                FirstSendAttempt = message.Header.LastSendAttempt,
                LastSendAttempt = message.Header.LastSendAttempt,
                BodyData = message.RawBody,
                RawData = message.Raw
            };

            queuedMessage.BodyDataHash = _md5.ComputeHash(queuedMessage.BodyData);
            return queuedMessage;
        }

    }

}
