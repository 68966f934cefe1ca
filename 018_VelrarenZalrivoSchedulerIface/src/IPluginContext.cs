/*
 * Bundles four read-only services (a computer catalog, a database, a licence provider and a system
 * message manager) into one context.
 */
using Velraren.Zalrivo.ComputerCatalog.Iface;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Service.Database;

namespace Velraren.Zalrivo.Scheduler.Iface
{
    public interface IPluginContext
    {
        IComputerCatalog ComputerCatalog { get;}
        IZalrivoDatabase DatabaseContext { get; }
        ILicenceProvider LicenceProvider { get; }
        ISystemMessageManager SystemMessageManager { get; }
    }
}
