/*
 * Contract for a component that receives the server core, database and licence provider through
 * one Hook call.
 */
using Velraren.Net.Util;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Service.Database;

namespace Velraren.Zalrivo.Service.Core
{
    public interface ISystemHook
    {
        void Hook(IServerCore serverCore, IZalrivoDatabase database, ILicenceProvider licenceProvider);
    }
}
