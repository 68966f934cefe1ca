/*
 * Runs the test steps in order and records each outcome under a fixed set of keys: open the
 * connection, check that the database exists, switch to it, then list the missing common
 * permissions. Each step runs only if the one before it succeeded. Failures of the connection or
 * the switch are stored as a hex error code and a message instead of being thrown. Any other
 * exception is stored as a general error and rethrown. In a finally block, the keys are written to
 * the output file and then logged.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Text;
using Velraren.Zalrivo.Util;
using Velraren.Zalrivo.Util.Dictionary;
using Velraren.Zalrivo.Service.Database;
using log4net;

namespace Velraren.Zalrivo.Conntest
{
    /// <summary>
    /// Class that does the main work - it takes <see cref="DbTester"/> and performs all necessary
    /// testing, outputting the result in an ini file format.
    /// </summary>
    public class TestWorker
    {
        static private ILog _log = LogManager.GetLogger(typeof (TestWorker));

        private readonly DbTester _dbTester;
        private readonly ConnectionStringFactory _connectionStringFactory;
        /// <summary>
        /// The database to look for and switch to; the connection itself opens on whatever catalog
        /// the connection string names.
        /// </summary>
        private readonly string _dbName;
        private readonly string _outputFileName;

            
        private static class Tokens
        {
            public const string CONNECTION_SUCCESS = "ConnectionSuccess";
            public const string CONNECTION_ERROR_CODE = "ConnectionErrorCode";
            public const string CONNECTION_ERROR_MESSAGE = "ConnectionErrorMessage";
            public const string DATABASE_EXISTS = "DatabaseExists";
            public const string ACCESS_SUCCESS = "AccessSuccess";
            public const string ACCESS_ERROR_CODE = "AccessErrorCode";
            public const string ACCESS_ERROR_MESSAGE = "AccessErrorMessage";
            public const string MISSING_PERMISSIONS = "MissingPermissions";
            public const string GENERAL_ERROR_MESSAGE = "GeneralErrorMessage";

            public static IEnumerable<string> All
            {
                get
                {
                    return new[] {CONNECTION_SUCCESS, CONNECTION_ERROR_CODE, CONNECTION_ERROR_MESSAGE, DATABASE_EXISTS,
                        ACCESS_SUCCESS, ACCESS_ERROR_CODE, ACCESS_ERROR_MESSAGE, MISSING_PERMISSIONS, GENERAL_ERROR_MESSAGE
                    };
                }
            }
        }


        public TestWorker(DbTester dbTester, ConnectionStringFactory connectionStringFactory, string dbName,
            string outputFileName)
        {
            _dbTester = dbTester;
            _connectionStringFactory = connectionStringFactory;
            _dbName = dbName;
            _outputFileName = outputFileName;
        }

        /// <summary>
        /// Tests DB connection and db access rights, storing the results to the output file
        /// </summary>
        public void Execute()
        {
            //initialize token names
            var dict = new Properties();
            // Every key is pre-filled from this list, so each one has a value, empty where a step
            // did not run.
            foreach (var key in Tokens.All)
            {
                dict[key] = string.Empty;
            }

           
            try
            {
                var connectionString = _connectionStringFactory.BuildConnectionString();
                bool connected = false, accessed = false;

                // try to open connection
                try
                {
                    // Only DbException counts as a connection failure. Other exceptions, such as
                    // the tester failing to create a connection, fall through to the general error
                    // handler.
                    _dbTester.Connect(connectionString);
                    connected = true;
                    dict[Tokens.CONNECTION_SUCCESS] = "1";
                }
                catch (DbException dbEx)
                {
                    dict[Tokens.CONNECTION_SUCCESS] = "0";
                    // ErrorCode is written as hex, and a negative code shows its two's complement:
                    // -1 becomes "ffffffff" and 255 becomes "ff".
                    dict[Tokens.CONNECTION_ERROR_CODE] = dbEx.ErrorCode.ToString("x");
                    // Line breaks become spaces so each message stays on one output line. "\r\n"
                    // is replaced first so that it yields one space, not two.
                    dict[Tokens.CONNECTION_ERROR_MESSAGE] = dbEx.Message.Replace("\r\n"," ").Replace('\n', ' ');
                }

                // try data access
                if (connected)
                {
                    // This runs on the master connection before any switch, so a missing database
                    // is reported as DatabaseExists=0 rather than as an access error.
                    var dbExists = _dbTester.CheckDatabaseExistence(_dbName);
                    if (dbExists)
                    {
                        dict[Tokens.DATABASE_EXISTS] = "1";
                        try
                        {
                            _dbTester.ChangeDatabase(_dbName);
                            accessed = true;
                            dict[Tokens.ACCESS_SUCCESS] = "1";
                        }
                        catch (DbException dbEx)
                        {
                            dict[Tokens.ACCESS_SUCCESS] = "0";
                            dict[Tokens.ACCESS_ERROR_CODE] = dbEx.ErrorCode.ToString("x");
                            dict[Tokens.ACCESS_ERROR_MESSAGE] = dbEx.Message.Replace("\r\n", " ").Replace('\n', ' ');
                        }

                        // check permissions
                        if (accessed)
                        {
                            var missingPermissions = _dbTester.CheckMissingPermissions(Permissions.Common);
                            // Names are joined with commas, so two missing names give "A,B". An
                            // empty value means none are missing or this check did not run.
                            var missingPermissionString = string.Join(",", missingPermissions);
                            dict[Tokens.MISSING_PERMISSIONS] = missingPermissionString;
                        }

                    }
                    else
                    {
                        dict[Tokens.DATABASE_EXISTS] = "0";
                    }
                }               
            }
            catch (Exception ex)
            {
                dict[Tokens.GENERAL_ERROR_MESSAGE] = ex.Message.Replace("\r\n", " ").Replace('\n', ' ');
                throw;
            }
            finally
            {
                // save the results to a file and log them
                using (var fileStream = new FileStream(_outputFileName, FileMode.Create, FileAccess.Write))
                {
                    // The file is opened with FileMode.Create, which overwrites any earlier
                    // result, and is written as UTF-16 through Encoding.Unicode. Because this is
                    // in finally, the file is also written when an error is rethrown.
                    using (TextWriter textWriter = new StreamWriter(fileStream, Encoding.Unicode))
                    {
                        new StringDictionaryStream(dict).Write(textWriter);
                        textWriter.Flush();
                    }

                }
                _log.InfoFormat("Test results:\n{0}", dict);
            }
        }
    }
}
