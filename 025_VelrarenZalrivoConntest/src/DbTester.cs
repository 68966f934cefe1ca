/*
 * Holds one provider-created connection for a series of test steps. Connect must run first, since
 * ChangeDatabase and the subclass checks use the connection it opens, and Dispose releases it.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Velraren.Zalrivo.Util;

namespace Velraren.Zalrivo.Conntest
{
    /// <summary>
    /// Performs actual DB connection test
    /// </summary>
    public abstract class DbTester : IDisposable
    {
        protected readonly DbProviderFactory _dbProviderFactory;

        protected DbConnection _connection;

        protected DbTester(DbProviderFactory dbProviderFactory)
        {
            _dbProviderFactory = dbProviderFactory;
        }

        public void Connect(string connectionString)
        {
            // Each call creates a new connection and overwrites the field. If Open fails, the
            // unopened connection stays in place until Dispose releases it.
            _connection = _dbProviderFactory.CreateConnection();
            if (_connection == null)
            {
                throw new InvalidOperationException("Unable to create connection!");
            }
            _connection.ConnectionString = connectionString;
            _connection.Open();
        }

        public void ChangeDatabase(string databaseName)
        {
            _connection.ChangeDatabase(databaseName);
        }

        public abstract bool CheckDatabaseExistence(string databaseName);

        public abstract IEnumerable<string> CheckMissingPermissions(IEnumerable<string> requiredPermissions);
        
        public void Dispose()
        {
            // Does nothing if Connect never ran.
            if (_connection != null) _connection.Dispose();
        }
    }
}
