/*
 * Holds exception handlers and fault providers keyed by exact exception type, each with an
 * optional default. It is filled through chained calls that return the same object. Registering
 * the same type twice throws ArgumentException. A default can be replaced at any time, also with
 * null. The getters are internal, so only code in this assembly such as ExceptionManager reads
 * them.
 */
using System;
using System.Collections.Generic;

namespace Velraren.Zalrivo.Util.Exceptions
{
    public class ExceptionManagerConfiguration : IExceptionManagerConfiguration
    {
        internal IDictionary<Type, IExceptionHandler> Handlers { get; private set; }

        internal IExceptionHandler DefaultExceptionHandler { get; private set; }

        internal IDictionary<Type, IFaultProvider> Providers { get; private set; }

        internal IFaultProvider DefaultFaultProvider { get; private set; }

        public ExceptionManagerConfiguration()
        {
            Handlers = new Dictionary<Type, IExceptionHandler>();
            Providers = new Dictionary<Type, IFaultProvider>();
        }

        public ExceptionManagerConfiguration AddHandler<TException>(IExceptionHandler manager)
        {
            if (Handlers.ContainsKey(typeof(TException)))
            {
                throw new ArgumentException(string.Format("Exception handler for type {0} already exists!", typeof(TException).Name));
            }

            // The key is the generic argument, not the runtime type of any exception.
            Handlers[typeof(TException)] = manager;
            return this;
        }

        public ExceptionManagerConfiguration SetDefaultHandler(IExceptionHandler handler)
        {
            // Replaces any earlier default; null removes it.
            DefaultExceptionHandler = handler;
            return this;
        }

        public ExceptionManagerConfiguration AddFaultProvider<TException>(IFaultProvider provider)
        {
            if (Providers.ContainsKey(typeof(TException)))
            {
                throw new ArgumentException(string.Format("Fault provider for type {0} already exists!", typeof(TException).Name));
            }

            Providers[typeof(TException)] = provider;
            return this;
        }

        public ExceptionManagerConfiguration SetDefaultFaultProvider(IFaultProvider provider)
        {
            DefaultFaultProvider = provider;
            return this;
        }
    }
}
