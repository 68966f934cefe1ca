/*
 * Wraps one ZalrivoEntities context in a single database transaction that is opened in the
 * constructor, so saves through the context run inside it. A state field moves from Active to
 * Committed, RolledBack or Disposed and guards later calls. Entities registered for acceptance
 * keep their tracked changes until Commit has saved and committed, and only then have
 * AcceptAllChanges applied. Disposing an instance that is still Active rolls the transaction back
 * first.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace Velraren.Zalrivo.Model
{
    public class ZalrivoDataContext : IContextTransaction
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private TxState _state;

        private IList<IObjectWithChangeTracker> _acceptedEntities;

        private IDbTransaction _transaction;

        /// <summary>
        /// Defaults to ReadUncommitted isolation.
        /// </summary>
        public ZalrivoDataContext(ZalrivoEntities context)
            : this(context, IsolationLevel.ReadUncommitted)
        {
        }

        public ZalrivoDataContext(ZalrivoEntities context, IsolationLevel isolationLevel)
        {
            DataContext = context;
            // The connection is opened here and stays open for the transaction begun on it.
            DataContext.Connection.Open();
            _transaction = DataContext.Connection.BeginTransaction(isolationLevel);

            _state = TxState.Active;
            _acceptedEntities = new List<IObjectWithChangeTracker>();
        }

        public void Dispose()
        {
            // A second Dispose throws, because the state is already Disposed.
            ChedkDisposedState();
            if (_state == TxState.Active)
                Rollback();
            _transaction.Dispose();
            DataContext.Dispose();
            _state = TxState.Disposed;
        }

        public void Commit()
        {
            ChedkDisposedState();
            // Entities are accepted only after the commit succeeds, so a failed save or commit
            // leaves their tracked changes in place.
            DataContext.SaveChanges();
            _transaction.Commit();

            foreach (var entity in _acceptedEntities)
                entity.AcceptAllChanges();

            _state = TxState.Committed;
        }

        /// <summary>
        /// Flushes changes without committing and requires the Active state, so it fails after
        /// Commit or Rollback.
        /// </summary>
        public void SaveChanges()
        {
            if (_state != TxState.Active)
                throw new InvalidOperationException("The transaction is not active!");
            DataContext.SaveChanges();
        }

        public void Rollback()
        {
            ChedkDisposedState();
            _log.Warn("Data context changes will be rolled back.");
            _transaction.Rollback();
            _state = TxState.RolledBack;
        }

        /// <summary>
        /// Only queues the entity, so nothing is accepted until Commit has saved and committed.
        /// </summary>
        public void AcceptAllChanges(IObjectWithChangeTracker entity)
        {
            _acceptedEntities.Add(entity);
        }

        public ZalrivoEntities DataContext { get; private set; }

        private void ChedkDisposedState()
        {
            if (_state == TxState.Disposed)
                throw new InvalidOperationException("Unable to perform operation on disposed transaction!");
        }
    }
}
