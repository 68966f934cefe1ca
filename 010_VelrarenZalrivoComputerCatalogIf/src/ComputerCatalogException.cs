/*
 * Exception type for the computer catalog, offering the usual message, inner-exception and
 * serialization constructors.
 */
using System;
using System.Runtime.Serialization;

namespace Velraren.Zalrivo.ComputerCatalog.Iface
{  
    [Serializable]
    public class ComputerCatalogException : Exception
    {
        public ComputerCatalogException() {}
        public ComputerCatalogException(string message) : base(message){}
        public ComputerCatalogException(string message, Exception inner) : base(message, inner){}
        /// <summary>
        /// Rebuilds the exception from serialized data; needed so the [Serializable] type can be
        /// deserialized.
        /// </summary>
        protected ComputerCatalogException(SerializationInfo info, StreamingContext context) : base(info, context){}          
    }
}
