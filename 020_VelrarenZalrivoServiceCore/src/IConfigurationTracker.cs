/*
 * Contract for registering a handler, which takes two configuration class values, against a
 * configuration type.
 */
using System;
using Velraren.Zalrivo.Management.Iface;

namespace Velraren.Zalrivo.Service.Core
{
    public interface IConfigurationTracker
    {
        void Register(Type configurationType, Action<IConfigurationClass, IConfigurationClass> changeHandler);
    }
}
