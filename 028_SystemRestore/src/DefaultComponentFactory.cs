/*
 * Gives SystemRestoreUtility its real parts: the resolver built over the given options, an
 * MsSqlDatabase built with an InfoMessageParser, and the Util ServiceController for the named
 * service.
 */
using Velraren.Zalrivo.Service.Database;
using Velraren.Zalrivo.Util;

namespace SystemRestore
{
    public class DefaultComponentFactory : IComponentFactory
    {
        public DatabaseInfoResolver CreateDatabaseInfoResolver(RestoreOptions restoreOptions)
        {
            return new DatabaseInfoResolver(restoreOptions);
        }

        public ISqlDatabase CreateDatabase()
        {
            return new MsSqlDatabase(new InfoMessageParser());
        }

        public IServiceController CreateServiceController(string serviceName)
        {
            return new Velraren.Zalrivo.Util.ServiceController(serviceName);
        }
    }
}
