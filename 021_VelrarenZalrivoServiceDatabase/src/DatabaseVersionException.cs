/*
 * Reports either that the database version could not be read, with the cause as the inner
 * exception, or a mismatch, which keeps both numbers.
 */
using System;

namespace Velraren.Zalrivo.Service.Database
{
    public class DatabaseVersionException : ApplicationException
    {
        public int Current { get; set; }
        public int Required { get; set; }

        /// <summary>
        /// Current and Required stay 0 here.
        /// </summary>
        public DatabaseVersionException(Exception inner)
            : base("Database version could not be obtained. See inner exception for details.", inner) { }

        public DatabaseVersionException(int current, int requiredDatabaseVersion)
            : base(string.Format("Database version mismatch. Current DB version is {0} but version {1} is expected.", current, requiredDatabaseVersion))
        {
            Current = current;
            Required = requiredDatabaseVersion;
        }
    }
}
