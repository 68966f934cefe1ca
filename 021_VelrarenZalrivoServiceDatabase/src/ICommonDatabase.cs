using System.Runtime.Caching;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Util;

namespace Velraren.Zalrivo.Service.Database
{
    /// <summary>
    /// Explicit values start at 1, so the default value 0 is not a named operation.
    /// </summary>
    public enum DbOperationType
    {
        Runtime = 1,
        Upgrade = 2,
        Install = 3
    }

    /// <summary>
    /// Operations shared by the catalog and configuration stores.
    /// </summary>
    public interface ICommonDatabase
    {
        /// <summary>
        /// Delete the given entity from DB.
        /// </summary>
        /// <param name="entity">The entity instance.</param>
        /// <param name="tx">Passed if the entity deletion is part of a bigger transaction.</param>
        void DeleteEntity(object entity, IContextTransaction tx = null);

        /// <summary>
        /// Logs an EF object graph to the trace
        /// </summary>
        /// <param name="entity"></param>
        void LogSaveUpdate(IObjectWithChangeTracker entity);

        /// <summary>
        /// Initializes the caching operations performed by the database operations.
        /// </summary>
        /// <param name="cacheProvider">The <see cref="ObjectCache"/> instance cache provider.</param>
        /// <param name="cacheLookupStorage"></param>
        void InitializeCaching(ObjectCache cacheProvider, CacheLookupStorage<string> cacheLookupStorage);
    }
}
