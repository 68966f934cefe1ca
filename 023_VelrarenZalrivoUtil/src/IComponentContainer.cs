/*
 * Resolves components either by runtime Type or by a generic reference type.
 */
using System;

namespace Velraren.Zalrivo.Util
{
    public interface IComponentContainer
    {
        object Resolve(Type componentType);
        T Resolve<T>() where T : class;
    }
}
