/*
 * Picks, from the configured database type, a factory delegate that builds the matching
 * IZalrivoDatabase with its layer factory and SQL helper. The type is read when
 * CreateZalrivoDatabaseFactoryMethod is called, so an unsupported type throws at that point. Each
 * call of the returned delegate builds a new set of objects that shares nothing with earlier ones.
 */
using System;
using System.Data;
using Velraren.Zalrivo.Service.Database.Helpers;
using Velraren.Zalrivo.Util;

namespace Velraren.Zalrivo.Service.Database
{
    public class ZalrivoDatabaseFactory
    {
        private readonly IniStreamData _iniStreamData;

        public ZalrivoDatabaseFactory(IniStreamData iniStreamData)
        {
            _iniStreamData = iniStreamData;
        }

        public Func<IZalrivoDatabase> CreateZalrivoDatabaseFactoryMethod()
        {
            Func<IZalrivoDatabase> factory = null;

            // Only MsSqlServerCe and MsSqlServerFull are handled; any other value throws
            // ArgumentOutOfRangeException without a parameter name.
            switch (_iniStreamData.DatabaseType)
            {
                case Util.DbType.MsSqlServerCe:
                    factory = () => new MsSqlCeZalrivoDatabase(new MsSqlCeDlFactory(),
                                                           new MsSqlCeDatabase());
                    break;
                case Util.DbType.MsSqlServerFull:
                    factory = () => new MsSqlZalrivoDatabase(new MsSqlDlFactory(),
                                                         new MsSqlDatabase(new InfoMessageParser()));
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            return factory;
        }
    }
}
