/*
 * Reads and writes queued message rows per target node through Entity Framework. Each public
 * method opens a DataContextWrapper from the entity connection string and the caller's
 * transaction, then runs either a LINQ query or one of the static compiled queries. Results are
 * turned into lists while the wrapper is still open. Any failure is logged and rethrown as a
 * DatabaseException. List queries filter by node and optional delivery state and return rows
 * oldest first by FirstSendAttempt. MergeMessage commits on its own only when the wrapper created
 * a new context; otherwise it passes the message to the transaction.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Reflection;
using Velraren.LinqExtensions;

using Velraren.Net.Util;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Model;
using log4net;

namespace Velraren.Zalrivo.Service.Database
{
    /// <summary>
    /// Service<->Database communication.
    /// </summary>
    internal class MessageQueueDatabase : AbstractDatabase, IMessageQueueDatabase
    {
        /// <summary>
        /// One logger is shared by every instance and keyed to the declaring type.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public MessageQueueDatabase(String entityConnectionString, String rawConnectionString, ISpecificDatabase specificDatabase)
            : base(entityConnectionString, rawConnectionString, specificDatabase)
        {
        }
        
        /// <summary>
        /// Returns null when no row has this id; SingleOrDefault throws if several rows match, and
        /// that surfaces as a DatabaseException.
        /// </summary>
        public QueuedMessage Find(Guid messageId, IContextTransaction tx)
        {
            try
            {
                using (DataContextWrapper ctx = new DataContextWrapper (_entityConnectionString, tx))
                {
                    return _findQuery (ctx.DataContext, messageId);
                }
            }
            catch (Exception ex)
            {
                _log.Error(String.Format("Unable to load queued messages identified by {0}", messageId), ex);
                throw new DatabaseException("Unable to load queued message", ex);
            }
        }

        /// <summary>
        /// A null deliveryState skips the Delivered filter, so both delivered and pending messages
        /// come back.
        /// </summary>
        public IEnumerable<QueuedMessage> LoadMessages(Guid targetNode, bool? deliveryState, IContextTransaction tx)
        {
            try
            {
                using (DataContextWrapper ctx = new DataContextWrapper(_entityConnectionString, tx))
                {
                    IQueryable<QueuedMessage> q = ctx.DataContext.QueuedMessages
                        .Where(m => m.NodeId == targetNode);
                    if (deliveryState.HasValue)
                    {
                        q = q.Where(m => m.Delivered == deliveryState);
                    }
                    q = q.OrderBy(m => m.FirstSendAttempt);
                    // ToList runs the query before the wrapper is disposed, so callers get rows
                    // that no longer depend on the context.
                    return q.ToList();
                }
            }
            catch (Exception ex)
            {
                _log.Error("Unable to load queued messages", ex);
                throw new DatabaseException("Unable to load queued messages", ex);
            }
        }

        /// <summary>
        /// Picks messages whose last send attempt lies further back than the given interval, as
        /// candidates for another try.
        /// </summary>
        public IEnumerable<QueuedMessage> LoadMessagesByLastSendAttempt(Guid targetNode, bool? deliveryState, TimeSpan lastSendAttempt, IContextTransaction tx)
        {
            try
            {
                using (DataContextWrapper ctx = new DataContextWrapper(_entityConnectionString, tx))
                {
                    IQueryable<QueuedMessage> q = ctx.DataContext.QueuedMessages.Where(m => m.NodeId == targetNode);
                    if (deliveryState.HasValue)
                    {
                        q = q.Where(m => m.Delivered == deliveryState);
                    }
                    // Computed once before the query, so the database compares against a fixed
                    // value. For example, with now at 12:00 UTC and an interval of 5 minutes, the
                    // threshold is 11:55, and only rows last tried before 11:55 match; a row tried
                    // at exactly 11:55 is excluded by the strict comparison.
                    DateTime lastSendThreshold = Clock.Instance.UtcNow.Subtract(lastSendAttempt);
                    q = q.Where(m => m.LastSendAttempt < lastSendThreshold);
                    q = q.OrderBy(m => m.FirstSendAttempt);
                    return q.ToList();
                }
            }
            catch (Exception ex)
            {
                _log.Error("Unable to load queued messages", ex);
                throw new DatabaseException("Unable to load queued messages", ex);
            }
        }

        /// <summary>
        /// Unlike the other loaders, ageThreshold is an absolute time compared with
        /// FirstSendAttempt, not an interval from now.
        /// </summary>
        public IEnumerable<QueuedMessage> LoadMessagesOlderThan(Guid targetNode, DateTime ageThreshold, IContextTransaction tx)
        {
            try
            {
                using (DataContextWrapper ctx = new DataContextWrapper(_entityConnectionString, tx))
                {
                    IQueryable<QueuedMessage> q = ctx.DataContext.QueuedMessages.Where(m => m.FirstSendAttempt < ageThreshold);
                    // Guid.Empty acts as "all nodes", so the age filter then spans the whole
                    // queue.
                    if (!targetNode.Equals(Guid.Empty))
                    {
                        q = q.Where(m => m.NodeId == targetNode);
                    }
                    IQueryable<QueuedMessage> result = q.OrderBy(m => m.FirstSendAttempt);
                    return result.ToList();
                }
            }
            catch (Exception ex)
            {
                _log.Error("Unable to load queued messages", ex);
                throw new DatabaseException("Unable to load queued messages", ex);
            }
        }

        /// <summary>
        /// Narrows candidates in two stages: the database matches by node and stored hash, then the
        /// full bodies are compared in memory. Returns an empty list when nothing matches. tx
        /// defaults to null, giving the wrapper no caller transaction.
        /// </summary>
        public IEnumerable<QueuedMessage> LoadByBody(Guid nodeId, byte[] bodyHash, byte[] body, IContextTransaction tx = null)
        {
            if (bodyHash == null) throw new ArgumentNullException("bodyHash");
            if (body == null) throw new ArgumentNullException("body");

            try
            {
                using (DataContextWrapper ctx = new DataContextWrapper(_entityConnectionString, tx))
                {
                    // The compiled query yields a deferred sequence; ToList executes it here while
                    // the context is open.
                    List<QueuedMessage> loadedByHash = _loadByBodyQuery(ctx.DataContext, nodeId, bodyHash).ToList();
                    // SequenceEqual compares every byte, so rows that share a hash but differ in
                    // content are dropped.
                    var loadedByBody =
                        from x in loadedByHash
                        where x.BodyData.SequenceEqual(body) // filter out hash conflicts
                        select x;
                    return loadedByBody.ToList();
                }
            }
            catch (Exception ex)
            {
                _log.Error ("Unable to load queued messages by their body", ex);
                throw new DatabaseException ("Unable to load queued messages by their body", ex);
            }
        }

        /// <summary>
        /// Returns null when the node has no message with this correlation id; more than one match
        /// throws and is wrapped.
        /// </summary>
        public QueuedMessage LoadByCorrelationId(Guid targetNode, Guid correlationId, IContextTransaction tx)
        {
            try
            {
                using (DataContextWrapper ctx = new DataContextWrapper(_entityConnectionString, tx))
                {
                    return _loadByCorrelationIdQuery(ctx.DataContext, targetNode, correlationId);
                }
            }
            catch (Exception ex)
            {
                _log.Error("Unable to load queued messages by their CorrelationID", ex);
                throw new DatabaseException("Unable to load queued messages by their CorrelationID", ex);
            }
        }

        public void MergeMessage(QueuedMessage message, IContextTransaction tx)
        {
            try
            {
                // The null check sits inside the try, so callers see it wrapped in a
                // DatabaseException rather than as a bare ArgumentNullException.
                if (message == null)
                {
                    throw new ArgumentNullException("message", "Saved/Updated message must not be null");
                }

                LogMerge(message);

                using (DataContextWrapper ctx = new DataContextWrapper (_entityConnectionString, tx))
                {
                    // ApplyChanges attaches the message with its tracked state, so one call covers
                    // both insert and update.
                    ctx.DataContext.QueuedMessages.ApplyChanges(message);
                    // A context the wrapper created itself belongs to no caller transaction, so it
                    // is saved right away and the message's tracking state is reset.
                    if (ctx.CreatedNew)
                    {
                        ctx.DataContext.SaveChanges();
                        message.AcceptAllChanges();
                    }
                    else
                    {
                        // In the other case, tx is called to accept the message's changes instead
                        // of saving here.
                        tx.AcceptAllChanges(message);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Error("Unable to save/update message", ex);
                throw new DatabaseException("Unable to save/update message", ex);
            }
        }

        /// <summary>
        /// Counts every row in the table, across all nodes and delivery states.
        /// </summary>
        public int GetTotalMessageCount(IContextTransaction tx)
        {
            try
            {
                using (DataContextWrapper ctx = new DataContextWrapper(_entityConnectionString, tx))
                {
                    return ctx.DataContext.QueuedMessages.Count();
                }
            }
            catch (Exception ex)
            {
                _log.Error ("Unable to load queued messages by their CorrelationID", ex);
                throw new DatabaseException ("Unable to load queued messages by their CorrelationID", ex);
            }
        }

        #region Queries

        /// <summary>
        /// Compiled once per type and shared by all instances; each call supplies its own context.
        /// </summary>
        private static readonly Func<ZalrivoEntities, Guid, QueuedMessage> _findQuery = CompiledQuery.Compile(
            (ZalrivoEntities ctx, Guid messageId) =>
                (from m in ctx.QueuedMessages
                 where m.MessageId == messageId
                 select m).SingleOrDefault());

        /// <summary>
        /// Both node and correlation id must match; the same correlation id under another node does
        /// not count.
        /// </summary>
        private static readonly Func<ZalrivoEntities, Guid, Guid, QueuedMessage> _loadByCorrelationIdQuery =
            CompiledQuery.Compile((ZalrivoEntities ctx, Guid tn, Guid cid) =>
                (from m in ctx.QueuedMessages
                 where m.NodeId == tn && m.CorrelationId == cid
                 select m).SingleOrDefault());

        /// <summary>
        /// The hash is compared as a binary value in the database; the result stays deferred until
        /// the caller enumerates it.
        /// </summary>
        private static readonly Func<ZalrivoEntities, Guid, byte[], IEnumerable<QueuedMessage>> _loadByBodyQuery = CompiledQuery.Compile(
            (ZalrivoEntities ctx, Guid tn, byte[] bh) =>
                from x in ctx.QueuedMessages
                where x.NodeId == tn && x.BodyDataHash == bh
                select x);

        #endregion 

    }
}
