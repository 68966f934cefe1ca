/*
 * Lets SystemRestoreUtility get its resolver, database and service controller from one place, so
 * another implementation can replace all three.
 */
using Velraren.Zalrivo.Service.Database;
using Velraren.Zalrivo.Util;

namespace SystemRestore
{
    public interface IComponentFactory
    {
        DatabaseInfoResolver CreateDatabaseInfoResolver(RestoreOptions restoreOptions);
        ISqlDatabase CreateDatabase();
        IServiceController CreateServiceController(string serviceName);
    }
}
