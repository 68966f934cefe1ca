/*
 * Signals that the target database already exists, with its name in the message.
 */
using System;

namespace Velraren.Zalrivo.Service.Database
{
    public class DatabaseExistsException : ApplicationException
    {
        public DatabaseExistsException(string targetDatabaseName)
            : base("The databae " + targetDatabaseName + " already exists.") { }
    }
}
