/*
 * Creates an ICustomSerializer for a given runtime Type.
 */
using System;

namespace Velraren.Zalrivo.Util
{
    public interface ICustomSerializerFactory
    {
        ICustomSerializer Create(Type type);
    }
}
