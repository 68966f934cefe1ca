namespace Velraren.Zalrivo.Model
{
    public static class EntityExtensions
    {
        public static void AcceptAllChanges(this IObjectWithChangeTracker entity)
        {
            // Calls AcceptChanges through ZalrivoEntitiesIterator, not only on this entity directly.
            ZalrivoEntitiesIterator.Execute<IObjectWithChangeTracker, IObjectWithChangeTracker>(entity, e => e.AcceptChanges());
        }
    }
}
