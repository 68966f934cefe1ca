/*
 * Picks a handler and a fault provider for each exception from an ExceptionManagerConfiguration. A
 * match on the exact exception type wins over the default, and with neither nothing is done.
 * Configure makes a new configuration and installs a new manager as the process-wide Instance. It
 * returns the configuration so callers can register entries. Because the manager keeps that same
 * object, registrations made after Configure still apply. Instance throws until Configure has run.
 */
using System;
using System.ServiceModel;
using log4net;

namespace Velraren.Zalrivo.Util.Exceptions
{
    public class ExceptionManager : IExceptionManager
    {
        protected static ILog log = LogManager.GetLogger(typeof(ExceptionManager));

        private readonly ExceptionManagerConfiguration _configuration;

        /// <summary>
        /// Replaced by each Configure call; earlier registrations are then no longer used.
        /// </summary>
        private static IExceptionManager _exceptionManager;

        public ExceptionManager(ExceptionManagerConfiguration configuration)
        {
            _configuration = configuration;
        }

        public FaultException ProvideFault(Exception e)
        {
            IFaultProvider provider = null;
            if (_configuration.DefaultFaultProvider != null)
            {
                provider = _configuration.DefaultFaultProvider;
            }

            // Lookup is by exact runtime type: a provider for ArgumentException does not cover
            // ArgumentNullException, which falls back to the default.
            if (_configuration.Providers.ContainsKey(e.GetType()))
            {
                provider = _configuration.Providers[e.GetType()];
            }

            if (provider != null)
            {
                // A provider may itself return null, as MappingFaultProvider does on failure.
                return provider.Provide(e);
            }

            return null;
        }

        public void Handle(Exception e)
        {
            IExceptionHandler handler = null;
            if (_configuration.DefaultExceptionHandler != null)
            {
                handler = _configuration.DefaultExceptionHandler;
            }

            if (_configuration.Handlers.ContainsKey(e.GetType()))
            {
                handler = _configuration.Handlers[e.GetType()];
            }

            // With no matching or default handler the exception is dropped without any action.
            if (handler != null)
            {
                handler.Handle(e);
            }
        }

        public static IExceptionManager Instance
        {
            get
            {
                if (_exceptionManager == null)
                {
                    throw new InvalidOperationException("Exception manager hasn't been cofigured!");
                }

                return _exceptionManager;
            }
        }

        public static IExceptionManagerConfiguration Configure()
        {
            ExceptionManagerConfiguration configuration = new ExceptionManagerConfiguration();
            _exceptionManager = new ExceptionManager(configuration);

            return configuration;
        }
    }
}
