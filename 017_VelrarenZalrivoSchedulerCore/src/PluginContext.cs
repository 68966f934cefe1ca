using System;
using Velraren.Zalrivo.ComputerCatalog.Iface;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Scheduler.Iface;
using Velraren.Zalrivo.Service.Database;

namespace Velraren.Zalrivo.Scheduler.Core
{
    /// <summary>
    /// Execution context of a task (i.e. its plugin)
    /// </summary>
    internal class PluginContext : IPluginContext
    {
        private const string ObjectDisposed = "Object has been disposed.";
        bool _disposed;

        IComputerCatalog _catalog;
        ILicenceProvider _licenceProvider;
        IZalrivoDatabase _database;        
        ISystemMessageManager _systemMessageManager;
        
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PluginContext"/> class with the specified field values.
        /// </summary>
        /// <param name="catalog"> Provider of computer data</param>
        /// <param name="context"> databse context</param>
        /// <param name="licenceProvider">Licence information provider</param>
        /// <param name="systemMessageManager">System message manager</param>
        public PluginContext(IComputerCatalog catalog, IZalrivoDatabase context, ILicenceProvider licenceProvider, ISystemMessageManager systemMessageManager)
        {
            // _disposed is cleared first because the private setters below throw once it is true.
            _disposed = false;
            ComputerCatalog = catalog;
            DatabaseContext = context;
            LicenceProvider = licenceProvider;
            SystemMessageManager = systemMessageManager;
        }
        #endregion

        #region Interface implementation
        /// <summary>
        /// Gets or sets Provider of computer information
        /// </summary>
        /// <exception cref="ObjectDisposedException"> This plugin context has been disposed. </exception>
        public IComputerCatalog ComputerCatalog
        {
            get
            {
                // Every getter and setter checks _disposed. Since _disposed is only ever set to
                // false in the shown code, these checks cannot throw here.
                if (_disposed)
                {
                    throw new ObjectDisposedException(ObjectDisposed);
                }

                return _catalog;
            }

            private set
            {
                if (_disposed)
                {
                    throw new ObjectDisposedException(ObjectDisposed);
                }

                // The value is stored as given; a null catalog is accepted and will later be
                // returned by the getter.
                _catalog = value;
            }
        }

        /// <summary>
        /// Gets or sets The database context. 
        /// </summary>
        /// <exception cref="ObjectDisposedException"> This plugin context has been disposed. </exception>
        public IZalrivoDatabase DatabaseContext
        {
            get
            {
                if (_disposed)
                {
                    throw new ObjectDisposedException(ObjectDisposed);
                }

                // This returns the database instance passed to the constructor, not a copy.
                return _database;
            }

            private set
            {
                if (_disposed)
                {
                    throw new ObjectDisposedException(ObjectDisposed);
                }

                _database = value;
            }
        }
        /// <summary>
        /// Gets Licence info provider.
        /// </summary>
        public ILicenceProvider LicenceProvider
        {
            get
            {
                if (_disposed)
                {
                    throw new ObjectDisposedException(ObjectDisposed);
                }
                // A null licence provider passed in is returned as null; there is no check here.
                return _licenceProvider;
            }
            private set
            {
                if (_disposed)
                {
                    throw new ObjectDisposedException(ObjectDisposed);
                }

                _licenceProvider = value;
            }
        }
        /// <summary>
        /// Gets SystemMessage manager.
        /// </summary>
        public ISystemMessageManager SystemMessageManager
        {
            get
            {
                if (_disposed)
                {
                    throw new ObjectDisposedException(ObjectDisposed);
                }
                // This returns whatever manager was passed to the constructor, including null.
                return _systemMessageManager;
            }
            private set
            {
                if (_disposed)
                {
                    throw new ObjectDisposedException(ObjectDisposed);
                }

                _systemMessageManager = value;
            }
        }
        #endregion
    }
}
