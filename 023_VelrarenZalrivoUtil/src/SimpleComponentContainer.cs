/*
 * Holds one preregistered object per type and returns it on request. Entries are keyed by the
 * type's GUID, not by the Type object itself. Registering a key twice throws
 * InvalidOperationException, and resolving a missing key throws ArgumentOutOfRangeException. The
 * generic overloads forward to the Type-based ones.
 */
using System;
using System.Collections.Generic;

namespace Velraren.Zalrivo.Util
{
    public class SimpleComponentContainer : IComponentContainer
    {
        private readonly IDictionary<Guid, object> _container;

        public SimpleComponentContainer()
        {
            _container = new Dictionary<Guid, object>();
        }

        public object Resolve(Type componentType)
        {
            if (!_container.ContainsKey(componentType.GUID))
            {
                throw new ArgumentOutOfRangeException("componentType", String.Format("Component typed to {0} hasn't been registered!", componentType));
            }

            return _container[componentType.GUID];
        }

        /// <summary>
        /// Register does not check the component against its type, so this cast throws
        /// InvalidCastException when the stored object is not a T.
        /// </summary>
        public T Resolve<T>() where T : class
        {
            return (T)this.Resolve(typeof(T));
        }

        public void Register(Type type, object component)
        {
            if (_container.ContainsKey(type.GUID))
            {
                throw new InvalidOperationException(String.Format("Component typed to {0} has already been registered!", type));
            }

            _container[type.GUID] = component;
        }

        public void Register<T>(object component) where T : class
        {
            this.Register(typeof(T), component);
        }
    }
}
