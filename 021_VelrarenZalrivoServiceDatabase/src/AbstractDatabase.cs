/*
 * Base for database services: it keeps the entity-model and raw connection strings plus a
 * database-specific helper given at construction, and cache objects supplied later through
 * InitializeCaching. Entity deletions go through DataContextWrapper, which either joins a caller's
 * transaction or works on its own context. Transactions are opened on fresh ZalrivoEntities
 * contexts. Two logging helpers write debug messages about entities being saved or merged.
 */
using System.Data;
using System.Data.Common;
using System.Data.Entity.Core.Objects;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Util;
using log4net;
using System.Runtime.Caching;
using System.Reflection;

namespace Velraren.Zalrivo.Service.Database
{
    public abstract class AbstractDatabase : ICommonDatabase, IContextTransactionChainOfResponsibility
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        protected string _entityConnectionString;
        protected string _rawConnectionString;

        public ISpecificDatabase _specificDatabase;
        protected ObjectCache _cacheProvider;
        protected CacheLookupStorage<string> _cacheLookupStorage;

        protected AbstractDatabase(string entityConnectionString, string rawConnectionString, ISpecificDatabase specificDatabase)
        {
            _entityConnectionString = entityConnectionString;
            _rawConnectionString = rawConnectionString;
            _specificDatabase = specificDatabase;
        }

        /// <summary>
        /// The cache fields stay null until this is called, and a second call replaces both
        /// references.
        /// </summary>
        public virtual void InitializeCaching(ObjectCache cacheProvider, CacheLookupStorage<string> cacheLookupStorage)
        {
            _cacheProvider = cacheProvider;
            _cacheLookupStorage = cacheLookupStorage;
        }

        public void DeleteEntity(object entity, IContextTransaction tx = null)
		{
            using (var context = new DataContextWrapper(_entityConnectionString, tx))
            {
                context.DataContext.DeleteObject(entity);

                // Changes are saved here only when the wrapper made its own context; with a
                // caller's transaction the deletion stays pending until that context is saved.
                if (context.CreatedNew)
                {
                    context.DataContext.SaveChanges();
                }
            }
        }

        public void LogSaveUpdate(IObjectWithChangeTracker entity)
        {
            // Both messages read the primary key through a cast, so the entity must also implement
            // IDatabaseEntity or the cast throws; the IsDebugEnabled check skips this work at
            // other log levels.
            if (_log.IsDebugEnabled)
            {
                ObjectState state = entity.ChangeTracker.State;
                if (state == ObjectState.Added)
                {
                    _log.DebugFormat("Adding new entity {0} (id: {1})", entity.GetType().Name, ((IDatabaseEntity)entity).PrimaryKey);
                }

                _log.DebugFormat("Traversing object graph of the entity {0} ((id: {1})) (persisting referenced objects where necessary)",
                    entity.GetType().Name, ((IDatabaseEntity)entity).PrimaryKey);
            }
        }

        public void LogMerge(IObjectWithChangeTracker entity)
        {
            // Unlike LogSaveUpdate, no level check guards the cast, so an argument that is not an
            // IDatabaseEntity throws at any log level.
            _log.DebugFormat("Merging state of the entity {0} ((id: {1})) into the object context", entity.GetType().Name, ((IDatabaseEntity)entity).PrimaryKey);
        }

        /// <summary>
        /// The returned transaction owns its new ZalrivoEntities context, so the caller must dispose
        /// it.
        /// </summary>
        public IContextTransaction OpenTransaction()
        {
            var dc = new ZalrivoEntities(_entityConnectionString);
            return new ZalrivoDataContext(dc);
        }

        /// <summary>
        /// A null isolation level gives ZalrivoDataContext's default.
        /// </summary>
        public IContextTransaction OpenTransaction(IsolationLevel? isolationLevel)
        {
            var dc = new ZalrivoEntities(_entityConnectionString);
            return isolationLevel.HasValue ? new ZalrivoDataContext(dc, isolationLevel.Value) : new ZalrivoDataContext(dc);
        }
    }
}
