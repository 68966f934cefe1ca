/*
 * Serializable exception for database failures, offering the standard constructors, including the
 * protected one that rebuilds an instance from SerializationInfo.
 */
using System;
using System.Runtime.Serialization;

namespace Velraren.Zalrivo.Service.Database
{
    [Serializable]
    public class DatabaseException : Exception
    {
        public DatabaseException()
        {
        }

        public DatabaseException(String message) : base(message)
        {
        }

        public DatabaseException(String message, Exception inner) : base(message, inner)
        {
        }

        protected DatabaseException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

    }

}
