using Velraren.Zalrivo.Model.Validation;
using System.Collections.Generic;

namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// Each helper runs one action on the entity graph reached from the given entity. The second
    /// type argument is the type the action receives.
    /// </summary>
    public static class EntityExtensions
    {
        /// <summary>
        /// Loops all entities including entities accessed by navigation properties
        /// and calls the Accept function in all of them
        /// </summary>
        /// <param name="entity">The entity whose changes you want to accept</param>
        public static void AcceptAllChanges(this IObjectWithChangeTracker entity)
        {
            ZalrivoEntitiesIterator.Execute<IObjectWithChangeTracker, IObjectWithChangeTracker>(entity, e => e.AcceptChanges());
        }

        public static void StartTrackingAll(this IObjectWithChangeTracker entity)
        {
            ZalrivoEntitiesIterator.Execute<IObjectWithChangeTracker, IObjectWithChangeTracker>(entity, e => e.StartTracking());
        }

        public static void StopTrackingAll(this IObjectWithChangeTracker entity)
        {
            ZalrivoEntitiesIterator.Execute<IObjectWithChangeTracker, IObjectWithChangeTracker>(entity, e => e.StopTracking());
        }

        public static void ValidateAll(this IObjectWithChangeTracker entity)
        {
            ZalrivoEntitiesIterator.Execute<IObjectWithChangeTracker, IValidatable>(entity, e => e.Validate());
        }

        //dump all entities in a string
        public static string ToDebugString(this IObjectWithChangeTracker entity)
        {
            IList<string> items = new List<string>();
            ZalrivoEntitiesIterator.Execute<IObjectWithChangeTracker, IDatabaseEntity>(
                entity, e => items.Add(string.Format("Entity of type {0} identitified by {1}", e.GetType(), e.PrimaryKey)));
            // Entries are separated by newlines; if nothing is visited, the result is an empty
            // string.
            return string.Join("\n", items);
        }
    }
}
