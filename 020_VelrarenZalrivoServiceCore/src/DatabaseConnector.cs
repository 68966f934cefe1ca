/*
 * Connects an IZalrivoDatabase built by a caller-supplied factory and then initializes it. The
 * whole sequence runs under an optional Windows impersonation taken from DBImpersonationContext.
 * Only SqlException triggers a retry; any other connect failure, and every initialization failure,
 * is rethrown to the caller.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Reflection;
using System.Threading;
using log4net;
using Velraren.Zalrivo.Service.Database;
using Velraren.Zalrivo.Util;

namespace Velraren.Zalrivo.Service.Core
{
    /// <summary>
    /// Database connection service with automatic retry strategy and initialization
    /// </summary>
    public class DatabaseConnector
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private const int MAX_CONNECT_RETRIES = 5;
        /// <summary>
        /// With 5 attempts, up to 4 waits occur, so a database that never answers fails after about
        /// 20 seconds of sleeping plus the attempt times.
        /// </summary>
        private const int WAIT_BEFORE_RETRY = 5 * 1000; // 5 seconds

        private readonly string _connectString;
        private readonly Func<IZalrivoDatabase> _zalrivoDatabaseFactory;


        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseConnector"/> class.
        /// </summary>
        /// <param name="connectString">Connection string to database.</param>
        /// <param name="zalrivoDatabaseFactory">Factory function for the database handler.</param>
        public DatabaseConnector(string connectString, Func<IZalrivoDatabase> zalrivoDatabaseFactory)
        {
            if (string.IsNullOrEmpty(connectString))
                throw new ArgumentException("Invalid connection string.", "connectString");

            if (zalrivoDatabaseFactory == null)
                throw new ArgumentNullException("zalrivoDatabaseFactory");

            _connectString = connectString;
            _zalrivoDatabaseFactory = zalrivoDatabaseFactory;
        }

        /// <summary>
        /// Connects to the database.
        /// </summary>
        public IZalrivoDatabase ConnectDatabase(bool advanced = false)
        {
            // The impersonation covers both connecting and initializing and is disposed in the
            // finally block, including when an exception escapes.
            Impersonator impersonator = null;

            if (DBImpersonationContext.Instance != null)
            {
                DBImpersonationContext dbImpersonationContext = DBImpersonationContext.Instance;
                impersonator = new Impersonator(dbImpersonationContext.Username, dbImpersonationContext.Domain, dbImpersonationContext.Password, true);
            }

            try
            {
                _log.Info("Performing initial connection to the database.");

                IZalrivoDatabase zalrivoDatabase = null;

                for (int retry = 1; retry <= MAX_CONNECT_RETRIES; retry++)
                {
                    try
                    {
                        // A fresh instance comes from the factory on each attempt. After the loop,
                        // zalrivoDatabase is non-null, because the loop exits only by break after
                        // a successful Connect or by a rethrow.
                        zalrivoDatabase = _zalrivoDatabaseFactory();
                        zalrivoDatabase.Connect(_connectString);
                        break;
                    }
                    catch (SqlException sqlex)
                    {
                        if (retry < MAX_CONNECT_RETRIES)
                        {
                            _log.InfoFormat("Connection attempt no. {0} failed (ErrorCode: 0x{1:x}, Message: {2}), retrying",
                                retry, sqlex.ErrorCode, sqlex.Message);
                            Thread.Sleep(WAIT_BEFORE_RETRY);
                        }
                        else
                        {
                            _log.Error("Unable to connect to database!");
                            throw;
                        }
                    }
                    catch (Exception ex)
                    {
                        _log.Error("Unexpected exception, unable to connect to database!", ex);
                        throw;
                    }
                }

                _log.Info("Successfully connected.");

                _log.Info("Performing initialization.");

                try
                {
                    zalrivoDatabase.Initialize(advanced);
                }
                catch (Exception ex)
                {
                    // SqlException and DataException are only logged as warnings; all exceptions,
                    // these included, are rethrown unchanged.
                    if ((ex is SqlException) || (ex is DataException))
                    {
                        // do not log as error, let the caller handle this
                        _log.WarnFormat("Unable to initialize from the current DB state.");
                    }
                    throw;
                }

                return zalrivoDatabase;
            }
            finally
            {
                if (impersonator != null)
                    impersonator.Dispose();
            }
        }
    }
}
