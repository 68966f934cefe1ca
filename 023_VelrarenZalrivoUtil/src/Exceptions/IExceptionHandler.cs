/*
 * Contract for an object that handles one exception and returns nothing.
 */
using System;

namespace Velraren.Zalrivo.Util.Exceptions
{
    public interface IExceptionHandler
    {
        void Handle(Exception e);
    }
}
